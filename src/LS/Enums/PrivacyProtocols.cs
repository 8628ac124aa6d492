namespace LS.Enums
{
    /// <summary>SNMPv3 privacy protocol of a credential (tsysCredentials.PrivacyProtocol).</summary>
    public enum PrivacyProtocols { None = 0, DES = 1, TripleDES = 2, AES128 = 3, AES192 = 4, AES256 = 5 }
}
