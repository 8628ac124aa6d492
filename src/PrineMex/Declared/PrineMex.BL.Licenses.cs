// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Licenses;

public partial class CredentialManager : Miletra.Scanning.ICredentialManager
{
    public CredentialManager(PrineMex.Config.ScanConfiguration arg0, PrineMex.BL.Credentials.ILapsCredentialManager arg1) { }
    public PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForDomain(string dnsDomain) => throw new NotImplementedException();
    public void SetCorrectCredentialForIpMacAddress(object arg0, object sNMP, dynamic id) => throw new NotImplementedException();
}
