using App.Holders;
using NorveTor.IOPackage;
namespace NorveTor.GPDPackage
{
	/// <summary>
	/// Profile GPD whose storage holds Title entries. It adds and updates titles, totals their
	/// counts and scores, and keeps the stored gamerscore setting in step.
	/// </summary>
	public class DashGPD : GPD
	{
		public Title[] Titles
		{
			get
			{
				return SharedHolder132.Invoke(GPDStorage);
			}
		}

		public DashGPD(string GPDFile)
			: base(GPDFile, (uint)ResourceReader.ReadInt32(33544))
		{
		}

		public DashGPD(ref global::System.Collections.Generic.List<byte> Gpd)
			: base(Gpd, (uint)ResourceReader.ReadInt32(33548))
		{
		}

		public DashGPD(StreamIO gpdstream)
			: base(gpdstream, (uint)ResourceReader.ReadInt32(33552))
		{
		}

		public DashGPD(global::System.IO.Stream gpdstream)
			: base(gpdstream, (uint)ResourceReader.ReadInt32(33556))
		{
		}

		public bool AddGameViaGPD(GPD xTitle)
		{
			uint titleId = SingletonHolder042.Invoke(xTitle);
			// Zero and two reserved title IDs are rejected before any lookup or write.
			if (titleId == 0 || (int)titleId == ResourceReader.ReadInt32(33340) || (int)titleId == ResourceReader.ReadInt32(33344))
			{
				return ResourceReader.ReadInt32(33348) != 0;
			}
			// The duplicate check runs outside any catch, so a title ID that already exists throws
			// to the caller instead of producing a result flag.
			global::System.Collections.Generic.List<Title>.Enumerator titles = IrisWillowStore.Invoke(GPDStorage);
			try
			{
				while (EmberTimberStore.Call(ref titles))
				{
					Title existing = Holder053.Call(ref titles);
					uint currentId = SingletonHolder042.Invoke(xTitle);
					Title.GpdInfo info = StaticHolder0512.Invoke(existing);
					if (currentId == info.TitleID)
					{
						throw DuneNectarStore.Apply(StringTable.ReadString(26798));
					}
				}
			}
			finally
			{
				titles.Dispose();
			}
			// From here on, any exception becomes the return flag instead of propagating.
			try
			{
				// The name is required because the entry length below depends on it.
				string name = ObjectHolder38.Invoke(xTitle, (IDs)(long)ResourceReader.ReadInt32(33352));
				if (name == null)
				{
					throw DuneNectarStore.Apply(StringTable.ReadString(26847));
				}
				// Only a source with IsErase set is added. Otherwise nothing is written.
				if (!xTitle.IsErase)
				{
					return ResourceReader.ReadInt32(33356) != 0;
				}
				// The entry length is a fixed part plus a per-character amount, so it grows
				// linearly with the name length.
				int entryLength = ResourceReader.ReadInt32(33360) + (SingletonHolder0623.Invoke(name) + ResourceReader.ReadInt32(33364)) * ResourceReader.ReadInt32(33368);
				// The sentinel offset means no free block of this length was found, and nothing is
				// written.
				int entryOffset = ObjectHolder126.Call(this, entryLength);
				if (entryOffset == ResourceReader.ReadInt32(33372))
				{
					return ResourceReader.ReadInt32(33376) != 0;
				}
				Entry entry = EntryFactory.Call((ushort)ResourceReader.ReadInt32(33380), SingletonHolder042.Invoke(xTitle), (uint)entryOffset, (uint)entryLength, this);
				// Seeks to the entry offset plus the base from Holder072. The writes below form
				// the record, so their order must not change: title ID, a value from
				// xAchievements, unlocked count, score total, unlocked score, a byte block, name,
				// then a trailing value.
				Jade.Invoke(IO, entryOffset + Holder072.Call(this));
				SingletonHolder0782.Invoke(IO, SingletonHolder042.Invoke(xTitle));
				SingletonHolder0782.Invoke(IO, Mosaic.Call(Holder078.Invoke(xTitle.xAchievements)));
				SingletonHolder0782.Invoke(IO, InstanceHolder903.Invoke(xTitle));
				SingletonHolder0782.Invoke(IO, SingletonHolder0932.Invoke(xTitle));
				SingletonHolder0782.Invoke(IO, InstanceSlot040.Invoke(xTitle));
				SingletonHolder0303.Invoke(IO, ByteArrayHelper.CreateArray(ResourceReader.ReadInt32(33384)));
				Raven.Invoke(IO, name, (StringType)(byte)ResourceReader.ReadInt32(33388));
				SharedHolder107.Invoke(IO, (ushort)ResourceReader.ReadInt32(33392));
				StaticHolder119.Invoke(IO);
				// The entry is added to GPDStorage only after its bytes are written.
				SingletonHolder146.Invoke(GPDStorage, SingletonHolder117.Call(entry));
				// If the title-count setting is missing, it is created from the storage count.
				// Otherwise it is incremented and synced.
				SettingEntry titleCount = InstanceHolder144.Call(this, (IDs)(long)ResourceReader.ReadInt32(33396), (DataTypes)(byte)ResourceReader.ReadInt32(33400));
				if (titleCount == null)
				{
					SingletonHolder1194.Call(this, (IDs)(long)ResourceReader.ReadInt32(33404), (object)InstanceHolder0210.Invoke(GPDStorage), ResourceReader.ReadInt32(33408) != 0, (SyncType)(byte)ResourceReader.ReadInt32(33412));
				}
				else
				{
					uint count = GladeNectarStore.Call(titleCount.vars.Data);
					count = count + (uint)ResourceReader.ReadInt32(33416);
					titleCount.vars.Data = (object)count;
					SingletonHolder0752.Invoke(titleCount, (SyncType)(byte)ResourceReader.ReadInt32(33420));
				}
				SingletonHolder0612.Call(this, (ushort)ResourceReader.ReadInt32(33424), SingletonHolder042.Invoke(xTitle), (SyncType)(byte)ResourceReader.ReadInt32(33428));
				return InstanceHolder1172.Call(this);
			}
			catch
			{
				return ResourceReader.ReadInt32(33432) != 0;
			}
		}

