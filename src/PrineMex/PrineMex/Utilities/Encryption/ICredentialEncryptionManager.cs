// Decoding a stored credential (the warranty API key and secret) with the credential encryption of its hash.
namespace PrineMex.Utilities.Encryption;

public partial interface ICredentialEncryptionManager
{
    /// <summary>The decoded text; null when it cannot be decoded (the decoding's keys are the maker's and stay hidden, so
    /// today every value ends here and the warranty jobs treat the credentials as missing).</summary>
    public string TryDecodePassword(string encoded, dynamic hash)
    {
        try
        {
            return CredentialEncryption.DecodePassword(encoded, (int?)hash);
        }
        catch (System.Exception exception)
        {
            PrineMex.Logging.Logger.DBG(exception, "Could not decode a stored credential");
            return null;
        }
    }
}
