// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Echo;

public partial interface IAsServerManager
{
    PrineMex.DL.Infrastructure.AsServer GetAsServerByName(string thisServer, Miletra.EF.Toolkit.IDbContext dbContext);
    System.Collections.Generic.List<PrineMex.DL.Infrastructure.AsServer> GetAsServers(PrineMex.DL.DatabaseContext context);
    void UpdateAsServer(PrineMex.DL.Infrastructure.AsServer thisServer, PrineMex.DL.DatabaseContext dbContext);
}

public partial interface IAssetMacAddressRepository
{
    void MarkLastSeenByScanType(object arg0, object windows, bool arg2, PrineMex.DL.DatabaseContext databaseContext);
}

public partial interface IEchoGroupManager
{
    void CreateDefaultEchoGroup(PrineMex.DL.Infrastructure.AsServer asServer, PrineMex.DL.DatabaseContext context);
    bool GetIsExclusive(string empty, object ipAddress, string empty2, Miletra.EF.Toolkit.IDbContext ctx);
    bool IsExclusiveToLsAgent(string assetUniqe, string ipAddress, string source, Miletra.EF.Toolkit.IDbContext ctx, out dynamic agentName, out dynamic agentId);
    bool IsPerformanceScanningNotAllowed(object assetUnique, object ipAddress, object mac, Miletra.EF.Toolkit.IDbContext dbContext);
    bool IsUpdateScanserverEnabled(object echoGroupID, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IEchoRelayConfigManager : System.IDisposable
{
    void CreateEchoRelayConfig(System.Guid assetState, PrineMex.DL.Infrastructure.AsServer asServer, PrineMex.DL.DatabaseContext context);
    PrineMex.Domain.Echo.EchoRelayConfig GetEchoRelayConfig(Miletra.EF.Toolkit.IDbContext context, string arg1);
    void RequestRelayValidation(Miletra.EF.Toolkit.IDbContext dbContext, bool arg1);
    void UpdateRelayConfig(PrineMex.Domain.Echo.EchoRelayConfig echoRelayConfig, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IEchoRelayConfigManagerFactory
{
    dynamic Create(object thisServer, object credentialEncryption);
}
