/*
 * Byte-sized enum of three styles, with Default stored as zero.
 */
namespace Dark_Souls_II_Save_Editor.Package.STFSPackage
{
    public enum DashStyle : byte
    {
        Default = 0x00,
        Dark = 0x01,
        Light = 0x02
    }
}
