// Missing product code (Miletra.Discovery.Common.Security.SimpleDataEncryption), written from 220's SqlCipherInterceptor:
// text encryption with a password of KeyLength characters (AES-256-CBC, random IV in front, base64).
using System.Security.Cryptography;
using System.Text;

namespace Miletra.Discovery.Common.Security;

public sealed class SimpleDataEncryption : IDisposable
{
    public const int KeyLength = 32;

    private readonly Aes _aes = Aes.Create();

    public SimpleDataEncryption(string password)
    {
        _aes.Key = Encoding.UTF8.GetBytes(password.PadRight(KeyLength)[..KeyLength]);
    }

    public string Encrypt(string text)
    {
        _aes.GenerateIV();
        var cipher = _aes.EncryptCbc(Encoding.UTF8.GetBytes(text), _aes.IV);
        return Convert.ToBase64String([.. _aes.IV, .. cipher]);
    }

    public string Decrypt(string encrypted)
    {
        var data = Convert.FromBase64String(encrypted);
        return Encoding.UTF8.GetString(_aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
    }

    public void Dispose() => _aes.Dispose();
}
