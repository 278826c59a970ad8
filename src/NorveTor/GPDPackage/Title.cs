/*
 * Represents a GPD title record stored at this entry's Offset in the shared gpd.IO stream. The
 * constructor reads the fixed fields in layout order and then the wide-character name. Update
 * writes the same fixed fields back in that order and then calls gpd.UpdateSync for this entry's
 * ID. Assigning TitleInfo writes straight away through Update.
 */
using System;
using App.Holders;
using NorveTor.IOPackage;
using NorveTor.GPDPackage;
namespace NorveTor.GPDPackage
{
	public class Title : Entry
	{
		/// <summary>
		/// GpdInfo is a struct, so to change it, copy TitleInfo, edit the copy and assign it back;
		/// that assignment is what runs Update.
		/// </summary>
		public struct GpdInfo
		{
			public uint TitleID;
			public Flags Flag;
			public DateTime LastPlayed;
			public string TitleName;
			public int AchievementCount, AchievementUnlockCount;
			public int GameScoreTotal, GameScoreUnlocked;
			public byte Unknown, AchievementUnlock_OnlineCount;
			public sbyte AvatarAssetsEarned, AvatarAssetsMax,
				MaleAvatarAssetsEarned, MaleAvatarAssetsMax,
				FemaleAvatarAssetsEarned, FemaleAvatarAssetsMax;
		}
		public GpdInfo _Info;
		public GpdInfo TitleInfo
		{
			get { return _Info; }
			set { _Info = value;
				Update(); }
		}
		public Title(Entry entry)
			: base(entry)
		{
			gpd.IO.Position = Offset;
			_Info.TitleID = gpd.IO.ReadUInt32();
			_Info.AchievementCount = gpd.IO.ReadInt32();
			_Info.AchievementUnlockCount = gpd.IO.ReadInt32();
			_Info.GameScoreTotal = gpd.IO.ReadInt32();
			_Info.GameScoreUnlocked = gpd.IO.ReadInt32();
			_Info.Unknown = gpd.IO.ReadByte();
			_Info.AchievementUnlock_OnlineCount = gpd.IO.ReadByte();
			_Info.AvatarAssetsEarned = gpd.IO.ReadSByte();
			_Info.AvatarAssetsMax = gpd.IO.ReadSByte();
			_Info.MaleAvatarAssetsEarned = gpd.IO.ReadSByte();
			_Info.MaleAvatarAssetsMax = gpd.IO.ReadSByte();
			_Info.FemaleAvatarAssetsEarned = gpd.IO.ReadSByte();
			_Info.FemaleAvatarAssetsMax = gpd.IO.ReadSByte();
			_Info.Flag = (Flags)gpd.IO.ReadUInt32();
			_Info.LastPlayed = DateTime.FromFileTime(gpd.IO.ReadInt64());
			// The name ends at the first zero 16-bit unit. Each non-zero unit adds a
			// ResourceReader step to nameLength, and the stream then rewinds to nameStart so the
			// string can be read in one call.
			int nameLength = ResourceReader.ReadInt32(33716);
			Int64 nameStart = gpd.IO.Position;
			while (gpd.IO.ReadInt16() != 0)
				nameLength += ResourceReader.ReadInt32(33720);
			gpd.IO.Position = nameStart;
			_Info.TitleName = gpd.IO.ReadString((StringType)(byte)ResourceReader.ReadInt32(33724), nameLength).Replace(StringTable.ReadString(18990), "");
		}
		/// <summary>
		/// Only the fixed-size fields up to LastPlayed are written back; the name bytes in the
		/// stream are left unchanged.
		/// </summary>
		public bool	Update()
		{
			try
			{
				gpd.IO.Position = Offset;
				gpd.IO.Write(_Info.TitleID);
				gpd.IO.Write(_Info.AchievementCount);
				gpd.IO.Write(_Info.AchievementUnlockCount);
				gpd.IO.Write(_Info.GameScoreTotal);
				gpd.IO.Write(_Info.GameScoreUnlocked);
				gpd.IO.Write(_Info.Unknown);
				gpd.IO.Write(_Info.AchievementUnlock_OnlineCount);
				gpd.IO.Write(_Info.AvatarAssetsEarned);
				gpd.IO.Write(_Info.AvatarAssetsMax);
				gpd.IO.Write(_Info.MaleAvatarAssetsEarned);
				gpd.IO.Write(_Info.MaleAvatarAssetsMax);
				gpd.IO.Write(_Info.FemaleAvatarAssetsEarned);
				gpd.IO.Write(_Info.FemaleAvatarAssetsMax);
				// Flag goes out as the same four bytes that ReadUInt32 read in.
				gpd.IO.Write((Int32)(UInt32)_Info.Flag);
				gpd.IO.Write(_Info.LastPlayed.ToFileTime());
				gpd.IO.Flush();
				return gpd.UpdateSync((UInt16)ResourceReader.ReadInt32(33704), (long)ID, (SyncType)(byte)ResourceReader.ReadInt32(33708));
			}
			catch (Exception) { return ResourceReader.ReadInt32(33712) != 0; }
		}
	}
}
