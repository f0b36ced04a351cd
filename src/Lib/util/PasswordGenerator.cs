using System;
using System.Security.Cryptography;
using System.Text;

namespace Velneto.RISr2.Lib.util
{
    /// <summary>
    /// The stored form of a RIS password: a one-way hash, never the password itself.
    /// </summary>
    public static class PasswordGenerator
    {
        /// <summary>
        /// Base64 of SHA-256 over the user ID (upper case, since IDs are case-insensitive), a
        /// separator and the password (case-sensitive). The user ID salts the hash, so two users
        /// with the same password store different values.
        /// </summary>
        public static string GeneratePassword(string user, string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((user ?? "").ToUpperInvariant() + "\n" + (password ?? "")));
                return Convert.ToBase64String(hash);
            }
        }
    }
}
