/*
 * Keeps a GPD's list of Title records in GPDStorage and adds, re-points, refreshes and totals
 * them, keeping a gamerscore setting in step. Each constructor hands its source (a path, a byte
 * list or a stream) to the GPD base together with a value read from ResourceReader. Adding a title
 * copies counts and scores from another GPD into a newly allocated entry, appends a Title, bumps a
 * title-count setting, then calls UpdateSync and UpdateXDBF. UpdateTitle refreshes one stored
 * title from its GPD, after which SetGamerscore rewrites the setting from TotalUnlockedGamerScore.
 */
using System;
using App.Holders;
using NorveTor.IOPackage;
namespace NorveTor.GPDPackage
{
	public class DashGPD : GPD
	{
		/// <summary>
		/// Returns a new array built from GPDStorage, so replacing its elements leaves the stored
		/// list unchanged, though the Title objects are shared.
		/// </summary>
		public Title[] Titles
		{
			get
			{
				return GPDStorage.ToArray();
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

		/// <summary>
		/// A zero ID or either of two IDs read from ResourceReader returns early; a duplicate ID
		/// throws, and because that check sits outside the try below, the exception reaches the
		/// caller.
		/// </summary>
		public bool AddGameViaGPD(GPD xTitle)
		{
			uint titleId = xTitle.TitleID;
			if (titleId == 0 || (int)titleId == ResourceReader.ReadInt32(33340) || (int)titleId == ResourceReader.ReadInt32(33344))
			{
				return ResourceReader.ReadInt32(33348) != 0;
			}
			global::System.Collections.Generic.List<Title>.Enumerator titles = GPDStorage.GetEnumerator();
			try
			{
				while (titles.MoveNext())
				{
					if (xTitle.TitleID == titles.Current.TitleInfo.TitleID)
					{
						throw new Exception(StringTable.ReadString(26798));
					}
				}
			}
			finally
			{
				titles.Dispose();
			}
			try
			{
				// The name is fetched from xTitle by a string ID read from ResourceReader; a null
				// name throws, and the catch turns that into its return value.
				string name = xTitle.GetStringByID((IDs)(long)ResourceReader.ReadInt32(33352));
				if (name == null)
				{
					throw new Exception(StringTable.ReadString(26847));
				}
				// Only a source GPD with IsErase set goes on to allocate and write an entry.
				if (!xTitle.IsErase)
				{
					return ResourceReader.ReadInt32(33356) != 0;
				}
				// Size is a fixed part plus (name length + a constant) times a per-character
				// width, all read from ResourceReader; for the name "Game", entryLength = a + (4 +
				// b) * c.
				int entryLength = ResourceReader.ReadInt32(33360) + (name.Length + ResourceReader.ReadInt32(33364)) * ResourceReader.ReadInt32(33368);
				// The offset is compared with a value read from ResourceReader, which stands for
				// no space being found.
				int entryOffset = AllocateData(entryLength);
				if (entryOffset == ResourceReader.ReadInt32(33372))
				{
					return ResourceReader.ReadInt32(33376) != 0;
				}
				// The entry carries the title ID with the allocated offset and length.
				Entry entry = new Entry((ushort)ResourceReader.ReadInt32(33380), xTitle.TitleID, (uint)entryOffset, (uint)entryLength, this);
				// Seeks to the entry offset plus HeaderSize. The writes below form
				// the record, so their order must not change: title ID, a value from
				// xAchievements, unlocked count, score total, unlocked score, a byte block, name,
				// then a trailing value.
				IO.Seek(entryOffset + HeaderSize);
				IO.WriteUInt32(xTitle.TitleID);
				IO.WriteUInt32(Convert.ToUInt32(xTitle.xAchievements.Count));
				IO.WriteUInt32(xTitle.TotalUnlockedAchievements());
				IO.WriteUInt32(xTitle.TotalGS());
				IO.WriteUInt32(xTitle.TotalUnlockedGS());
				IO.Write(new byte[ResourceReader.ReadInt32(33384)]);
				IO.WriteString(name, (StringType)(byte)ResourceReader.ReadInt32(33388));
				IO.WriteUInt16((ushort)ResourceReader.ReadInt32(33392));
				IO.Flush();
				// The Title is added to GPDStorage only after the record bytes have been flushed.
				GPDStorage.Add(new Title(entry));
				// When the title-count setting is missing it is created from GPDStorage.Count,
				// which already includes the new title; otherwise its stored count goes up by a
				// step read from ResourceReader and is saved with ChangeSetting.
				SettingEntry titleCount = GetSetting((IDs)(long)ResourceReader.ReadInt32(33396), (DataTypes)(byte)ResourceReader.ReadInt32(33400));
				if (titleCount == null)
				{
					AddSetting((IDs)(long)ResourceReader.ReadInt32(33404), GPDStorage.Count, ResourceReader.ReadInt32(33408) != 0, (SyncType)(byte)ResourceReader.ReadInt32(33412));
				}
				else
				{
					uint count = Convert.ToUInt32(titleCount.vars.Data);
					count = count + (uint)ResourceReader.ReadInt32(33416);
					titleCount.vars.Data = count;
					titleCount.ChangeSetting((SyncType)(byte)ResourceReader.ReadInt32(33420));
				}
				// The sync record uses the title ID, and the method's result is whatever
				// UpdateXDBF returns.
				UpdateSync((ushort)ResourceReader.ReadInt32(33424), xTitle.TitleID, (SyncType)(byte)ResourceReader.ReadInt32(33428));
				return UpdateXDBF();
			}
			catch
			{
				return ResourceReader.ReadInt32(33432) != 0;
			}
		}

		/// <summary>
		/// Writes no new entry: the Title at TitleIndex is re-pointed at xTitleID and saved with
		/// Update; a duplicate ID throws to the caller, as in AddGameViaGPD.
		/// </summary>
		public bool AddGameViaLiveHack(uint xTitleID, int TitleIndex)
		{
			if (xTitleID == 0 || (int)xTitleID == ResourceReader.ReadInt32(33436) || (int)xTitleID == ResourceReader.ReadInt32(33440))
			{
				return ResourceReader.ReadInt32(33444) != 0;
			}
			global::System.Collections.Generic.List<Title>.Enumerator titles = GPDStorage.GetEnumerator();
			try
			{
				while (titles.MoveNext())
				{
					if (xTitleID == titles.Current.TitleInfo.TitleID)
					{
						throw new Exception(StringTable.ReadString(26892));
					}
				}
			}
			finally
			{
				titles.Dispose();
			}
			try
			{
				// The | operator does not short-circuit, so both comparisons run; an index the
				// list rejects below throws into the catch, which returns a value read from
				// ResourceReader.
				if (GPDStorage.Count == ResourceReader.ReadInt32(33448) | TitleIndex > GPDStorage.Count)
				{
					return ResourceReader.ReadInt32(33452) != 0;
				}
				GPDStorage[TitleIndex].entryId = xTitleID;
				return GPDStorage[TitleIndex].Update();
			}
			catch
			{
				return ResourceReader.ReadInt32(33456) != 0;
			}
		}

		/// <summary>
		/// Adds up AchievementUnlockCount for every stored title, starting from a value read from
		/// ResourceReader.
		/// </summary>
		public uint TotalUnlockedGSCount()
		{
			uint total = (uint)ResourceReader.ReadInt32(33460);
			global::System.Collections.Generic.List<Title>.Enumerator titles = GPDStorage.GetEnumerator();
			try
			{
				while (titles.MoveNext())
				{
					total = (uint)((long)total + titles.Current.TitleInfo.AchievementUnlockCount);
				}
			}
			finally
			{
				titles.Dispose();
			}
			return total;
		}

		/// <summary>
		/// Convert.ToUInt32 throws OverflowException if the running sum leaves the uint range, for
		/// example when a negative GameScoreTotal pulls it below zero.
		/// </summary>
		public uint TotalGamerScore()
		{
			uint total = (uint)ResourceReader.ReadInt32(33464);
			global::System.Collections.Generic.List<Title>.Enumerator titles = GPDStorage.GetEnumerator();
			try
			{
				while (titles.MoveNext())
				{
					total = Convert.ToUInt32((long)total + titles.Current.TitleInfo.GameScoreTotal);
				}
			}
			finally
			{
				titles.Dispose();
			}
			return total;
		}

		/// <summary>
		/// Uses the same summing as TotalGamerScore, over GameScoreUnlocked; UpdateGamerScore and
		/// UpdateTitle pass this result to SetGamerscore.
		/// </summary>
		public uint TotalUnlockedGamerScore()
		{
			uint total = (uint)ResourceReader.ReadInt32(33468);
			global::System.Collections.Generic.List<Title>.Enumerator titles = GPDStorage.GetEnumerator();
			try
			{
				while (titles.MoveNext())
				{
					total = Convert.ToUInt32((long)total + titles.Current.TitleInfo.GameScoreUnlocked);
				}
			}
			finally
			{
				titles.Dispose();
			}
			return total;
		}

		/// <summary>
		/// Reads the stored setting only; if it is absent, returns a default read from
		/// ResourceReader and does not sum the titles.
		/// </summary>
		public uint GetGamerscore()
		{
			SettingEntry setting = GetSetting((IDs)(long)ResourceReader.ReadInt32(33472), (DataTypes)(byte)ResourceReader.ReadInt32(33476));
			if (setting != null)
			{
				return Convert.ToUInt32(setting.vars.Data);
			}
			return (uint)ResourceReader.ReadInt32(33480);
		}

		public bool UpdateGamerScore()
		{
			return SetGamerscore(TotalUnlockedGamerScore());
		}

		public bool UpdateGamerScore(uint NewGS)
		{
			return SetGamerscore(NewGS);
		}

		/// <summary>
		/// Calls xTitle.UpdateGS, copies xTitle's totals into the stored title with the same ID,
		/// then recomputes the gamerscore setting from all titles.
		/// </summary>
		public bool UpdateTitle(GPD xTitle)
		{
			if (xTitle.TitleID == 0 || (int)xTitle.TitleID == ResourceReader.ReadInt32(33484) || (int)xTitle.TitleID == ResourceReader.ReadInt32(33488))
			{
				return ResourceReader.ReadInt32(33492) != 0;
			}
			try
			{
				xTitle.UpdateGS();
				bool found = (byte)ResourceReader.ReadInt32(33496) != 0;
				global::System.Collections.Generic.List<Title>.Enumerator titles = GPDStorage.GetEnumerator();
				try
				{
					while (titles.MoveNext())
					{
						Title title = titles.Current;
						if (title.TitleInfo.TitleID == xTitle.TitleID)
						{
							// The uint totals are cast to int to fit the _Info fields.
							title._Info.AchievementUnlockCount = (int)xTitle.TotalUnlockedAchievements();
							title._Info.GameScoreTotal = (int)xTitle.TotalGS();
							title._Info.GameScoreUnlocked = (int)xTitle.TotalUnlockedGS();
							title.Update();
							found = (byte)ResourceReader.ReadInt32(33500) != 0;
							break;
						}
					}
				}
				finally
				{
					titles.Dispose();
				}
				// found is set from a second ResourceReader value on a match; an unmatched ID
				// returns here, leaving the gamerscore setting untouched.
				if (!found)
				{
					return ResourceReader.ReadInt32(33504) != 0;
				}
				return SetGamerscore(TotalUnlockedGamerScore());
			}
			catch
			{
				return ResourceReader.ReadInt32(33508) != 0;
			}
		}

		/// <summary>
		/// Creates the gamerscore setting when it is missing, otherwise overwrites its data and
		/// saves it with ChangeSetting; any exception becomes the catch's return value.
		/// </summary>
		private bool SetGamerscore(uint gamerscore)
		{
			try
			{
				SettingEntry setting = GetSetting((IDs)(long)ResourceReader.ReadInt32(33512), (DataTypes)(byte)ResourceReader.ReadInt32(33516));
				if (setting == null)
				{
					AddSetting((IDs)(long)ResourceReader.ReadInt32(33520), (int)gamerscore, ResourceReader.ReadInt32(33524) != 0, (SyncType)(byte)ResourceReader.ReadInt32(33528));
				}
				else
				{
					setting.vars.Data = gamerscore;
					setting.ChangeSetting((SyncType)(byte)ResourceReader.ReadInt32(33532));
				}
				return ResourceReader.ReadInt32(33536) != 0;
			}
			catch
			{
				return ResourceReader.ReadInt32(33540) != 0;
			}
		}

		/// <summary>
		/// Linear search that returns the first Title with a matching ID, or null when none
		/// matches.
		/// </summary>
		public Title GetGPDTitle(uint TitleID)
		{
			global::System.Collections.Generic.List<Title>.Enumerator titles = GPDStorage.GetEnumerator();
			try
			{
				while (titles.MoveNext())
				{
					Title title = titles.Current;
					if (title.TitleInfo.TitleID == TitleID)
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
			// Puts a string from StringTable in front of TitleID before converting it; text that
			// cannot be converted makes ToUInteger throw out of this method.
			return GetGPDTitle(Microsoft.VisualBasic.CompilerServices.Conversions.ToUInteger(StringTable.ReadString(26947) + TitleID));
		}
	}
}
