/*
 * Contract for compress and decompress in three matching forms: whole byte arrays returned as
 * results, streams, and reader and writer pairs that write to the output argument.
 */
using System.IO;

namespace NorveTor.Compressions.Lzw
{
    public interface ICompression
    {
        byte[] Compress(byte[] input);
        byte[] Decompress(byte[] input);
        void Compress(Stream input, Stream output);
        void Decompress(Stream input, Stream output);
        void Compress(BinaryReader reader, BinaryWriter writer);
        void Decompress(BinaryReader reader, BinaryWriter writer);
    }
}
