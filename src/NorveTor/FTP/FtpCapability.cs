/*
 * Bit flags, each a distinct power of two, where NONE is zero and EMPTY, being minus one, has
 * every bit set, so testing EMPTY against any flag succeeds.
 */
using System;

namespace NorveTor.FTP
{
    [Flags]
    public enum FtpCapability
    {
        EMPTY = -1,
        EPRT = 0x40,
        EPSV = 0x20,
        MDTM = 8,
        MDTMDIR = 0x80,
        MLSD = 2,
        MLST = 1,
        NONE = 0,
        REST = 0x10,
        SIZE = 4,
        UTF8 = 0x100,
    }
}
