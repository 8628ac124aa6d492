// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Windows.AzureAd;

public partial interface IAzureAdScanning
{
}
