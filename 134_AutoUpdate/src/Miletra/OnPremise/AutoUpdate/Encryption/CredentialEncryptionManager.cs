using Miletra.OnPremise.AutoUpdate.Utilities.Exceptions;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Security.Cryptography;

namespace Miletra.OnPremise.AutoUpdate.Encryption
{
    /// <summary>
    /// Decodes stored credentials.
    /// </summary>
    internal class CredentialEncryptionManager : ICredentialEncryptionManager
    {
        private readonly ILogger _logger;
        private readonly byte[] _keyFileContents;

        private readonly ConcurrentDictionary<int, AesEncryption> _encryptionByVersion = new();

        public CredentialEncryptionManager(ILogger<CredentialEncryptionManager> logger) : this(logger,
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                @"..\Key\Encryption.txt"))
        {
        }

        internal CredentialEncryptionManager(ILogger<CredentialEncryptionManager> logger, string keyFilePath)
        {
            _logger = logger;
            _keyFileContents = LoadKeyFile(keyFilePath);
        }

        public string DecodePassword(string encoded, int? keyHash, int encryptionVersion)
        {
            // no key hash means the credential was not encrypted with the key file
            if (!keyHash.HasValue)
            {
                return new XTeaEncryption(encryptionVersion: encryptionVersion).DecodePassword(encoded, keyHash);
            }

            if (_keyFileContents.Length == 0)
            {
                throw new DecryptionException("The credential is encrypted with the key file, which could not be loaded.");
            }

            return GetEncryption(encryptionVersion).DecodePassword(encoded, keyHash);
        }

        /// <summary>
        /// Whether the exception signals undecipherable data, rather than an infrastructure fault that must not be swallowed.
        /// </summary>
        internal static bool IsDecodeFailure(Exception ex)
        {
            return ex is ArgumentException or FormatException or CryptographicException or DecryptionException;
        }

        private AesEncryption GetEncryption(int encryptionVersion)
        {
            return _encryptionByVersion.GetOrAdd(encryptionVersion,
                version =>
                {
                    (byte[] key, int keyHash) = DeriveCredentialKey(_keyFileContents, version);
                    return new AesEncryption(key, keyHash);
                });
        }

        private byte[] LoadKeyFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return Array.Empty<byte>();
            }

            try
            {
                byte[] keyFileContents = File.ReadAllBytes(filePath);
                if (keyFileContents.Length != 0)
                {
                    return keyFileContents;
                }

                // nothing to decrypt with, so write a random key file
                WriteRandomKeyFile(filePath);
                return File.ReadAllBytes(filePath);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                _logger.LogWarning(ex, "Unable to read the key file {KeyFile}. Credentials encrypted with the key file cannot be decrypted.", filePath);
                return Array.Empty<byte>();
            }
        }

        internal static (byte[] Key, int KeyHash) DeriveCredentialKey(byte[] keyFileContents, int encryptionVersion)
        {
            using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(keyFileContents, CredentialPeppers.ForVersion(encryptionVersion), 10000))
            {
                byte[] key = deriveBytes.GetBytes(16);
                int keyHash = BitConverter.ToInt32(deriveBytes.GetBytes(4), 0);
                return (key, keyHash);
            }
        }

        private static void WriteRandomKeyFile(string filePath)
        {
            byte[] randomBytes = new byte[1024];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetNonZeroBytes(randomBytes);
            }

            string? directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory!);
            }

            using FileStream fileStream = File.OpenWrite(filePath);
            using BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            binaryWriter.Write(randomBytes);
        }
    }
}
