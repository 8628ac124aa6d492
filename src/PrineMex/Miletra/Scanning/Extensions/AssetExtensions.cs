namespace Miletra.Scanning.Extensions;

public static partial class AssetExtensions
{
    /// <summary>The scanned asset's last scan of a section (ScanningAsset.UpdateLastScan).</summary>
    public static void UpdateLastScan(object scanningAsset, string sectionName, System.DateTime databaseDateTime, System.Data.IDbConnection connection, PrineMex.Utilities.Data.IDB database) =>
        ((PrineMex.Domain.Scanning.ScanningAsset)scanningAsset).UpdateLastScan(sectionName, databaseDateTime, connection, database);
}
