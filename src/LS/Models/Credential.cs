namespace LS.Models
{
    /// <summary>A stored scanning credential (tsysCredentials) as the forms list and edit it; secrets are never read back.</summary>
    public class Credential
    {
        public int CredId { get; set; }
        public string CredName { get; set; }
        public Enums.CredentialType CredType { get; set; }
        public string Username { get; set; }
        public Enums.SshCredentialSubType SshSubType { get; set; }
        public string AzureApplicationId { get; set; }
        public string IntuneApplicationId { get; set; }
        public string CertificateThumbprint { get; set; }
        public string Context { get; set; }
        public int Flags { get; set; }
        public string LapsGpo { get; set; }
        public string LapsServer { get; set; }
        public string SccmServer { get; set; }
        public string ApiURL { get; set; }
        public Enums.AuthenticationDigests AuthenticationDigest { get; set; }
        public Enums.PrivacyProtocols PrivacyProtocol { get; set; }
    }
}
