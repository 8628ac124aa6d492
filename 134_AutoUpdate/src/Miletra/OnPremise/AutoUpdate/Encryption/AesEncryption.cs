using System.IO;
using System.Security.Cryptography;

namespace Miletra.OnPremise.AutoUpdate.Encryption
{
    internal class AesEncryption : IPasswordEncoder
    {
        private byte[] _encryptionKey;
        private int _keyHash;

        /// <summary>
        /// Create AES Encryption object
        /// </summary>
        public AesEncryption(byte[] key, int hash)
        {
            _encryptionKey = key;
            _keyHash = hash;
        }

        private static byte[] Encrypt(string plainText, byte[] Key, byte[] iv)
        {
            object[] args = new object[] { plainText, Key, iv };
            return (byte[])ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "irArTqYU'*", args);
        }

        private static string Decrypt(byte[] cipherText, byte[] Key, byte[] iv)
        {
            object[] args = new object[] { cipherText, Key, iv };
            return (string)ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "7fWDbqYU'+", args);
        }

        private static string TransformNaive(byte[] data, Aes aes, PaddingMode padding)
        {
            string decryptedText = string.Empty;
            try
            {
                aes.Padding = padding;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    using (MemoryStream ms = new MemoryStream(data))
                    {
                        using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader sr = new StreamReader(cs))
                            {
                                decryptedText = sr.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return decryptedText;
        }

        public string EncodePassword(string password)
        {
            object[] args = new object[] { this, password };
            return (string)ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "[K$1'qYU'-", args);
        }

        public string EncodePassword(string password, out int? keyHash)
        {
            object[] args = new object[] { this, password, default(int?) };
            ResourceInvoker invoker = ResourceLoader.GetInvoker();
            Stream resourceStream = ResourceLoader.GetResourceStream();
            try
            {
                return (string)invoker.Invoke(resourceStream, "", args);
            }
            finally
            {
                keyHash = (int?)args[2];
            }
        }

        /// <inheritdoc />
        public bool CanDecodeWithKeyHash(int? keyHash)
        {
            object[] args = new object[] { this, keyHash };
            return (bool)ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "I/j-CqYU'P", args);
        }

        /// <inheritdoc />
        public string DecodePassword(string encoded, int? keyHash)
        {
            object[] args = new object[] { this, encoded, keyHash };
            return (string)ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "^&S$/qYU'U", args);
        }

        public static byte[] SymmetricEncrypt(byte[] dataToEncrypt, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return aes.EncryptCbc(dataToEncrypt, iv);
            }
        }

        public static byte[] SymmetricDecrypt(byte[] dataToDecrypt, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return aes.DecryptCbc(dataToDecrypt, iv);
            }
        }
    }
}
