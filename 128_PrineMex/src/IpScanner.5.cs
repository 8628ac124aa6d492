/*
 * Writes one scanned asset into the asset tables. It skips excluded asset types and assets a
 * duplicate check rejects, then loads any existing tblAssets row by its unique key, or also by
 * asset ID after a Merge, MergeIp or None duplicate result. It then creates a new row or refreshes
 * the existing one. A single DataTable, DataRow and data adapter are handed through ScanSession
 * and ScanContext into SaveExistingAsset and SaveAssetChanges. SaveAssetCustomFields later resets
 * that same table to load tblAssetCustom. After the main row is saved, related data is written,
 * fingerprints go to recognition, stored scan errors are replaced by the current ones, and the
 * connection is closed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using Miletra.EF.Toolkit;
using Miletra.PassiveScanning.Domain;
using PrineMex.BL.Recognition;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;
using PrineMex;
using PrineMex.BaseClasses;

/// <summary>
/// Save asset info and work record to the database
/// </summary>
internal sealed partial class IpScanner : IIpScan
{
    /// <summary>
    /// Inserts or Updates a scanned asset
    /// </summary>
    /// <param name="e">The scanned asset to process</param>
    /// <param name="i">The connection to use</param>
    /// <param name="dateTimeService">The date time service.</param>
    /// <param name="hasFreshScanData">Indicates whether this is fresh scan data in contrast to freshness achieved by an external scan data source (LEC, Active Directory)</param>
    /// <param name="alwaysUpdateLastIpScanDate">if set to <c>true</c> [always update last ip scan date].</param>
    /// <param name="assetChangeSources">Scan sources that should be classified as sources for the asset changes</param>
    /// <param name="fingerPrints">The finger prints.</param>
    /// <returns>Complete asset info</returns>
    public static ScanningAsset ProcessAsset(ScanningAsset e, IDbConnection i, IDateTimeService dateTimeService, bool hasFreshScanData, bool alwaysUpdateLastIpScanDate, Dictionary<AssetField, AssetChangeSource> assetChangeSources, FingerPrintCollection fingerPrints)
    {
        // This table is shared by every save step below and is disposed in the outer finally,
        // including on the early returns.
        var assetInfo = new DataTable();

        try
        {
            // dr starts as a blank row of the still schema-less table. It stays that row only on
            // the new-asset path; the update path replaces it with the loaded row.
            var da = DB.Instance.NewDbDataAdapter();
            var dr = assetInfo.NewRow();

            Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Starting update checks", LoggingType.OneCycle);

            try
            {
                // This is true only when both flags are false, e.g. hasFreshScanData=false and
                // alwaysUpdateLastIpScanDate=false. The value travels on as the "dirty" flag and
                // controls the ServiceVersion, LastIPScan and scan server writes.
                bool freshIp = !hasFreshScanData && !alwaysUpdateLastIpScanDate;

                // Returning null here leaves the method before the processed counter, warranty
                // registration and CloseConn further down; only the finally block runs.
                if (IsAssetTypeExcluded(e, null))
                {
                    Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Skipping: asset type excluded", LoggingType.OneCycle);
                    da.Dispose();
                    return null;
                }

                // This stays null when the duplicate check is skipped, and IsDuplicateResult
                // treats null as no match.
                DuplicateCheckResult? duplicateCheckResult = null;

                // A true result means a better equivalent asset exists or the check failed;
                // nothing is saved for this asset.
                if (CheckForDuplicatesAndSkip(e, i, ref duplicateCheckResult))
                {
                    return null;
                }

                string selectquery = "SELECT * FROM tblAssets WHERE AssetUnique=@AssetUnique";
                // The OR clause and the @AssetID parameter added by AddAssetIdParameter use the
                // identical condition, so the placeholder and its parameter are always added
                // together.
                if (IsDuplicateResult(duplicateCheckResult) && e.AssetIdNumeric > 0)
                {
                    selectquery += " OR AssetID=@AssetID";
                }

                da.SelectCommand = DB.Instance.NewDbCommand(selectquery, i);
                DB.Instance.AddParameterWithValue(da.SelectCommand, "@AssetUnique", e.AssetUnique);
                AddAssetIdParameter(e, duplicateCheckResult, da);

                da.Fill(assetInfo);

                LoadExistingAssetRows(e, i, assetInfo, da);

                // The result decides two things: whether an existing row gets a full field update,
                // and whether SaveAssetChanges does any work at all.
                var isFreshAssetErrorScan = ShouldLinkAsset(e, assetInfo);

                bool newdevice = false;

                var now = dateTimeService.GetDatabaseDateTime();

                if (assetInfo.Rows.Count == 0)
                {
                    //Add new device
                    Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Adding new asset", LoggingType.OneCycle);

                    // When asset creation must stop, no row is built and null is returned.
                    if (ServiceStart.ScanConfig.ShouldStopAssetCreation(i))
                    {
                        return null;
                    }

                    // InitNewAssetRow always returns true, so newdevice is true only on this path.
                    newdevice = InitNewAssetRow(e, dr, freshIp, now, assetInfo);
                }
                else
                {
                    // Update existing device
                    Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Updating existing asset", LoggingType.OneCycle);

                    // The widened query can match two rows, one by unique key and one by ID, but
                    // only the first row returned is used.
                    dr = assetInfo.Rows[0];
                    e.AssetID = dr["AssetID"].ToString();
                    // FirstScan is true when Firstseen equals Lastseen, which also holds when both
                    // are null.
                    e.FirstScan = dr["Firstseen"].FixDbNullNullableDateTime() == dr["Lastseen"].FixDbNullNullableDateTime();
                    e.CreatedBy = (AssetCreatedBy)dr["CreatedBy"].FixDbNullInt();

                    // The setter names do not match the values they carry: Cached holds
                    // isFreshAssetErrorScan and Dirty holds freshIp. SaveExistingAsset reads them
                    // back with the matching getters.
                    var session = new ScanSession();
                    session.SetAsset(e);
                    session.SetConnection(i);
                    session.SetCached(isFreshAssetErrorScan);
                    session.SetDataRow(dr);
                    session.SetLastRefresh(now);
                    session.SetDirty(freshIp);
                    session.SetAdapter(da);
                    session.SetTable(assetInfo);
                    SaveExistingAsset(session);
                }

                // The same mismatch applies here: IsNewAsset carries alwaysUpdateLastIpScanDate,
                // IsChanged carries newdevice, IsLoaded carries isFreshAssetErrorScan and IsDirty
                // carries freshIp.
                var context = new ScanContext();
                context.SetAsset(e);
                context.SetConnection(i);
                context.SetDateTimeService(dateTimeService);
                context.SetIsNewAsset(alwaysUpdateLastIpScanDate);
                context.SetChangeSources(assetChangeSources);
                context.SetIsChanged(newdevice);
                context.SetIsLoaded(isFreshAssetErrorScan);
                context.SetIsDirty(freshIp);
                context.SetRow(dr);
                context.SetTimestamp(now);
                context.SetAdapter(da);
                context.SetTable(assetInfo);

                // This returns at once unless the asset is new or ShouldLinkAsset returned true.
                SaveAssetChanges(context, duplicateCheckResult);

                // A null collection becomes an empty dictionary, so the loop simply runs zero
                // times.
                foreach (var fingerPrint in fingerPrints?.FingerPrints ?? new Dictionary<CaptureProtocol, string>())
                {
                    (CaptureProtocol captureProtocol, string dns) = fingerPrint;
                    recognitionManager.UpdateDeviceData(e, captureProtocol, dns, dbContext: null);
                }

                // Old errors are deleted before LogAssetErrors writes the current list, so the
                // stored errors reflect this scan.
                computerScanning.DeleteOldScanErrors(e, i);

                // SaveAssetChanges calls AddSshErrors itself whenever it gets past its early
                // return.
                if (!isFreshAssetErrorScan)
                {
                    AddSshErrors(e);
                }

                // For a new asset, AssetIdNumeric is only valid here because SaveAssetChanges
                // already reread the AssetID after the insert.
                LogAssetErrors(e, i);
            }
            catch (Exception ex)
            {
                // Exceptions are logged as warnings and swallowed. Execution then continues past
                // the finally, so the counter, registration and connection close still run and e
                // is returned.
                Logger.LogSection(LogSection.IpScan, LogLevel.WARN, e, ex, null, LoggingType.OneCycle);
            }
        }
        finally
        {
            assetInfo.Dispose();
        }

        ServiceStart.ScanConfig.IncrementTotalProcessed();
        RegisterIdentifiedAsset(e, i);

        DB.Instance.CloseConn(i);

        // The same instance is returned, now carrying the AssetID, FirstScan and CreatedBy values
        // set above.
        return e;
    }

    /// <summary>
    /// The result is (A &amp;&amp; B). A is false only when an existing row is stored as Mac, the
    /// scan reports Linux, and either authentication failed or no SSH was found. B is false when
    /// authentication failed and no MAC is known. Example: a stored Mac row scanned as Linux
    /// without SSH gives false.
    /// </summary>
    internal static bool ShouldLinkAsset(ScanningAsset e, DataTable assetinfo)
    {
        // The ?. lets null entries in AssetErrors count as non-failures. Only AuthFail and
        // SnmpV3AuthFail mark an authentication failure.
        var isFreshAssetErrorScan = e.AssetErrors.Any(x => x?.Errortype == AssetErrorType.AuthFail || x?.Errortype == AssetErrorType.SnmpV3AuthFail);

        // The short-circuit on Rows.Count <= 0 means Rows[0] is read only when at least one row
        // was loaded.
        return (assetinfo.Rows.Count <= 0 || e.AssetType != AssetTypes.Linux ||
                (!isFreshAssetErrorScan && (e.SSH || !string.IsNullOrEmpty(e.SSHServer))) ||
                (AssetTypes)assetinfo.Rows[0]["AssetType"] != AssetTypes.Mac) &&
               (!isFreshAssetErrorScan || !e.MacAddresses.IsNullOrEmpty() || !string.IsNullOrEmpty(e.Mac));
    }

    private static void RegisterIdentifiedAsset(ScanningAsset e, IDbConnection i)
    {
        // Warranty registration needs both a serial number and a manufacturer that are not blank.
        if (!string.IsNullOrWhiteSpace(e.SerialNumber) && !string.IsNullOrWhiteSpace(e.Manufacturer))
        {
            warrantyScanning.AddAssetIfNeeded(e, i);
        }
    }

    private static void AddAssetIdParameter(ScanningAsset e, DuplicateCheckResult? duplicateCheckResult, DbDataAdapter da)
    {
        if (IsDuplicateResult(duplicateCheckResult) && e.AssetIdNumeric > 0)
        {
            DB.Instance.AddParameterWithValue(da.SelectCommand, "@AssetID", e.AssetIdNumeric);
        }
    }

    /// <summary>
    /// A null result compares unequal to every value, so it yields false. None also counts, which
    /// allows the asset-ID match when no duplicate was found.
    /// </summary>
    internal static bool IsDuplicateResult(DuplicateCheckResult? duplicateCheckResult)
    {
        return duplicateCheckResult == DuplicateCheckResult.Merge
               || duplicateCheckResult == DuplicateCheckResult.MergeIp
               || duplicateCheckResult == DuplicateCheckResult.None;
    }

    // Check for identical systems
    private static bool CheckForDuplicatesAndSkip(ScanningAsset e, IDbConnection i, ref DuplicateCheckResult? duplicateCheckResult)
    {
        //Skip this check in case there's no IP AND no Mac, to not resolve merge conflicts due to only a friendly name match.
        if (string.IsNullOrWhiteSpace(e.IpAddress) && (e.AssetType != AssetTypes.IPDevice || (e.MacAddresses?.Any() != true)))
        {
            // False lets processing continue with the result still null. An IP device without an
            // IP but with MAC addresses still goes through the check.
            return false;
        }

        duplicateCheckResult = duplicateChecker.CheckForDuplicates(e, i);
        // The three "better equivalent" results and Error stop processing. Every other result
        // falls through to false.
        switch (duplicateCheckResult)
        {
            case DuplicateCheckResult.EquivalentWindowsBetter:
                Logger.DBG("Skipping unknown device '" + e.IpAddress + "', found similar Windows asset. Check credentials for IP-range scanning.");
                Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Skipping unknown device, found similar Windows asset.", LoggingType.OneCycle);
                return true;
            case DuplicateCheckResult.EquivalentOtBetter:
                Logger.DBG("Skipping unknown device '" + e.IpAddress + "', found similar OT asset.");
                Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Skipping unknown device, found similar OT asset.", LoggingType.OneCycle);
                return true;
            case DuplicateCheckResult.EquivalentIoMtBetter:
                Logger.DBG("Skipping unknown device '" + e.IpAddress + "', found similar IoMT asset.");
                Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Skipping unknown device, found similar IoMT asset.", LoggingType.OneCycle);
                return true;
            case DuplicateCheckResult.Error:
                Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Skipping: error while checking duplicates.", LoggingType.OneCycle);
                // An asset without a positive numeric ID has nothing to attach errors to, so it is
                // just skipped.
                if (e.AssetIdNumeric < 1)
                {
                    return true;
                }

                // For a known asset, its stored errors are refreshed even though the rest of the
                // save is skipped.
                Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Deleting old scan errors and logging asset errors.", LoggingType.OneCycle);
                computerScanning.DeleteOldScanErrors(e, i);
                foreach (var ae in e.AssetErrors)
                {
                    DbLogging.LogAssetError(ae.Errortype, e.AssetIdNumeric, ae.ErrorText, i);
                }

                return true;
        }

        return false;
    }

    private static void LogAssetErrors(ScanningAsset e, IDbConnection i)
    {
        // Each error is written as is, with no duplicate filtering.
        foreach (var ae in e.AssetErrors)
        {
            Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, "Adding error: " + ae.Errortype.ToString() + " - " + ae.ErrorText, LoggingType.OneCycle);
            DbLogging.LogAssetError(ae.Errortype, e.AssetIdNumeric, ae.ErrorText, i);
        }
    }

    /// <summary>
    /// Fills the blank row for a new asset and appends it to the table, so the later UpdateTable
    /// call in SaveAssetChanges inserts it.
    /// </summary>
    private static bool InitNewAssetRow(
        ScanningAsset e,
        DataRow dr,
        bool freshIp,
        DateTime now,
        DataTable assetInfo)
    {
        bool newdevice = true;

        e.FirstScan = true;

        dr["AssetUnique"] = e.AssetUnique;
        dr["Ipaddress"] = e.IpAddress;
        // An IP that cannot be converted is stored as DBNull rather than null.
        dr["IPnumeric"] = IpTools.IPtoIPnumeric(e.IpAddress) ?? (object)DBNull.Value;
        dr["Mac"] = ServiceStart.ScanConfig.MacAddressBlackListFilter.Filter(e.Mac);
        dr["ManualMAC"] = false;
        dr["Domain"] = e.Domain;
        dr["AssetType"] = e.AssetType;
        // The name and description are cut to 200 and 250 characters after trimming.
        dr["Assetname"] = e.AssetName.Trim().Left(200);
        dr["Description"] = e.Description.Trim().Left(250);
        WriteServiceVersion(freshIp, dr);
        dr["FirstSeen"] = now;
        dr["siteID"] = ServiceStart.ScanConfig.SiteId;
        dr["CloudStatusId"] = 0;
        dr["CreatedBy"] = (int)AssetCreatedBy.Scan;

        WriteUptime(e, dr);

        dr["lasttried"] = now;

        WriteLastTriggered(e, dr, now);
        WriteLastSeen(e, dr, now);

        dr["LocationID"] = ServiceStart.ScanConfig.TsysIPLocations.GetLocationIdForIp(e.IpAddress);
        // The row joins the table only after every column is set, including the location derived
        // from the IP.
        assetInfo.Rows.Add(dr);

        Logger.LogSection(LogSection.General, LogLevel.INFO, $"Creating new asset with IP {e.IpAddress}, unique {e.AssetUnique} and type {e.AssetType.ToString()}", LoggingType.OneCycle);

        return newdevice;
    }

    /// <summary>
    /// Refreshes every scanned field on the loaded row between BeginEdit and EndEdit. Nothing is
    /// saved here; the save happens in SaveAssetChanges.
    /// </summary>
    private static void UpdateAssetRow(ScanningAsset e, DataRow assetInfo, DateTime now, bool freshIp)
    {
        assetInfo.BeginEdit();

        assetInfo["AssetUnique"] = e.AssetUnique;

        // IP address
        var existingIp = assetInfo["Ipaddress"].FixDbNull<string>();

        var overrideIpWithPublic = ConfigurationManager.AppSettings["OverridePrivateIpWithPublic"] ?? string.Empty;
        if ((overrideIpWithPublic == "1" && !string.IsNullOrEmpty(e.IpAddress)) ||
            string.IsNullOrWhiteSpace(existingIp) || !IpTools.IsPrivateIp(existingIp) || string.IsNullOrWhiteSpace(e.IpAddress) || !IpTools.IsPublicIp(e.IpAddress))
        {
            Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, $"IP address will be updated (current: {existingIp}, new: {e.IpAddress})", LoggingType.OneCycle);
            assetInfo["Ipaddress"] = e.IpAddress;
            assetInfo["IPnumeric"] = IpTools.IPtoIPnumeric(e.IpAddress) ?? (object)DBNull.Value;
            assetInfo["LocationID"] = ServiceStart.ScanConfig.TsysIPLocations.GetLocationIdForIp(e.IpAddress);
        }
        else
        {
            Logger.LogSection(LogSection.IpScan, LogLevel.INFO, e, $"IP address will not be updated (current: {existingIp}, new: {e.IpAddress})", LoggingType.OneCycle);

            if (assetInfo["LocationID"] == null || assetInfo["LocationID"] is DBNull)
            {
                assetInfo["LocationID"] = ServiceStart.ScanConfig.TsysIPLocations.GetLocationIdForIp(e.IpAddress); // Ensure location
            }
        }

        WriteMac(e, assetInfo);
        WriteAssetType(e, assetInfo);
        WriteAssetName(e, assetInfo);
        WriteDescription(e, assetInfo);
        WriteDomain(e, assetInfo);
        WriteSiteId(assetInfo);
        WriteUptime(e, assetInfo);

        assetInfo["lasttried"] = now;

        WriteLastTriggered(e, assetInfo, now);
        WriteLastSeenIfReachable(e, assetInfo, now);
        WriteServiceVersion(freshIp, assetInfo);
        WriteUserName(e, assetInfo);

        // LocationID is always recomputed from the scanned IP, even when the stored address was
        // kept above.
        assetInfo["LocationID"] = ServiceStart.ScanConfig.TsysIPLocations.GetLocationIdForIp(e.IpAddress); // Ensure location

        assetInfo.EndEdit();

        Logger.LogSection(LogSection.General, LogLevel.INFO, $"Editing existing asset {assetInfo["assetid"]?.ToString()} with IP {e.IpAddress}, unique {e.AssetUnique} and type {e.AssetType.ToString()}", LoggingType.OneCycle);
    }

    /// <summary>
    /// There are three outcomes. A linked asset gets a full row update that is saved later. An
    /// unlinked asset with freshIp set only gets its scan server and times touched and is saved
    /// right away. Otherwise nothing is written.
    /// </summary>
    private static void SaveExistingAsset(ScanSession session)
    {
        var e = session.GetAsset();
        var i = session.GetConnection();
        var isFreshAssetErrorScan = session.IsCached();
        var dr = session.GetDataRow();
        var now = session.GetLastRefresh();
        var freshIp = session.IsDirty();
        var da = session.GetAdapter();
        var assetInfo = session.GetTable();

        if (isFreshAssetErrorScan)
        {
            UpdateAssetRow(e, dr, now, freshIp);
            return;
        }

        if (freshIp)
        {
            dr.BeginEdit();
            dr["Scanserver"] = ServiceStart.ScanConfig.ThisServer;
            // Lead time analysis scans do not advance LastIPScan, but they still update Lasttried
            // and the trigger time.
            if (e.ScanMethod != ScanMethod.LeadTimeAnalysis)
            {
                dr["LastIPScan"] = now;
            }
            dr["Lasttried"] = now;
            WriteLastTriggered(e, dr, now);
            dr.EndEdit();
            DataTableUpdater.UpdateTable(da, "UpdateDevice", assetInfo, i, false, null);
        }
    }

    private static void SaveAssetChanges(ScanContext context, DuplicateCheckResult? duplicateCheckResult)
    {
        var e = context.GetAsset();
        var i = context.GetConnection();
        var dateTimeService = context.GetDateTimeService();
        var alwaysUpdateLastIPScanDate = context.GetIsNewAsset();
        var changeSourceTypes = context.GetChangeSources();
        var newDevice = context.GetIsChanged();
        var isFreshAssetErrorScan = context.GetIsLoaded();
        var freshIpScan = context.GetIsDirty();
        var dr = context.GetRow();
        var ipScanRowDate = context.GetTimestamp();
        var da = context.GetAdapter();
        var assetInfo = context.GetTable();

        // Only new rows and rows refreshed by UpdateAssetRow hold changes worth saving; all other
        // assets end here.
        if (!newDevice && !isFreshAssetErrorScan)
        {
            return;
        }

        WriteScanServer(newDevice, freshIpScan, dr);
        WriteLastIpScan(freshIpScan, dr, ipScanRowDate, context.GetAsset().ScanMethod);
        SetLsAgentScanDates(e, alwaysUpdateLastIPScanDate, dr, ipScanRowDate);
        WriteLinuxVersion(e, dr, changeSourceTypes);

        // The previous flags are read before ScannedBy is overwritten below.
        ScannedBy oldScannedBy = (ScannedBy)dr["ScannedBy"].FixDbNullInt();

        if (e.ScanMethod == ScanMethod.AssetRadar)
        {
            // The stored value becomes AssetRadar alone if it was AssetRadar or None before.
            // Otherwise it becomes the scanned flags plus AssetRadar, and the old stored flags are
            // not merged in.
            dr["ScannedBy"] = oldScannedBy == ScannedBy.AssetRadar || oldScannedBy == ScannedBy.None
                ? ScannedBy.AssetRadar
                : e.ScannedBy | ScannedBy.AssetRadar;

            dr["LastAssetRadarScan"] = ipScanRowDate;
        }
        else
        {
            // SoftwareDetectionScan is forced into the asset's flags, then OR-ed with the old
            // value, so flags only accumulate. Example: old WMI plus new SoftwareDetectionScan
            // stores both.
            if ((e.ScannedBy & ScannedBy.SoftwareDetectionScan) != ScannedBy.SoftwareDetectionScan)
            {
                e.ScannedBy |= ScannedBy.SoftwareDetectionScan;
            }

            dr["ScannedBy"] = (oldScannedBy | e.ScannedBy);
        }

        if (newDevice)
        {
            // The insert must come first so that GetAssetIdByUnique can read back the generated
            // ID. Every later write here depends on it.
            DataTableUpdater.UpdateTable(da, "UpdateDevice", assetInfo, i, true, null);
            e.AssetID = GetAssetIdByUnique(e.AssetUnique, i).ToString();
            assetChangeTracker.AddChangeLogForNewAsset(dr, e.AssetIdNumeric, AssetChangeSource.SoftwareDetectionScan, changeSourceTypes);
        }
        else
        {
            // For an existing asset the save is deferred into an action the change tracker runs,
            // so the tracker sees the row with its pending edits.
            Action saveAction = () => DataTableUpdater.UpdateTable(da, "UpdateDevice", assetInfo, i, true, null);
            assetChangeTracker.AddChangeLogForChangedAsset(dr, e.AssetIdNumeric, AssetChangeSource.SoftwareDetectionScan, saveAction, changeSourceTypes);
        }

        // This reuses the same adapter and table, which SaveAssetCustomFields resets for
        // tblAssetCustom.
        SaveAssetCustomFields(e, i, dateTimeService, changeSourceTypes, da, assetInfo, duplicateCheckResult);
        DiContainer.GetInstance<IScanHistory>().LogScan(e, i);

        // The asset is linked to group 0 only if it exists and is not linked there yet, so running
        // this again adds no duplicate link.
        DB.Instance.ExecuteNonQuery(i, "INSERT INTO tblassetgrouplink (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblassetgrouplink where AssetGroupID=0)",
            new IDbDataParameter[] { DB.Instance.NewDBParameter("@AssetID", e.AssetIdNumeric) });

        AddSshErrors(e);
        SavePrinterToners(e, i);
        SaveSnmpInfo(e, i, dateTimeService);
        SaveVirtualizationData(e, i);
        macRepository.SaveMacInfo(e, i);
        SaveLinuxInfo2(e, i, dateTimeService);
        SaveAssetNetworkData(e, i, ServiceStart.ScanConfig);
        SaveUpsSnmpInfo(e, i);
        SaveAssetRelations(e, i);

        if (e.IsAix)
        {
            // The AIX data uses its own context on the same connection, and the using block
            // disposes that context.
            using (var dbContext = dbContextFactory.Create(i))
            {
                aixManager.SaveAixData(e, dbContext);
            }
        }
    }

    private static void AddSshErrors(ScanningAsset e)
    {
        // A null SSHServer is not equal to string.Empty, so it also returns early. Only an empty
        // string combined with NoSsh false goes on.
        if (e.NoSsh || e.SSHServer != string.Empty)
        {
            return;
        }

        // Only Linux, Unix and Mac get a missing-SSH error; other asset types get none.
        switch (e.AssetType)
        {
            case AssetTypes.Linux:
                e.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.LinuxNoSsh, ErrorText = string.Empty });
                break;
            case AssetTypes.Unix:
                e.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.UnixNoSsh, ErrorText = string.Empty });
                break;
            case AssetTypes.Mac:
                e.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.MacNoSsh, ErrorText = string.Empty });
                break;
        }
    }

    private static void SetLsAgentScanDates(ScanningAsset e, bool isLsAgentScan, DataRow dr, DateTime scanDateTime)
    {
        // The flag passed in here is alwaysUpdateLastIpScanDate from ProcessAsset.
        if (!isLsAgentScan)
        {
            return;
        }

        e.LastLsAgent = scanDateTime;
        dr["LastLsAgent"] = e.LastLsAgent;
        dr["LsAgentVersion"] = e.LsAgentVersion;

        // The shared LastLsAgent fields are always written. Then exactly one of the relay or
        // direct field pairs is set, depending on the scan source.
        if (e.LsAgentScanSource == LsAgentScanSource.Relay)
        {
            e.LastLsAgentThroughRelay = scanDateTime;
            dr["LastLsAgentThroughRelay"] = e.LastLsAgentThroughRelay;
            dr["LsAgentVersionThroughRelay"] = e.LsAgentVersionThroughRelay;
            return;
        }

        e.LastLsAgentDirect = scanDateTime;
        dr["LastLsAgentDirect"] = e.LastLsAgentDirect;
        dr["LsAgentVersionDirect"] = e.LsAgentVersionDirect;
    }

    private static void SaveAssetCustomFields(
        ScanningAsset e,
        IDbConnection i,
        IDateTimeService dateTimeService,
        Dictionary<AssetField, AssetChangeSource> changeSourceTypes,
        DbDataAdapter da,
        DataTable assetInfo,
        DuplicateCheckResult? duplicateCheckResult)
    {
        // The commands left over from the tblAssets save are cleared so they do not carry over to
        // tblAssetCustom.
        da.InsertCommand = null;
        da.DeleteCommand = null;
        da.UpdateCommand = null;
        da.SelectCommand = DB.Instance.NewDbCommand("select * from tblAssetCustom where assetid =@assetid", i);
        DB.Instance.AddParameterWithValue(da.SelectCommand, "@assetid", e.AssetIdNumeric);

        // Reset drops the tblAssets columns and rows, so the fill below rebuilds the table with
        // the tblAssetCustom schema.
        assetInfo.Reset();
        da.Fill(assetInfo);

        bool newDevice;
        DataRow row;
        // Without a custom row, one is created and set Active. An existing row is reactivated only
        // if MakeActive(true) allows it and its current state may change on rescan.
        if (assetInfo.Rows.Count == 0)
        {
            newDevice = true;
            row = assetInfo.NewRow();
            assetInfo.Rows.Add(row);
            row.BeginEdit();
            row["AssetiD"] = e.AssetID;
            row["State"] = (int)EDeviceState.Active; //New asset is always set to Active
        }
        else
        {
            newDevice = false;
            row = assetInfo.Rows[0];
            row.BeginEdit();

            if (ServiceStart.ScanConfig.MakeActive(defaultActivation: true) && ServiceStart.ScanConfig.CanChangeStateOnRescan(row["State"].FixDbNullInt()))
                row["State"] = (int)EDeviceState.Active;
        }

        // Banners are normalized and cut to 500 characters, the SSH banner to 255, and the version
        // strings to 50.
        row["HTTPTitle"] = e.HttpTitle.NormalizeBanner().Left(500);
        row["HttpServer"] = e.HttpServer.NormalizeBanner().Left(500);
        row["HttpsServer"] = e.HttpsServer.NormalizeBanner().Left(500);
        row["FTPheader"] = e.FtpHeader.NormalizeBanner().Left(500);
        row["SMTPheader"] = e.SMTPHeader.NormalizeBanner().Left(500);
        WriteSnmpOid(e, row, duplicateCheckResult);
        WriteDnsName(e, row);

        row["SSHServer"] = e.SSHServer.NormalizeBanner().Left(255);
        row["DmidecodeError"] = e.DmidecodeNotInstalled;
        row["Printerstatus"] = e.MyPrinterInfo.PrinterStatus;

        row["HardwareVersion"] = e.HardwareVersion.Trim().Left(50);
        row["SoftwareVersion"] = e.SoftwareVersion.Trim().Left(50);
        row["FirmwareVersion"] = e.FirmwareVersion.Trim().Left(50);
        row["DeviceVersion"] = e.DeviceVersion.Trim().Left(50);

        WritePrintedPages(e, row);
        WritePrintedColorPages(e, row);
        WritePrintedMonoPages(e, row);
        WriteLocation(e, newDevice, row);
        WriteManufacturer(e, newDevice, row);
        WriteContact(e, newDevice, row);
        WriteModel(e, newDevice, row);
        WriteSerialNumber(e, changeSourceTypes, newDevice, row);
        WriteVesaManufacturerCode(e, row);
        WriteSystemSku(e, newDevice, row);

        // Lastchanged uses a fresh database time rather than the scan timestamp used for the
        // tblAssets row.
        row["Lastchanged"] = dateTimeService.GetDatabaseDateTime();

        ExtraDebugInfoEx.UpdateAssetWWWHeaders(e.DebugInfo, row, ServiceStart.ScanConfig);

        row.EndEdit();

        if (newDevice)
        {
            // This follows the same pattern as tblAssets: insert directly for a new row, or hand a
            // deferred save to the change tracker for an existing one.
            DataTableUpdater.UpdateTable(da, "UpdateDeviceCust", assetInfo, i, true, null);
            assetChangeTracker.AddChangeLogForNewAssetCustom(row, e.AssetIdNumeric, AssetChangeSource.SoftwareDetectionScan, changeSourceTypes);
        }
        else
        {
            Action updateChangesAction = () => DataTableUpdater.UpdateTable(da, "UpdateDeviceCust", assetInfo, i, true, null);
            assetChangeTracker.AddChangeLogForChangedAssetCustom(row, e.AssetIdNumeric, AssetChangeSource.SoftwareDetectionScan, updateChangesAction, changeSourceTypes);
        }
    }
}
