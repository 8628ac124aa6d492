// Stand-in for Rebex.Net.SshPrivateKey (Rebex SSH, a paid library): a private key parsed from its text form
// (OpenSSH/PEM/PuTTY as SSH.NET reads them), handed on to SSH.NET's PrivateKeyFile.
using Renci.SshNet;

namespace Rebex.Net;

public class SshPrivateKey
{
    public SshPrivateKey(byte[] keyData, string password)
    {
        using var stream = new MemoryStream(keyData);
        KeyFile = string.IsNullOrEmpty(password) ? new PrivateKeyFile(stream) : new PrivateKeyFile(stream, password);
    }

    public PrivateKeyFile KeyFile { get; }
}
