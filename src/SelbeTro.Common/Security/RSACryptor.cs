/*
 * Encrypts and decrypts strings with an RSA key given as XML by splitting the UTF-32 text into
 * OAEP-sized blocks, and checks SHA-1 PKCS#1 signatures with a public key. EncryptString and
 * DecryptString work as a pair with the same key size, because decryption relies on each block's
 * fixed Base64 length and undoes the byte reversal done during encryption.
 */
using System;
using System.Text;
using System.Collections;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.Security
{
    public class RSACryptor
    {
        public const int DEFAULT_KEY_SIZE = 1024;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncryptString(string inputString, int dwKeySize, string xmlString)
        {
            RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(dwKeySize);
            rsaCryptoServiceProvider.FromXmlString(xmlString);
            int keySize = dwKeySize / 8;
            byte[] bytes = UTF32Encoding.UTF32.GetBytes(inputString);
            // OAEP with SHA-1 reserves 42 bytes of each block, so a 1024-bit key (128 bytes)
            // carries 86 bytes per block, about 21 UTF-32 characters.
            int maxLength = keySize - 42;
            int dataLength = bytes.Length;
            int iterations = dataLength / maxLength;
            StringBuilder stringBuilder = new StringBuilder();
            // The loop runs iterations + 1 times: 100 characters give 400 bytes, and 400 / 86 = 4,
            // so five blocks of 86, 86, 86, 86 and 56 bytes; an exact multiple ends with an empty
            // block.
            for (int i = 0; i <= iterations; i++)
            {
                byte[] tempBytes = new byte[dataLength - maxLength * i > maxLength ?
                               maxLength : dataLength - maxLength * i];
                Buffer.BlockCopy(bytes, maxLength * i, tempBytes, 0, tempBytes.Length);
                byte[] encryptedBytes = rsaCryptoServiceProvider.Encrypt(tempBytes, true);
                Array.Reverse(encryptedBytes);
                stringBuilder.Append(Convert.ToBase64String(encryptedBytes));
            }
            return stringBuilder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecryptString(string inputString, int dwKeySize, string xmlString)
        {
            RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(dwKeySize);
            rsaCryptoServiceProvider.FromXmlString(xmlString);
            // Each encrypted block is one key length long, so its Base64 text is the key bytes
            // rounded up to a multiple of three, times four thirds: 128 bytes give 172 characters,
            // so five blocks give 860.
            int base64BlockSize = ((dwKeySize / 8) % 3 != 0) ?
              (((dwKeySize / 8) / 3) * 4) + 4 : ((dwKeySize / 8) / 3) * 4;
            int iterations = inputString.Length / base64BlockSize;
            ArrayList arrayList = new ArrayList();
            for (int i = 0; i < iterations; i++)
            {
                byte[] encryptedBytes = Convert.FromBase64String(
                     inputString.Substring(base64BlockSize * i, base64BlockSize));
                Array.Reverse(encryptedBytes);
                arrayList.AddRange(rsaCryptoServiceProvider.Decrypt(encryptedBytes, true));
            }
            return UTF32Encoding.UTF32.GetString(arrayList.ToArray(
              Type.GetType("System.Byte")) as byte[]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VerifyByPubKey(string chiperString, string source, string pubKey)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                try
                {
                    rsa.FromXmlString(pubKey);
                    RSAPKCS1SignatureDeformatter deformatter = new RSAPKCS1SignatureDeformatter(rsa);

                    deformatter.SetHashAlgorithm("SHA1");
                    byte[] rgbSignature = Convert.FromBase64String(chiperString);
                    SHA1Managed sha = new SHA1Managed();
                    // The signature is checked over the SHA-1 hash of the source's ASCII bytes;
                    // any exception from a malformed key or Base64 signature makes the method
                    // return false.
                    byte[] rgbHash = sha.ComputeHash(Encoding.ASCII.GetBytes(source));
                    return deformatter.VerifySignature(rgbHash, rgbSignature);
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
