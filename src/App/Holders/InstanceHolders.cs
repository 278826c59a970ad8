/*
 * Declares sealed holder classes whose only members are static fields, so each field is one slot
 * for the whole program, reached through its class name rather than through an object. Most
 * classes hold a single static readonly field typed as the class itself. None of these
 * declarations has an initializer or a static constructor, so those fields read as null. A few
 * holders instead expose writable static slots: an object array, a folder entry list, two numeric
 * codes, a slot array and a stream. Those slots start at null or zero, keep whatever was last
 * stored, and so rely on some writer running before any reader.
 */
namespace App.Holders
{
    #region Using Directives

    using System.Collections.Generic;

    using NorveTor.IOPackage;

    #endregion

    /// <summary>
    /// Each holder of this shape has no instance members, only a static field typed as itself. The
    /// implicit parameterless constructor still lets code in the assembly create separate objects
    /// of it.
    /// </summary>
    internal sealed class SingletonHolder0110
    {


        /// <summary>
        /// A static readonly field can be set only by an initializer or a static constructor in
        /// this same class. Neither is declared here, so reads give null.
        /// </summary>
        internal static readonly SingletonHolder0110 Instance;
    }

    internal sealed class SingletonHolder02
    {

        internal static readonly SingletonHolder02 Instance;
    }

    internal sealed class SingletonHolder0610
    {

        internal static readonly SingletonHolder0610 Instance;
    }

    internal sealed class SingletonHolder1110
    {

        internal static readonly SingletonHolder1110 Instance;
    }

    internal sealed class SingletonHolder1310
    {

        internal static readonly SingletonHolder1310 Instance;
    }

    internal sealed class SingletonHolder162
    {

        internal static readonly SingletonHolder162 Instance;
    }

    internal sealed class SingletonHolder182
    {

        /// <summary>
        /// Unlike the holders around it, this one names its slot Shared and marks it protected
        /// internal. The class is sealed, so no subclass can exist and the protected half adds no
        /// reach beyond the assembly.
        /// </summary>
        protected internal static readonly SingletonHolder182 Shared;
    }

    internal sealed class ObjectArrayHolder
    {
        /// <summary>
        /// Not readonly: any code in the assembly may replace the array or overwrite single
        /// elements, and every reader sees the change. It starts as null, so indexing it before the
        /// first store throws NullReferenceException.
        /// </summary>
        internal static object[] Items;
    }

    internal sealed class SingletonHolder282
    {


        internal static readonly SingletonHolder282 Instance;
    }

    internal sealed class SingletonHolder302
    {


        internal static readonly SingletonHolder302 Instance;
    }

    internal sealed class SingletonHolder322
    {


        internal static readonly SingletonHolder322 Instance;
    }

    internal sealed class SingletonHolder332
    {


        internal static readonly SingletonHolder332 Instance;
    }

    internal sealed class SingletonHolder342
    {


        internal static readonly SingletonHolder342 Instance;
    }

    internal sealed class SingletonHolder352
    {


        internal static readonly SingletonHolder352 Instance;
    }

    internal sealed class SingletonHolder392
    {


        internal static readonly SingletonHolder392 Instance;
    }

    internal sealed class SingletonHolder402
    {


        internal static readonly SingletonHolder402 Instance;
    }

    internal sealed class SingletonHolder412
    {


        internal static readonly SingletonHolder412 Instance;
    }

    internal sealed class SingletonHolder472
    {


        internal static readonly SingletonHolder472 Instance;
    }

    internal sealed class SingletonHolder482
    {


        internal static readonly SingletonHolder482 Instance;
    }

    internal sealed class SingletonHolder512
    {


        internal static readonly SingletonHolder512 Instance;
    }

    internal sealed class SingletonHolder532
    {


        internal static readonly SingletonHolder532 Instance;
    }

    internal sealed class SingletonHolder582
    {


        internal static readonly SingletonHolder582 Instance;
    }

    internal sealed class SingletonHolder592
    {


        internal static readonly SingletonHolder592 Instance;
    }

    internal sealed class SingletonHolder602
    {


        internal static readonly SingletonHolder602 Instance;
    }

    internal sealed class SingletonHolder612
    {


        internal static readonly SingletonHolder612 Instance;
    }

    internal sealed class SingletonHolder642
    {


        internal static readonly SingletonHolder642 Instance;
    }

    internal sealed class SingletonHolder652
    {


        internal static readonly SingletonHolder652 Instance;
    }

    internal sealed class SingletonHolder662
    {


        internal static readonly SingletonHolder662 Instance;
    }

    internal sealed class SingletonHolder682
    {


        internal static readonly SingletonHolder682 Instance;
    }

    internal sealed class SingletonHolder702
    {


        internal static readonly SingletonHolder702 Instance;
    }

    internal sealed class SingletonHolder722
    {


        internal static readonly SingletonHolder722 Instance;
    }

    internal sealed class SingletonHolder752
    {


        internal static readonly SingletonHolder752 Instance;
    }

    internal sealed class SingletonHolder802
    {


        internal static readonly SingletonHolder802 Instance;
    }

