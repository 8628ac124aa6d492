// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.Domain;

public partial class MultiregionConfig
{
    public dynamic EdgeGraphQLUrl { get; set; }
}
