/*
 * Wraps Rijndael encryption and decryption of strings, byte arrays, ints and longs behind static
 * helpers that take the key and IV as arguments. Each helper builds its own RijndaelManaged with
 * the library defaults (CBC mode, PKCS7 padding, 16-byte blocks) and pushes its input through a
 * write-mode CryptoStream over a MemoryStream. No state is shared between calls. Numbers are
 * written least-significant byte first, and DecryptLong reads them back in that order.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NorveTor.Encryptions

{
    public sealed class AES
    {
        /// <summary>
        /// Set by the constructor to the ASCII bytes of a fixed literal, one byte per character.
        /// </summary>
        public byte[] _initVector;

        public AES()
        {

            var vector = Encoding.ASCII.GetBytes("IV_PLACEHOLDER_24_CHARS_");
            this._initVector = vector;
        }

        /// <summary>
        /// Encodes the text as UTF-16 (two bytes per character) before encrypting, so "ab" becomes
        /// 4 bytes and then one padded 16-byte block.
        /// </summary>
        public static byte[] EncryptString(string plaintext, byte[] key, byte[] iv)
        {

            var plaintextBytes = Encoding.Unicode.GetBytes(plaintext);
            var ms = new MemoryStream();
            var rijndael = new RijndaelManaged();
            rijndael.Key = key;
            rijndael.IV = iv;
            // Write mode means the cipher output collects in ms as input is written.
            var cs = new CryptoStream(ms, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(plaintextBytes, 0, plaintextBytes.Length);
            // Close flushes the final padded block into ms; reading ms before this would miss the
            // last block. ToArray still works on the closed MemoryStream.
            cs.Close();
            return ms.ToArray();
        }

        public static byte[] DecryptString(string plaintext, byte[] key, byte[] iv)
        {
            // The string's UTF-16 bytes are treated as ciphertext, so their length must be a whole
            // number of blocks. Otherwise Close throws, and that exception is not caught here.
            var ptbytes = Encoding.Unicode.GetBytes(plaintext);
            var ms = new MemoryStream();
            var rijndael = new RijndaelManaged();
            rijndael.Key = key;
            rijndael.IV = iv;
            var cs = new CryptoStream(ms, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(ptbytes, 0, ptbytes.Length);
            cs.Close();
            return ms.ToArray();
        }

        /// <summary>
        /// Same pipeline as EncryptString, with the caller's bytes used as they are.
        /// </summary>
        public static byte[] EncryptByte(byte[] content, byte[] key, byte[] iv)
        {
            var ms = new MemoryStream();
            var rijndael = new RijndaelManaged();
            rijndael.Key = key; rijndael.IV = iv;
            var cs = new CryptoStream(ms, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(content, 0, content.Length);
            cs.Close();
            return ms.ToArray();
        }

        public static byte[] DecryptByte(byte[] content, byte[] key, byte[] iv)
        {
            var ms = new MemoryStream();
            var rijndael = new RijndaelManaged();
            rijndael.Key = key;
            rijndael.IV = iv;
            var cs = new CryptoStream(ms, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(content, 0, content.Length);
            cs.Close();
            return ms.ToArray();
        }

        public static byte[] EncryptInt(int plaintext, byte[] key, byte[] iv)
        {
            var ptbytes = new byte[4];
            for (var i = 0; i < ptbytes.Length; i += 1)
            {
                // Little-endian split: 0x01020304 gives bytes 04 03 02 01.
                ptbytes[i] = (byte)((plaintext >> (8 * i)) & 0xFF);
            }
            var ms = new MemoryStream();
            var rijndael = new RijndaelManaged();
            rijndael.Key = key;
            rijndael.IV = iv;
            var cs = new CryptoStream(ms, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(ptbytes, 0, ptbytes.Length);
            cs.Close();
            return ms.ToArray();
        }

        public static byte[] EncryptLong(long plaintext, byte[] key, byte[] iv)
        {
            var ptbytes = new byte[8];
            for (var i = 0; i < ptbytes.Length; i += 1)
            {
                ptbytes[i] = (byte)((plaintext >> (8 * i)) & 0xFF);
            }
            var ms = new MemoryStream();
            var rijndael = new RijndaelManaged();
            rijndael.Key = key;
            rijndael.IV = iv;
            var cs = new CryptoStream(ms, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(ptbytes, 0, ptbytes.Length);
            cs.Close();
            return ms.ToArray();
        }

        /// <summary>
        /// Reverses EncryptLong's byte order, whatever length the decrypted output has.
        /// </summary>
        public static long DecryptLong(byte[] ptbytes, byte[] key, byte[] iv)
        {
            long plaintext = 0;
            var ms = new MemoryStream();
            var rijndael = new RijndaelManaged();
            rijndael.Key = key;
            rijndael.IV = iv;
            var cs = new CryptoStream(ms, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(ptbytes, 0, ptbytes.Length);
            cs.Close();
            var decrypted = ms.ToArray();
            // Walking from the last byte to the first and shifting left leaves decrypted[0] in the
            // lowest byte. Bytes 04 03 02 01 give 0x01020304. A 4-byte result, such as from
            // EncryptInt, yields a value from 0 to 2^32-1.
            for (var i = 0; i < decrypted.Length; i += 1)
            {
                plaintext = plaintext << 8;
                plaintext |= decrypted[decrypted.Length - 1 - i];
            }

            return plaintext;
        }

        /// <summary>
        /// On success the plaintext bytes are decoded as UTF-16, matching EncryptString's encoding.
        /// </summary>
        public static string DecryptString(byte[] ptbytes, byte[] key, byte[] iv)
        {
            try
            {
                var ms = new MemoryStream();
                var rijndael = new RijndaelManaged();
                rijndael.Key = key;
                rijndael.IV = iv;
                var cs = new CryptoStream(ms, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(ptbytes, 0, ptbytes.Length);
                cs.Close();
                return Encoding.Unicode.GetString(ms.ToArray());
            }
            catch
            {
                // Any failure, such as a wrong key or bad padding, makes the method return the
                // input bytes decoded as UTF-16 instead of throwing.
                return Encoding.Unicode.GetString(ptbytes);
            }
        }
    }
}
