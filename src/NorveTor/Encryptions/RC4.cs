/*
 * Implements the RC4 stream cipher over byte arrays in place. Assigning Key copies the bytes and
 * runs the key schedule to fill a 256-entry SBox. Each transform call then XORs the requested
 * range with keystream while advancing i, j and the SBox, so successive calls continue one stream
 * rather than restarting it. Encryption and decryption are the same operation, and the Final
 * variants do exactly what TransformBlock does. Reset rebuilds the SBox from the stored key and
 * zeroes i and j to restart the keystream.
 */
using System;

namespace NorveTor.Encryptions
{
    public class RC4 : IDisposable, ICloneable
    {
        #region Private Parameters

        private uint[] SBox;
        /// <summary>
        /// Keystream positions carried between transform calls. The Key setter rebuilds SBox
        /// without touching them, and only Reset sets them back to 0.
        /// </summary>
        private int i, j;
        private byte[] key;

        #endregion

        #region Constructors and Functions

        public RC4()
        {
            key = new byte[0];
        }

        public RC4(ref byte[] Key)
        {
            this.Key = Key;
        }

        public byte[] Key
        {
            get { return key; }
            set
            {
                if ((value == null) ||
                    (value.Length == 0))
                {
                    throw new ArgumentException("Key cannot be empty or null");
                }

                // Clear previous entry
                if (key != null)
                {
                    key = new byte[0];
                }

                key = new byte[value.Length];
                System.Buffer.BlockCopy(value, 0, key, 0, value.Length);
                InitSBox();
                value = new byte[0];
            }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone copies i and j, and the arrays are cloned below, so the copy
            // continues from the same keystream position independently of the original.
            RC4 copy = (RC4)MemberwiseClone();

            // Give the copy its own state arrays
            if (SBox != null)
            {
                copy.SBox = (uint[])SBox.Clone();
            }
            if (key != null)
            {
                copy.key = (byte[])key.Clone();
            }

            return copy;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            SBox = new uint[0];
            key = new byte[0];
            System.GC.Collect(System.GC.GetGeneration(this));
        }

        #endregion

        #region Private Functions

        private void InitSBox()
        {
            // Check Key value
            if ((key == null) || (key.Length == 0))
            {
                throw new ArgumentException("Key cannot be empty or null");
            }

            // Clear previous SBox
            if (SBox != null)
            {
                SBox = new uint[0];
            }

            SBox = new uint[256];

            for (int i = 0; i <= 255; i += 1)
            {
                SBox[i] = (uint)i;
            }

            uint a = 0, b = 0;

            for (int i = 0; i <= 255; i += 1)
            {
                // Key bytes are cycled by i modulo the key length: with a 5-byte key, i = 7 uses
                // key[2].
                b = (b + SBox[i] + key[i % key.Length]) % 256;
                a = SBox[b];
                SBox[b] = SBox[i];
                SBox[i] = a;
            }
        }

        private void DoRC4(ref byte[] Buffer, int Index, int Length)
        {
            if ((Buffer == null) ||
                (Buffer.Length == 0) ||
                (Index > Buffer.Length) ||
                ((Index + Length) > Buffer.Length))
            {
                throw new ArgumentException("Size of Buffer is invalid");
            }

            uint a = 0, b = 0;

            // Touches Index through Index + Length - 1. A Length of 0 leaves the buffer unchanged,
            // but the check above still requires a non-empty buffer.
            for (int k = Index; k <= Index + Length - 1; k += 1)
            {
                i = (i + 1) % 256;
                j = (int)((j + SBox[i]) % 256);

                b = SBox[i];
                SBox[i] = SBox[j];
                SBox[j] = b;

                // SBox values stay below 256, so the sum is at most 510 and the modulo keeps the
                // lookup inside the table.
                Buffer[k] = (byte)(Buffer[k] ^ SBox[(SBox[i] + SBox[j]) % 256]);
            }
        }
        #endregion

        #region Public Functions
        public void TransformBlock(ref byte[] Data, int Index, int Count)
        {
            DoRC4(ref Data, Index, Count);
        }
        public void TransformBlock(ref byte[] Data, int Count)
        {
            TransformBlock(ref Data, 0, Count);
        }
        public void TransformBlock(ref byte[] Data)
        {
            TransformBlock(ref Data, 0, Data.Length);
        }
        public void TransformFinalBlock(ref byte[] Data, int Index, int Count)
        {
            DoRC4(ref Data, Index, Count);
        }
        public void TransformFinalBlock(ref byte[] Data, int Count)
        {
            TransformFinalBlock(ref Data, 0, Count);
        }
        public void TransformFinalBlock(ref byte[] Data)
        {
            TransformFinalBlock(ref Data, 0, Data.Length);
        }
        public void Reset()
        {
            i = 0;
            j = 0;
            InitSBox();
        }
        #endregion
    }
}
