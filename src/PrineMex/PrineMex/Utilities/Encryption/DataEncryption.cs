// [SVC-1] Values the certificate scan writes to the log only in encoded form: 217's XTEA on the value's UTF-8 bytes, as base64.
namespace PrineMex.Utilities.Encryption;

public partial class DataEncryption : PrineMex.Utilities.Encryption.IDataEncryption
{
    public object Encrypt(object folder) =>
        folder == null ? string.Empty : Convert.ToBase64String(Miletra.Discovery.Common.Security.XTeaEncryption.EncryptData(System.Text.Encoding.UTF8.GetBytes(folder.ToString())));
}
