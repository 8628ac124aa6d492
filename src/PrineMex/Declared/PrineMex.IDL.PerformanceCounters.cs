// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.PerformanceCounters;

public partial interface IPerformanceCountersScanRepository
{
    dynamic GetLastScanDateTimes(System.Collections.Generic.List<int> assetIds, PrineMex.Utilities.Data.IDB database, System.Data.IDbConnection dbConnection);
}

public partial interface IPerformanceCounterTargetScanRepository
{
    void AddOrUpdateAndSave(PrineMex.IDL.PerformanceCounters.PerformanceCounterTargetScan performanceCounterTargetScan, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial class PerformanceCounterTargetScan
{
    public string ErrorText { get; set; }
    public object Lastscanned { get; set; }
}

// tsysPerformanceCounterTargets.TargetGroupType as the console's target page numbers it: 1 asset group, 2 report, 3 assets
public enum TargetGroupType { None, Report = 2, AssetGroup = 1, Asset = 3 }
