// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.Interfaces.ISA;

public partial interface IEnterpriseServiceAgent
{
    dynamic CreateClient(object edgeGraphQLUrl, PrineMex.BL.IScanConfig scanConfig);
    PrineMex.LECServiceAgent.Domain.Enterprise.LecReadInstallation ReadInstallation(PrineMex.LECServiceAgent.Interfaces.ISA.IGraphQLClient client, object cloudConfiguration, bool arg2);
}

public partial interface IGraphQLClient : System.IDisposable
{
}

public partial interface ISafePassiveFingerprintResolver
{
}
