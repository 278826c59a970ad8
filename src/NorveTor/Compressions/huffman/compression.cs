/*
 * Two callbacks that take no arguments and return nothing, so handlers get no data.
 */
namespace NorveTor.Compressions.huffman
{
    public delegate void PercentCompletedEventHandler();
    public delegate void WrongPasswordEventHandler();
}
