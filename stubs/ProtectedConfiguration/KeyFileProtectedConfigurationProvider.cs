// Stand-in for System.Configuration.RsaProtectedConfigurationProvider, which keeps its key in a Windows key container
// and throws PlatformNotSupportedException elsewhere. Protects a config section with AES-256-GCM under a key kept in a
// file only its owner may read (made on first use; attribute keyFile, relative to the program's folder). Registered in
// the program's .dll.config (configProtectedData), so ConfigurationManager decrypts the section when it is read.
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Miletra.ProtectedConfiguration;

public sealed class KeyFileProtectedConfigurationProvider : ProtectedConfigurationProvider
{
    private string _keyFile;

    public override void Initialize(string name, NameValueCollection config)
    {
        _keyFile = Path.Combine(AppContext.BaseDirectory, config["keyFile"] ?? "config.key");
        config.Remove("keyFile");
        base.Initialize(name, config);
    }

    public override XmlNode Encrypt(XmlNode node)
    {
        byte[] plain = Encoding.UTF8.GetBytes(node.OuterXml), nonce = RandomNumberGenerator.GetBytes(12);
        byte[] tag = new byte[16], cipher = new byte[plain.Length];
        using (var aes = new AesGcm(Key(), 16)) aes.Encrypt(nonce, plain, cipher, tag);
        var doc = new XmlDocument();
        doc.LoadXml("<EncryptedData>" + Convert.ToBase64String([.. nonce, .. tag, .. cipher]) + "</EncryptedData>");
        return doc.DocumentElement;
    }

    public override XmlNode Decrypt(XmlNode encryptedNode)
    {
        byte[] data = Convert.FromBase64String(encryptedNode.InnerText), plain = new byte[data.Length - 28];
        using (var aes = new AesGcm(Key(), 16)) aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(28), data.AsSpan(12, 16), plain);
        var doc = new XmlDocument { PreserveWhitespace = true };
        doc.LoadXml(Encoding.UTF8.GetString(plain));
        return doc.DocumentElement;
    }

    private byte[] Key()
    {
        if (File.Exists(_keyFile)) return File.ReadAllBytes(_keyFile);
        byte[] key = RandomNumberGenerator.GetBytes(32);
        using var file = new FileStream(_keyFile, new FileStreamOptions
        {
            Mode = FileMode.CreateNew, Access = FileAccess.Write, UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite,
        });
        file.Write(key);
        return key;
    }
}
