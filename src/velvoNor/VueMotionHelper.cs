/*
 * Builds a URL-safe encrypted token: the caller's query string gets a session timestamp, is
 * AES-encrypted with a Base64 key from the GUI configuration, then is Base64- and URL-encoded.
 */
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Utils;
using System;
using System.Text;
using System.Web;

namespace Velneto.RISr2.velvoNor
{
    public class VueMotionHelper
    {
        public string GetEncryptedToken(string sParams)
        {
            // Local time is appended without a time zone; ASCII encoding turns any non-ASCII
            // character into '?'.
            string sSessionParams = sParams + "&session_time=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            byte[] data = System.Text.Encoding.ASCII.GetBytes(sSessionParams);
            byte[] encryptedTokenBytes = DoEncrypt(data);
            var encryptedToken = Convert.ToBase64String(encryptedTokenBytes);
            var encodedToken = HttpUtility.UrlEncode(encryptedToken);
            return encodedToken;

        }
        private byte[] DoEncrypt(byte[] data)
        {
            byte[] iv = new byte[16];
            string encryptedTokenKey = GUIConfiguration.getInstance().VueMotionEncryptedTokenKey;
            try
            {
                byte[] keyArrayBase64;

                // Any failure, from a key that is not valid Base64 to an error inside the AES
                // helper, ends in the catch and yields null.
                keyArrayBase64 = Convert.FromBase64String(encryptedTokenKey);
                AesHelper aes = new AesHelper(keyArrayBase64, iv);
                byte[] result = aes.Encrypt(data);

                return result;
            }
            catch (Exception)
            {
                //invalid key
                return null;
            }

        }


    }
}
