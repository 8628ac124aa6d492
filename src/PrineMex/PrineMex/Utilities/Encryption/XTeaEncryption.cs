// [SVC-1] The static-key encoder the configuration keeps (new XTeaEncryption(0, true)): 217's XTEA, padded or not.
namespace PrineMex.Utilities.Encryption;

public partial class XTeaEncryption : PrineMex.Domain.Helper.PasswordEncoder
{
    /// <param name="arg0">the encryption version (0: the static key)</param>
    /// <param name="arg1">whether values are padded to whole blocks</param>
    public XTeaEncryption(int arg0, bool arg1) => Cipher = new Miletra.Discovery.Common.Security.XTeaEncryption(arg1);
}
