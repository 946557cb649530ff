using System.Security.Cryptography;
using System.Text;

namespace BRAVEDOR.FenlaRex.SkillPro.Process.Security
{
    /// <summary>
    /// One-way encryption of the analyst's password, as it is stored and looked up.
    /// </summary>
    public class Encryption
    {
        /// <summary>
        /// The SHA-256 hash of the text, as 64 hexadecimal characters; the same text always gives
        /// the same result.
        /// </summary>
        public static string StrongEncryption(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                StringBuilder hash = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    hash.Append(b.ToString("x2"));
                }
                return hash.ToString();
            }
        }
    }
}
