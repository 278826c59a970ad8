/*
 * Enums for STFS package fields: content kinds, byte order, hash entry status, languages, header
 * magic and structure type.
 */
namespace NorveTor.STFSPackage
{
    /// <summary>
    /// Backed by uint with None as 0, so a default ContentType reads as None. There is no Flags
    /// attribute, so a value matching no member formats as its plain number rather than as a mix of
    /// names.
    /// </summary>
    public enum ContentType : uint
    {
        None = 0x000000,
        SavedGame = 0x000001,
        MarketPlace = 0x000002,
        Publisher = 0x000003,
        IPTV_DVR = 0x000FFD,
        Xbox360Title = 0x001000,
        IPTV_PauseBuffer = 0x002000,
        XNACommunity = 0x003000,
        HDDInstalledGame = 0x004000,
        OriginalXboxGame = 0x005000,
        SocialTitle = 0x006000,
        GamesOnDemand = 0x007000,
        SystemPacks = 0x008000,
        AvatarItem = 0x009000,
        Profile = 0x010000,
        GamerPicture = 0x020000,
        ThematicSkin = 0x030000,
        Cache = 0x040000,
        StorageDownload = 0x050000,
        XboxSavedGame = 0x060000,
        XboxDownload = 0x070000,
        GameDemo = 0x080000,
        Video = 0x090000,
        GameTitle = 0x0A0000,
        Installer = 0x0B0000,
        GameTrailer = 0x0C0000,
        Arcade = 0x0D0000,
        XNA = 0x0E0000,
        LicenseStore = 0x0F0000,
        Movie = 0x100000,
        TV = 0x200000,
        MusicVideo = 0x300000,
        GameVideo = 0x400000,
        PodcastVideo = 0x500000,
        ViralVideo = 0x600000
    }

    /// <summary>
    /// The only enum here with no stated underlying type, so it is int; its default value is Big.
    /// </summary>
    public enum Endian
    {
        Big = 0x00,
        Little = 0x01
    }

    /// <summary>
    /// Byte-backed, with UnUsed as 0, so a default HashStatus reads as UnUsed.
    /// </summary>
    public enum HashStatus : byte
    {
        UnUsed = 0x00,
        Free = 0x01,
        Used = 0x02,
        New = 0x03
    }

    /// <summary>
    /// Numbered 0 through 8 with no gaps, so English is the default.
    /// </summary>
    public enum LanguagesType : uint
    {
        English = 0x00,
        Japanese = 0x01,
        German = 0x02,
        French = 0x03,
        Spanish = 0x04,
        Italian = 0x05,
        Korean = 0x06,
        Chinese = 0x07,
        Portuguese = 0x08
    }

    public enum PackageMagic : uint
    {
        CON = 0x434F4E20,
        LIVE = 0x4C495645,
        PIRS = 0x50495253,
        Unknown = 0xFFFFFFF
    }

    /// <summary>
    /// No explicit values, so Type0 is 0 and Type1 is 1.
    /// </summary>
    public enum StructureType
    {
        Type0,
        Type1
    }
}
