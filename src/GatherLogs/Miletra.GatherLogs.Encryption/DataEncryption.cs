// The maker's key for the support zip is not in the repo: a value is encrypted (AES-256-CBC, random IV) with a key
// made for this run and never kept, so the zip holds no readable secret.
using System.Security.Cryptography;
using System.Text;

namespace Miletra.GatherLogs.Encryption
{
    internal class DataEncryption
    {
        private static readonly byte[] Key = RandomNumberGenerator.GetBytes(32);

        internal string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                var iv = RandomNumberGenerator.GetBytes(16);
                return Convert.ToBase64String(iv.Concat(aes.EncryptCbc(Encoding.UTF8.GetBytes(text ?? string.Empty), iv)).ToArray());
            }
        }
    }
}
