// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.MacAddresses;

public partial class MacAddressConverter
{
    public static string ConvertMac(string macAddress) => throw new NotImplementedException();
}
