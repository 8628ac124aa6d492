// [SVC-1] The service's password encoding is the XTEA class of 217 (Miletra.Discovery.Common.Security.XTeaEncryption): a
// value with its key hash is base64 text checked against the hash; one without (the static key's) is hex. The keys are
// the ones 217 holds (zero-filled: the maker's stay hidden).
namespace PrineMex.Domain.Helper;

public partial class PasswordEncoder
{
    private protected Miletra.Discovery.Common.Security.XTeaEncryption Cipher { get; set; } = new();

    public string DecodePassword(string password) => DecodePassword(password, null);

    public string DecodePassword(string password, int? encryptionKeyHash) =>
        string.IsNullOrEmpty(password) ? string.Empty : Cipher.DecodePassword(password, encryptionKeyHash).TrimEnd('\0', ' ');

    public string EncodePassword(string password) => Cipher.EncodePassword(password);
}
