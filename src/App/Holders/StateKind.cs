/*
 * Enum with three members; Option0 is zero, so default values equal it.
 */
namespace App.Holders
{
    internal enum StateKind
    {
        Option0,
        Option1,
        Option2,
    }
}
