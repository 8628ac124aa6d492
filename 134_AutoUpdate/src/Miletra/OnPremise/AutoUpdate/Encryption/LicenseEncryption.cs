using System;
using System.Security.Cryptography;
using System.Text;

namespace Miletra.OnPremise.AutoUpdate.Encryption;

internal class LicenseEncryption
{
    private string _xmlKey = string.Empty;

    public LicenseEncryption()
    {
        _LoadKeyFile();
    }

    private static readonly UTF8Encoding Encoder = new UTF8Encoding();

    public bool Validate(string text, string signed)
    {
        using SHA256 sha256 = SHA256.Create();
        using RSA rsa = RSA.Create();
        byte[] data_bytes = Encoder.GetBytes(text);
        byte[] hash_bytes = sha256.ComputeHash(data_bytes);
        byte[] sig_bytes = Convert.FromBase64String(signed);

        rsa.FromXmlString(_xmlKey);
        RSAPKCS1SignatureDeformatter verifyDeformatter = new RSAPKCS1SignatureDeformatter(rsa);
        verifyDeformatter.SetHashAlgorithm("SHA256");
        return verifyDeformatter.VerifySignature(hash_bytes, sig_bytes);
    }

    private void _LoadKeyFile()
    {
        object[] args = new object[] { this };
        ResourceLoader.GetInvoker().Execute(ResourceLoader.GetResourceStream(), "", args);
    }
}
