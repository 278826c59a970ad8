/*
 * Shares one array of FATX drives assembly-wide through a static field.
 */
using NorveTor.Fatx;

namespace App.Holders
{
    internal sealed class DriveListHolder
    {
        /// <summary>
        /// Null until some code assigns it.
        /// </summary>
        internal static NorveTor.Fatx.FatxDrive[] Drives;
    }
}
