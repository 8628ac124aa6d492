// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.PassiveScanning.Identity;

public static partial class MacAddressFlags
{
    public static bool IsLocallyAdministered(object macAddress) => throw new NotImplementedException();
}
