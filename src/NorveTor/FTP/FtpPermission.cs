/*
 * Unsigned bit flags Read 4, Write 2 and Execute 1, whose named mixes are their ORs, for example
 * ReadWrite 6 = 4 | 2.
 */
using System;

namespace NorveTor.FTP
{
    [Flags]
    public enum FtpPermission : uint
    {
        Execute = 1,
        None = 0,
        Read = 4,
        ReadExecute = 5,
        ReadWrite = 6,
        ReadWriteExecute = 7,
        Write = 2
    }
}
