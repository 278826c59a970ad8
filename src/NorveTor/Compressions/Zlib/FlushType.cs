/*
 * Five flush kinds numbered zero to four, with None as the default.
 */
namespace NorveTor.Compressions.Zlib
{
    public enum FlushType
    {
        None = 0,
        Partial = 1,
        Sync = 2,
        Full = 3,
        Finish = 4
    }
}
