namespace LS.Enums
{
    /// <summary>SNMPv3 authentication digest of a credential (tsysCredentials.AuthenticationDigest).</summary>
    public enum AuthenticationDigests { None = 0, MD5 = 1, SHA1 = 2, SHA256 = 3, SHA384 = 4, SHA512 = 5 }
}
