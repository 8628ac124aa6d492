// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Configuration;

public partial class BootConfigurationManager : PrineMex.IBL.Configuration.IBootConfigurationManager
{
}

public partial class BootConfigurationUniManager : PrineMex.IBL.Configuration.IBootConfigurationUniManager
{
}

public partial class CleanupConfigurationManager : PrineMex.IBL.Configuration.ICleanupConfigurationManager
{
    // the statuses live in each server's CleanupConfigurationCache (no table holds them); a newer tsysUpdate date makes
    // the next config refresh start a fresh set
    public void ReCreateAndSaveCleanupConfiguration(string thisServer) =>
        PrineMex.DL.Infrastructure.DB.Instance.ExecuteNonQuery("UPDATE tsysupdate SET CleanupConfiguration=GETDATE()");
    public void UpdateAndSaveCleanupConfiguration(object thisServerCachedConfiguration) => throw new NotImplementedException();
}

public partial class CloudConfigurationManager : PrineMex.LECServiceAgent.Interfaces.IBL.ICloudConfigurationManager
{
}

public partial class EchoConfigurationServiceAgentFactory : PrineMex.IBL.Configuration.IEchoConfigurationServiceAgentFactory
{
}

public partial class RecognitionConfigurationManager : PrineMex.IBL.Configuration.IRecognitionConfigurationManager
{
}

public partial class ServiceIntegrationConfigurationFactory : PrineMex.IBL.Configuration.IServiceIntegrationConfigurationFactory
{
}

public partial class SyncConfigurationFactory : PrineMex.IBL.Configuration.ISyncConfigurationFactory
{
}
