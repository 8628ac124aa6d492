using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;

namespace Miletra.OnPremise.AutoUpdate.Encryption
{
    /// <summary>
    /// This encoder uses an XTEA encryption with a constant key depending on the <see cref="CredentialPeppers" />
    /// </summary>
    internal class XTeaEncryption : IPasswordEncoder
    {
        private bool _padded;

        private static uint Delta;
        private static uint Xn;
        private readonly byte[] _pepper;

        public XTeaEncryption(bool padded = true, int encryptionVersion = 0)
        {
            _padded = padded;
            _pepper = CredentialPeppers.ForVersion(encryptionVersion);
        }

        static XTeaEncryption()
        {
            SetupXTea();
        }

        private static uint[] Uint32FromBytes(byte[] key, byte[] iv)
        {
            object[] args = new object[] { key, iv };
            return (uint[])ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "*rl0:qYU'R", args);
        }

        private static byte[] Encrypt(string plainText, byte[] Key, byte[] iv)
        {
            object[] args = new object[] { plainText, Key, iv };
            return (byte[])ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "0`V(LqYU'J", args);
        }
        
        private static string Decrypt(byte[] cipherText, byte[] Key, byte[] iv)
        {
            object[] args = new object[] { cipherText, Key, iv };
            return (string)ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "\\c;U+qYU'A", args);
        }
        
        private static void XTeaEncipher(uint[] v, uint[] K)
        {
            uint y = v[0], z = v[1], sum = 0;

            for (uint i = 0; i < Xn; i++) {
                y += (((z << 4) ^ (z >> 5)) + z) ^ (sum + K[sum & 3]);
                sum += Delta;
                z += (((y << 4) ^ (y >> 5)) + y) ^ (sum + K[(sum >> 11) & 3]);
            }

            v[0] = y;
            v[1] = z;
        }
    
        private static void XTeaDecipher(uint[] v, uint[] K)
        {
            uint sum= Delta * Xn, y = v[0], z = v[1];

            for (uint i = 0; i < Xn; i++) {
                z -= (((y << 4) ^ (y >> 5)) + y) ^ (sum + K[(sum >> 11) & 3]);
                sum -= Delta;
                y -= (((z << 4) ^ (z >> 5)) + z) ^ (sum + K[sum & 3]);
            }

            v[0] = y;
            v[1] = z;
        }

        private static void SetupXTea()
        {
            ResourceLoader.GetInvoker().Execute(ResourceLoader.GetResourceStream(), "", null);
        }

        public string EncodePassword(string password)
        {
            object[] args = new object[] { this, password };
            return (string)ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "#lji$qYU'\\", args);
        }

        /// <inheritdoc cref="EncodePassword(string)"/>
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
            return (bool)ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "lMpe\\qYU'K", args);
        }

        /// <inheritdoc />
        public string DecodePassword(string encoded, int? keyHash)
        {
            object[] args = new object[] { this, encoded, keyHash };
            return (string)ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "56(QZqYU'C", args);
        }
    }
}
