/*
 * Encrypts bytes with AES in CBC mode and PKCS7 padding under the key and IV given at
 * construction; each call builds its own Aes object.
 */
using System.IO;
using System.Security.Cryptography;

namespace Velneto.RISr2.Lib.util
{
    /// <summary>
    /// AES (CBC, PKCS7 padding) with a given key and IV.
    /// </summary>
    public class AesHelper
    {
        private readonly byte[] mKey;
        private readonly byte[] mIV;

        public AesHelper(byte[] key, byte[] iv)
        {
            mKey = key;
            mIV = iv;
        }

        public byte[] Encrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform enc = aes.CreateEncryptor(mKey, mIV))
                using (MemoryStream ms = new MemoryStream())
                {
                    // Disposing the CryptoStream writes the final padded block before ToArray
                    // reads the stream, so 20 input bytes give 32 output bytes and 16 give 32.
                    using (CryptoStream cs = new CryptoStream(ms, enc, CryptoStreamMode.Write))
                        cs.Write(data, 0, data.Length);
                    return ms.ToArray();
                }
            }
        }
    }
}
