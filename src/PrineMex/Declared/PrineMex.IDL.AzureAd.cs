// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.AzureAd;

public partial interface IAssetStateRepository
{
}

public partial interface IPerformanceCounterTargetRepository
{
}

public partial interface ISystemInitialNetworkInterfaceRepository
{
}
