using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace PrineMex.Utilities.Security;

/// <summary>Makes the service's communication certificate: a self-signed RSA certificate for this machine, saved as a password-protected PFX.</summary>
public static class SslScriptGenerator
{
    public static async Task GenerateSslCertificate(string certificatePath, string certificateName, string password)
    {
        FilePermissionHelper.EnsureHardenedDirectory(certificatePath);
        using var rsa = RSA.Create(2048);
        var host = Dns.GetHostName();
        var request = new CertificateRequest("CN=" + host, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var san = new SubjectAlternativeNameBuilder();
        san.AddDnsName(host);
        san.AddDnsName("localhost");
        san.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(san.Build());
        request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, false));
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(10));
        await File.WriteAllBytesAsync(Path.Combine(certificatePath, certificateName + ".pfx"), certificate.Export(X509ContentType.Pfx, password));
        await File.WriteAllBytesAsync(Path.Combine(certificatePath, certificateName + ".cer"), certificate.Export(X509ContentType.Cert));
    }
}

/// <summary>Directories that hold private keys: created, and readable by the service's own user only.</summary>
public static class FilePermissionHelper
{
    public static void EnsureHardenedDirectory(string path)
    {
        Directory.CreateDirectory(path);
        if (!OperatingSystem.IsWindows())
            File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
    }
}
