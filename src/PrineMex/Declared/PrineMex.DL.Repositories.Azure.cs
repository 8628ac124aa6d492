// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Repositories.Azure;

public partial class AzureNetworkInterfaceRepository
{
    public AzureNetworkInterfaceRepository(PrineMex.DL.Toolkit.DbContextFactory arg0) { }
}
