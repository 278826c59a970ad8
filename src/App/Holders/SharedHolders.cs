/*
 * Declares more sealed holder classes, each with static readonly fields typed as the class itself.
 * Most of these fields are named Shared and marked protected internal, some are named Instance and
 * marked internal, and several classes carry both. Every class is sealed, so no type can derive
 * from any of them, and protected internal gives the same reach as internal. No field has an
 * initializer and no class declares a static constructor, so each field reads as null. Being
 * readonly, the fields could be set only by such an initializer or constructor inside their own
 * class.
 */
namespace App.Holders
{
    /// <summary>
    /// The slot is read as SingletonHolder0310.Shared from anywhere in the assembly, with no object
    /// of the class needed, and every reader gets the same reference.
    /// </summary>
    internal sealed class SingletonHolder0310
    {

        /// <summary>
        /// This is protected internal on a static field of a sealed class. No subclass can exist,
        /// so access is decided by the internal half alone.
        /// </summary>
        protected internal static readonly SingletonHolder0310 Shared;
    }

    internal sealed class SingletonHolder0410
    {

        protected internal static readonly SingletonHolder0410 Shared;
    }

    internal sealed class SingletonHolder0510
    {

        protected internal static readonly SingletonHolder0510 Shared;
    }

    internal sealed class SingletonHolder0710
    {

        protected internal static readonly SingletonHolder0710 Shared;
    }

    internal sealed class SingletonHolder08
    {

        protected internal static readonly SingletonHolder08 Shared;
    }

    internal sealed class SingletonHolder0910
    {

        protected internal static readonly SingletonHolder0910 Shared;
    }

    internal sealed class SingletonHolder1010
    {

        protected internal static readonly SingletonHolder1010 Shared;
    }

    internal sealed class SingletonHolder1210
    {

        protected internal static readonly SingletonHolder1210 Shared;
    }

    /// <summary>
    /// Here the slot is named Instance and is plain internal, the form used by most of the instance
    /// holders. Code that looks for Shared on this class will not find it, because only this one
    /// field is declared.
    /// </summary>
    internal sealed class SingletonHolder147
    {


        internal static readonly SingletonHolder147 Instance;
    }

    internal sealed class SingletonHolder152
    {

        protected internal static readonly SingletonHolder152 Shared;
    }

    internal sealed class SingletonHolder172
    {

        protected internal static readonly SingletonHolder172 Shared;
    }

    internal sealed class SingletonHolder192
    {


        /// <summary>
        /// This class carries two self-typed slots. Neither is initialized, so both read as null,
        /// and nothing here requires them to refer to the same object.
        /// </summary>
        internal static readonly SingletonHolder192 Instance;

        /// <summary>
        /// This is a distinct field from Instance above: storing into one would leave the other
        /// unchanged.
        /// </summary>
        protected internal static readonly SingletonHolder192 Shared;
    }

    internal sealed class SingletonHolder212
    {

        /// <summary>
        /// Shared is declared before Instance here, the reverse of SingletonHolder192. With no
        /// initializers, the declaration order changes nothing observable.
        /// </summary>
        protected internal static readonly SingletonHolder212 Shared;

        internal static readonly SingletonHolder212 Instance;
    }

    internal sealed class SingletonHolder222
    {

        protected internal static readonly SingletonHolder222 Shared;
    }

    internal sealed class SingletonHolder232
    {

        protected internal static readonly SingletonHolder232 Shared;
    }

    internal sealed class SingletonHolder242
    {

        protected internal static readonly SingletonHolder242 Shared;
    }

    internal sealed class SingletonHolder252
    {

        protected internal static readonly SingletonHolder252 Shared;
    }

    internal sealed class SingletonHolder262
    {

        protected internal static readonly SingletonHolder262 Shared;
    }

    internal sealed class SingletonHolder272
    {


        /// <summary>
        /// Only an internal Instance slot is declared for this holder; it has no Shared member.
        /// </summary>
        internal static readonly SingletonHolder272 Instance;
    }

    internal sealed class SingletonHolder292
    {

