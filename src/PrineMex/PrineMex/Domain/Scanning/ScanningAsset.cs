namespace PrineMex.Domain.Scanning
{

public partial class ScanningAsset
{
    /// <summary>Gives the asset a type to be saved with while its scan has not determined one (AssetTypeDetermined stays as it is, so the
    /// type exclusions do not apply to the guess).</summary>
    public void SetProvisionalAssetType(object networkDevice) => AssetType = (PrineMex.Utilities.BaseClasses.AssetTypes)networkDevice;
    /// <summary>Whether a section (TsysWaittime.CFGname) is due: not switched off, and never scanned or last scanned
    /// its wait days ago or more (a full rescan takes every section that is not off).</summary>
    public bool OkToScan(string scanTypeTable)
    {
        if (TblWaitTime == null || !TblWaitTime.TryGetValue(scanTypeTable, out var interval))
        {
            return true;
        }
        if (interval.Mode == PrineMex.Domain.Enums.ScanItemMode.Disabled)
        {
            return false;
        }
        if (ForceFullRescan || SectionLastScannedTimes == null || !SectionLastScannedTimes.TryGetValue(interval.Id, out var lastScanned))
        {
            return true;
        }
        return ((System.DateTime)lastScanned.LastScan).AddDays(interval.WaitDays ?? 0) <= System.DateTime.Now;
    }

    public void UpdateLastScan(string scanTypeTable, System.DateTime currentDateTime, System.Data.IDbConnection sqlCon, PrineMex.DL.Infrastructure.DB instance) =>
        UpdateLastScan(scanTypeTable, currentDateTime, sqlCon, (PrineMex.Utilities.Data.IDB)instance);

    /// <summary>Stamps the section's tsysLastscan row of the asset: scanned at the time the section started, taking the seconds since.</summary>
    public void UpdateLastScan(string scanTypeTable, System.DateTime currentDateTime, System.Data.IDbConnection sqlCon, PrineMex.Utilities.Data.IDB instance)
    {
        if (TblWaitTime == null || !TblWaitTime.TryGetValue(scanTypeTable, out var interval) || AssetIdNumeric <= 0)
        {
            return;
        }
        System.Data.IDbDataParameter[] Parameters() => new[]
        {
            instance.NewDBParameter("@AssetID", AssetIdNumeric), instance.NewDBParameter("@CFGcode", interval.Id),
            instance.NewDBParameter("@Lasttime", currentDateTime), instance.NewDBParameter("@Scantime", System.Math.Max(0, (System.DateTime.Now - currentDateTime).TotalSeconds))
        };
        var exists = System.Convert.ToInt32(instance.ExecuteScalar(sqlCon, "SELECT COUNT(1) FROM tsysLastscan WHERE AssetID = @AssetID AND CFGcode = @CFGcode", Parameters())) > 0;
        instance.ExecuteNonQuery(sqlCon, exists
            ? "UPDATE tsysLastscan SET Lasttime = @Lasttime, Scantime = @Scantime WHERE AssetID = @AssetID AND CFGcode = @CFGcode"
            : "INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime, Scantime) VALUES (@AssetID, @CFGcode, @Lasttime, @Scantime)", Parameters());
        if (SectionLastScannedTimes != null)
        {
            SectionLastScannedTimes[interval.Id] = new PrineMex.Domain.SectionLastScan { LastScan = currentDateTime };
        }
    }
}
}

namespace PrineMex.Domain
{
    /// <summary>When a section of an asset was last scanned (tsysLastscan.Lasttime), as ScanningAsset.SectionLastScannedTimes keeps it by CFGcode.</summary>
    public class SectionLastScan
    {
        public System.DateTime LastScan { get; set; }
    }
}
