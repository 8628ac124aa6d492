// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Windows.HyperVScanning;

public partial class HyperVManager : Miletra.Scanning.Windows.HyperVScanning.IHyperVManager
{
}

public partial interface IHyperVManager
{
}