        protected internal static readonly SingletonHolder292 Shared;
    }

    internal sealed class SingletonHolder312
    {

        protected internal static readonly SingletonHolder312 Shared;
    }

    internal sealed class SingletonHolder362
    {

        protected internal static readonly SingletonHolder362 Shared;

        internal static readonly SingletonHolder362 Instance;
    }

    internal sealed class SingletonHolder372
    {

        protected internal static readonly SingletonHolder372 Shared;
    }

    internal sealed class SingletonHolder382
    {

        protected internal static readonly SingletonHolder382 Shared;
    }

    internal sealed class SingletonHolder422
    {


        internal static readonly SingletonHolder422 Instance;
    }

    internal sealed class SingletonHolder432
    {


        internal static readonly SingletonHolder432 Instance;
    }

    internal sealed class SingletonHolder442
    {


        internal static readonly SingletonHolder442 Instance;

        protected internal static readonly SingletonHolder442 Shared;
    }

    internal sealed class SingletonHolder452
    {


        internal static readonly SingletonHolder452 Instance;
    }

    internal sealed class SingletonHolder462
    {


        internal static readonly SingletonHolder462 Instance;
    }

    internal sealed class SingletonHolder492
    {

        protected internal static readonly SingletonHolder492 Shared;
    }

    /// <summary>
    /// Same shape as the surrounding Shared holders: one protected internal static readonly field
    /// of its own type and nothing else.
    /// </summary>
    internal sealed class SingletonHolder50
    {

        protected internal static readonly SingletonHolder50 Shared;
    }

    internal sealed class SingletonHolder522
    {

        protected internal static readonly SingletonHolder522 Shared;
    }

    internal sealed class SingletonHolder542
    {

        protected internal static readonly SingletonHolder542 Shared;
    }

    internal sealed class SingletonHolder552
    {

        protected internal static readonly SingletonHolder552 Shared;
    }

    internal sealed class SingletonHolder562
    {

        protected internal static readonly SingletonHolder562 Shared;
    }

    internal sealed class SingletonHolder572
    {

        protected internal static readonly SingletonHolder572 Shared;
    }

    internal sealed class SingletonHolder622
    {

        protected internal static readonly SingletonHolder622 Shared;
    }

    internal sealed class SingletonHolder632
    {

        protected internal static readonly SingletonHolder632 Shared;

        /// <summary>
        /// Second slot of SingletonHolder632, separate from Shared above. Code that reads one name
        /// gets nothing from a store into the other.
        /// </summary>
        internal static readonly SingletonHolder632 Instance;
    }

    internal sealed class SingletonHolder672
    {

        protected internal static readonly SingletonHolder672 Shared;
    }

    internal sealed class SingletonHolder692
    {

        protected internal static readonly SingletonHolder692 Shared;
    }

    internal sealed class SingletonHolder712
    {

        protected internal static readonly SingletonHolder712 Shared;
    }

    internal sealed class SingletonHolder732
    {


        /// <summary>
        /// In this holder Instance comes first and Shared second. As with the other paired holders,
        /// the two fields are unrelated slots that both read as null.
        /// </summary>
        internal static readonly SingletonHolder732 Instance;

        protected internal static readonly SingletonHolder732 Shared;
    }

    internal sealed class SingletonHolder742
    {

        protected internal static readonly SingletonHolder742 Shared;
    }

    internal sealed class SingletonHolder762
    {

        protected internal static readonly SingletonHolder762 Shared;
    }

    internal sealed class SingletonHolder772
    {

        protected internal static readonly SingletonHolder772 Shared;
    }

    internal sealed class SingletonHolder782
    {

        protected internal static readonly SingletonHolder782 Shared;
    }

    internal sealed class SingletonHolder792
    {

        protected internal static readonly SingletonHolder792 Shared;
    }

    internal sealed class SingletonHolder822
    {

        protected internal static readonly SingletonHolder822 Shared;

        internal static readonly SingletonHolder822 Instance;
    }

    internal sealed class SingletonHolder842
    {

        protected internal static readonly SingletonHolder842 Shared;


