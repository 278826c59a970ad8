/*
 * Wraps one HMACMD5 instance, created with a random key, so callers can replace the key and hash a
 * whole buffer or a slice with the same keyed object across calls.
 */
using System;
using System.Security.Cryptography;

namespace NorveTor.Algorithms
{
    public class Hmacmd5
    {
        readonly HMACMD5 hmac;

        public Hmacmd5()
        {
            hmac = new HMACMD5();
        }

        public byte[] Key
        {
            get { return hmac.Key; }
            set
            {
                // A null key is ignored, so the previous key stays in place.
                if (value != null)
                    hmac.Key = value;
            }
        }

        public byte[] Compute(Byte[] buffer, long offset, int length)
        {
            return hmac.ComputeHash(buffer, (int) offset, length);
        }

        public byte[] Compute(Byte[] buffer)
        {
            return hmac.ComputeHash(buffer);
        }
    }
}
