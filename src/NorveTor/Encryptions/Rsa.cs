/*
 * Wraps RSACryptoServiceProvider to generate a key pair and to sign and verify, with PKCS#1 v1.5,
 * a hash the caller has already computed with SHA-1. Each call builds a fresh provider from the
 * given RSAParameters, so no key state is kept between calls.
 */
using System;
using System.Management;
using System.Security.Cryptography;

namespace NorveTor.Encryptions
{
    public class Rsa
    {
        public Rsa()
        {
        }

        public static RSAParameters CreateKeys()
        {
            CspParameters cspParams = new CspParameters();
            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider(cspParams);
            // Passing true includes the private parts, which GeneratePks1Signature needs;
            // SignatureVerify needs only Modulus and Exponent.
            return rsaProvider.ExportParameters(true);
        }

        public static byte[] GeneratePks1Signature(RSAParameters param, byte[] hash)
        {
            byte[] SignedHashValue;
            RSACryptoServiceProvider provider = new RSACryptoServiceProvider();

            try
            {
                // Import key parameters into RSA.
                provider.ImportParameters(param);
            }
            catch (Exception e)
            {
                // Rethrows as a plain Exception carrying only the message, so callers cannot catch
                // the original exception type.
                throw new Exception(e.Message);
            }

            // Create a new RSAPKCS1SignatureFormatter object 
            RSAPKCS1SignatureFormatter rsaFormatter =
              new RSAPKCS1SignatureFormatter();
            // Set the hash algorithm to SHA1.
            rsaFormatter.SetHashAlgorithm("SHA1");
            // Set the key for the signature.
            rsaFormatter.SetKey(provider);


            try
            {
                // Create a signature for HashValue and assign it to 
                // SignedHashValue.
                SignedHashValue = rsaFormatter.CreateSignature(hash);
            }
            catch
            {
                throw new Exception("Cannot create signature");
            }
            return SignedHashValue;
        }
        public static bool SignatureVerify(RSAParameters param, byte[] hash, byte[] signature)
        {
            RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
            RSAPKCS1SignatureDeformatter deformatter = new RSAPKCS1SignatureDeformatter();

            try
            {
                // Import key parameters into RSA.
                provider.ImportParameters(param);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            // Set the key for the signature.
            deformatter.SetHashAlgorithm("SHA1");
            deformatter.SetKey(provider);
            try
            {
                // A mismatched signature returns false. Only thrown errors, such as a wrong hash
                // length, reach the catch, which reuses the signing message text.
                return deformatter.VerifySignature(hash, signature);
            }
            catch
            {
                throw new Exception("Cannot create signature");
            }
        }
    }
}
