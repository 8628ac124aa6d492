/*
 * Declares nullable password decoding, keyed by an optional key hash and a version.
 */
namespace Miletra.OnPremise.AutoUpdate.Encryption;

internal interface ICredentialEncryptionManager
{
    string? DecodePassword(string? encoded, int? keyHash, int encryptionVersion);
}