		/// <summary>
		/// Reuses the existing slot at TitleIndex by overwriting its entryId. No new space is
		/// allocated.
		/// </summary>
		public bool AddGameViaLiveHack(uint xTitleID, int TitleIndex)
		{
			if (xTitleID == 0 || (int)xTitleID == ResourceReader.ReadInt32(33436) || (int)xTitleID == ResourceReader.ReadInt32(33440))
			{
				return ResourceReader.ReadInt32(33444) != 0;
			}
			global::System.Collections.Generic.List<Title>.Enumerator titles = IrisWillowStore.Invoke(GPDStorage);
			try
			{
				while (EmberTimberStore.Call(ref titles))
				{
					Title title = Holder053.Call(ref titles);
					Title.GpdInfo info = StaticHolder0512.Invoke(title);
					if (xTitleID == info.TitleID)
					{
						throw DuneNectarStore.Apply(StringTable.ReadString(26892));
					}
				}
			}
			finally
			{
				titles.Dispose();
			}
			try
			{
				// The non-short-circuit | evaluates both tests. An index equal to the count passes
				// here, and any exception from the lookup becomes the return flag.
				if (InstanceHolder0210.Invoke(GPDStorage) == ResourceReader.ReadInt32(33448) | TitleIndex > InstanceHolder0210.Invoke(GPDStorage))
				{
					return ResourceReader.ReadInt32(33452) != 0;
				}
				SharedHolder99.Invoke(GPDStorage, TitleIndex).entryId = xTitleID;
				return SingletonHolder029.Invoke(SharedHolder99.Invoke(GPDStorage, TitleIndex));
			}
			catch
			{
				return ResourceReader.ReadInt32(33456) != 0;
			}
		}

		public uint TotalUnlockedGSCount()
		{
			uint total = (uint)ResourceReader.ReadInt32(33460);
			global::System.Collections.Generic.List<Title>.Enumerator titles = IrisWillowStore.Invoke(GPDStorage);
			try
			{
				while (EmberTimberStore.Call(ref titles))
				{
					Title title = Holder053.Call(ref titles);
					Title.GpdInfo info = StaticHolder0512.Invoke(title);
					// The long sum is cast back to uint, so the total wraps modulo 2^32.
					total = (uint)((long)total + info.AchievementUnlockCount);
				}
			}
			finally
			{
				titles.Dispose();
			}
			return total;
		}

		public uint TotalGamerScore()
		{
			uint total = (uint)ResourceReader.ReadInt32(33464);
			global::System.Collections.Generic.List<Title>.Enumerator titles = IrisWillowStore.Invoke(GPDStorage);
			try
			{
				while (EmberTimberStore.Call(ref titles))
				{
					Title title = Holder053.Call(ref titles);
					Title.GpdInfo info = StaticHolder0512.Invoke(title);
					total = StaticHolder0802.Call((long)total + info.GameScoreTotal);
				}
			}
			finally
			{
				titles.Dispose();
			}
			return total;
		}

		public uint TotalUnlockedGamerScore()
		{
			uint total = (uint)ResourceReader.ReadInt32(33468);
			global::System.Collections.Generic.List<Title>.Enumerator titles = IrisWillowStore.Invoke(GPDStorage);
			try
			{
				while (EmberTimberStore.Call(ref titles))
				{
					Title title = Holder053.Call(ref titles);
					Title.GpdInfo info = StaticHolder0512.Invoke(title);
					total = StaticHolder0802.Call((long)total + info.GameScoreUnlocked);
				}
			}
			finally
			{
				titles.Dispose();
			}
			return total;
		}

