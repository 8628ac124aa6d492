// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.PerformanceCounters;

public partial interface IExchangeManager
{
    bool HasRunningExchangeService(object ipAddress, System.Collections.Generic.IEnumerable<object> accounts);
    bool IsScanNow(object assetIdNumeric, object waitDays, object mode, PrineMex.DL.DatabaseContext ctx);
    void ScanAsset(object assetInformation, object credentialManager, PrineMex.DL.Infrastructure.DB instance);
}

public partial interface IPerformanceCountersAgent
{
}

public partial interface IPerformanceCountersManager
{
    void Save(PrineMex.Utilities.Strings.PerformanceCountersScan countersScan);
    void Save(object scan, System.Data.IDbConnection sqlConnection);
    PrineMex.Utilities.Strings.PerformanceCountersScan Scan(PrineMex.Utilities.Strings.SshDataSource assetSSH, object performanceMetrics);
    PrineMex.Utilities.Strings.PerformanceCountersScan Scan(System.Management.ManagementScope omsWMI, object performanceMetrics);
}

public partial class PerformanceCountersAgent : PrineMex.IBL.PerformanceCounters.IPerformanceCountersAgent
{
}
