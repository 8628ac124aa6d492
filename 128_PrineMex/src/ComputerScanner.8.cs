/*
 * Matches scanned computers against rows already stored in the database, merges and deletes
 * records judged to be duplicates or renamed machines, resolves an asset's IP addresses through
 * DNS with a time limit, and writes some asset fields back. Most database methods use the caller's
 * open connection, go through the shared `database` helper, and hand merging and deletion to
 * `assetMerger` and `cleanup`. Several checks first fill in a missing AssetID from AssetUnique,
 * because their queries exclude the asset's own row by that ID. After a merge that keeps the other
 * row's ID, the asset adopts that ID and reloads its per-section last-scanned times, so later
 * steps of the scan work on the surviving record.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Net;
using System.Threading;
using PrineMex.DL;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

internal sealed partial class ComputerScanner : PrineMex.Interfaces.IComputerScanning
{
    /// <summary>
    /// Stores both addresses on the asset. Without forcing, an FQDN lookup that yields only IPv6
    /// addresses is accepted as it is, and the IPv4 field is left empty.
    /// </summary>
    public void GetIpAddress(ScanningAsset e)
    {
        (string ip, string ipv6) = ResolveIps(e, forceResolving: false);
        // An empty string here means neither lookup produced an IPv4 address.
        e.IpAddress = ip;
        e.IpAddressV6 = ipv6;
    }

    /// <inheritdoc />
    public string ResolveIpAddress(ScanningAsset e) => ResolveIps(e, forceResolving: true).ip;

    // Bounded DNS resolution — avoids blocking indefinitely on stalled resolves.
    private static System.Net.IPAddress[] ResolveHost(string hostName)
    {
        // The token cancels the lookup after five seconds; a cancelled or failed lookup throws,
        // and ResolveIps catches and logs that.
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));

        // Blocks the calling thread until the lookup finishes or the token fires.
        return Dns.GetHostAddressesAsync(hostName, cts.Token).GetAwaiter().GetResult();
    }

    // Consolidated IP lookup: FQDN first (falling back to asset name), v4 and v6 from the same resolve.
    private static (string ip, string ipv6) ResolveIps(ScanningAsset e, bool forceResolving)
    {
        // The FQDN is tried first; a failure here is logged and the asset name is tried next.
        if (e.FQDN != string.Empty)
        {
            try
            {
                var addr = ResolveHost(e.FQDN);
                if (addr.Length > 0)
                {
                    string ip = GetFirstIPv4Address(addr);
                    string ipv6 = GetFirstIPv6Address(addr);
                    // With forceResolving the FQDN result is kept only if it has an IPv4 address.
                    // Example: the FQDN resolves to a single IPv6 address, so ip is empty;
                    // ResolveIpAddress then goes on to the asset name, while GetIpAddress returns
                    // the empty IPv4 with the IPv6 value.
                    if (!forceResolving || !string.IsNullOrEmpty(ip))
                    {
                        return (ip, ipv6);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.COMP, LogLevel.Verbose, e, ex, $"DNS resolution failed for FQDN '{e.FQDN}', IP address cannot be resolved");
            }
        }

        try
        {
            // The fallback result is returned even if it holds no IPv4 address, since there is
            // nothing left to try.
            var addr = ResolveHost(e.AssetName);
            if (addr.Length > 0)
            {
                return (GetFirstIPv4Address(addr), GetFirstIPv6Address(addr));
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.COMP, LogLevel.Verbose, e, ex, $"DNS resolution failed for asset name '{e.AssetName}', IP address cannot be resolved");
        }

        // Both names failed to resolve or returned no addresses.
        return (string.Empty, string.Empty);
    }

    /// <summary>
    /// Records an error row for the asset in tblerrors with an empty CFGname.
    /// </summary>
    public void WritePremiumOnly(IScanningAsset e, IDbConnection conn)
    {
        // Opens the connection before the command runs; the command is built on this same
        // connection.
        database.OpenConn(conn);
        try
        {
            using var comm = database.NewDbCommand("INSERT INTO tblerrors (AssetID, CFGname, Errortext) SELECT @AssetID, '', @Errortext", conn);
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add(database.NewDBParameter("@AssetID", e.AssetID));
            comm.Parameters.Add(database.NewDBParameter("@Errortext", "Scanning multiple domains requires the premium version"));
            comm.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            // Any failure, including the insert itself, is only logged at debug level and is not
            // passed to the caller.
            Logger.DBG(ex, "Error writing premium only");
        }
    }

    /// <summary>
    /// Sets the asset's custom State to 1 when the current state exists, differs from 1 and is
    /// allowed to change on a rescan.
    /// </summary>
    public void MakeAssetActive(IScanningAsset e, IDbConnection conn)
    {
        // Guard against invalid asset IDs — targeted UPDATE would silently touch nothing
        if (e.AssetIdNumeric <= 0)
        {
            Logger.LogSection(LogSection.COMP, LogLevel.Debug, e,
                $"MakeAssetActive skipped: AssetIdNumeric is {e.AssetIdNumeric}");
            return;
        }

        // Reads the current state first, so the config check below can decide whether this state
        // may be left.
        object currentStateObj = database.ExecuteScalar(conn,
            "SELECT State FROM tblAssetCustom WHERE AssetID = @AssetID",
            new IDbDataParameter[]
            {
                database.NewDBParameter("@AssetID", e.AssetIdNumeric)
            });

        // Both a missing tblAssetCustom row and a NULL State stop here, and nothing is written.
        if (currentStateObj == null || currentStateObj == DBNull.Value)
        {
            Logger.LogSection(LogSection.COMP, LogLevel.Debug, e,
                $"MakeAssetActive skipped: no usable State returned for AssetID {e.AssetIdNumeric} (missing row or DB read error)");
            return;
        }

        const int targetState = 1;
        // The State column is assumed to hold an integer value.
        int currentState = Convert.ToInt32(currentStateObj);

        // Already in the target state — nothing to do
        if (currentState == targetState)
        {
            return;
        }

        // Only transition out of states that may be changed on rescan
        if (!scanConfig.CanChangeStateOnRescan(currentState))
        {
            return;
        }
        
        // `State = @CurrentState` makes the update conditional: if another writer changed the
        // state after the read, no row matches and nothing changes. Example: state 3 is read and
        // allowed; the row becomes 1 only if it still holds 3.
        database.ExecuteNonQuery(conn,
            "UPDATE tblAssetCustom SET State = @ActiveState, Lastchanged = GETDATE() WHERE AssetID = @AssetID AND State = @CurrentState",
            new IDbDataParameter[]
            {
                database.NewDBParameter("@AssetID", e.AssetIdNumeric),
                database.NewDBParameter("@CurrentState", currentState),
                database.NewDBParameter("@ActiveState", targetState)
            });
    }

    /// <summary>
    /// Looks up AssetID by AssetUnique and copies the first match onto the asset; with no match the
    /// existing AssetID is left as it was.
    /// </summary>
    public void GetAssetIDFromAssetUnique(IScanningAsset e, IDbConnection conn)
    {
        using DataTable dt = database.ExecuteDataset(conn, "select AssetID from tblAssets where AssetUnique=@AssetUnique", new IDbDataParameter[]
        {
            database.NewDBParameter("@AssetUnique", e.AssetUnique),
        });
        if (dt != null && dt.Rows.Count > 0)
        {
            e.AssetID = dt.Rows[0]["AssetID"].ToString();
        }
        else
        {
            Logger.Info($"{e.AssetUnique}: Could not retrieve AssetID from Assetunique");
        }
    }

    /// <summary>
    /// Folds one other Windows/Azure Hyper-V guest record that shares this asset's MAC into this
    /// asset, then deletes that record.
    /// </summary>
    public void CheckAndMergeAzureAssetIntoWindowsAsset(ScanningAsset e, IDbConnection conn)
    {
        // Without a MAC there is nothing to match on.
        if (string.IsNullOrWhiteSpace(e.Mac))
        {
            return;
        }

        // Text for log messages only; the query binds the same values as parameters.
        var descr = $" same MAC '{e.Mac}' and HostTypeId {(int)HostTypes.WINDOWS} and AssetType {(int)AssetTypes.AZUREHYPERVGUEST}";

        try
        {
            // Ensures AssetIdNumeric reflects the stored row, so the `AssetId != @assetId` filter
            // leaves out the asset's own record.
            e = PopulateAssetIdIfNotExists(e, conn);

            // Fetch duplicates where mac address of the Azure Asset is equal to the duplicated windows assets
            // and they are different from the Azure asset (no self join)
            DataTable dt = database.ExecuteDataset(conn, "SELECT * FROM tblAssets WHERE Mac = @mac AND HostTypeId = @hostType AND AssetType = @assetType AND AssetId != @assetId", new IDbDataParameter[]
            {
                database.NewDBParameter("@mac", e.Mac),
                database.NewDBParameter("@hostType", (int)HostTypes.WINDOWS),
                database.NewDBParameter("@assetType", (int)AssetTypes.AZUREHYPERVGUEST),
                database.NewDBParameter("@assetId", e.AssetIdNumeric)
            });

            using (dt)
            {
                // Only an unambiguous single match is merged; zero matches do nothing and several
                // matches are only logged.
                if (dt.Rows.Count == 1)
                {
                    Logger.LogSection(LogSection.MERGE, LogLevel.Debug, "Azure duplicate check: found 1 record with " + descr);
                    assetMerger.LogWindowsAssetsToMerge(e, dt.Rows[0]);
                    int id = Utils.FixDbNullInt(dt.Rows[0]["AssetID"]);

                    string auniq = Utils.FixDbNull<string>(dt.Rows[0]["AssetUnique"]);

                    // Data moves from the matched record (first argument) into this asset (second
                    // argument).
                    assetMerger.MergeAssets(id, e.AssetIdNumeric, conn, $"Merged {auniq} into {e.AssetUnique} as suspected Azure VM duplicate.");

                    // Clean up old asset
                    Logger.Info("Azure duplicate check: deleting " + auniq);

                    // The matched record is removed only after its data has been merged into this
                    // asset.
                    var affectedRows = cleanup.DeleteByAssetUnique(conn, auniq.ToString());
                    Logger.Info($"Azure duplicate check affected rows: {affectedRows}");
                }
                else if (dt.Rows.Count > 1)
                {
                    Logger.LogSection(LogSection.MERGE, LogLevel.Debug, $"Azure duplicate check: found {dt.Rows.Count} records with {descr}. Cannot merge because of multiple matches.");
                }
            }
        }
        catch (Exception exception)
        {
            // Errors from the lookup, merge or delete are logged and not rethrown.
            Logger.Info(e, exception, $"Error when checking for existing Azure assets with {descr}.");
        }
    }

    /// <summary>
    /// Fills a blank AssetID from the row with the same AssetUnique and returns the asset it was
    /// given; if no row exists the ID becomes an empty string.
    /// </summary>
    private ScanningAsset PopulateAssetIdIfNotExists(ScanningAsset scanningAsset, IDbConnection conn)
    {
        if (string.IsNullOrWhiteSpace(scanningAsset.AssetID))
        {
            scanningAsset.AssetID = database.ExecuteScalar(conn, "SELECT AssetId FROM tblAssets WHERE AssetUnique=@unique", new IDbDataParameter[]
            {
                database.NewDBParameter("@unique", scanningAsset.AssetUnique),
            })?.ToString() ?? string.Empty;

            if (!string.IsNullOrWhiteSpace(scanningAsset.AssetID))
            {
                Logger.LogSection(LogSection.MERGE, LogLevel.Debug, $"AssetID was empty... set AssetID with '{scanningAsset.AssetID}' based on db lookup for {scanningAsset.AssetUnique}");
            }
        }

        return scanningAsset;
    }

    /// <summary>
    /// Detects a Hyper-V guest record that represents this scanned computer and merges the two
    /// records.
    /// </summary>
    public void CheckAndMergeHyperVGuestVmIntoWindowsAsset(ScanningAsset e, IDbConnection conn)
    {
        // Runs only with a MAC and serial number present and renamed-computer detection enabled
        // for this server.
        if (string.IsNullOrWhiteSpace(e.Mac)
            || string.IsNullOrWhiteSpace(e.SerialNumber)
            || !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
        {
            return;
        }

        try
        {
            // The query excludes this asset by AssetUnique, and later merges and deletes use its
            // numeric ID, so the ID is loaded first.
            e = PopulateAssetIdIfNotExists(e, conn);

            using DataTable dt = database.ExecuteDataset(conn, @"SELECT a.AssetID, a.AssetUnique, m.Mac, c.Manufacturer, c.Serialnumber, c.Model, a.Assettype
                                FROM tblAssets a JOIN tblAssetCustom c ON a.AssetID = c.AssetID JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID 
                                WHERE (m.Mac=@mac AND 
                                Manufacturer=@manufacturer AND c.Model=@model AND a.AssetUnique <> @assetUnique AND a.AssetType=@typehypervguest)
                                OR (AssetUnique=@mac AND AssetType=@typehypervguest)", new IDbDataParameter[]
            {
                database.NewDBParameter("@mac", e.Mac),
                database.NewDBParameter("@manufacturer", e.Manufacturer),
                database.NewDBParameter("@model", e.Model),
                database.NewDBParameter("@assetUnique", e.AssetUnique),
                database.NewDBParameter("@typehypervguest", AssetTypes.HYPERVGUEST)
            });

            // No matching guest, so the scanned asset stays as it is.
            if (dt.Rows.Count == 0)
            {
                return;
            }

            // With exactly one guest, the guest's row is kept and this asset's row is merged into
            // it and deleted, the reverse of the many-match branch below.
            if (dt.Rows.Count == 1)
            {
                Logger.LogSection(LogSection.MERGE, LogLevel.Debug,
                    "Hyper-V guest computer check: found 1 record with same mac address as " +
                    e.AssetUnique);
                assetMerger.LogWindowsAssetsToMerge(e, dt.Rows[0]);
                int assetIdOfGuestWithSameMac = Utils.FixDbNullInt(dt.Rows[0]["AssetID"]);
                string assetUniqueToBeDeleted = Utils.FixDbNull<string>(dt.Rows[0]["AssetUnique"]);

                // The comment goes on the guest record that will survive; the merge steps run only
                // if this insert reports an affected row.
                int rows = database.ExecuteNonQuery(conn,
                    "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Miletra')",
                    new IDbDataParameter[]
                    {
                        database.NewDBParameter("@AssetId", assetIdOfGuestWithSameMac),
                        database.NewDBParameter("@comment", "Renamed Hyper-V guest " +
                            assetUniqueToBeDeleted + " to " + e.AssetUnique)
                    });

                if (rows > 0)
                {
                    // Merge info into the Hyper-V guest asset with that MAC address.
                    Logger.Info("[MERGE] Hyper-V guest computer check: merging " + e.AssetUnique + " into " + assetUniqueToBeDeleted);
                    // Merges this asset's data into the guest's record.
                    assetMerger.MergeAssets(e.AssetIdNumeric, Utils.FixDbNullInt(assetIdOfGuestWithSameMac), conn);

                    Logger.Info("Hyper-V guest computer check: deleting " + e.AssetUnique + ", renaming " + assetUniqueToBeDeleted + " to " + e.AssetUnique);

                    // This asset's own row is deleted before the guest row takes its AssetUnique,
                    // so that afterwards only one row carries that AssetUnique.
                    var affectedRows = cleanup.DeleteByAssetUnique(conn, e.AssetUnique);
                    Logger.Info($"Hyper-V guest computer check: affected rows: {affectedRows}");

                    Logger.LogSection(LogSection.MERGE, LogLevel.Debug, $"Converting the Hyper-V guest record in the db to a directly scanned asset of type {e.AssetType}");
                    // Overwrites the guest row's identity fields and asset type with the scanned
                    // values, turning it into the record of the directly scanned computer.
                    database.ExecuteNonQuery(conn, @"UPDATE tblAssets SET AssetUnique=@assetUnique, AssetName=@assetName, FQDN = @fqdn, Domain=@domain, Mac = @mac, 
                                        AssetType = @assettype, IPAddress = @ipaddress, 
                                        Username = @username, Userdomain = @userdomain, 
                                        OScode = @oscode, Description = @description
                                        WHERE AssetID=@assetId",
                        new IDbDataParameter[]
                        {
                            database.NewDBParameter("@assetUnique", e.AssetUnique),
                            database.NewDBParameter("@assetName", e.AssetName),
                            database.NewDBParameter("@fqdn", e.FQDN),
                            database.NewDBParameter("@domain", e.Domain),
                            database.NewDBParameter("@mac", e.Mac),
                            database.NewDBParameter("@assettype", e.AssetType),
                            database.NewDBParameter("@ipaddress", e.IpAddress),
                            database.NewDBParameter("@username", e.UserName),
                            database.NewDBParameter("@userdomain", e.UserDomain),
                            database.NewDBParameter("@oscode", e.OScode),
                            database.NewDBParameter("@description", e.Description),
                            database.NewDBParameter("@assetId", assetIdOfGuestWithSameMac),
                        });

                    // Update the guest's AssetId after merging
                    using (var dbCxt = new DatabaseContext(conn))
                    {
                        // Moves guest-related data keyed on the old asset ID over to the surviving
                        // guest ID.
                        hyperVGuestManager.UpdateGuestAssetId(e.AssetIdNumeric, assetIdOfGuestWithSameMac, dbCxt);
                    }

                    // From here on the scan writes to the guest's row; the last-scanned times are
                    // reloaded from that row so they match the kept record.
                    e.AssetID = assetIdOfGuestWithSameMac.ToString();
                    using (var dbCxt = new DatabaseContext(conn))
                    {
                        e.SectionLastScannedTimes = assetManager.GetLastScannedTimes(e.AssetIdNumeric, dbCxt);
                    }
                }
            }
            else
            {
                // With several matches, every guest is merged into this asset and deleted, and
                // this asset's row is kept.
                Logger.LogSection(LogSection.MERGE, LogLevel.Debug,
                    "Hyper-V guest computer check: found multiple records with same mac address as " +
                    e.AssetUnique);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    assetMerger.LogWindowsAssetsToMerge(e, dt.Rows[i]);
                    var assetID = dt.Rows[i]["AssetID"];
                    var auniq = dt.Rows[i]["AssetUnique"];
                    var mac = dt.Rows[i]["Mac"];

                    // Each guest's merge runs only if the comment insert on this asset reports a
                    // row.
                    int rows = database.ExecuteNonQuery(conn, "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Miletra')", new IDbDataParameter[]
                    {
                        database.NewDBParameter("@AssetId", e.AssetIdNumeric),
                        database.NewDBParameter("@comment", "Merged Hyper-V guest " + auniq + " into " + e.AssetUnique)
                    });

                    if (rows > 0)
                    {
                        Logger.Info("[MERGE] Renamed Hyper-V guest check: merging " + auniq + " into " + e.AssetUnique);
                        assetMerger.MergeAssets(Utils.FixDbNullInt(assetID), e.AssetIdNumeric, conn);
                        Logger.Info("Renamed Hyper-V guest check: deleting " + (i + 1) + "/" + dt.Rows.Count + " " + auniq + " " + mac);

                        var affectedRows = cleanup.DeleteByAssetUnique(conn, auniq.ToString());
                        Logger.Info($"Renamed Hyper-V guest check: affected rows: {affectedRows}");
                    }
                }

                // Reloaded after all guests are merged, so the times include data brought in from
                // them.
                using (var dbCxt = new DatabaseContext(conn))
                {
                    e.SectionLastScannedTimes = assetManager.GetLastScannedTimes(e.AssetIdNumeric, dbCxt);
                }
            }
        }
        catch (Exception exception)
        {
            Logger.Info(e, exception, "Error when checking for renamed Hyper-V guest");
        }
    }

    /// <summary>
    /// For SNMP active scans only, merges an existing record with the same name, FQDN and domain
    /// into this asset and deletes it.
    /// </summary>
    public void CheckDuplicatesAfterActiveScanning(ScanningAsset e, IDbConnection conn)
    {
        if (e.ScanMethod != ScanMethod.SNMPActive)
        {
            return; // only for active scanning
        }

        Logger.DBG(e, "Checking for duplicates after active scanning.");
        // only fqdn and assetname being equal is not enough
        string sql = "SELECT AssetID, AssetUnique FROM tblAssets WHERE FQDN=@fqdn AND AssetName=@assetName AND Domain=@domain AND AssetID<>@assetID";
        string descr = $"AssetName='{e.AssetName}', FQDN='{e.FQDN}', Domain='{e.Domain}'";
        if (!string.IsNullOrEmpty(e.Mac))
        {
            // When a MAC is known it must match as well, which narrows the match; without a MAC
            // only the three name fields are compared.
            sql += " AND Mac=@mac";
            descr += $", Mac='{e.Mac}'";
        }
        // Errors in this method are not caught here and reach the caller.
        DataTable dt = database.ExecuteDataset(conn, sql, new IDbDataParameter[]
        {
            database.NewDBParameter("@fqdn", e.FQDN),
            database.NewDBParameter("@assetName", e.AssetName),
            database.NewDBParameter("@domain", e.Domain),
            database.NewDBParameter("@assetID", e.AssetID),
            database.NewDBParameter("@mac", e.Mac),
        });

        using (dt)
        {
            // Only the first matching row is merged, even when the query returns several.
            if (dt.Rows.Count >= 1)
            {
                Logger.DBG(e, "Duplicate record found with " + descr + ".");
                var id = dt.Rows[0]["AssetID"];
                var auniq = dt.Rows[0]["AssetUnique"];

                Logger.Info($"[MERGE] Active scanning computer check: merging {auniq} into {e.AssetUnique})");

                assetMerger.LogWindowsAssetsToMerge(e, dt.Rows[0]);

                // The found record is the source and this asset is the target, so this asset's ID
                // survives.
                assetMerger.MergeAssets(Utils.FixDbNullInt(id), e.AssetIdNumeric, conn, $"Merged {auniq} into {e.AssetUnique}");

                Logger.Info($"Active scanning computer check: deleting {auniq}");
                var affectedRows = cleanup.DeleteByAssetUnique(conn, auniq.ToString());
                Logger.Info($"Active scanning computer check: affected rows: {affectedRows}");
            }
            else
            {
                Logger.DBG(e, "NO duplicate record found with " + descr + ".");
            }
        }
    }

    /// <summary>
    /// Detects a computer stored under an older name, matched by serial number and model, and
    /// merges it with the current scan.
    /// </summary>
    public void CheckRenamedComputer(ScanningAsset e, IDbConnection conn)
    {
        // Requires a serial number and detection enabled; a MAC is also required unless the server
        // allows detection without one.
        if (string.IsNullOrWhiteSpace(e.SerialNumber)
            || !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection
            || (!scanConfig.TsysAsServersCache.ThisServer.RenamedComputerDetectionWithoutMac && string.IsNullOrWhiteSpace(e.Mac)))
        {
            return;
        }

        try
        {
            // Same lookup as PopulateAssetIdIfNotExists: a blank AssetID is filled from
            // AssetUnique, or set to an empty string if no row exists.
            if (string.IsNullOrWhiteSpace(e.AssetID))
            {
                e.AssetID = database.ExecuteScalar(conn, "SELECT AssetId FROM tblAssets WHERE AssetUnique=@unique", new IDbDataParameter[]
                {
                    database.NewDBParameter("@unique", e.AssetUnique),
                })?.ToString() ?? string.Empty;
            }

            string fetchSql = string.Empty;
            // With MAC comparison, the MAC must appear in tblAssetMacAddress; without it, serial
            // number and model alone decide, and the MAC column is only read for logging.
            if (!scanConfig.TsysAsServersCache.ThisServer.RenamedComputerDetectionWithoutMac)
            {
                fetchSql = @"SELECT a.AssetID, AssetUnique, m.Mac, Serialnumber, Model, Assettype
                              FROM tblAssets a
                              JOIN tblAssetCustom c ON a.AssetID = c.AssetID
                              JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID
                              WHERE Serialnumber=@serial AND Model=@model AND AssetUnique <> @assetUnique AND AssetType=@type AND m.Mac=@mac";
            }
            else
            {
                fetchSql = @"SELECT a.AssetID, AssetUnique, a.Mac, Serialnumber, Model, Assettype
                              FROM tblAssets a
                              JOIN tblAssetCustom c ON a.AssetID = c.AssetID
                              WHERE Serialnumber=@serial AND Model=@model AND AssetUnique <> @assetUnique AND AssetType=@type";
            }

            // @mac is bound in both modes even though only the MAC query refers to it.
            DataTable dt = database.ExecuteDataset(
                conn, fetchSql,
                new IDbDataParameter[]
                {
                    database.NewDBParameter("@mac", e.Mac),
                    database.NewDBParameter("@serial", e.SerialNumber),
                    database.NewDBParameter("@model", e.Model),
                    database.NewDBParameter("@assetUnique", e.AssetUnique),
                    database.NewDBParameter("@type", AssetTypes.UNDEFINED)
                });

            using (dt)
            {
                if (dt.Rows.Count > 0 && scanConfig.TsysAsServersCache.ThisServer.RenamedComputerDetectionWithoutMac)
                {
                    Logger.Info("[MERGE] Renamed computer check performed without comparing mac address");
                }

                // A single match means a rename: this asset's row is merged into the old record
                // and deleted, and the old record takes the new name.
                if (dt.Rows.Count == 1)
                {
                    Logger.Info("[MERGE] Renamed computer check: deleting " + e.AssetUnique + ", renaming " + dt.Rows[0]["AssetUnique"] + " to " + e.AssetUnique);

                    assetMerger.LogWindowsAssetsToMerge(e, dt.Rows[0]);

                    assetMerger.MergeAssets(e.AssetIdNumeric, Utils.FixDbNullInt(dt.Rows[0]["AssetID"]), conn, $"Renamed {dt.Rows[0]["AssetUnique"]} to {e.AssetUnique}");

                    var affectedRows = cleanup.DeleteByAssetUnique(conn, e.AssetUnique);
                    Logger.Info($"Renamed computer check: affected rows: {affectedRows}");


                    // Renames the surviving row to the scanned name, FQDN and domain and clears
                    // its MAC column.
                    database.ExecuteNonQuery(conn, "UPDATE tblAssets SET AssetUnique=@assetUnique, AssetName=@AssetName, fqdn=@fqdn, domain=@domain, mac = NULL WHERE AssetID=@assetId",
                        new IDbDataParameter[]
                        {
                            database.NewDBParameter("@assetUnique", e.AssetUnique),
                            database.NewDBParameter("@AssetName", e.AssetName),
                            database.NewDBParameter("@fqdn", e.FQDN),
                            database.NewDBParameter("@domain", e.Domain),
                            database.NewDBParameter("@assetId", Utils.FixDbNullInt(dt.Rows[0]["AssetID"].ToString())),
                        });

                    // The asset continues under the old record's ID, and its last-scanned times
                    // are reloaded from that row.
                    e.AssetID = dt.Rows[0]["AssetID"].ToString();
                    using (var dbCxt = new DatabaseContext(conn))
                    {
                        e.SectionLastScannedTimes = assetManager.GetLastScannedTimes(e.AssetIdNumeric, dbCxt);
                    }

                }
                else if (dt.Rows.Count > 0)
                {
                    // Delete the assets being merged
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Logger.Info("[MERGE] Renamed computer check: found multiple assets to merge into " + e.AssetUnique);
                        assetMerger.LogWindowsAssetsToMerge(e, dt.Rows[i]);

                        Logger.Info($"Renamed computer check: deleting {i + 1}/{dt.Rows.Count} {dt.Rows[i]["AssetUnique"]} {dt.Rows[i]["Serialnumber"]} {dt.Rows[i]["Mac"]}");

                        assetMerger.MergeAssets(Utils.FixDbNullInt(dt.Rows[i]["AssetID"]), e.AssetIdNumeric, conn, $"Merged {dt.Rows[i]["AssetUnique"]} into {e.AssetUnique}");

                        var affectedRows = cleanup.DeleteByAssetUnique(conn, dt.Rows[i]["AssetUnique"].ToString()!);
                        Logger.Info($"Renamed computer check: affected rows: {affectedRows}");
                    }
                }
            }
        }
        catch (Exception exception)
        {
            Logger.Info(e, exception, "Error when checking for renamed computer");
        }
    }

    /// <summary>
    /// Returns true when any stored asset sharing one of this asset's MACs plus its serial number
    /// and model was last seen at or after lastScanTime.
    /// </summary>
    public bool CheckNewerScan(ScanningAsset e, DateTime lastScanTime, IDbConnection conn, LogSection logSection = LogSection.COMP)
    {
        // Missing MACs, serial number or disabled detection give false without any query.
        if (!e.MacAddresses.Any() || string.IsNullOrWhiteSpace(e.SerialNumber) || !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
        {
            return false;
        }

        // Builds one placeholder per MAC for the IN list. Example: two MACs give "cast(@mac_0 AS
        // nvarchar(300)),cast(@mac_1 AS nvarchar(300))", bound to the first and second address
        // below.
        var macString = string.Join(",", e.MacAddresses.Select((_, i) => "cast(@mac_" + i + " AS nvarchar(300))"));

        string fetchNewerScanSql = "SELECT DISTINCT a.AssetID from tblAssets a " +
            "JOIN tblAssetCustom c ON a.AssetID = c.AssetID" +
            " JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID" +
            " WHERE m.Mac IN (" + macString + ") AND Serialnumber=@serial AND Model=@model AND Lastseen >= @date";
        try
        {
            using DbDataAdapter msDataAdapter = database.NewDbDataAdapter();
            using DbCommand dbCmd = database.NewDbCommand(fetchNewerScanSql, conn);
            msDataAdapter.SelectCommand = dbCmd;
            // @mac carries the primary MAC; the IN list uses only the numbered parameters.
            msDataAdapter.SelectCommand.Parameters.Add(database.NewDBParameter("@mac", e.Mac));
            msDataAdapter.SelectCommand.Parameters.Add(database.NewDBParameter("@serial", e.SerialNumber));
            msDataAdapter.SelectCommand.Parameters.Add(database.NewDBParameter("@model", e.Model));
            msDataAdapter.SelectCommand.Parameters.Add(database.NewDBParameter("@date", lastScanTime));

            // The index i pairs each MAC with the placeholder built for it above, so both loops
            // must keep the same order.
            foreach (var (mac, i) in e.MacAddresses.Select((mac, i) => (mac, i)))
            {
                database.AddParameterWithValue(msDataAdapter.SelectCommand, "@mac_" + i, mac);
            }

            using DataTable dt = new DataTable();
            msDataAdapter.Fill(dt);
            // Any one matching row is enough; the query does not leave out this asset's own
            // record.
            if (dt.Rows.Count > 0)
            {
                Logger.LogSection(logSection, LogLevel.Debug, "Newer scan found for " + e.AssetUnique);
                return true;
            }
        }
        catch (Exception exception)
        {
            // A failed query is logged and counts as no newer scan.
            Logger.Info(e, exception, "Error when checking for newer scan");
        }
        return false;
    }

    /// <summary>
    /// get the user UPN using the SID, then set it on the asset and save it in tblAssets
    /// </summary>
    private void GetAndSaveUserUPN(ScanningAsset e, IDbConnection conn)
    {
        // Cleared first, so an asset without a logged-on SID, or with a failed lookup, has an
        // empty UPN saved.
        e.UserUpn = string.Empty;
        if (!string.IsNullOrEmpty(e.LoggedOnUserSID))
        {
            Logger.LogSection(LogSection.COMP, LogLevel.Debug, e, "Getting user's UPN using SID");
            // The SID is used twice in the registry path, once for the cache key and once for the
            // IdentityCache subkey, and the UserName value is read from there.
            e.UserUpn = registryScanning.GetRemoteVariable(e, RegHive.HKEY_LOCAL_MACHINE, "SOFTWARE\\Microsoft\\IdentityStore\\Cache\\" + e.LoggedOnUserSID + "\\IdentityCache\\" + e.LoggedOnUserSID, "UserName");
            // An empty result or the text "not found" in any case counts as no UPN.
            if (string.IsNullOrEmpty(e.UserUpn) || e.UserUpn.Equals("not found", StringComparison.InvariantCultureIgnoreCase))
            {
                e.UserUpn = string.Empty;
            }
            else
            {
                Logger.LogSection(LogSection.COMP, LogLevel.Debug, e, "Retrieved user's UPN: " + e.UserUpn);
            }
        }
        // Runs on every call, so the stored UserUpn always matches the value just set on the
        // asset, including an empty one.
        database.ExecuteNonQuery(conn, "UPDATE tblAssets SET UserUpn = @UserUpn WHERE AssetID = @AssetId",
            new IDbDataParameter[]
            {
                    database.NewDBParameter("@AssetId", e.AssetIdNumeric),
                    database.NewDBParameter("@UserUpn", e.UserUpn)
            });
    }
}
