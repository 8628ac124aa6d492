/*
 * Supports computer scanning by resolving asset names and FQDNs through DNS, writing small status
 * updates to the asset tables, and finding duplicate or renamed computer records so they can be
 * merged. Two address helpers pick the first IPv4 and first IPv6 address from a DNS answer, and
 * both the name/FQDN comparison and the IP assignment use them. The duplicate checks follow one
 * pattern: make sure the scanned asset has an AssetID where needed, query for other records that
 * match on fields such as MAC, serial number and model, merge through the asset merger, then
 * delete the losing record by AssetUnique. When the older record survives, the scanned asset takes
 * over its AssetID and reloads its last-scanned times, so later steps write to that record. The
 * Azure, Hyper-V, renamed-computer, newer-scan and premium-error methods catch and log their own
 * exceptions; the other database methods have no handler of their own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Versioning;
using Miletra.EF.Toolkit;
using PrineMex.DL;
using PrineMex.Interfaces;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.DuplicateMerging;
using PrineMex.IBL.HyperV;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using Logger = PrineMex.Logging.Logger;

namespace PrineMex.Implementation
{
    /// <summary>Class ComputerScanning - implementation specific class - all computer specific functions are here</summary>
    [SupportedOSPlatform("windows")]
    internal sealed class ComputerScanning : IComputerScanning
    {
        #region Private Variables
        /// <summary>
        /// The db helper runs all raw SQL in this class, while the managers, merger and cleanup
        /// objects handle error rows, asset merging, record deletion, Hyper-V guest links and
        /// last-scan times.
        /// </summary>
        private readonly PrineMex.BL.IScanConfig scanConfig;
        private readonly IDB db;
        private readonly IAssetManager _assetManager;
        private readonly IAssetErrorManager _assetErrorManager;
        private readonly IHyperVGuestManager _hyperVGuestManager;
        private readonly IAssetMerger _assetMerger;
        private readonly ICleanup _cleanup;

        #endregion

        public void RemoveErrorByAssetIdAndErrorType(IScanningAsset asset, AssetErrorType assetErrorType, IDbConnection conn)
        {
            // Wraps the caller's connection in a DatabaseContext that is disposed when the method
            // returns, so the error manager works on that same connection.
            using var context = new DatabaseContext(conn);
            _assetErrorManager.RemoveErrorByAssetIdAndErrorType(asset.AssetIdNumeric, assetErrorType, context);
        }

        public void DeleteLastScanned(IScanningAsset asset, IDbConnection conn)
        {
            // Removes every TsysLastscan row for this asset, whatever scan section each row
            // belongs to.
            db.ExecuteNonQuery(conn, "DELETE FROM TsysLastscan WHERE AssetID = @AssetId",
                db.NewDBParameter("@AssetId", asset.AssetIdNumeric)
            );
        }

        /// <summary> This function compares IP addresses obtained from the fqdn and the assetname </summary>
        /// <returns>First parameter is true when either IPv4 or IPv6 addresses match. string.empty missingIPbehaviour</returns>
        public (bool succes, string missingIPBehaviour) CompareIpAddressFromFQDNAndName(string name, string fqdn)
        {
            // The first lookup resolves name and stores its results in the fqdn* locals; the
            // second resolves fqdn into the assetName* locals. Only the first address of each
            // family from each lookup is compared.
            IPAddress[] addrList;
            var fqdnIpv4 = string.Empty;
            var fqdnIpv6 = string.Empty;
            try
            {
                addrList = Dns.GetHostAddresses(name);
                // An empty DNS answer leaves both strings empty, and an empty family can never
                // count as a match further down.
                if (addrList.Length > 0)
                {
                    fqdnIpv4 = GetIPv4(addrList);
                    fqdnIpv6 = GetIPv6(addrList);
                }
            }
            catch (Exception ex)
            {
                // Any DNS failure ends the comparison as unsuccessful and puts the exception text
                // in the second tuple value, which stays empty on every path that completes both
                // lookups.
                return (false, "Error getting host addresses by FQDN from DNS: " + ex.Message);
            }

            var assetNameIPv4 = string.Empty;
            var assetNameIPv6 = string.Empty;
            try
            {
                addrList = Dns.GetHostAddresses(fqdn);
                if (addrList.Length> 0)
                {
                    assetNameIPv4 = GetIPv4(addrList);
                    assetNameIPv6 = GetIPv6(addrList);
                }
            }
            catch (Exception ex)
            {
                return (false, "Error getting host address by name from DNS: " + ex.Message);
            }

            return (
                assetNameIPv4.Equals(fqdnIpv4) && assetNameIPv4 != string.Empty||
                assetNameIPv6.Equals(fqdnIpv6) && assetNameIPv6 != string.Empty,
                string.Empty);
        }

        /// <summary>
        /// Returns the first address in DNS order that is not IPv6, or an empty string when the
        /// list holds only IPv6 addresses or nothing at all.
        /// </summary>
        private static string GetIPv4(IEnumerable<IPAddress> addrList)
        {
            var fqdnIPv4 = string.Empty;
            foreach (var ip in addrList)
            {
                // Any InterNetworkV6 address is skipped, so the link-local test adds no extra
                // case. In practice only InterNetwork addresses get through.
                if (ip.IsIPv6LinkLocal || ip.AddressFamily == AddressFamily.InterNetworkV6) continue;
                fqdnIPv4 = ip.ToString();
                break;
            }
            return fqdnIPv4;
        }

        /// <summary>
        /// Returns the first IPv6 address in list order, link-local ones included, or an empty
        /// string when there is none.
        /// </summary>
        private static string GetIPv6(IEnumerable<IPAddress> addrList)
        {
            var fqdnIPv6 = string.Empty;
            foreach (var ip in addrList)
            {
                if (ip.AddressFamily != AddressFamily.InterNetworkV6) continue;
                fqdnIPv6 = ip.ToString();
                break;
            }
            return fqdnIPv6;
        }

        /// <summary> This function gets and assigns the IPv4 and IPv6 address of the asset</summary>
        /// <param name="asset">Asset.</param>
        public void GetIpAddress(ScanningAsset asset)
        {
            // Calls the lookup with ignoreEmpty false, so an FQDN answer that has only IPv6
            // addresses is still accepted and leaves IpAddress empty.
            var (ipAddress, ipAddress6) = GetIpAddress(asset, false);
            asset.IpAddress = ipAddress;
            asset.IpAddressV6 = ipAddress6;
        }

        public string RefreshIpAddress(ScanningAsset asset)
        {
            // Passes ignoreEmpty true, so an FQDN answer with no IPv4 address falls through to the
            // asset-name lookup, and only the IPv4 part is returned.
            return GetIpAddress(asset, true).ipAddress;
        }

        /// <summary>
        /// Tries the FQDN first and the asset name second; returns a pair of empty strings only
        /// when both fail or resolve to nothing usable.
        /// </summary>
        private static (string ipAddress, string ipAddress6) GetIpAddress(ScanningAsset asset, bool ignoreEmpty)
        {
            if (asset.FQDN != string.Empty)
            {
                try
                {
                    var addrList = Dns.GetHostAddresses(asset.FQDN);
                    if (addrList.Length > 0)
                    {
                        var ipv4 = GetIPv4(addrList);
                        var ipv6 = GetIPv6(addrList);
                        // Example: the FQDN resolves to IPv6 addresses only. With ignoreEmpty
                        // false this returns an empty IPv4 string and the IPv6 address. With
                        // ignoreEmpty true it moves on to resolve AssetName instead.
                        if (!ignoreEmpty || !string.IsNullOrEmpty(ipv4))
                        {
                            return (ipv4, ipv6);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A DNS failure on the FQDN is only logged as a warning, so resolution still
                    // falls back to the asset name below.
                    Logger.LogSection(LogSection.AUDIT, LogLevel.Warning, asset, ex, $"DNS resolution failed for FQDN '{asset.FQDN}', IP address cannot be resolved");
                }
            }
            try
            {
                var addrList = Dns.GetHostAddresses(asset.AssetName);
                if (addrList.Length > 0)
                {
                    // No ignoreEmpty check is made on this fallback: whatever the name resolves to
                    // is returned, even if the IPv4 part is empty.
                    return (GetIPv4(addrList), GetIPv6(addrList));
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AUDIT, LogLevel.Warning, asset, ex, $"DNS resolution failed for asset name '{asset.AssetName}', IP address cannot be resolved");
            }
            return (string.Empty, string.Empty);
        }

        public void WritePremiumOnly(IScanningAsset asset, IDbConnection conn)
        {
            // Opens the connection before building the command, because the command is run
            // directly here and not through an ExecuteNonQuery helper.
            db.OpenConn(conn);
            try
            {
                // INSERT ... SELECT adds one error row for the asset with a fixed message; nothing
                // is checked first, so every call adds another row.
                const string sqlAddError = "INSERT INTO tblerrors (AssetID, CFGname, Errortext) " +
                                           "SELECT @assetID, '', @errortext";

                using var comm =
                    db.NewDbCommand(sqlAddError, conn,
                        db.NewDBParameter("@assetID", asset.AssetID),
                        db.NewDBParameter("@errortext", Logger.UnQuote("Scanning multiple domains requires the premium version"))
                        );

                comm.CommandType = CommandType.Text;
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // A failed insert is logged at debug level and not rethrown, so the scan goes on
                // without the error row.
                Logger.DBG(ex, "Error writing premium only");
            }
        }

        public void MakeAssetActive(IScanningAsset asset, IDbConnection conn)
        {
            // The config check gets the value 2 and the UPDATE only matches rows whose State is 2,
            // so assets in any other state are never changed here.
            if (!scanConfig.CanChangeStateOnRescan(2)) return;

            //activate asset
            db.ExecuteNonQuery(conn,
                "UPDATE tblAssetCustom SET State = 1, Lastchanged = GETDATE() WHERE AssetID = @AssetID AND State=2",
                db.NewDBParameter("@AssetID", asset.AssetIdNumeric)
            );
        }

        public void GetAssetIDFromAssetUnique(IScanningAsset asset, IDbConnection conn)
        {
            // Looks up the asset by its AssetUnique; if several rows match, only the first row's
            // AssetID is used.
            using var tbl = db.ExecuteDataset(conn, "select AssetID from tblAssets where AssetUnique=@AssetUnique",
                db.NewDBParameter("@AssetUnique", asset.AssetUnique)
            );
            if (tbl != null && tbl.Rows.Count > 0)
            {
                asset.AssetID = tbl.Rows[0]["AssetID"].ToString();
                return;
            }

            // When no row is found, AssetID is left as it was and only an info message is written.
            Logger.Info(asset.AssetUnique + ": Could not retrieve AssetID from Assetunique");
        }

        public void CheckAndMergeAzureAssetIntoWindowsAsset(ScanningAsset asset, IDbConnection conn)
        {
            // Without a MAC there is nothing to match Azure instances on, so the check is skipped.
            if (string.IsNullOrWhiteSpace(asset.Mac)) return;

            var debugDetails = $" same MAC '{asset.Mac}' and HostTypeId {(int)HostType.Azure} and AssetType {(int)AssetTypes.AzureInstance}";
            try
            {
                // The query below excludes the asset's own AssetID, so it needs to be filled in
                // first; if the lookup also finds nothing, the exclusion compares against whatever
                // AssetIdNumeric gives for an empty ID.
                asset = EnsureAssetIdIsSet(asset, conn);

                using var table = db.ExecuteDataset(conn,
                    "SELECT * FROM tblAssets WHERE Mac = @mac AND HostTypeId = @hostType AND AssetType = @assetType AND AssetId != @assetId",
                    db.NewDBParameter("@mac", asset.Mac),
                    db.NewDBParameter("@hostType", (int)HostType.Azure), //Azure Instances don't have their actual OS detected (they're 'unknown')
                    db.NewDBParameter("@assetType", (int)AssetTypes.AzureInstance),
                    db.NewDBParameter("@assetId", asset.AssetIdNumeric)
                );
                // Only exactly one match is merged: that Azure record is merged into the scanned
                // asset and then deleted by its AssetUnique, so the scanned record survives. Zero
                // matches do nothing, and two or more are only logged.
                if (table.Rows.Count == 1) // We found one matching asset, we could merge
                {
                    Logger.LogSection(LogSection.DETECTION, LogLevel.Debug, $"Azure duplicate check: found 1 record with {debugDetails}", LoggingType.DETECTION);

                    _assetMerger.LogWindowsAssetsToMerge(asset, table.Rows[0]);

                    var assetId = Utils.FixDbNullInt(table.Rows[0]["AssetID"]);
                    var assetUnique = Utils.FixDbNull<string>(table.Rows[0]["AssetUnique"]);
                    // The merge has to run before the delete so the Azure record's data is moved
                    // into the surviving asset before the cleanup removes it.
                    _assetMerger.MergeAssets(assetId, asset.AssetIdNumeric, conn, logExtraDescription: $"Merged {assetUnique} into {asset.AssetUnique} as suspected Azure VM duplicate.");
                    Logger.Info($"Azure duplicate check: deleting {assetUnique}");
                    var affectedRows = _cleanup.DeleteByAssetUnique(conn, assetUnique.ToString());
                    Logger.Info($"Azure duplicate check affected rows: {affectedRows}");
                }
                else if (table.Rows.Count > 1) // We can't merge when there are more than one matching assets
                {
                    Logger.LogSection(LogSection.DETECTION, LogLevel.Debug, $"Azure duplicate check: found {table.Rows.Count} records with {debugDetails}. Cannot merge because of multiple matches.", LoggingType.DETECTION);
                }
            }
            catch (Exception ex) { Logger.Info(asset, ex, $"Error when checking for existing Azure assets with {debugDetails}."); }
        }

        /// <summary>
        /// Ensures the AssetID is set. If AssetID is empty, it falls back to db lookup based on AssetUnique.
        /// </summary>
        private ScanningAsset EnsureAssetIdIsSet(ScanningAsset asset, IDbConnection conn)
        {
            // Only fills AssetID when it is blank. ExecuteScalar returning null becomes an empty
            // string, so a missing row leaves AssetID empty and is not logged.
            if(string.IsNullOrWhiteSpace(asset.AssetID))
            {
                asset.AssetID = (db.ExecuteScalar(conn, "SELECT AssetId FROM tblAssets WHERE AssetUnique=@unique",
                    db.NewDBParameter("@unique", asset.AssetUnique)) ?? string.Empty).ToString();
                if (!string.IsNullOrWhiteSpace(asset.AssetID))
                {
                    Logger.LogSection(LogSection.DETECTION, LogLevel.Debug, "AssetID was empty... set AssetID with '" +
                        asset.AssetID + "' based on db lookup for " + asset.AssetUnique, LoggingType.DETECTION);
                }
            }

            // Returns the same instance it was given, after changing it in place; callers reassign
            // it only for readability.
            return asset;
        }

        public void CheckAndMergeHyperVGuestVmIntoWindowsAsset(ScanningAsset asset, IDbConnection conn)
        {
            // Needs a MAC, a serial number and renamed-computer detection turned on for this
            // server. The serial number is only used as a gate here, not in the query.
            if (string.IsNullOrWhiteSpace(asset.Mac) || string.IsNullOrWhiteSpace(asset.SerialNumber) ||
                !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection) return;

            try
            {
                asset = EnsureAssetIdIsSet(asset, conn);

                // Matches either another Hyper-V guest with the same MAC (through
                // tblAssetMacAddress), manufacturer and model but a different AssetUnique, or a
                // Hyper-V guest whose AssetUnique equals the scanned MAC.
                using var dt = db.ExecuteDataset(conn,
                    @"SELECT a.AssetID, a.AssetUnique, m.Mac, c.Manufacturer, c.Serialnumber, c.Model, a.Assettype
                                FROM tblAssets a JOIN tblAssetCustom c ON a.AssetID = c.AssetID JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID 
                                WHERE (m.Mac=@mac AND 
                                Manufacturer=@manufacturer AND c.Model=@model AND a.AssetUnique <> @assetUnique AND a.AssetType=@typehypervguest)
                                OR (AssetUnique=@mac AND AssetType=@typehypervguest)",
                    db.NewDBParameter("@mac", asset.Mac),
                    db.NewDBParameter("@manufacturer", asset.Manufacturer),
                    db.NewDBParameter("@model", asset.Model),
                    db.NewDBParameter("@assetUnique", asset.AssetUnique),
                    db.NewDBParameter("@typehypervguest", AssetTypes.HyperVGuest));
                // No candidate means no rename, and the asset is left untouched.
                if (dt.Rows.Count == 0) return;

                // With one match the older Hyper-V guest record survives: the scanned record is
                // merged into it and deleted, and the guest record then takes on the scanned
                // identity.
                if (dt.Rows.Count == 1)
                {
                    Logger.LogSection(LogSection.DETECTION, LogLevel.Debug, "Hyper-V guest computer check: found 1 record with same mac address as " + asset.AssetUnique, LoggingType.DETECTION);
                    _assetMerger.LogWindowsAssetsToMerge(asset, dt.Rows[0]);

                    const string sqlAddComment = "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Miletra')";
                    var assetId = Utils.FixDbNullInt(dt.Rows[0]["AssetID"]);
                    var assetUnique = Utils.FixDbNull<string>(dt.Rows[0]["AssetUnique"]);
                    // The merge, delete and rewrite happen only if the audit comment was written
                    // to the surviving record; if the insert affects no rows, nothing else is
                    // changed.
                    if (db.ExecuteNonQuery(conn, sqlAddComment,
                            db.NewDBParameter("@AssetId", assetId),
                            db.NewDBParameter("@comment", "Renamed Hyper-V guest " + assetUnique + " to " + asset.AssetUnique)) > 0)
                    {
                        Logger.Info("[MERGE] Hyper-V guest computer check: merging " + asset.AssetUnique + " into " + assetUnique);
                        // The arguments are in the opposite order from the multiple-match branch,
                        // so here the freshly scanned record is the one merged away.
                        _assetMerger.MergeAssets(asset.AssetIdNumeric, Utils.FixDbNullInt(assetId), conn);
                        Logger.Info("Hyper-V guest computer check: deleting " + asset.AssetUnique + ", renaming " + assetUnique + " to " + asset.AssetUnique);
                        var affectedRows = _cleanup.DeleteByAssetUnique(conn, asset.AssetUnique);
                        Logger.Info($"Hyper-V guest computer check: affected rows: {affectedRows}");
                        Logger.LogSection(LogSection.DETECTION, LogLevel.Debug, $"Converting the Hyper-V guest record in the db to a directly scanned asset of type {asset.AssetType}", LoggingType.DETECTION);
                        // Turns the guest row into a directly scanned asset by copying the scanned
                        // unique key, names, domain, MAC, type, IP, user and OS fields onto it.
                        db.ExecuteNonQuery(conn, @"UPDATE tblAssets SET AssetUnique=@assetUnique, AssetName=@assetName, FQDN = @fqdn, Domain=@domain, Mac = @mac, 
                                        AssetType = @assettype, IPAddress = @ipaddress, 
                                        Username = @username, Userdomain = @userdomain, 
                                        OScode = @oscode, Description = @description
                                        WHERE AssetID=@assetId",
                            db.NewDBParameter("@assetUnique", asset.AssetUnique),
                            db.NewDBParameter("@assetName", asset.AssetName),
                            db.NewDBParameter("@fqdn", asset.FQDN),
                            db.NewDBParameter("@domain", asset.Domain),
                            db.NewDBParameter("@mac", asset.Mac),
                            db.NewDBParameter("@assettype", asset.AssetType),
                            db.NewDBParameter("@ipaddress", asset.IpAddress),
                            db.NewDBParameter("@username", asset.UserName),
                            db.NewDBParameter("@userdomain", asset.UserDomain),
                            db.NewDBParameter("@oscode", asset.OScode),
                            db.NewDBParameter("@description", asset.Description),
                            db.NewDBParameter("@assetId", assetId));

                        using var context = new DatabaseContext(conn);
                        // This has to run while asset.AssetIdNumeric still holds the scanned
                        // record's ID, so the guest links move from that ID to the surviving one
                        // before AssetID is overwritten on the next line.
                        _hyperVGuestManager.UpdateGuestAssetId(asset.AssetIdNumeric, assetId, context);

                        // From here on the in-memory asset points at the surviving record, so
                        // later writes in the scan go to it.
                        asset.AssetID = assetId.ToString();

                        using var context2 = new DatabaseContext(conn);
                        // Reloads the last-scanned times from the surviving record, since the
                        // deleted record's times no longer apply.
                        asset.SectionLastScannedTimes = _assetManager.GetLastScannedTimes(asset.AssetIdNumeric, context2);
                    }
                }
                else
                {
                    // With several matches the scanned asset survives, and each candidate is
                    // merged into it and deleted in turn.
                    Logger.LogSection(LogSection.DETECTION, LogLevel.Debug, "Hyper-V guest computer check: found multiple records with same mac address as " + asset.AssetUnique, LoggingType.DETECTION);

                    const string sqlInsertComment = "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Miletra')";
                    for (var i = 0; i < dt.Rows.Count; i++)
                    {
                        _assetMerger.LogWindowsAssetsToMerge(asset, dt.Rows[i]);

                        var assetId = dt.Rows[i]["AssetID"];
                        var assetUnique = dt.Rows[i]["AssetUnique"];
                        var mac = dt.Rows[i]["Mac"];
                        // The comment goes on the scanned asset here, not on the candidate, and a
                        // candidate is merged and deleted only when its comment insert affected at
                        // least one row.
                        if (db.ExecuteNonQuery(conn, sqlInsertComment,
                                    db.NewDBParameter("@AssetId", asset.AssetIdNumeric),
                                    db.NewDBParameter("@comment", "Merged Hyper-V guest " + assetUnique + " into " + asset.AssetUnique)) > 0)
                        {
                            Logger.Info("[MERGE] Renamed Hyper-V guest check: merging " + assetUnique + " into " + asset.AssetUnique);
                            _assetMerger.MergeAssets(Utils.FixDbNullInt(assetId), asset.AssetIdNumeric, conn);

                            // The position and total in this message are based on the rows of dt;
                            // for example, the second of three candidates logs 2/3.
                            Logger.Info(
                                "Renamed Hyper-V guest check: deleting " + (i + 1) + "/" +
                                dt.Rows.Count + " " + assetUnique + " " + mac);
                            var affectedRows = _cleanup.DeleteByAssetUnique(conn, assetUnique.ToString());
                            Logger.Info($"Renamed Hyper-V guest check: affected rows: {affectedRows}");
                        }
                    }
                    using var context = new DatabaseContext(conn);
                    // Reloads the times once after all merges, because the merged records may have
                    // added last-scan data to the surviving asset.
                    asset.SectionLastScannedTimes = _assetManager.GetLastScannedTimes(asset.AssetIdNumeric, context);
                }
            }
            catch (Exception ex) { Logger.Info(asset, ex, "Error when checking for renamed Hyper-V guest"); }
        }

        public void CheckForDuplicatesAfterDirectScanning(ScanningAsset asset, IDbConnection conn)
        {
            // Runs only for directly scanned assets; any other scan method returns at once.
            if (asset.ScanMethod != ScanMethod.Direct) return;

            Logger.DBG(asset, "Checking for duplicates after active scanning.");

            // A duplicate must match FQDN, AssetName and Domain exactly and have a different
            // AssetID; the asset's AssetID is used as it stands and is not looked up first.
            var sqlCheckDuplicates = "SELECT AssetID, AssetUnique FROM tblAssets WHERE FQDN=@fqdn AND AssetName=@assetName AND Domain=@domain AND AssetID<>@assetID";

            var s = $"AssetName='{asset.AssetName}', FQDN='{asset.FQDN}', Domain='{asset.Domain}'";

            // When a MAC is known it is also required to match, so records that share a host name
            // but have different MACs are not treated as duplicates.
            if (!string.IsNullOrEmpty(asset.Mac))
            {
                //Fi. azure Hostnames are not unique
                sqlCheckDuplicates += " AND Mac=@mac";
                s = s + ", Mac='" + asset.Mac + "'";
            }

            // The @mac parameter is always passed, even when the SQL has no MAC condition.
            using var dt2 = db.ExecuteDataset(conn, sqlCheckDuplicates,
                db.NewDBParameter("@fqdn", asset.FQDN),
                db.NewDBParameter("@assetName", asset.AssetName),
                db.NewDBParameter("@domain", asset.Domain),
                db.NewDBParameter("@assetID", asset.AssetID),
                db.NewDBParameter("@mac", asset.Mac));

            // Even when several rows match, only the first is merged and deleted; any others stay
            // until a later run.
            if (dt2.Rows.Count >= 1) {
                Logger.DBG(asset, "Duplicate record found with " + s + ".");
                var assetId = dt2.Rows[0]["AssetID"];
                var assetUnique = dt2.Rows[0]["AssetUnique"];

                Logger.Info($"[MERGE] Active scanning computer check: merging {assetUnique} into {asset.AssetUnique})");
                _assetMerger.LogWindowsAssetsToMerge(asset, dt2.Rows[0]);
                // The older record is merged into the scanned asset before it is deleted, so the
                // scanned record survives.
                _assetMerger.MergeAssets(Utils.FixDbNullInt(assetId), asset.AssetIdNumeric, conn, logExtraDescription: $"Merged {assetUnique} into {asset.AssetUnique}");
                Logger.Info($"Active scanning computer check: deleting {assetUnique}");
                var affectedRows = _cleanup.DeleteByAssetUnique(conn, assetUnique.ToString());
                Logger.Info($"Active scanning computer check: affected rows: {affectedRows}");
                return;
            }

            Logger.DBG(asset, "NO duplicate record found with " + s + ".");
        }

        public void CheckRenamedComputer(ScanningAsset asset, IDbConnection conn)
        {
            // Skips the check without a serial number or with detection turned off, and also skips
            // it without a MAC unless this server allows detection without one.
            if (string.IsNullOrWhiteSpace(asset.SerialNumber) || !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection
                || (!scanConfig.TsysAsServersCache.ThisServer.RenamedComputerDetectionWithoutMac && string.IsNullOrWhiteSpace(asset.Mac)))
                return;

            try
            {
                // Fills a blank AssetID from AssetUnique so the merge calls below get a real ID
                // for the scanned asset.
                if (string.IsNullOrWhiteSpace(asset.AssetID))
                {
                    asset.AssetID = (db.ExecuteScalar(conn, "SELECT AssetId FROM tblAssets WHERE AssetUnique=@unique",
                        db.NewDBParameter("@unique", asset.AssetUnique))
                    ?? string.Empty).ToString();
                }

                //Find if there was an older record that matches the serial and model and mac but not the asset unique
                string sqlCheckAndMergeComputerSerial;
                // The MAC variant joins tblAssetMacAddress, so any MAC recorded for an older
                // Windows asset can match. The other variant matches on serial number, model and
                // type alone.
                if (!scanConfig.TsysAsServersCache.ThisServer.RenamedComputerDetectionWithoutMac)
                {
                    sqlCheckAndMergeComputerSerial = @"SELECT a.AssetID, AssetUnique, m.Mac, Serialnumber, Model, Assettype
                              FROM tblAssets a
                              JOIN tblAssetCustom c ON a.AssetID = c.AssetID
                              JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID
                              WHERE Serialnumber=@serial AND Model=@model AND AssetUnique <> @assetUnique AND AssetType=@type AND m.Mac=@mac";
                }
                else
                {
                    sqlCheckAndMergeComputerSerial = @"SELECT a.AssetID, AssetUnique, a.Mac, Serialnumber, Model, Assettype
                              FROM tblAssets a
                              JOIN tblAssetCustom c ON a.AssetID = c.AssetID
                              WHERE Serialnumber=@serial AND Model=@model AND AssetUnique <> @assetUnique AND AssetType=@type";
                }

                using var dt = db.ExecuteDataset(conn, sqlCheckAndMergeComputerSerial,
                    db.NewDBParameter("@mac", asset.Mac),
                    db.NewDBParameter("@serial", asset.SerialNumber),
                    db.NewDBParameter("@model", asset.Model),
                    db.NewDBParameter("@assetUnique", asset.AssetUnique),
                    db.NewDBParameter("@type", AssetTypes.Windows)
                );

                // The message that MACs were not compared is logged once for any non-empty result
                // in the no-MAC mode.
                if (dt.Rows.Count > 0 && scanConfig.TsysAsServersCache.ThisServer.RenamedComputerDetectionWithoutMac)
                {
                    Logger.Info($"[MERGE] Renamed computer check performed without comparing mac address");
                }

                // With one match the older record survives: the scanned record is merged into it
                // and deleted, then the older record is renamed to the scanned identity and its
                // Mac column is cleared.
                if (dt.Rows.Count == 1)
                {
                    Logger.Info($"[MERGE] Renamed computer check: deleting {asset.AssetUnique}, renaming {dt.Rows[0]["AssetUnique"]} to {asset.AssetUnique}");
                    _assetMerger.LogWindowsAssetsToMerge(asset, dt.Rows[0]);
                    // The delete has to follow the merge, and the UPDATE has to follow the delete,
                    // because the older record is about to take over the AssetUnique that the
                    // deleted record held.
                    _assetMerger.MergeAssets(asset.AssetIdNumeric, Utils.FixDbNullInt(dt.Rows[0]["AssetID"]), conn, logExtraDescription: $"Renamed {dt.Rows[0]["AssetUnique"]} to {asset.AssetUnique}");
                    var affectedRows = _cleanup.DeleteByAssetUnique(conn, asset.AssetUnique);
                    Logger.Info($"Renamed computer check: affected rows: {affectedRows}");
                    db.ExecuteNonQuery(conn, "UPDATE tblAssets SET AssetUnique=@assetUnique, AssetName=@AssetName, fqdn=@fqdn, domain=@domain, mac = NULL WHERE AssetID=@assetId",
                        db.NewDBParameter("@assetUnique", asset.AssetUnique),
                        db.NewDBParameter("@AssetName", asset.AssetName),
                        db.NewDBParameter("@fqdn", asset.FQDN),
                        db.NewDBParameter("@domain", asset.Domain),
                        db.NewDBParameter("@assetId", Utils.FixDbNullInt(dt.Rows[0]["AssetID"].ToString()))
                    );

                    // The asset now carries the surviving record's ID, and its last-scanned times
                    // are reloaded from that record.
                    asset.AssetID = dt.Rows[0]["AssetID"].ToString();

                    using var context = new DatabaseContext(conn);
                    asset.SectionLastScannedTimes = _assetManager.GetLastScannedTimes(asset.AssetIdNumeric, context);
                } else if (dt.Rows.Count != 0)
                {
                    // With several matches the direction is reversed: each older record is merged
                    // into the scanned asset and deleted, and the scanned asset keeps its own ID.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Logger.Info("[MERGE] Renamed computer check: found multiple assets to merge into " + asset.AssetUnique);
                        _assetMerger.LogWindowsAssetsToMerge(asset, dt.Rows[i]);
                        Logger.Info($"Renamed computer check: deleting {i + 1}/{dt.Rows.Count} {dt.Rows[i]["AssetUnique"]} {dt.Rows[i]["Serialnumber"]} {dt.Rows[i]["Mac"]}");
                        _assetMerger.MergeAssets(Utils.FixDbNullInt(dt.Rows[i]["AssetID"]), asset.AssetIdNumeric, conn, logExtraDescription: $"Merged {dt.Rows[i]["AssetUnique"]} into {asset.AssetUnique}");
                        var affectedRows = _cleanup.DeleteByAssetUnique(conn, dt.Rows[i]["AssetUnique"].ToString());
                        Logger.Info($"Renamed computer check: affected rows: {affectedRows}");
                    }
                }
            }
            catch (Exception ex) { Logger.Info(asset, ex, "Error when checking for renamed computer"); }
        }

        public bool CheckNewerScan(ScanningAsset asset, DateTime scanTime, IDbConnection conn, LogSection section = LogSection.AUDIT)
        {
            // Returns false without querying if there are no MACs, no serial number, or detection
            // is turned off.
            if (!asset.MacAddresses.Any() || string.IsNullOrWhiteSpace(asset.SerialNumber) || !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
                return false;

            //Find newer assets smaller than miletralastseen, that match the serial and model and macaddress
            var inClause = string.Join(",", asset.MacAddresses.Select((mac, i) => $"cast(@mac_{i} AS nvarchar(300))"));

            try
            {
                using var da = db.NewDbDataAdapter();

                // Any record with one of these MACs, the same serial and model, and a Lastseen at
                // or after scanTime counts as newer; no AssetID or AssetUnique is excluded.
                var sqlFindNewerAssets = @"SELECT DISTINCT a.AssetID from tblAssets a JOIN tblAssetCustom c ON a.AssetID = c.AssetID JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID WHERE m.Mac IN (" +
                                                  inClause + ") AND Serialnumber=@serial AND Model=@model AND Lastseen >= @date";

                using var selectCommand = db.NewDbCommand(sqlFindNewerAssets, conn);

                da.SelectCommand = selectCommand;

                // The single @mac parameter does not appear in this query; only the numbered
                // @mac_i parameters added below fill the IN list.
                da.SelectCommand.Parameters.Add(db.NewDBParameter("@mac", asset.Mac));
                da.SelectCommand.Parameters.Add(db.NewDBParameter("@serial", asset.SerialNumber));
                da.SelectCommand.Parameters.Add(db.NewDBParameter("@model", asset.Model));
                da.SelectCommand.Parameters.Add(db.NewDBParameter("@date", scanTime));

                // The index from Select has to match the one used to build inClause, so each
                // @mac_i value lines up with its placeholder.
                foreach (var (mac, indeks) in asset.MacAddresses.Select((item, i) => (item, i)))
                {
                    db.AddParameterWithValue(da.SelectCommand, $"@mac_{indeks}", mac);
                }

                using var newerAssets = new DataTable();

                da.Fill(newerAssets);

                // One or more matching rows is enough to report a newer scan.
                if (newerAssets.Rows.Count > 0)
                {
                    Logger.LogSection(section, LogLevel.Debug, "Newer scan found for " + asset.AssetUnique, LoggingType.DETECTION);
                    return true;
                }
            }
            catch (Exception ex) { Logger.Info(asset, ex, "Error when checking for newer scan"); }

            // Reached when nothing matched or the query failed, so an error is reported as "no
            // newer scan".
            return false;
        }
    }

}