    internal sealed class SingletonHolder812
    {


        internal static readonly SingletonHolder812 Instance;
    }

    internal sealed class SingletonHolder832
    {


        internal static readonly SingletonHolder832 Instance;
    }

    internal sealed class SingletonHolder882
    {


        internal static readonly SingletonHolder882 Instance;
    }

    internal sealed class SingletonHolder902
    {


        internal static readonly SingletonHolder902 Instance;
    }

    internal sealed class SingletonHolder912
    {


        internal static readonly SingletonHolder912 Instance;
    }

    internal sealed class SingletonHolder942
    {


        internal static readonly SingletonHolder942 Instance;
    }

    internal sealed class FolderEntryListHolder
    {
        /// <summary>
        /// Writable shared List of FolderEntry, named with its full STFSPackage namespace because
        /// only IOPackage is imported above. It is null until assigned, and List&lt;T&gt; takes no
        /// locks of its own.
        /// </summary>
        internal static List<NorveTor.STFSPackage.FolderEntry> FolderEntries;
    }

    internal sealed class SingletonHolder952
    {


        internal static readonly SingletonHolder952 Instance;
    }

    internal sealed class SingletonHolder962
    {


        internal static readonly SingletonHolder962 Instance;
    }

    internal sealed class SingletonHolder1004
    {


        internal static readonly SingletonHolder1004 Instance;
    }

    internal sealed class SingletonHolder1014
    {

        internal static readonly SingletonHolder1014 Instance;
    }

    internal sealed class SingletonHolder1044
    {

        internal static readonly SingletonHolder1044 Instance;
    }

    internal sealed class SingletonHolder1064
    {

        internal static readonly SingletonHolder1064 Instance;
    }

    internal sealed class SingletonHolder1094
    {

        internal static readonly SingletonHolder1094 Instance;
    }

    internal sealed class SingletonHolder1134
    {

        internal static readonly SingletonHolder1134 Instance;
    }

    internal sealed class SingletonHolder1144
    {

        internal static readonly SingletonHolder1144 Instance;
    }

    internal static class ConstantsHolder
    {
        /// <summary>
        /// Despite the class name these are mutable static fields, not const values: each starts at
        /// zero and holds the last value stored. ShortCode is 16-bit unsigned, spanning 0 to 65535,
        /// so a cast such as (ushort)65536 stores 0.
        /// </summary>
        public static ushort ShortCode;
        /// <summary>
        /// 32-bit unsigned, spanning 0 to 4294967295. It is independent of ShortCode, and nothing
        /// here keeps the two in step.
        /// </summary>
        public static uint IntCode;
    }

    internal sealed class SingletonHolder1164
    {

        internal static readonly SingletonHolder1164 Instance;
    }

    internal sealed class SingletonHolder1174
    {

        internal static readonly SingletonHolder1174 Instance;
    }

    internal sealed class SingletonHolder1194
    {

        internal static readonly SingletonHolder1194 Instance;
    }

    internal sealed class DescriptorArrayHolder
    {
        /// <summary>
        /// Writable array of ValueSlot elements. It is null until some code stores an array; after
        /// that, anything holding the reference can read or replace elements in place.
        /// </summary>
        internal static ValueSlot[] Items;
    }

    internal sealed class StreamIOHolder
    {
        /// <summary>
        /// One StreamIO reference shared by the whole program. Every caller that reads this field
        /// gets the same object, so whatever state that object carries is seen by all of them.
        /// Assigning a new value only swaps the reference and does nothing to the object stored
        /// before.
        /// </summary>
        internal static StreamIO Stream;
    }

    internal sealed class SingletonHolder1244
    {

        internal static readonly SingletonHolder1244 Instance;
    }

    internal sealed class SingletonHolder1264
    {

        internal static readonly SingletonHolder1264 Instance;
    }

    internal sealed class SingletonHolder1274
    {

        internal static readonly SingletonHolder1274 Instance;
    }

    internal sealed class SingletonHolder1304
    {

        internal static readonly SingletonHolder1304 Instance;
    }

    internal sealed class SingletonHolder1344
    {

        internal static readonly SingletonHolder1344 Instance;
    }

    internal sealed class SingletonHolder1354
    {

        internal static readonly SingletonHolder1354 Instance;
    }

    internal sealed class SingletonHolder1374
    {

        internal static readonly SingletonHolder1374 Instance;
    }

    internal sealed class SingletonHolder1384
    {

        internal static readonly SingletonHolder1384 Instance;
    }

    internal sealed class SingletonHolder1394
    {

        internal static readonly SingletonHolder1394 Instance;
    }

    internal sealed class SingletonHolder1413
    {

        internal static readonly SingletonHolder1413 Instance;
    }

    internal sealed class SingletonHolder1422
    {

        internal static readonly SingletonHolder1422 Instance;
    }

    internal sealed class SingletonHolder1442
    {

        /// <summary>
        /// Like each Instance field in these holders it is internal, and the class is internal too,
        /// so only code in this assembly can name it.
        /// </summary>
        internal static readonly SingletonHolder1442 Instance;
    }
}
