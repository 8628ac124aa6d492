// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Windows.Wmi;

public partial class WmiSqlServerManager : Miletra.IScanning.MsStore.IWmiSqlServerManager
{
}