		/// <summary>
		/// Reads only the stored setting, with a fallback when it is absent. It does not recompute
		/// from the titles.
		/// </summary>
		public uint GetGamerscore()
		{
			SettingEntry setting = InstanceHolder144.Call(this, (IDs)(long)ResourceReader.ReadInt32(33472), (DataTypes)(byte)ResourceReader.ReadInt32(33476));
			if (setting != null)
			{
				return GladeNectarStore.Call(setting.vars.Data);
			}
			return (uint)ResourceReader.ReadInt32(33480);
		}

		public bool UpdateGamerScore()
		{
			return SetGamerscore(SingletonHolder1144.Call(this));
		}

		public bool UpdateGamerScore(uint NewGS)
		{
			return SetGamerscore(NewGS);
		}

		/// <summary>
		/// Copies the three totals from xTitle onto the first title with the same ID and rewrites
		/// it. The stored gamerscore is then recomputed, but only when a match was found.
		/// </summary>
		public bool UpdateTitle(GPD xTitle)
		{
			if (SingletonHolder042.Invoke(xTitle) == 0 || (int)SingletonHolder042.Invoke(xTitle) == ResourceReader.ReadInt32(33484) || (int)SingletonHolder042.Invoke(xTitle) == ResourceReader.ReadInt32(33488))
			{
				return ResourceReader.ReadInt32(33492) != 0;
			}
			try
			{
				ObjectHolder125.Invoke(xTitle);
				bool found = (byte)ResourceReader.ReadInt32(33496) != 0;
				global::System.Collections.Generic.List<Title>.Enumerator titles = IrisWillowStore.Invoke(GPDStorage);
				try
				{
					while (EmberTimberStore.Call(ref titles))
					{
						Title title = Holder053.Call(ref titles);
						Title.GpdInfo info = StaticHolder0512.Invoke(title);
						if (info.TitleID == SingletonHolder042.Invoke(xTitle))
						{
							title._Info.AchievementUnlockCount = (int)InstanceHolder903.Invoke(xTitle);
							title._Info.GameScoreTotal = (int)SingletonHolder0932.Invoke(xTitle);
							title._Info.GameScoreUnlocked = (int)InstanceSlot040.Invoke(xTitle);
							SingletonHolder029.Invoke(title);
							found = (byte)ResourceReader.ReadInt32(33500) != 0;
							break;
						}
					}
				}
				finally
				{
					titles.Dispose();
				}
				if (!found)
				{
					return ResourceReader.ReadInt32(33504) != 0;
				}
				return SetGamerscore(SingletonHolder1144.Call(this));
			}
			catch
			{
				return ResourceReader.ReadInt32(33508) != 0;
			}
		}

		/// <summary>
		/// Creates the gamerscore setting if it is absent. Otherwise it overwrites the value and
		/// syncs it.
		/// </summary>
		private bool SetGamerscore(uint gamerscore)
		{
			try
			{
				SettingEntry setting = InstanceHolder144.Call(this, (IDs)(long)ResourceReader.ReadInt32(33512), (DataTypes)(byte)ResourceReader.ReadInt32(33516));
				if (setting == null)
				{
					SingletonHolder1194.Call(this, (IDs)(long)ResourceReader.ReadInt32(33520), (object)(int)gamerscore, ResourceReader.ReadInt32(33524) != 0, (SyncType)(byte)ResourceReader.ReadInt32(33528));
				}
				else
				{
					setting.vars.Data = (object)gamerscore;
					SingletonHolder0752.Invoke(setting, (SyncType)(byte)ResourceReader.ReadInt32(33532));
				}
				return ResourceReader.ReadInt32(33536) != 0;
			}
			catch
			{
				return ResourceReader.ReadInt32(33540) != 0;
			}
		}

		/// <summary>
		/// Linear search that returns the first match, or null when no title has this ID.
		/// </summary>
		public Title GetGPDTitle(uint TitleID)
		{
			global::System.Collections.Generic.List<Title>.Enumerator titles = IrisWillowStore.Invoke(GPDStorage);
			try
			{
				while (EmberTimberStore.Call(ref titles))
				{
					Title title = Holder053.Call(ref titles);
					Title.GpdInfo info = StaticHolder0512.Invoke(title);
					if (info.TitleID == TitleID)
					{
						return title;
					}
				}
			}
			finally
			{
				titles.Dispose();
			}
			return null;
		}

		public Title GetGPDTitle(string TitleID)
		{
			return SingletonHolder1165.Call(this, Holder080.Call(InstanceHolder49.Invoke(StringTable.ReadString(26947), TitleID)));
		}
	}
}
