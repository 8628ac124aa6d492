// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Configuration;

public partial interface IBootConfigurationManager
{
}

public partial interface IBootConfigurationUniManager
{
}

public partial interface ICleanupConfigurationManager
{
    void ReCreateAndSaveCleanupConfiguration(string thisServer);
    void UpdateAndSaveCleanupConfiguration(object thisServerCachedConfiguration);
}

public partial interface IEchoConfigurationServiceAgentFactory
{
}

public partial interface IFirstRunManager
{
    System.Collections.Generic.List<System.Tuple<string, System.Exception>> Run();
}

public partial interface IInitialPushManager
{
}

public partial interface ILecConnectionManager
{
    void ImportLecConnectionDetails(string lecConnectionDetailsPath);
}

public partial interface IRecognitionConfigurationManager
{
}

public partial interface IResettableDbContextFactory
{
    void Reset();
}

public partial interface IServiceIntegrationConfigurationFactory
{
}

public partial interface ISyncConfigurationFactory
{
}
