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
    // the statuses live in each server's CleanupConfigurationCache, and the last run's in its tsysCleanupConfiguration row; a
    // newer tsysUpdate date makes the next config refresh start a fresh set
    public void ReCreateAndSaveCleanupConfiguration(string thisServer)
    {
        PrineMex.DL.Infrastructure.DB.Instance.ExecuteNonQuery("DELETE FROM tsysCleanupConfiguration WHERE ServerName=@ServerName", PrineMex.DL.Infrastructure.DB.Instance.NewDBParameter("@ServerName", thisServer));
        PrineMex.DL.Infrastructure.DB.Instance.ExecuteNonQuery("UPDATE tsysupdate SET CleanupConfiguration=GETDATE()");
    }
    public void UpdateAndSaveCleanupConfiguration(object thisServerCachedConfiguration)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var steps = typeof(PrineMex.Domain.Helper.CleanupConfiguration).GetProperties();
        System.Data.IDbDataParameter[] Parameters() => steps.Select(p => (System.Data.IDbDataParameter)db.NewDBParameter("@" + p.Name, p.GetValue(thisServerCachedConfiguration)?.ToString()))
            .Append(db.NewDBParameter("@ServerName", ServiceStart.ScanConfig.ThisServer)).ToArray();
        if (db.ExecuteNonQuery("UPDATE tsysCleanupConfiguration SET " + string.Join(", ", steps.Select(p => p.Name + "=@" + p.Name)) + " WHERE ServerName=@ServerName", Parameters()) == 0)
            db.ExecuteNonQuery("INSERT INTO tsysCleanupConfiguration (ServerName, " + string.Join(", ", steps.Select(p => p.Name)) + ") VALUES (@ServerName, " + string.Join(", ", steps.Select(p => "@" + p.Name)) + ")", Parameters());
    }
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
