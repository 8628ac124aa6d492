using System;
using System.Data;
using System.Linq;
using PrineMex;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;

namespace Miletra.PassiveScanning.Domain.Parsers;

/// <summary>
/// Looks for another asset that is the same device as a scan (IpScanner.ProcessAsset, before the save): one asset with the
/// scan's MAC (or, for a scan without a MAC, one asset without a MAC at its IP and of its type) is merged into, the scan
/// taking its AssetID; a Windows asset, or an OT asset whose data weighs more, wins over an IP scan of a non-Windows device.
/// </summary>
public partial class DuplicateChecker : PrineMex.IBL.Aix.IDuplicateChecker
{
    public DuplicateCheckResult CheckForDuplicates(object e, IDbConnection i)
    {
        var asset = (ScanningAsset)e;
        try
        {
            var mac = !string.IsNullOrWhiteSpace(asset.Mac) ? asset.Mac : asset.MacAddresses?.FirstOrDefault();
            var byMac = !string.IsNullOrWhiteSpace(mac);
            var sql = byMac
                ? "SELECT AssetID, AssetType FROM tblAssets WHERE Mac=@mac AND AssetUnique<>@unique ORDER BY AssetID"
                : "SELECT AssetID, AssetType FROM tblAssets WHERE IPAddress=@ip AND AssetType=@type AND (Mac IS NULL OR Mac='') AND AssetUnique<>@unique ORDER BY AssetID";
            using var table = DB.Instance.ExecuteDataset(i, sql,
                DB.Instance.NewDBParameter("@mac", mac ?? string.Empty),
                DB.Instance.NewDBParameter("@ip", asset.IpAddress ?? string.Empty),
                DB.Instance.NewDBParameter("@type", (int)asset.AssetType),
                DB.Instance.NewDBParameter("@unique", asset.AssetUnique ?? string.Empty));
            var rows = table.Rows.Cast<DataRow>().ToList();
            if (rows.Count == 0)
            {
                return DuplicateCheckResult.None;
            }

            if (asset.AssetType != AssetTypes.Windows)
            {
                if (rows.Any(r => Convert.ToInt32(r["AssetType"]) == (int)AssetTypes.Windows))
                {
                    return DuplicateCheckResult.EquivalentWindowsBetter;
                }

                var deduplication = DiContainer.GetInstance<IDeduplicationManagerOT>();
                if (rows.Any(r => deduplication.IsExistingDataMoreImportant(Convert.ToInt32(r["AssetID"]), r["AssetType"])))
                {
                    return DuplicateCheckResult.EquivalentOtBetter;
                }
            }

            // several candidates: none is merged into, the scan is saved as itself
            if (rows.Count > 1)
            {
                Logger.LogSection(LogSection.IpScan, LogLevel.INFO, asset, $"{rows.Count} assets match, none merged", LoggingType.OneCycle);
                return DuplicateCheckResult.None;
            }

            asset.AssetID = rows[0]["AssetID"].ToString();
            Logger.LogSection(LogSection.IpScan, LogLevel.INFO, asset, $"Merging into asset {asset.AssetID} with the same {(byMac ? "MAC" : "IP")}", LoggingType.OneCycle);
            return byMac ? DuplicateCheckResult.Merge : DuplicateCheckResult.MergeIp;
        }
        catch (Exception ex) when (ex is not NotImplementedException)
        {
            Logger.LogSection(LogSection.IpScan, LogLevel.Error, asset, "Error while checking duplicates: " + ex.Message, LoggingType.OneCycle);
            return DuplicateCheckResult.Error;
        }
    }
}
