namespace LS.Enums
{
    /// <summary>How an SSH credential signs in: user and password, or a private key (the scanning service: an SSHKey makes it a key credential).</summary>
    public enum SshCredentialSubType { None = 0, Ssh = 1, SshCertificate = 2 }
}
