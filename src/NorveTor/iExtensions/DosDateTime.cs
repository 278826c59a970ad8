using System;

namespace NorveTor.iExtensions
{
    /// <summary>
    /// MS-DOS dates and times as FATX entries store them: the date packs year-1980, month and
    /// day into 7, 4 and 5 bits; the time packs hour, minute and seconds/2 into 5, 6 and 5 bits.
    /// </summary>
    public static class DosDateTime
    {
        /// <summary>The DOS time of value when time is true, else its DOS date.</summary>
        public static ushort GetDOSDateTime(this DateTime value, bool time)
        {
            if (time)
                return (ushort)(value.Hour << 11 | value.Minute << 5 | value.Second / 2);
            return (ushort)((value.Year - 1980) << 9 | value.Month << 5 | value.Day);
        }

        public static DateTime FromDOSDateTime(ushort date, ushort time)
        {
            return new DateTime((date >> 9) + 1980, date >> 5 & 0xF, date & 0x1F, time >> 11, time >> 5 & 0x3F, (time & 0x1F) * 2);
        }
    }
}