        /// <summary>
        /// The blank line before this field separates nothing; SingletonHolder842 still has exactly
        /// the two self-typed slots, Shared and Instance.
        /// </summary>
        internal static readonly SingletonHolder842 Instance;
    }

    internal sealed class SingletonHolder852
    {

        protected internal static readonly SingletonHolder852 Shared;
    }

    internal sealed class SingletonHolder862
    {

        protected internal static readonly SingletonHolder862 Shared;
    }

    internal sealed class SingletonHolder872
    {

        protected internal static readonly SingletonHolder872 Shared;
    }

    internal sealed class SingletonHolder892
    {

        protected internal static readonly SingletonHolder892 Shared;
    }

    internal sealed class SingletonHolder922
    {

        protected internal static readonly SingletonHolder922 Shared;
    }

    internal sealed class SingletonHolder932
    {

        protected internal static readonly SingletonHolder932 Shared;
    }

    internal sealed class SingletonHolder972
    {

        protected internal static readonly SingletonHolder972 Shared;
    }

    internal sealed class SingletonHolder992
    {

        protected internal static readonly SingletonHolder992 Shared;
    }

    internal sealed class SingletonHolder1024
    {
        /// <summary>
        /// Shared is declared ahead of Instance. Both are self-typed readonly statics with no
        /// initializer, so each reads as null until this class itself sets it.
        /// </summary>
        protected internal static readonly SingletonHolder1024 Shared;


        internal static readonly SingletonHolder1024 Instance;

    }

    internal sealed class SingletonHolder1034
    {

        protected internal static readonly SingletonHolder1034 Shared;
    }

    internal sealed class SingletonHolder1054
    {

        protected internal static readonly SingletonHolder1054 Shared;
    }

    internal sealed class SingletonHolder1074
    {

        protected internal static readonly SingletonHolder1074 Shared;
    }

    internal sealed class SingletonHolder1084
    {

        protected internal static readonly SingletonHolder1084 Shared;
    }

    internal sealed class SingletonHolder1104
    {

        protected internal static readonly SingletonHolder1104 Shared;
    }

    internal sealed class SingletonHolder1114
    {

        protected internal static readonly SingletonHolder1114 Shared;
    }

    internal sealed class SingletonHolder1124
    {

        protected internal static readonly SingletonHolder1124 Shared;
    }

    internal sealed class SingletonHolder1184
    {

        protected internal static readonly SingletonHolder1184 Shared;
    }

    internal sealed class SingletonHolder1204
    {

        protected internal static readonly SingletonHolder1204 Shared;
    }

    internal sealed class SingletonHolder1234
    {

        protected internal static readonly SingletonHolder1234 Shared;
    }

    internal sealed class SingletonHolder1254
    {

        protected internal static readonly SingletonHolder1254 Shared;
    }

    internal sealed class SingletonHolder1284
    {

        protected internal static readonly SingletonHolder1284 Shared;
    }

    internal sealed class SingletonHolder1294
    {

        protected internal static readonly SingletonHolder1294 Shared;
    }

    internal sealed class SingletonHolder1314
    {

        protected internal static readonly SingletonHolder1314 Shared;
    }

    internal sealed class SingletonHolder1324
    {

        protected internal static readonly SingletonHolder1324 Shared;
    }

    internal sealed class SingletonHolder1334
    {

        protected internal static readonly SingletonHolder1334 Shared;
    }

    internal sealed class SingletonHolder1364
    {

        protected internal static readonly SingletonHolder1364 Shared;
    }

    /// <summary>
    /// Same single protected internal Shared slot as its neighbours. The class is internal, so the
    /// field is out of reach to other assemblies.
    /// </summary>
    internal sealed class SingletonHolder1403
    {

        protected internal static readonly SingletonHolder1403 Shared;
    }

    internal sealed class SingletonHolder1432
    {

        /// <summary>
        /// Readonly, so beyond this class's own type initialization no ordinary code can assign it.
        /// Readers elsewhere in the assembly see null.
        /// </summary>
        protected internal static readonly SingletonHolder1432 Shared;
    }
}
