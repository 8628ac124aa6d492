// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Data;

public partial class AixVitalProductDataRepository : PrineMex.IDL.Aix.IAixVitalProductDataRepository
{
}

public partial class DatabaseSqlRepository : PrineMex.Utilities.Data.IDatabaseSqlRepository
{
}

public partial class DatabaseSqlServerManager : global::PrineMex.LECServiceAgent.Interfaces.IBL.IDatabaseSqlServerManager
{
    public void ClearChangeTracking(System.Data.IDbConnection dbConnection) => throw new NotImplementedException();
    public void CreateChangeTrackingTriggers(string connectionString) => throw new NotImplementedException();
    public void DeleteCloudIds(System.Data.IDbConnection dbConnection) => throw new NotImplementedException();
    public void DropChangeTrackingTriggers(System.Data.IDbConnection dbConnection) => throw new NotImplementedException();
}

public partial interface IActiveScanning
{
    System.Threading.Tasks.Task ActiveScan();
    void Continue();
    void Interrupt();
}

public partial interface IDatabaseSqlRepository
{
}

public partial interface IDataTranslator
{
}

public partial interface IInstallationDataManager
{
}

public partial class InstallationDataManager : PrineMex.Utilities.Data.IInstallationDataManager
{
}

public partial class MacDisplayDataType
{
    public System.Collections.Generic.IEnumerable<PrineMex.Domain.Mac.MacDisplay> displays { get; set; }
    public string Name { get; set; }
}

public partial class PushAssetDataToCloudJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public PushAssetDataToCloudJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class SQLCommands
{
    /// <summary>An insert, update and delete command without a connection (text and parameters kept for reuse).</summary>
    public static PrineMex.Utilities.Data.SQLCommands Create(PrineMex.DL.Infrastructure.DB instance) =>
        new() { DBInsertCommand = instance.NewDbCommand(), DBUpdateCommand = instance.NewDbCommand(), DBDeleteCommand = instance.NewDbCommand() };
    public System.Data.Common.DbCommand DBDeleteCommand { get; set; }
    public System.Data.Common.DbCommand DBInsertCommand { get; set; }
    public System.Data.Common.DbCommand DBUpdateCommand { get; set; }
}

// a database of a SQL Server instance, the sizes of its data and log files in KB
public partial class SqlServerDatabase
{
    public string Name { get; set; }
    public long? DataFilesSizeKb { get; set; }
    public long? LogFilesSizeKb { get; set; }
    public long? LogFilesUsedSizeKb { get; set; }
}
