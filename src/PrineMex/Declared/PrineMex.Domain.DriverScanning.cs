// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.DriverScanning;

public partial class WmiScanningTarget
{
    public object AssetId { get; set; }
    public System.Security.SecureString Password { get; set; }
    public object UserName { get; set; }
}
