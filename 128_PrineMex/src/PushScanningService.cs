/*
 * Imports one Windows scan that arrives as XML, either from the push scanner or from the agent,
 * and writes it to the inventory database. ProcessScanXml reads the header tags into a
 * ScanningAsset and hands the document to SaveWindowsScan. SaveWindowsScan registers the scan,
 * applies the exclusion rules, resolves the asset and then saves every Details section in a fixed
 * order. For each section, GetDataFromXMLNodes loads the asset's existing rows, GetDataHelper
 * builds new rows from the XML, and CompareData merges the two. Work in progress is tracked in the
 * fallback list and the process table, and lookup ids are cached in dictionaries on scanConfig;
 * each of these shared structures is guarded by a lock. GetScanFallBackFile and ScanFallBack are
 * timer-style housekeeping calls that act on fallback entries that have waited too long.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using Miletra.PassiveScanning.Domain;
using Miletra.Scanning;
using Miletra.Scanning.Extensions;
using Miletra.Scanning.Helper;
using PrineMex.BL;
using PrineMex.BL.CertificateScanning;
using PrineMex.BL.DriverScanning;
using PrineMex.BL.Echo;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.SQL_Server;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IBL;
using PrineMex.IBL.CertificateScanning;
using PrineMex.IBL.Credentials;
using PrineMex.IBL.DriverScanning;
using PrineMex.IBL.Echo;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL.Echo;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Hashing;
using PrineMex.Utilities.SerialNumbers;
using PrineMex.Utilities.Sql;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.Utilities.Xml;
using PrineMex;
using PrineMex.BaseClasses.PushScanning;
using PrineMex.Database;
using static PrineMex.EventLogScanning;
using PrineMex.Interfaces;
using Monitor = PrineMex.Utilities.BaseClasses.Monitor;

/// <summary>
/// Apart from dateForAgeCheck, every field is an injected read-only collaborator. Shared state
/// therefore lives in the managers and in scanConfig, not in this instance, and concurrent calls
/// coordinate through the locks those objects expose.
/// </summary>
internal sealed class PushScanningService : IPushScanning
{
    private readonly IScanConfig scanConfig;
    private readonly IDB db;
    private readonly IComputerScanning computerScanning;
    private readonly IAssetMonitorScanner monitorScanning;
    private readonly IWarrantyScanning warrantyScanning;
    private readonly IActiveDirectory activeDirectory;
    private readonly IEventLogScanning eventLogScanning;
    private readonly IWmiScanningManager wmiScanningManager;
    private readonly ISqlServerManager sqlServerManager;
    private readonly IWindowsClusterNodeManager windowsClusterNodeManager;
    private readonly IWindowsClusterLogManager windowsClusterLogManager;
    private readonly IHyperVLogManager hyperVLogManager;
    private readonly INtlogMessageManager ntlogMessageManager;
    private readonly IProcessTableManager processTableManager;
    private readonly IEchoManager echoManager;
    private readonly ILsFallBackListManager lsFallBackListManager;
    private readonly IHypervScanning hypervScanning;
    private readonly IDbContextFactory dbContextFactory;
    private readonly IDateTimeService dateTimeService;
    private readonly IAssetFactory assetFactory;
    private readonly IAssetManager assetManager;
    private readonly IDriverScanningManager driverScanningManager;
    private readonly ICertificateScanningManager certificateScanningManager;
    private readonly ILogonManager logonManager;
    private readonly IScannedCredentialsManager scannedCredentialsManager;
    private readonly IScannedAssetRecognitionManager scannedAssetRecognitionManager;
    private readonly IRecognitionManager recognitionManager;
    /// <summary>
    /// Throttle timestamp for GetScanFallBackFile. It starts at the default DateTime, so the first
    /// call always passes the one-minute check. After that it holds the database time of the last
    /// pass.
    /// </summary>
    private DateTime dateForAgeCheck;
    private readonly IScanningStepHandler softwareScanning;
    private readonly IMuiCacheManager muiCacheManager;
    private readonly IScanProgress scanProgress;
    private readonly IEchoGroupManager echoGroupManager;

    /// <summary>
    /// Every dependency is required. A null argument throws ArgumentNullException carrying the
    /// parameter name, so a partly built service cannot exist.
    /// </summary>
    public PushScanningService(
        IScanConfig scanConfig,
        IDB db,
        IComputerScanning computerScanning,
        IAssetMonitorScanner monitorScanning,
        IWarrantyScanning warrantyScanning,
        IActiveDirectory activeDirectory,
        IEventLogScanning eventLogScanning,
        IWmiScanningManager wmiScanningManager,
        ISqlServerManager sqlServerManager,
        IWindowsClusterNodeManager windowsClusterNodeManager,
        IWindowsClusterLogManager windowsClusterLogManager,
        IHyperVLogManager hyperVLogManager,
        INtlogMessageManager ntlogMessageManager,
        IProcessTableManager processTableManager,
        IEchoManager echoManager,
        ILsFallBackListManager lsFallBackListManager,
        IHypervScanning hypervScanning,
        IDbContextFactory dbContextFactory,
        IDateTimeService dateTimeService,
        IAssetFactory assetFactory,
        IAssetManager assetManager,
        IDriverScanningManager driverScanningManager,
        ICertificateScanningManager certificateScanningManager,
        ILogonManager logonManager,
        IScannedCredentialsManager scannedCredentialsManager,
        IScannedAssetRecognitionManager scannedAssetRecognitionManager,
        IRecognitionManager recognitionManager,
        IScanningStepHandler softwareScanning,
        IMuiCacheManager muiCacheManager,
        IScanProgress scanProgress,
        IEchoGroupManager echoGroupManager)
    {
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.db = db ?? throw new ArgumentNullException(nameof(db));
        this.computerScanning = computerScanning ?? throw new ArgumentNullException(nameof(computerScanning));
        this.monitorScanning = monitorScanning ?? throw new ArgumentNullException(nameof(monitorScanning));
        this.warrantyScanning = warrantyScanning ?? throw new ArgumentNullException(nameof(warrantyScanning));
        this.activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
        this.eventLogScanning = eventLogScanning ?? throw new ArgumentNullException(nameof(eventLogScanning));
        this.wmiScanningManager = wmiScanningManager ?? throw new ArgumentNullException(nameof(wmiScanningManager));
        this.sqlServerManager = sqlServerManager ?? throw new ArgumentNullException(nameof(sqlServerManager));
        this.windowsClusterNodeManager = windowsClusterNodeManager ?? throw new ArgumentNullException(nameof(windowsClusterNodeManager));
        this.windowsClusterLogManager = windowsClusterLogManager ?? throw new ArgumentNullException(nameof(windowsClusterLogManager));
        this.hyperVLogManager = hyperVLogManager ?? throw new ArgumentNullException(nameof(hyperVLogManager));
        this.ntlogMessageManager = ntlogMessageManager ?? throw new ArgumentNullException(nameof(ntlogMessageManager));
        this.processTableManager = processTableManager ?? throw new ArgumentNullException(nameof(processTableManager));
        this.echoManager = echoManager ?? throw new ArgumentNullException(nameof(echoManager));
        this.lsFallBackListManager = lsFallBackListManager ?? throw new ArgumentNullException(nameof(lsFallBackListManager));
        this.hypervScanning = hypervScanning ?? throw new ArgumentNullException(nameof(hypervScanning));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
        this.assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
        this.driverScanningManager = driverScanningManager ?? throw new ArgumentNullException(nameof(driverScanningManager));
        this.certificateScanningManager = certificateScanningManager ?? throw new ArgumentNullException(nameof(certificateScanningManager));
        this.logonManager = logonManager ?? throw new ArgumentNullException(nameof(logonManager));
        this.scannedCredentialsManager = scannedCredentialsManager ?? throw new ArgumentNullException(nameof(scannedCredentialsManager));
        this.scannedAssetRecognitionManager = scannedAssetRecognitionManager ?? throw new ArgumentNullException(nameof(scannedAssetRecognitionManager));
        this.recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
        this.softwareScanning = softwareScanning ?? throw new ArgumentNullException(nameof(softwareScanning));
        this.muiCacheManager = muiCacheManager ?? throw new ArgumentNullException(nameof(muiCacheManager));
        this.scanProgress = scanProgress ?? throw new ArgumentNullException(nameof(scanProgress));
        this.echoGroupManager = echoGroupManager ?? throw new ArgumentNullException(nameof(echoGroupManager));
    }

    /// <summary>
    /// Runs at most once per minute of database time. For each fallback entry that is older than
    /// one minute and not yet imported, it copies the *.ls.txt files from the asset's
    /// administrative share into the import folder under the application base directory, where
    /// later processing picks them up.
    /// </summary>
    public void GetScanFallBackFile()
    {
        // Changes the culture of the calling thread, not only of this call. Parsing and formatting
        // done later on the same thread also run under the invariant culture.
        System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            var oldFallBackFilesChecked = false;
            // Example: if the last pass was at 10:00:00 and database time is now 10:00:30, then
            // 10:00:00 is not earlier than 09:59:30, so the method returns. At 10:01:05 the check
            // passes and the timestamp moves to 10:01:05.
            if (this.dateForAgeCheck < this.dateTimeService.GetDatabaseDateTime().AddMinutes(-1))
            {
                oldFallBackFilesChecked = true;
                this.dateForAgeCheck = this.dateTimeService.GetDatabaseDateTime();
            }

            if (!oldFallBackFilesChecked)
            {
                return;
            }

            // The lock is held through all the network file work below, so anything else that
            // locks the fallback list waits until every entry has been tried.
            lock (this.lsFallBackListManager.LockLsFallBackList)
            {
                // An entry qualifies only while Import is false. Because Import is set only after
                // all its files moved, a failing entry is tried again on each later pass until it
                // succeeds or is removed from the list.
                foreach (var fallback in this.lsFallBackListManager.LsFallBackProcessList.Select(e => e.Value).Where(e =>
                             e.Date < this.dateTimeService.GetDatabaseDateTime().AddMinutes(-1) &&
                             !e.Import))
                {
                    try
                    {
                        // The UNC path is built from the IP address and the administrative C$
                        // share. An empty or unreachable address makes GetFiles throw, and the
                        // catch below logs that per entry.
                        var directory = @"\\" + fallback.MyScanningAsset.IpAddress + @"\C$\Windows\LSDeployment\";
                        // Searches only the top level of the deployment folder, using the wildcard
                        // for files ending in .ls.txt.
                        var pushFiles = Directory.GetFiles(directory, "*.ls.txt");
                        foreach (var pushFile in pushFiles)
                        {
                            // Keeps the original file name inside the import folder. File.Move
                            // throws when a file of that name already exists there, which leaves
                            // Import false so the entry is retried.
                            File.Move(pushFile, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "import", Path.GetFileName(pushFile)));
                            File.Delete(pushFile);
                        }

                        // Marks the entry so later passes skip it. The entry itself stays in the
                        // list until ScanFallBack or SaveWindowsScan removes it.
                        fallback.Import = true;
                    }
                    catch (Exception exception)
                    {
                        // A failure for one asset is logged at debug level against that asset, and
                        // the loop moves on to the next entry.
                        Logger.LogSection(
                            LogSection.Deployment,
                            LogLevel.Debug,
                            fallback.MyScanningAsset,
                            "Failure when transferring pushfile. " + exception,
                            LoggingType.Info);
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // Catches failures outside the per-entry loop, such as a failed database time lookup,
            // so the caller's timer is never interrupted.
            Logger.DBG(exception, "Error during get scan fall back file");
        }
    }

    /// <summary>
    /// Gives up on fallback entries that have waited more than 20 minutes. It removes each from the
    /// fallback list and logs that the asset was not scanned. For first-scan assets it still
    /// records IP, MAC and manufacturer data, and then it frees the asset's process-table slot.
    /// </summary>
    public void ScanFallBack()
    {
        System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // The using declaration disposes the connection at method exit, after the finally block
        // has closed it.
        using var sqlCon = this.db.NewDbConnection();
        try
        {
            var fallbackAssets = new List<IScanningAsset>();
            // Takes a snapshot under the lock so the DNS, MAC and database work below runs without
            // holding the fallback list lock.
            lock (this.lsFallBackListManager.LockLsFallBackList)
            {
                // Example: an entry dated 10:00 is picked up by a call at 10:21 but not by one at
                // 10:19, because only entries older than database time minus 20 minutes qualify.
                foreach (var scanningAsset in this.lsFallBackListManager.LsFallBackProcessList
                             .Where(e => e.Value.Date < this.dateTimeService.GetDatabaseDateTime().AddMinutes(-20))
                             .Select(i => i.Value.MyScanningAsset))
                {
                    fallbackAssets.Add(scanningAsset);
                }
            }

            this.db.OpenConn(sqlCon);
            foreach (var myScanningAsset in fallbackAssets)
            {
                // The ContainsKey guard is needed because another thread, for example the finally
                // block of SaveWindowsScan, may have removed the entry after the snapshot was
                // taken. Keys are the lower-cased AssetUnique.
                lock (this.lsFallBackListManager.LockLsFallBackList)
                {
                    if (this.lsFallBackListManager.LsFallBackProcessList.ContainsKey(
                            myScanningAsset.AssetUnique.ToLower()))
                    {
                        this.lsFallBackListManager.LsFallBackProcessList
                            .Remove(myScanningAsset.AssetUnique.ToLower());
                    }
                }

                // The message is logged for every expired asset, whether or not the network lookup
                // below runs.
                Logger.LogSection(LogSection.Deployment,
                    LogLevel.Debug,
                    myScanningAsset,
                    "WMI test not ok and not scanned using fallback",
                    LoggingType.Info);
                // Only assets scanned for the first time get the address, MAC and manufacturer
                // lookup. Known assets are just dropped from the tracking tables.
                if (myScanningAsset.FirstScan)
                {
                    // A blank IP is resolved from AssetName, and the first address returned is
                    // used. Any DNS failure, including an empty result, is swallowed and leaves
                    // the IP empty, which skips the block that follows.
                    if (myScanningAsset.IpAddress == string.Empty)
                    {
                        try
                        {
                            var ip = Dns.GetHostAddresses(myScanningAsset.AssetName)[0];
                            myScanningAsset.IpAddress = ip.ToString();
                        }
                        catch
                        {
                            //empty on purpose
                        }
                    }

                    if (myScanningAsset.IpAddress != string.Empty)
                    {
                        // The MAC that GetMacAddress returns for the parsed address is appended to
                        // the end of MacAddresses.
                        myScanningAsset.MacAddresses.AddLast(
                            DeviceScanHelpers.GetMacAddress(IPAddress.Parse(myScanningAsset.IpAddress), out _, 3, false));
                        IPAddress ipAddress;
                        if (IPAddress.TryParse(myScanningAsset.IpAddress, out ipAddress))
                        {
                            myScanningAsset.MacAddresses.AddLast(
                                DeviceScanHelpers.GetMacAddress(IPAddress.Parse(myScanningAsset.IpAddress), out _, 3, false));
                        }

                        // The manufacturer lookup runs only when the asset's Mac property is not
                        // blank, and it is written to tblAssetCustom only when the lookup returns
                        // a non-empty name.
                        if (!string.IsNullOrWhiteSpace(myScanningAsset.Mac))
                        {
                            myScanningAsset.Manufacturer =
                                DeviceScanHelpers.GetManufacturerByMac(myScanningAsset.Mac, this.scanConfig);
                            if (myScanningAsset.Manufacturer != string.Empty)
                            {
                                // The update is parameterised, and GETDATE() stamps Lastchanged
                                // with the database server's own clock.
                                this.db.ExecuteNonQuery(
                                    sqlCon,
                                    "UPDATE tblAssetCustom SET Manufacturer = @Manufacturer,\r\n" +
                                    "                                            Lastchanged = GETDATE() WHERE AssetID = @assetid",
                                    this.db.NewDBParameter("@Manufacturer", myScanningAsset.Manufacturer),
                                    this.db.NewDBParameter("@assetid", myScanningAsset.AssetID));
                            }
                        }

                        // Persists the network details gathered above on the connection that is
                        // already open.
                        IpScanner.SaveAssetNetworkData(myScanningAsset, sqlCon, this.scanConfig);
                    }
                }

                // Process-table entries are keyed by ScanReference. Removing the entry lets a
                // later import of the same scan proceed. Errors here are logged per asset so the
                // loop continues.
                lock (this.processTableManager.LockProcessTable)
                {
                    try
                    {
                        // Remove from processing table
                        if (this.processTableManager.ProcessTable.ContainsKey(myScanningAsset.ScanReference))
                        {
                            this.processTableManager.ProcessTable.Remove(myScanningAsset.ScanReference);
                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.DBG(exception,
                            "Error removing asset " + myScanningAsset.AssetUnique +
                            " from process table during scan fall back");
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // An exception here stops the loop. Assets from the snapshot that were not reached yet
            // are still in the fallback list, so a later call picks them up again.
            Logger.Info(exception, "Error during scan fall back");
        }
        finally
        {
            // Always closes the connection, even when opening it failed.
            this.db.CloseConn(sqlCon);
        }
    }

    /// <summary>
    /// Entry point for one scan document. It reads the header tags into a new ScanningAsset and
    /// saves everything through SaveWindowsScan. It then clears the scan progress record, links
    /// agent assets, records the credential marker and sends the asset to recognition. lsScanInfo
    /// is dereferenced directly from the AssetUnique assignment onward, so callers must pass it.
    /// </summary>
    public void ProcessScanXml(string scanXml, LsScanInfo lsScanInfo, string lspushXmlFilePath = "")
    {
        // A short-lived connection used only for the creation gate. When ShouldStopAssetCreation
        // is true, the XML is dropped before it is parsed and nothing is logged here.
        using (var con = this.db.NewDbConnection())
        {
            this.db.OpenConn(con);
            if (this.scanConfig.ShouldStopAssetCreation(con))
            {
                return;
            }
        }

        // fromLsAgent is true only when FromLsAgent is exactly true. It selects the scan method,
        // the version fields, the asset-type source and the credential marker further down.
        var fromLsAgent = lsScanInfo?.FromLsAgent == true;
        // With XmlResolver set to null, external resources referenced from the document are never
        // fetched while it loads.
        var document = new XmlDocument {XmlResolver = null};
        // Strips characters that are not valid in XML before parsing, so stray control characters
        // reported by a machine do not stop the load.
        scanXml = XmlUtils.CleanInvalidXmlChars(scanXml);
        // Push output gets its bare XML declaration rewritten to one that names UTF-8. The
        // replacement needs an exact text match, so a declaration that already has other
        // attributes is left as it is.
        if (!fromLsAgent)
        {
            scanXml = MyStrings.Replace(
                scanXml,
                "<?xml version=\"1.0\"?>",
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
        }

        // CheckCharacters=false lets any invalid characters that remain pass through the reader
        // instead of throwing.
        var settings = new XmlReaderSettings {CheckCharacters = false};
        document.Load(XmlReader.Create(new StringReader(scanXml), settings));

        // The document must have a MILETRA element. If it has none, rootNode is null and the first
        // ReadTagValue call throws before anything is written to the database.
        var miletraNodes = document.GetElementsByTagName("MILETRA");
        var rootNode = miletraNodes[0];

        // The scan method starts as LSAGENT or PUSH from the source flag and may switch to SERVICE
        // further down. That value later decides which section-disable rules apply in
        // IsSectionDisabled.
        var myScanningAsset = this.assetFactory.Create();
        myScanningAsset.ScanMethod = fromLsAgent ? ScanMethod.LSAGENT : ScanMethod.PUSH;
        myScanningAsset.ScanMethodDescription = lspushXmlFilePath;

        // Copied into lsScanInfo straight away so every later LogXmlStep message carries the
        // asset's unique key.
        myScanningAsset.AssetUnique = ReadTagValue(rootNode, XmlTags.SystemInfo);
        lsScanInfo.AssetUnique = myScanningAsset.AssetUnique;

        LogXmlStep(lsScanInfo, "Processing XML file");

        myScanningAsset.AssetName = ReadTagValue(rootNode, XmlTags.Name);
        myScanningAsset.Domain = ReadTagValue(rootNode, XmlTags.Domain);
        myScanningAsset.UserDomain = ReadTagValue(rootNode, XmlTags.UserDomain);
        myScanningAsset.UserName = ReadTagValue(rootNode, XmlTags.UserName);
        myScanningAsset.LoggedOnUserSID = ReadTagValue(rootNode, XmlTags.LoggedOnUserSID);
        myScanningAsset.UserUpn = ReadTagValue(rootNode, XmlTags.UserUpn);
        myScanningAsset.IpAddress = ReadTagValue(rootNode, XmlTags.IpAddress);
        myScanningAsset.OScode = ReadTagValue(rootNode, XmlTags.OSCaption);
        myScanningAsset.WindowsServicePack = ReadTagValue(rootNode, XmlTags.WindowsServicePack);
        myScanningAsset.Description = ReadTagValue(rootNode, XmlTags.Description);
        // Only the exact text "1" means domain member. Any other value, or a missing tag, gives
        // false.
        myScanningAsset.PartOfDomain = ReadTagValue(rootNode, XmlTags.PartOfDomain) == "1";
        myScanningAsset.Bias = ReadTagValue(rootNode, XmlTags.Bias);
        myScanningAsset.OSVersion = ReadTagValue(rootNode, XmlTags.OSVersion);
        myScanningAsset.OSBuildNumber = ReadTagValue(rootNode, XmlTags.OSBuildNumber);
        // The MAC from the header goes to the front of the list. MACs collected later from the
        // network sections are appended behind it.
        var firstMac = ReadTagValue(rootNode, XmlTags.FirstMac);
        if (!string.IsNullOrEmpty(firstMac))
        {
            myScanningAsset.MacAddresses.AddFirst(firstMac);
        }

        myScanningAsset.Model = ReadTagValue(rootNode, XmlTags.Model);
        myScanningAsset.Manufacturer = ReadTagValue(rootNode, XmlTags.Manufacturer);
        myScanningAsset.SerialNumber = ReadTagValue(rootNode, XmlTags.SerialNumber);

        // The Azure AD joined flag is read only while the feature toggle is on. Otherwise it keeps
        // the factory default.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            myScanningAsset.IsAzureAdJoined = ReadTagValue(rootNode, XmlTags.IsAzureAdJoined) == "1";
        }

        // Agent scans take the asset type from a tag, parsed case-insensitively. An empty or
        // unknown name leaves the factory default in place.
        if (fromLsAgent)
        {
            var lsAgentAssetType = ReadTagValue(rootNode, XmlTags.AssetType);
            if (!string.IsNullOrEmpty(lsAgentAssetType) &&
                Enum.TryParse(lsAgentAssetType, true, out AssetTypes assetType))
            {
                myScanningAsset.AssetType = assetType;
            }

            // The version is stored both generically and in a field chosen by source. A relay
            // delivery fills LsAgentVersionThroughRelay, and every other source fills
            // LsAgentVersionDirect.
            var lsAgentVersion = ReadTagValue(rootNode, XmlTags.ScanVersion);
            myScanningAsset.LsAgentVersion = lsAgentVersion;
            if (lsScanInfo.AgentScanSource == LsAgentScanSource.ThroughRelayServerService)
            {
                myScanningAsset.LsAgentVersionThroughRelay = lsAgentVersion;
            }
            else
            {
                myScanningAsset.LsAgentVersionDirect = lsAgentVersion;
            }

            myScanningAsset.LsAgentScanSource = lsScanInfo.AgentScanSource;
        }
        else
        {
            // Push scans carry the asset type as the second attribute (index 1) of the ServerInfo
            // node. It is parsed case-sensitively. A missing node, or one with fewer than two
            // attributes, gives Unknown. A present but unparseable value leaves the type
            // unchanged.
            var lsPushServerinfoNode = rootNode.SelectSingleNode(XmlTags.ServerInfo.ToString());
            myScanningAsset.LsPushVersion = ReadTagValue(rootNode, XmlTags.LspushVersion);
            if (lsPushServerinfoNode is {Attributes.Count: > 1})
            {
                if (Enum.TryParse(lsPushServerinfoNode.Attributes[1].InnerText.Trim(), out AssetTypes assetType))
                {
                    myScanningAsset.AssetType = assetType;
                }
            }
            else
            {
                myScanningAsset.AssetType = AssetTypes.Unknown;
            }
        }

        // A direct submission, with no file path, is stamped with the current database time. File
        // imports use the LoggedOnDate tag, which must be exactly fourteen digits: year, month,
        // day, hour, minute and second. Any other form is logged and replaced by database time.
        if (string.IsNullOrWhiteSpace(lspushXmlFilePath))
        {
            myScanningAsset.LoggedOn = this.dateTimeService.GetDatabaseDateTime();
        }
        else
        {
            var loggedOnString = ReadTagValue(rootNode, XmlTags.LoggedOnDate);
            if (DateTime.TryParseExact(loggedOnString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var parsedLoggedOnDate))
            {
                myScanningAsset.LoggedOn = parsedLoggedOnDate;
            }
            else
            {
                Logger.Warn("ProcessScanXml: Invalid datetime input: " + loggedOnString);
                myScanningAsset.LoggedOn = this.dateTimeService.GetDatabaseDateTime();
            }
        }

        // The Windows version is derived from the OS caption read above, so it follows whatever
        // text the scanned machine reported.
        myScanningAsset.WindowsVersion = Utils.GetWindowsVersion(myScanningAsset.OScode);

        // Uptime is set only when the tag holds a whole number. Otherwise it keeps its default.
        if (int.TryParse(ReadTagValue(rootNode, XmlTags.Uptime), out var intUptime))
        {
            myScanningAsset.Uptime = intUptime;
        }

        // A service-flagged scan leaves the PUSH and LSAGENT branches of IsSectionDisabled, so its
        // sections are governed by the Disabled and OnlyLsAgentScanning modes. It also no longer
        // counts as push in ExtractedXmlData.
        if (ReadTagValue(rootNode, XmlTags.ServiceScan) == "1")
        {
            myScanningAsset.ScanMethod = ScanMethod.SERVICE;
        }

        // Does all the persistence. It can return early, for an exclusion, a duplicate, a corrupt
        // file or an unresolved asset, and in those cases AssetID stays empty.
        this.SaveWindowsScan(myScanningAsset, lsScanInfo, document, lspushXmlFilePath, fromLsAgent);

        // The reference was created in SaveWindowsScan. It is deleted here whether the save
        // succeeded or not, so the progress record never outlives this call.
        if (!string.IsNullOrEmpty(myScanningAsset.ScanReference))
        {
            this.scanProgress.DeleteScan(myScanningAsset.ScanReference, myScanningAsset.AssetUnique.ToLower());
        }

        // With no AssetID, agent linking and the processed counter are skipped. The credential and
        // recognition steps below still run.
        if (string.IsNullOrEmpty(myScanningAsset.AssetID))
        {
            Logger.Warn("ProcessScanXml: AssetId is not filled in.");
        }
        else
        {
            // Agent scans that came over the network are linked to their agent record. File
            // imports skip the link. The echo manager is resolved from the container here instead
            // of using the injected field.
            if (fromLsAgent && lsScanInfo.AgentScanSource != LsAgentScanSource.FileImport)
            {
                using (var dbContext = new DatabaseContext())
                {
                    var lsAgentEchoManager = DiContainer.GetInstance<IEchoManager>();
                    // The link needs an AssetID that parses to a positive integer. Anything else
                    // is logged and skipped.
                    if (int.TryParse(myScanningAsset.AssetID, out var assetId) && assetId > 0)
                    {
                        var lsAgentAsset = lsAgentEchoManager.LinkLsAgentAsset(lsScanInfo,
                            myScanningAsset.AssetIdNumeric, dbContext);
                        // The agent version reported in lsScanInfo is written back only while the
                        // group-update toggle is on.
                        if (FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled)
                        {
                            this.UpdateLsAgentVersion(lsAgentAsset, lsScanInfo.LsAgentVersion);
                        }

                        // May move the asset to this scan server, depending on the agent group
                        // setting read inside UpdateScanServer.
                        this.UpdateScanServer(lsAgentAsset, dbContext);
                    }
                    else
                    {
                        Logger.Warn("ProcessScanXml: Invalid AssetID: " + myScanningAsset.AssetID);
                    }
                }
            }

            // Counts only imports that resolved to an asset id.
            this.scanConfig.IncrementTotalProcessed();
        }

        // The marker user depends on the source: the agent constant or the push constant. It is
        // stored as the credential that produced this scan.
        using (var sqlCon = this.db.NewDbConnection(this.scanConfig.ConnectionString))
        {
            var credentialsUsername = lsScanInfo.FromLsAgent ? Constants.LsAgentUser : Constants.LsPushUser;

            this.scannedCredentialsManager
                .SaveCustomScannedCredential(myScanningAsset, credentialsUsername, sqlCon);

            // Recognition fields are replaced before the fingerprint is saved, and the asset is
            // sent to recognition only after this connection has been disposed.
            this.scannedAssetRecognitionManager.ReplaceFieldsFromRecognition(myScanningAsset, null);
            this.SaveWmiFingerPrint(myScanningAsset, sqlCon);
        }

        this.scannedAssetRecognitionManager.SendToRecognition(myScanningAsset);
        LogXmlStep(lsScanInfo, "Processing ended for XML file");
    }

    /// <summary>
    /// Looks up a direct child whose element name is the enum member's name and returns its first
    /// attribute value, trimmed. A missing child or attribute gives null, not an empty string.
    /// </summary>
    private static string ReadTagValue(XmlNode rootNode, XmlTags tag)
    {
        return XmlUtils.GetFirstAttributeValue(rootNode.SelectSingleNode(tag.ToString()))?.Trim();
    }

    /// <summary>
    /// Saves the WMI recognition fingerprint only while the credential-full fingerprinting toggle
    /// is on. The toggle state is logged first. Errors are logged at two levels and never reach
    /// ProcessScanXml.
    /// </summary>
    private void SaveWmiFingerPrint(ScanningAsset myAsset, IDbConnection con)
    {
        Logger.LogSection(LogSection.PushScanning, LogLevel.Debug, $"Asset: '{myAsset.AssetUnique}',  IsCredentialfullFingerprintingEnabled: {FeatureTogglesProvider.IsCredentialfullFingerprintingEnabled}");
        if (!FeatureTogglesProvider.IsCredentialfullFingerprintingEnabled)
        {
            return;
        }

        try
        {
            Logger.LogSection(LogSection.PushScanning, LogLevel.Debug, $"Asset: '{myAsset.AssetUnique}' - Getting WMI recognition fingerprint");
            // When no recognition data exists for the asset, nothing is saved and only a debug
            // line is written.
            SystemRecognitionData systemRecognitionData = this.recognitionManager.GetSystemRecognitionData(myAsset.AssetIdNumeric, CaptureProtocol.Wmi, con);
            if (systemRecognitionData != null)
            {
                // The context wraps the caller's connection, and the data is stored as JSON
                // produced by Newtonsoft.Json.
                using var dbContext = new DatabaseContext(con);
                var result = this.recognitionManager.UpdateDeviceData(myAsset, CaptureProtocol.Wmi, Newtonsoft.Json.JsonConvert.SerializeObject(systemRecognitionData), dbContext);
                Logger.LogSection(LogSection.PushScanning, LogLevel.Debug, $"Asset: '{myAsset.AssetUnique}' - WMI recognition fingerprint saved: {result}");
            }
            else
            {
                Logger.LogSection(LogSection.PushScanning, LogLevel.Debug, $"Asset: '{myAsset.AssetUnique}' - No WMI fingerprint data");
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.PushScanning, LogLevel.Error, ex, $"Asset: '{myAsset.AssetUnique} - Error saving WMI recognition fingerprint");
            Logger.DBG(myAsset, $"Error getting WMI recognition fingerprint for asset '{myAsset.AssetUnique}' (Id: {myAsset.AssetIdNumeric}): {ex.Message}");
        }
    }

    /// <summary>
    /// Sets the version on the in-memory agent record and persists it on its own connection. It
    /// does nothing when the record is null or the version is empty.
    /// </summary>
    private void UpdateLsAgentVersion(EchoAsset lsAgentAsset, string versionNumber)
    {
        if (lsAgentAsset is not null && !string.IsNullOrEmpty(versionNumber))
        {
            lsAgentAsset.Version = versionNumber;
            using (var sqlCon = this.db.NewDbConnection(this.scanConfig.ConnectionString))
            {
                this.db.OpenConn(sqlCon);
                Logger.LogSection(LogSection.LsAgentScanning, LogLevel.Debug, $"Updating LsAgent version. LsAgent AssetKey:{lsAgentAsset.Id}");

                using (var dbContext = new DatabaseContext(sqlCon))
                {
                    this.echoManager.UpdateLsAgentAsset(lsAgentAsset, dbContext);
                }
            }
        }
    }

    /// <summary>
    /// Save last scanned times and versions if older than current. This is done for software, features, quickfix etc.
    /// </summary>
    private void SaveWindowsScan(
        ScanningAsset myScanningAsset,
        LsScanInfo lsScanInfo,
        XmlDocument document,
        string lspushXmlFilePath,
        bool fromLsAgent)
    {
        // Flow: resolve the asset id, open a scan progress record and claim a process-table slot,
        // then apply the name, domain and IP exclusions and the empty-file check. After that it
        // detects renames through the MAC list, initialises the asset and saves every section.
        // Returns made before the try block below skip its finally, so those paths leave the
        // fallback list and process table unchanged.
        LogXmlStep(lsScanInfo, "Saving Windows scan");
        using (var sqlCon = this.db.NewDbConnection(this.scanConfig.ConnectionString))
        using (var da = this.db.NewDbDataAdapter())
        {
            this.db.OpenConn(sqlCon);
            // Fills AssetID from AssetUnique before anything else, so later checks can tell new
            // assets from known ones.
            this.computerScanning.GetAssetIDFromAssetUnique(myScanningAsset, sqlCon);
            // An empty reference means the progress tracker did not open a scan, and the import
            // stops here.
            myScanningAsset.ScanReference =
                this.scanProgress.NewScan(myScanningAsset.AssetUnique, false,
                    ScanProgressType.WindowsScan, myScanningAsset.IpAddress);
            if (string.IsNullOrEmpty(myScanningAsset.ScanReference))
            {
                return;
            }

            // The process table stops two imports of the same scan reference from running at once.
            // The second one logs and returns without touching the database.
            lock (this.processTableManager.LockProcessTable)
            {
                try
                {
                    if (this.processTableManager.ProcessTable.ContainsKey(myScanningAsset.ScanReference))
                    {
                        LogXmlStep(lsScanInfo,
                            $"Scan reference '{myScanningAsset.ScanReference}' already in the processing table, stopping Windows save");
                        return;
                    }

                    // The table value keeps the lower-cased AssetUnique and the IP address next to
                    // the reference.
                    this.processTableManager.ProcessTable.Add(myScanningAsset.ScanReference,
                        new(myScanningAsset.AssetUnique.ToLower(), myScanningAsset.IpAddress));
                }
                catch (Exception exception)
                {
                    Logger.DBG(exception,
                        "Error removing asset " + myScanningAsset.AssetUnique +
                        " from process table during scan fall back");
                }
            }

            // The OS caption is registered before the exclusion checks, so it is recorded even for
            // assets that get skipped.
            this.wmiScanningManager.UpdateTsysOsList(myScanningAsset.OScode, sqlCon, null);

            // Everything from here on runs inside this try, whose finally closes the connection
            // and releases the fallback-list and process-table entries.
            try
            {
                #region Filter asset

                // Exclusions are checked in order: name pattern, then domain, then IP range. The
                // IP check runs only when an address is known. A match writes a NoAsset log row
                // naming the rule id and ends the import.
                try
                {
                    // The first rule whose IsMatch accepts AssetName wins. Its Id goes into both
                    // log messages.
                    var doNotScan =
                        this.scanConfig.TsysDoNotScan.GetData().FirstOrDefault(e =>
                            e.IsMatch(myScanningAsset.AssetName));
                    if (doNotScan != null)
                    {
                        DbLogging.LogToDB(ScanningErrorType.NoAsset,
                            "LSpush skipping " + myScanningAsset.AssetUnique + ", excluded by name: " +
                            doNotScan.Id, this.scanConfig.ThisServer);
                        Logger.DBG(myScanningAsset, "LSpush skipping, excluded by name: " + doNotScan.Id);
                        return;
                    }

                    // Domain exclusions are looked up by the asset's domain. Any non-null result
                    // excludes the asset.
                    var domainExclude = this.scanConfig.TsysDomainExclude.GetData(myScanningAsset.Domain);
                    if (domainExclude != null)
                    {
                        DbLogging.LogToDB(ScanningErrorType.NoAsset,
                            "LSpush skipping " + myScanningAsset.AssetUnique + ", excluded by domain: " +
                            domainExclude.Id, this.scanConfig.ThisServer);
                        Logger.DBG(myScanningAsset, "LSpush skipping, excluded by domain: " + domainExclude.Id);
                        return;
                    }

                    // Assets without a reported IP address are never excluded by range.
                    if (!string.IsNullOrWhiteSpace(myScanningAsset.IpAddress))
                    {
                        var ipExclude = this.scanConfig.TsysIPExclude.GetData().FirstOrDefault(e =>
                            e.InRange(myScanningAsset.IpAddress));
                        if (ipExclude != null)
                        {
                            DbLogging.LogToDB(ScanningErrorType.NoAsset,
                                "LSpush skipping " + myScanningAsset.AssetUnique + ", " +
                                myScanningAsset.IpAddress + ", excluded by IP: " +
                                ipExclude.Id, this.scanConfig.ThisServer);
                            Logger.DBG(myScanningAsset, "LSpush skipping, excluded by IP: " + ipExclude.Id);
                            return;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // If resolving exclusions fails, the error is logged and the asset is
                    // processed as if no rule matched.
                    Logger.Info(myScanningAsset, exception, "Error resolving exclusions.");
                }

                #endregion

                #region Check empty

                try
                {
                    // The file counts as empty when no /MILETRA/OScode node has a non-blank value
                    // attribute. The asset is then created with logon and custom-table data only,
                    // flagged with a NoData asset error, and the section saving is skipped.
                    var nodes = document.SelectNodes("/MILETRA/OScode");
                    if (!(nodes != null && nodes
                            .Cast<XmlNode>()
                            .Any(xmlNode => !string.IsNullOrWhiteSpace(xmlNode.Attributes["value"].Value))))
                    {
                        this.db.OpenConn(sqlCon);
                        this.computerScanning.InitAsset(myScanningAsset, sqlCon);
                        // A blank or negative id means InitAsset could not create or find the
                        // asset, so nothing else is stored.
                        if (string.IsNullOrWhiteSpace(myScanningAsset.AssetID) ||
                            myScanningAsset.AssetIdNumeric < 0)
                        {
                            return;
                        }

                        // The logged-on user is recorded even for an empty file, using the
                        // LoggedOn time chosen in ProcessScanXml.
                        this.logonManager.InsertLogonUserWithLogonTime(myScanningAsset.AssetIdNumeric,
                            myScanningAsset.IpAddress, myScanningAsset.UserDomain, myScanningAsset.UserName,
                            myScanningAsset.LoggedOn, sqlCon, this.db);
                        this.computerScanning.InsertCompCustomTable(myScanningAsset, sqlCon);
                        this.db.CloseConn(sqlCon);
                        // The asset error text names the data source, agent data or push file, and
                        // points to a WMI repair.
                        DbLogging.LogAssetError(AssetErrorType.NoData, myScanningAsset.AssetIdNumeric,
                            "Corrupt " + (fromLsAgent ? "LsAgent data" : "Lspush file") +
                            ", WMI might need a repair on this computer.", sqlCon, null, false);
                        return;
                    }
                }
                catch (Exception exception)
                {
                    Logger.DBG(myScanningAsset,
                        exception,
                        (fromLsAgent ? "Agent" : "Lspush") + ": error checking for empty file");
                }

                #endregion

                this.db.OpenConn(sqlCon);

                // Case-insensitive map of per-section scan settings. IsSectionDisabled and
                // IsNetworkScanningDisabled read it, so it must be set before any section is
                // saved. Duplicate names in TsysWaitTime make ToDictionary throw, and the outer
                // catch then ends the import.
                myScanningAsset.TblWaitTime = this.scanConfig.TsysWaitTime.GetData().ToDictionary(
                    x => x.Name,
                    x => x,
                    StringComparer.OrdinalIgnoreCase);

                #region Check for rename

                try
                {
                    // Check for computer rename
                    myScanningAsset.SerialNumber =
                        document.SelectNodes("/MILETRA/Details/COMPSYSPROD/*/IdentifyingNumber")
                            ?.Cast<XmlNode>().FirstOrDefault()
                            ?.Attributes["value"].Value.XMLDecode();
                    // Serial, manufacturer and model from the header are overwritten with the
                    // first instance in the detailed sections. If a section is missing, the
                    // property becomes null.
                    myScanningAsset.Manufacturer =
                        document.SelectNodes("/MILETRA/Details/COMPSYSTEM/*/Manufacturer")
                            ?.Cast<XmlNode>().FirstOrDefault()
                            ?.Attributes["value"].Value.XMLDecode();
                    myScanningAsset.Model =
                        document.SelectNodes("/MILETRA/Details/COMPSYSTEM/*/Model")?.Cast<XmlNode>()
                            .FirstOrDefault()
                            ?.Attributes["value"].Value.XMLDecode();

                    // Lenovo reports the readable model in the product version
                    if (myScanningAsset.Manufacturer.CaseInsensitiveContains("lenovo"))
                    {
                        // For the manufacturer matched above, the product version replaces the
                        // model unless it is blank or made only of digits. For example, "12345" is
                        // ignored and the COMPSYSTEM model is kept.
                        var tmpModel =
                            document.SelectNodes("/MILETRA/Details/COMPSYSPROD/*/Version")?.Cast<XmlNode>()
                                .FirstOrDefault()
                                ?.Attributes["value"].Value.XMLDecode();

                        if (!string.IsNullOrWhiteSpace(tmpModel) &&
                            !StringHelpers.DigitsOnlyRegex.IsMatch(tmpModel))
                        {
                            myScanningAsset.Model = tmpModel;
                        }
                    }

                    // MAC addresses is used in renamed detection
                    foreach (XmlNode xmlNode in
                             document.SelectNodes(
                                 "/MILETRA/Details/NETWORK/*/MACAddress | /MILETRA/Details/NETWORKADAPTER/*/MACAddress"))
                    {
                        // Every non-empty MAC from NETWORK and NETWORKADAPTER is appended. A node
                        // without a value attribute throws, and the catch below logs it and skips
                        // the rest of the rename check.
                        var mac = xmlNode.Attributes["value"].Value;
                        if (!string.IsNullOrEmpty(mac))
                        {
                            myScanningAsset.MacAddresses.AddLast(mac);
                        }
                    }

                    // Iterates over a copy because MacAddresses is changed inside the loop, and
                    // changing a LinkedList while enumerating it throws. Each pass puts one MAC at
                    // the head and runs the rename and Hyper-V merge checks with it.
                    foreach (var mac in new List<string>(myScanningAsset.MacAddresses))
                    {
                        myScanningAsset.MacAddresses.AddFirst(mac);
                        this.computerScanning.CheckRenamedComputer(myScanningAsset, sqlCon);
                        this.computerScanning.CheckAndMergeHyperVGuestVmIntoWindowsAsset(myScanningAsset, sqlCon);
                    }

                    foreach (var mac in new List<string>(myScanningAsset.MacAddresses))
                    {
                        myScanningAsset.MacAddresses.AddFirst(mac);
                    }

                    // Only push scans are compared against newer stored data. When CheckNewerScan
                    // returns true, the import stops so older data does not overwrite newer data.
                    if (!fromLsAgent && this.computerScanning.CheckNewerScan(myScanningAsset,
                            myScanningAsset.LoggedOn, sqlCon, LogSection.Scanning))
                    {
                        return;
                    }
                }
                catch (Exception exception)
                {
                    // A failure in the rename block is logged and the save carries on with the
                    // asset as it stands.
                    Logger.DBG(myScanningAsset,
                        exception,
                        (fromLsAgent ? "Agent" : "Lspush") + ": error checking for renamed PC");
                }

                #endregion

                // InitAsset returns the asset object that is used from here on, including in the
                // finally block.
                myScanningAsset = this.computerScanning.InitAsset(myScanningAsset, sqlCon);

                // Same guard as for an empty file: without a valid id, nothing below can be keyed,
                // so the import stops.
                if (string.IsNullOrWhiteSpace(myScanningAsset.AssetID) || myScanningAsset.AssetIdNumeric < 0)
                {
                    return;
                }

                // The logon is recorded before the sections so it uses the id resolved just above.
                this.logonManager.InsertLogonUserWithLogonTime(myScanningAsset.AssetIdNumeric,
                    myScanningAsset.IpAddress, myScanningAsset.UserDomain, myScanningAsset.UserName,
                    myScanningAsset.LoggedOn, sqlCon, this.db);

                try
                {
                    // Fill last scanned datetime per section.
                    using var dbContext = this.dbContextFactory.Create(sqlCon, nameof(this.SaveWindowsScan));

                    // SectionLastScannedTimes comes from the asset manager through a context on
                    // the same connection. A failure is logged at Info and the save continues with
                    // whatever value the asset already held.
                    myScanningAsset.SectionLastScannedTimes =
                        this.assetManager.GetLastScannedTimes(myScanningAsset.AssetIdNumeric, dbContext);
                }
                catch (Exception exception)
                {
                    Logger.Info(myScanningAsset, exception,
                        "Error filling last scanned times for " + (fromLsAgent ? "LsAgentscanning" : "Pushscanning") +
                        " ");
                }

                // The custom table row is written before the sections, because later updates to
                // tblAssetCustom, such as SystemSKU and the system product data, target that row.
                this.computerScanning.InsertCompCustomTable(myScanningAsset, sqlCon);
                // Saves every section in a fixed order, described at SaveDataFromTheExtractedXml.
                this.SaveDataFromTheExtractedXml(myScanningAsset, document, sqlCon, lsScanInfo);
                // Syncing the primary IP from the adapter rows is skipped only for non-push assets
                // whose NETWORK section is disabled. Those rows are not refreshed, so the
                // self-reported address is kept.
                if (!IsNetworkScanningDisabled(myScanningAsset))
                {
                    this.computerScanning.SyncAssetIpFromAgentNetworkData(myScanningAsset, sqlCon);
                }
                else
                {
                    Logger.LogSection(lsScanInfo.FromLsAgent ? LogSection.LsAgentScanning : LogSection.Scanning,
                        LogLevel.Info,
                        "Primary IP not resolved from the adapter table: network scanning is disabled for this asset, so nothing maintains those rows and the address the asset reported for itself is kept.");
                }

                Logger.LogSection(lsScanInfo.FromLsAgent ? LogSection.LsAgentScanning : LogSection.Scanning,
                    LogLevel.Debug,
                    $"Checking whether asset needs to be made active on rescan on scanserver: {this.scanConfig.ThisServer} with config value for MAKEACTIVE: {this.scanConfig.MakeActive(true)}");
                // Reactivation follows the MAKEACTIVE configuration of this server, which is also
                // written to the debug log just above.
                if (this.scanConfig.MakeActive(true))
                {
                    this.computerScanning.MakeAssetActive(myScanningAsset, sqlCon);
                }

                // Runs after the sections, so it sees the MAC addresses that the NETWORK section
                // appended to the asset.
                IpScanner.SaveAssetNetworkData(myScanningAsset, sqlCon, this.scanConfig);
                this.computerScanning.CheckAndMergeAzureAssetIntoWindowsAsset(myScanningAsset, sqlCon);

                // Build number and version are written when at least one of them is known. The
                // other is written as it is, which may be null.
                if (!string.IsNullOrEmpty(myScanningAsset.OSVersion) ||
                    !string.IsNullOrEmpty(myScanningAsset.OSBuildNumber))
                {
                    this.db.ExecuteNonQuery(
                        sqlCon,
                        "update tblassets set buildnumber=@buildnumber, version=@version where assetid=@assetid",
                        this.db.NewDBParameter("@buildnumber", myScanningAsset.OSBuildNumber),
                        this.db.NewDBParameter("@version", myScanningAsset.OSVersion),
                        this.db.NewDBParameter("@assetid", myScanningAsset.AssetIdNumeric));
                }

                #region Monitor

                // Monitors are parsed from every MONITOR child, and filtered ones come back as
                // null and are dropped. The last-scan time is stamped before RunMonitorScan. The
                // AWS merge sits in the same try, so a monitor failure also skips it.
                try
                {
                    List<Monitor> monitors = new();
                    foreach (XmlNode node in document.SelectNodes("/MILETRA/Details/MONITOR/*"))
                    {
                        var monitor = GetMonitorFromXml(node, this.scanConfig.TranslateSerial);
                        if (monitor != null)
                        {
                            monitors.Add(monitor);
                        }
                    }

                    myScanningAsset.UpdateLastScan("MONITOR",
                        this.dateTimeService.GetDatabaseDateTime(), sqlCon, this.db);
                    // The two flags passed here are opposites derived from the data source: the
                    // first is true for push, the second for agent.
                    this.monitorScanning.RunMonitorScan(monitors, myScanningAsset, sqlCon, !fromLsAgent, fromLsAgent);
                    this.computerScanning.AwsAssetCheckAndMerge(myScanningAsset, sqlCon);
                }
                catch (Exception exception)
                {
                    Logger.Info(myScanningAsset, exception,
                        "Error during save windows scan for monitors of " +
                        (fromLsAgent ? "LsAgentscanning" : "Pushscanning") + " ");
                }

                #endregion

                // Check for outdated scan errors for this asset and delete them
                this.computerScanning.DeleteOldScanErrors(myScanningAsset, sqlCon);

                #region Check agent

                // Push scans older than the configured latest version get a Warning asset error.
                // CompareVersions returning -1 triggers it. Agent scans instead attach the new
                // asset id to their agent record when it has none. Any error in this block is
                // discarded.
                try
                {
                    if (!fromLsAgent)
                    {
                        if (MyStrings.CompareVersions(myScanningAsset.LsPushVersion,
                                this.scanConfig.TsysConfig.Config.LatestLsPushVersion) == -1)
                        {
                            // The asset has an old version of LsPush: log this as an asset error.
                            DbLogging.LogAssetError(
                                AssetErrorType.Warning,
                                myScanningAsset.AssetIdNumeric,
                                "An old version of the LsPush scanning agent (" +
                                myScanningAsset.LsPushVersion +
                                ") is being used to scan this machine. The latest LsPush release is " +
                                this.scanConfig.TsysConfig.Config.LatestLsPushVersion +
                                ". Using old versions of LsPush can result in incomplete scans and other" +
                                " unexpected behaviors.",
                                sqlCon, null, false);
                        }
                    }
                    else if (lsScanInfo != null)
                    {
                        var echoAssetRepository = RepositoryBuilder.GetRepository<IEchoAssetRepository>();
                        using var dbContext = new DatabaseContext(sqlCon);

                        // The agent record is found by the AssetId carried in lsScanInfo, not by
                        // the inventory asset id.
                        var echoAsset = echoAssetRepository.FindById(lsScanInfo.AssetId, dbContext);
                        if (echoAsset != null)
                        {
                            // first LsAgent scan needs to update the asset id
                            if (!echoAsset.AssetID.HasValue)
                            {
                                echoAssetRepository.UpdateAssetId(echoAsset, myScanningAsset.AssetIdNumeric,
                                    dbContext);
                            }
                        }
                    }
                }
                catch
                {
                    //empty on purpose
                }

                #endregion

                // These last two calls run only when every step above completed without leaving
                // the try.
                this.warrantyScanning.AddAssetIfNeeded(myScanningAsset, sqlCon);
                this.activeDirectory.ComputerLookupAsync(myScanningAsset);
            }
            catch (Exception exception)
            {
                // Any uncaught failure is logged at Info, with the file path when there is one,
                // and is not rethrown. ProcessScanXml therefore continues with its own cleanup.
                if (!string.IsNullOrWhiteSpace(lspushXmlFilePath))
                {
                    Logger.Info(
                        $"Save windows scan {(fromLsAgent ? "LsAgentscanning" : "Pushscanning")} Windows: {lspushXmlFilePath}; Cannot import: {exception.Message}");
                }
                else
                {
                    Logger.Info("Save windows scan " + (fromLsAgent ? "LsAgentscanning" : "Pushscanning") +
                                " Windows: " + exception.Message);
                }
            }
            finally
            {
                // Cleanup runs for every path that reached the try. Removing the fallback entry
                // keeps ScanFallBack from treating this asset as unscanned, and removing the
                // process-table entry frees the scan reference.
                this.db.CloseConn(sqlCon);
                if (this.lsFallBackListManager != null && this.lsFallBackListManager.LsFallBackProcessList != null)
                {
                    lock (this.lsFallBackListManager.LsFallBackProcessList)
                    {
                        if (!string.IsNullOrWhiteSpace(myScanningAsset.AssetUnique) && this.lsFallBackListManager
                                .LsFallBackProcessList
                                .ContainsKey(myScanningAsset.AssetUnique.ToLower()))
                        {
                            this.lsFallBackListManager.LsFallBackProcessList
                                .Remove(myScanningAsset.AssetUnique.ToLower());
                        }
                    }
                }

                if (this.processTableManager != null && this.processTableManager.ProcessTable != null)
                {
                    lock (this.processTableManager.ProcessTable)
                    {
                        try
                        {
                            // Remove from processing table
                            if (this.processTableManager.ProcessTable.ContainsKey(myScanningAsset.ScanReference))
                            {
                                this.processTableManager.ProcessTable.Remove(myScanningAsset.ScanReference);
                            }
                        }
                        catch (Exception exception)
                        {
                            Logger.DBG(exception,
                                "Error removing asset " + myScanningAsset.AssetUnique +
                                " from process table during save windows scan");
                        }
                    }
                }
            }
        }

        // Not reached by the early returns that come before the try.
        LogXmlStep(lsScanInfo, "Finished saving Windows scan");
    }

    /// <summary>
    /// Each entry runs while the list is being built, in the order written, and the order matters.
    /// SHARES is saved before SHAREPERMISSIONS, whose query reads tblshares. HYPERV and
    /// HYPERVETHERNET come before SaveHyperVGuestAsset, which reads their rows. COMPSYSPROD comes
    /// before COMPSYSTEM, whose model rule uses the product version stored by COMPSYSPROD.
    /// WINDOWSCLUSTER comes before WINDOWSCLUSTERLOG, whose query joins tblWindowsClusterNode.
    /// </summary>
    private void SaveDataFromTheExtractedXml(ScanningAsset myScanningAsset, XmlDocument document,
        IDbConnection sqlCon, LsScanInfo lsScanInfo)
    {
        List<(string sectionName, double seconds)> performance = new()
        {
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblsoftware", "SOFTWARE", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblfeature", "FEATURES", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblSerialnumber", "SERIALNUMBER", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblMonitor", "MONITOR", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblIEActiveX", "IEACTIVEX", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblIEExtensions", "IEEXT", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblIEBARS", "IEBARS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblIEBHO", "IEBHO", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblProcesses", "PROCESS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPhysicalMemory", "MEMORY", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPhysicalMemoryARRAY", "MEMORYARRAY", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblSYSTEMENCLOSURE", "SYSTEMENCLOSURE", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblSERVICES", "SERVICES", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblDesktopMonitor", "DESKTOPMON", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblDESKTOP", "DESKTOP", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblBASEBOARD", "BASEBOARD", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblBATTERY", "BATTERY", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblCDROMDrive", "CDROM", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblComputerSystemProduct", "COMPSYSPROD", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblBIOS", "BIOS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblBootConfiguration", "BOOTCONFIG", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblBUS", "BUS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblNETWORK", "NETWORK", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblNETWORKAdapter", "NETWORKADAPTER", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblComputerSystem", "COMPSYSTEM", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblGROUPS", "GROUPS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblOperatingsystem", "OS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblUSERS", "USERS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblFLOPPY", "FLOPPY", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblSHARES", "SHARES", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblAUTORUN", "AUTORUN", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblDiskdrives", "HARDDISK", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPRINTERS", "PRINTERS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblVIDEOCONTROLLER", "VIDEOCONTROLLER", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblUSBCONTROLLER", "USBCONTROLLER", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblTapeDrive", "TAPE", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblSoundDevice", "SOUND", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblSERIALPORT", "SERIALPORT", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblScsicontroller", "SCSI", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblQuickFixEngineering", "QUICKFIX", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblReliabilityRecord", "RELIABILITYRECORDS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPOTSMODEM", "POTSMODEM", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPROCESSOR", "PROCESSOR", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPORTCONNECTOR", "PORTCONNECTOR", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPORTABLEBATTERY", "PORTABLEBATTERY", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPointingDevice", "POINTING", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPCMCIAController", "PCMCIA", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPARALLELPORT", "PARALLELPORT", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblPAGEFILE", "PAGEFILE", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblOSRecoveryConfiguration", "OSRECOVERY", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblONBOARDDEVICE", "ONBOARDDEVICE", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblNETWORKCLIENT", "NETWORKCLIENT", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblKEYBOARD", "KEYBOARD", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblINFRAREDDevice", "INFRARED", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblIDECONTROLLER", "IDECONTROLLER", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblDisplayControllerConfiguration", "DISPLAYCONTRCONF", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblDisplayConfiguration", "DISPLAYCONF", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblDISKPARTITION", "DISKPARTITION", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblUSERSINGROUP", "USERSINGROUP", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblmappeddrives", "MAPPEDDRIVES", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblWinSAT", "WINSAT", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblUptime", "UPTIME", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblSharePermissions", "SHAREPERMISSIONS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblEncryptableVolume", "ENCRYPTABLEVOLUME", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblAntivirus", "ANTIVIRUS", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblSqlServers", "SQLSERVER", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblHyperVGuest", "HYPERV", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblHyperVGuestNetwork", "HYPERVETHERNET", sqlCon),
            this.SaveHyperVGuestAsset(myScanningAsset, sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblTpm", "TPM", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblUSBDevices", "USBDEVICES", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblassetcustom", "MSSYSTEMINFORMATION", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblfileversions", "FILES", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblregistry", "REGISTRY", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblvolume", "VOLUME", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblWindowsClusterNode", "WINDOWSCLUSTER", sqlCon),
            this.GetDataFromEventLogNode(myScanningAsset, document, "tblntlog", "EVENTLOG", sqlCon, lsScanInfo),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblWindowsClusterLog", "WINDOWSCLUSTERLOG", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblHyperVLog", "HYPERVLOG", sqlCon),
            this.GetDriverDataFromXMLNodes(myScanningAsset, document, sqlCon, lsScanInfo),
            this.GetCertificateDataFromXMLNodes(myScanningAsset, document, sqlCon, lsScanInfo),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblFirewallRule", "FIREWALLRULES", sqlCon),
            this.GetDataFromXMLNodes(myScanningAsset, document, "tblEnvironment", "ENVIRONMENT", sqlCon)
        };

        // Logs per-section durations and their sum. For example, SOFTWARE at 0.5s and EVENTLOG at
        // 1.2s contribute 1.7s to the total.
        LogXmlStep(lsScanInfo,
            $"Extracted info (total time: {performance.Sum(e => e.seconds)}s): {string.Join(", ", performance.Select(e => $"{e.sectionName}: {e.seconds}s"))}");
    }

    /// <summary>
    /// Saves certificates unless the certificate section is disabled, in which case it reports zero
    /// seconds. The last-scan time is written only if extraction and saving succeed. A failure is
    /// logged as an error and the timing is still returned.
    /// </summary>
    private (string sectionName, double seconds) GetCertificateDataFromXMLNodes(ScanningAsset myScanningAsset,
        XmlDocument document, IDbConnection sqlCon, LsScanInfo lsScanInfo)
    {
        if (IsSectionDisabled(Constants.CertificatesSection, myScanningAsset))
        {
            return ("Windows certificates", 0);
        }

        // Durations use the local clock, while stored scan times use database time.
        var start = DateTime.Now;

        try
        {
            // Fetch the scan date from the database
            var scanDate = this.dateTimeService.GetDatabaseDateTime();

            var certificates = XmlCertificateDataExtractor.ExtractCertificateDataFromXml(myScanningAsset, document);

            // The null argument means the manager is not given a context from this method.
            this.certificateScanningManager.SaveCertificatesForAsset(myScanningAsset.AssetIdNumeric,
                certificates, null);

            myScanningAsset.UpdateLastScan(Constants.CertificatesSection, scanDate, sqlCon, this.db);
        }
        catch (Exception exception)
        {
            Logger.Error((lsScanInfo.FromLsAgent ? "LsAgentscanning" : "Pushscanning") +
                         " - ProcessWindowsCertificateData", exception);
        }

        return ("Windows certificates", (DateTime.Now - start).TotalSeconds);
    }

    /// <summary>
    /// Extracts driver data with a map of which of the three driver sections are disabled. Saves
    /// the result and stamps the last-scan time only for the enabled sections. There is no early
    /// return, so extraction runs even when all three are disabled.
    /// </summary>
    private (string sectionName, double seconds) GetDriverDataFromXMLNodes(ScanningAsset myScanningAsset,
        XmlDocument document,
        IDbConnection sqlCon, LsScanInfo lsScanInfo)
    {
        var start = DateTime.Now;
        try
        {
            // Each value is true when that driver section is disabled. The extractor receives the
            // whole map, and the loop below updates only the false entries.
            Dictionary<string, bool> sectionsExcludedDict = new()
            {
                {Constants.PnpSignedDriversSection, IsSectionDisabled(Constants.PnpSignedDriversSection, myScanningAsset)},
                {Constants.PrinterDriversSection, IsSectionDisabled(Constants.PrinterDriversSection, myScanningAsset)},
                {Constants.SystemDriversSection, IsSectionDisabled(Constants.SystemDriversSection, myScanningAsset)}
            };

            // Fetch the scan date from the database
            var scanDate = this.dateTimeService.GetDatabaseDateTime();

            var driverData =
                XmlDriverDataExtractor.ExtractDriverDataFromXml(myScanningAsset,
                    document, sectionsExcludedDict);

            this.driverScanningManager.SaveWindowsDriverDataRetrievedFromXml(myScanningAsset, driverData, null);

            foreach (var section in sectionsExcludedDict.Where(e => !e.Value))
            {
                myScanningAsset.UpdateLastScan(section.Key, scanDate, sqlCon, this.db);
            }

            LogXmlStep(lsScanInfo, "Done processing Windows driver data.");
        }
        catch (Exception exception)
        {
            Logger.Error((lsScanInfo.FromLsAgent ? "LsAgentscanning" : "Pushscanning") +
                         " - ProcessWindowsDriverData", exception);
        }

        return ("Windows driver", (DateTime.Now - start).TotalSeconds);
    }

    /// <summary>
    /// Builds VM records from the guest and guest-network rows saved earlier in this run and passes
    /// them to UpdateAsset. Unlike most sections, it has no disable check and no catch. A query
    /// failure propagates to SaveWindowsScan, which then skips all sections that come later in the
    /// list.
    /// </summary>
    private (string sectionName, double seconds) SaveHyperVGuestAsset(ScanningAsset myScanningAsset,
        IDbConnection sqlCon)
    {
        var start = DateTime.Now;
        var hyperVVmInfos = new List<HyperVVmInfo>();
        var dt = new DataTable();
        try
        {
            // Uses the shared DB.Instance rather than the injected db field, on the same
            // connection.
            using (var da = PrineMex.DL.Infrastructure.DB.Instance.NewDbDataAdapter())
            using (var cmd =
                   PrineMex.DL.Infrastructure.DB.Instance.NewDbCommand(
                       "select * from tblHyperVGuest where AssetID = @assetid", sqlCon))
            {
                da.SelectCommand = cmd;
                PrineMex.DL.Infrastructure.DB.Instance.AddParameterWithValue(da.SelectCommand, "@assetid",
                    myScanningAsset.AssetID);
                da.Fill(dt);
                foreach (DataRow dr in dt.Rows)
                {
                    var vmInfo = new HyperVVmInfo();
                    if (dr["hypervguestID"] != null && dr["Name"] != null && dr["Memory"] != null)
                    {
                        try
                        {
                            // The guest id is kept so the network query below can find this
                            // guest's MAC rows.
                            var hyperVGuestId = dr["hypervguestID"].ToString();

                            vmInfo.Name = dr["Name"].ToString();
                            // Memory defaults to "0", and that value stays when the stored memory
                            // does not parse as an integer.
                            vmInfo.TotalMemory = "0";
                            try
                            {
                                vmInfo.TotalMemory = int.Parse(dr["Memory"].ToString()).ToString();
                            }
                            catch
                            {
                            }

                            // These two parses have no local fallback. A non-numeric state throws
                            // to the catch below, which logs it and leaves the guest out of the
                            // list.
                            vmInfo.Enabledstate = int.Parse(dr["Enabledstate"].ToString());
                            vmInfo.Healthstate = int.Parse(dr["Healthstate"].ToString());

                            vmInfo.SystemName = dr["instanceID"].ToString();

                            // Reuses the outer adapter with a new select command, so each guest
                            // costs one extra query.
                            using (DataTable innerDt = new())
                            using (DbCommand myCmd =
                                   PrineMex.DL.Infrastructure.DB.Instance.NewDbCommand(
                                       "select MacAddress from TblHyperVGuestNetwork where HyperVGuestID = @hyperVGuestID",
                                       sqlCon))
                            {
                                da.SelectCommand = myCmd;
                                PrineMex.DL.Infrastructure.DB.Instance.AddParameterWithValue(da.SelectCommand, "@hyperVGuestID",
                                    hyperVGuestId);
                                da.Fill(innerDt);

                                ExtractMacAddressesFromDataTable(innerDt, vmInfo);

                                hyperVVmInfos.Add(vmInfo);
                            }
                        }
                        catch (Exception exception)
                        {
                            Logger.DBG("Issue while parsing the hypervguestdata: " + exception.Message);
                        }
                    }
                }
            }

            // UpdateAsset is called only when at least one guest parsed. The database time is
            // passed as its scan time.
            if (hyperVVmInfos.Count > 0)
            {
                DateTime? dateTime = null;
                using (var context = this.dbContextFactory.Create(sqlCon, nameof(this.SaveHyperVGuestAsset)))
                {
                    dateTime = this.dateTimeService.GetDatabaseDateTime();
                }

                this.hypervScanning.UpdateAsset(myScanningAsset, sqlCon, hyperVVmInfos, dateTime);
            }
        }
        finally
        {
            // The table is disposed even when an exception leaves the method.
            dt.Dispose();
        }

        return ("HyperV guest asset", (DateTime.Now - start).TotalSeconds);
    }

    /// <summary>
    /// Copies every MacAddress value of the table into the VM record as a string, in row order.
    /// </summary>
    private static void ExtractMacAddressesFromDataTable(DataTable dataTable, HyperVVmInfo vmInfo)
    {
        foreach (DataRow dataRow in dataTable.Rows)
        {
            if (dataRow["MacAddress"] != null)
            {
                vmInfo.MacAddresses.Add(dataRow["MacAddress"].ToString());
            }
        }
    }

    /// <summary>
    /// Saves new event-log entries. It reads the cut-off time, builds rows only for events newer
    /// than that, writes them, and stores the newest event time for the next run. Existing rows are
    /// never loaded; only the schema is, so rows are added and never compared.
    /// </summary>
    private (string sectionName, double seconds) GetDataFromEventLogNode(ScanningAsset myScanningAsset,
        XmlDocument document, string table, string section, IDbConnection sqlCon, LsScanInfo lsScanInfo)
    {
        if (IsSectionDisabled(section, myScanningAsset))
        {
            return (section, 0);
        }

        var start = DateTime.Now;
        var dataTable = new DataTable();
        DbDataAdapter da = this.db.NewDbDataAdapter();
        var eventlogObject = new ExtractXmlEventlogObject(this.db, this.dateTimeService);

        // New assets, and known ones with no stored cut-off, look back two years from database
        // time. Events at or before the cut-off are dropped in ProcessEventLogNodes.
        if (myScanningAsset.AssetIdNumeric <= 0)
        {
            eventlogObject.LastEventScan = this.dateTimeService.GetDatabaseDateTime().AddYears(-2);
        }
        else
        {
            var lastScannedEvent = this.scanConfig.GetLastScannedEvent(myScanningAsset.AssetIdNumeric, sqlCon, this.db);
            eventlogObject.LastEventScan = lastScannedEvent ?? this.dateTimeService.GetDatabaseDateTime().AddYears(-2);
        }

        try
        {
            // Only the column layout comes from the schema cache, so the table starts empty and
            // every row that passes the filter is inserted.
            SchemaCache.FillSchemaFromCache(table.ToLowerInvariant(), table.ToLowerInvariant(), ref da,
                ref dataTable, sqlCon, false);
            // Only the first Details element is read, and only its first child named like the
            // section, matched case-insensitively, is processed.
            eventlogObject.XmlNodes = document.GetElementsByTagName("Details")[0].ChildNodes;
            foreach (XmlNode detailNode in eventlogObject.XmlNodes)
            {
                if (string.Equals(detailNode.Name, section, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.ProcessEventLogNodes(myScanningAsset, eventlogObject, detailNode, section, dataTable, sqlCon,
                        lsScanInfo);
                    break;
                }
            }

            // The adapter key is the section name prefixed with PUSH.
            DataTableUpdater.UpdateTable(da, "PUSH" + section, dataTable, sqlCon, false, null);
            myScanningAsset.UpdateLastScan(section, eventlogObject.StartDate, sqlCon, this.db);

            // The new cut-off is kept only for existing assets and only when at least one event
            // time was read.
            if (eventlogObject.NewLastEventScan.HasValue && myScanningAsset.AssetIdNumeric > 0)
            {
                this.scanConfig.SetLastScannedEvent(myScanningAsset.AssetIdNumeric,
                    eventlogObject.NewLastEventScan.Value);
            }
        }
        catch (Exception exception)
        {
            Logger.Info(myScanningAsset, exception, "Error during extract XML event log");
        }
        finally
        {
            da.Dispose();
        }

        return ("Eventlog", (DateTime.Now - start).TotalSeconds);
    }

    /// <summary>
    /// Builds one row per event. A row is added only when its timegenerated is present, later than
    /// the cut-off, and not ignored by code and source. The eventlogObject fields carry over
    /// between events, so an event without a Logfile, SourceName, User or Message child reuses the
    /// value from the previous event.
    /// </summary>
    private void ProcessEventLogNodes(ScanningAsset myScanningAsset, ExtractXmlEventlogObject eventlogObject,
        XmlNode detailNode, string section, DataTable dataTable, IDbConnection sqlCon, LsScanInfo lsScanInfo)
    {
        foreach (XmlNode eventNode in detailNode.ChildNodes)
        {
            try
            {
                eventlogObject.MyRow = dataTable.NewRow();
                var eventAlert = new EvAlert();
                eventlogObject.MyRow["AssetID"] = myScanningAsset.AssetID;
                // Values are filled first, so the lookups in GetEventLogUniqueIds see this event's
                // text parameters.
                this.GetEventLogRowValues(myScanningAsset, eventNode, eventlogObject, eventAlert, dataTable);
                this.GetEventLogUniqueIds(section, eventlogObject, sqlCon);

                // A missing or empty timegenerated leaves DBNull. Such an event is logged and not
                // added.
                if (eventlogObject.MyRow["timegenerated"] is DBNull)
                {
                    LogXmlStep(lsScanInfo, "Failed to retrieve timegenerated");
                }
                else if (Convert.ToDateTime(eventlogObject.MyRow["timegenerated"]) > eventlogObject.LastEventScan &&
                         !this.eventLogScanning.IgnoreEvent(Utils.FixDbNullInt(eventlogObject.MyRow["eventcode"]),
                             eventlogObject.SourceNameString))
                {
                    dataTable.Rows.Add(eventlogObject.MyRow);
                    // Alerts are checked only when at least one mail configuration has event
                    // alerts turned on.
                    if (this.scanConfig.TsysMailConfig.GetData().Any(e => e.SendEventAlerts.GetValueOrDefault()))
                    {
                        eventAlert.Eventcode = eventlogObject.MyRow["eventcode"].ToString();
                        eventAlert.Eventtype = eventlogObject.MyRow["Eventtype"].ToString();
                        this.eventLogScanning.CheckAlertEvent(myScanningAsset, eventAlert);
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure in one event is logged and the loop moves on to the next.
                Logger.Info(myScanningAsset, exception,
                    "Error getting source, logonuserid during extract XML event log");
            }
        }
    }

    /// <summary>
    /// Children that have a matching table column are stored with typed conversion. All other
    /// children feed the text parameters used for the id lookups.
    /// </summary>
    private void GetEventLogRowValues(ScanningAsset myScanningAsset, XmlNode eventNode,
        ExtractXmlEventlogObject eventlogObject, EvAlert eventAlert, DataTable dataTable)
    {
        foreach (XmlNode childNode in eventNode.ChildNodes)
        {
            if (dataTable.Columns[childNode.Name] != null)
            {
                this.SetEventLogColumnValue(myScanningAsset, childNode, eventlogObject, eventAlert, dataTable);
            }
            else
            {
                this.SetEventLogParameters(childNode, eventAlert, eventlogObject);
            }
        }
    }

    private void SetEventLogColumnValue(ScanningAsset myScanningAsset, XmlNode childNode,
        ExtractXmlEventlogObject eventlogObject, EvAlert eventAlert, DataTable dataTable)
    {
        // The column's CLR type picks the conversion. Decimal and all other types store the
        // decoded, trimmed text and leave conversion to the DataRow. An empty decimal becomes
        // DBNull.
        switch (Type.GetTypeCode(dataTable.Columns[childNode.Name].DataType))
        {
            case TypeCode.Boolean:
                SetEventLogBooleanValue(childNode, eventlogObject);
                return;
            case TypeCode.DateTime:
                this.SetEventLogDateTimeValue(myScanningAsset, childNode, eventlogObject, eventAlert);
                return;
            case TypeCode.Decimal:
                if (childNode.Attributes[0].InnerText.XMLDecode().Trim() == string.Empty)
                {
                    eventlogObject.MyRow[childNode.Name] = DBNull.Value;
                    return;
                }

                eventlogObject.MyRow[childNode.Name] = childNode.Attributes[0].InnerText.XMLDecode().Trim();
                return;
            default:
                eventlogObject.MyRow[childNode.Name] = childNode.Attributes[0].InnerText.XMLDecode().Trim();
                return;
        }
    }

    /// <summary>
    /// Example: "1" gives true, "" gives DBNull, and any other text, including "true", gives false.
    /// </summary>
    private static void SetEventLogBooleanValue(XmlNode childNode, ExtractXmlEventlogObject eventlogObject)
    {
        var value = childNode.Attributes[0].InnerText.XMLDecode().Trim();
        if (value == "1")
        {
            eventlogObject.MyRow[childNode.Name] = true;
            return;
        }

        if (value == string.Empty)
        {
            eventlogObject.MyRow[childNode.Name] = DBNull.Value;
            return;
        }

        eventlogObject.MyRow[childNode.Name] = false;
    }

    /// <summary>
    /// timegenerated is converted with the asset's OS generation and bias, and it updates the run's
    /// newest event time. Other date columns are converted as WMI dates. Any failure stores DBNull.
    /// </summary>
    private void SetEventLogDateTimeValue(ScanningAsset myScanningAsset, XmlNode childNode,
        ExtractXmlEventlogObject eventlogObject, EvAlert eventAlert)
    {
        try
        {
            var value = childNode.Attributes[0].InnerText.XMLDecode().Trim();
            if (value == string.Empty)
            {
                eventlogObject.MyRow[childNode.Name] = DBNull.Value;
            }
            else if (childNode.Name.ToLower() == "timegenerated")
            {
                var timeGenerated = this.eventLogScanning.EventLogToDateTime(value, myScanningAsset.IsVistaOrLater,
                    myScanningAsset.Bias);
                eventlogObject.MyRow[childNode.Name] = timeGenerated;
                eventAlert.Timegenerated = timeGenerated;
                // Keeps the maximum over all events read, including ones later dropped as too old
                // or ignored.
                if (!eventlogObject.NewLastEventScan.HasValue || timeGenerated > eventlogObject.NewLastEventScan.Value)
                {
                    eventlogObject.NewLastEventScan = timeGenerated;
                }
            }
            else
            {
                eventlogObject.MyRow[childNode.Name] = WmiUtils.WmiDateToDate(value);
            }
        }
        catch
        {
            eventlogObject.MyRow[childNode.Name] = DBNull.Value;
        }
    }

    /// <summary>
    /// Values are lower-cased before use, so lookups and new rows in the name tables use lower
    /// case. Parameter names match those used in the insert statements of the SetEventLog*Id
    /// methods.
    /// </summary>
    private void SetEventLogParameters(XmlNode childNode, EvAlert eventAlert, ExtractXmlEventlogObject eventlogObject)
    {
        var value = MyStrings.LCase(childNode.Attributes[0].InnerText.XMLDecode().Trim());
        switch (childNode.Name)
        {
            case "Logfile":
                eventlogObject.LogFile = this.db.NewDBParameter("@" + childNode.Name, value);
                eventlogObject.LogFileString = value;
                eventAlert.Logfile = eventlogObject.LogFileString;
                break;
            case "SourceName":
                eventlogObject.SourceName = this.db.NewDBParameter("@" + childNode.Name, value);
                eventlogObject.SourceNameString = value;
                eventAlert.Sourcename = eventlogObject.SourceNameString;
                break;
            case "User":
                eventlogObject.LogUser = this.db.NewDBParameter("@" + childNode.Name, value);
                eventlogObject.LogUserString = value;
                eventAlert.User = eventlogObject.LogUserString;
                break;
            case "Message":
                // Example: a 5000-character message keeps its first 3900 characters, and the hash
                // is taken over that shortened text.
                eventlogObject.MgString = MyStrings.Len(value) > 3900 ? MyStrings.Left(value, 3900) : value;
                eventlogObject.Msg = this.db.NewDBParameter("@" + childNode.Name, eventlogObject.MgString);
                eventAlert.Message = eventlogObject.MgString;
                break;
        }
    }

    /// <summary>
    /// Applies only to the EVENTLOG section. Each lookup writes an id column on the current row,
    /// and 0 means the value was absent.
    /// </summary>
    private void GetEventLogUniqueIds(string section, ExtractXmlEventlogObject eventlogObject, IDbConnection sqlCon)
    {
        if (section.ToLower() != "eventlog")
        {
            return;
        }

        // The message id is keyed by the SHA-1 of the lower-cased, shortened message text rather
        // than by the text itself.
        eventlogObject.Hash = Sha1Hasher.GetSHA1(MyStrings.LCase(eventlogObject.MgString));
        eventlogObject.HashParam = this.db.NewHashParameter("@hash", eventlogObject.Hash);
        this.SetEventLogFileId(eventlogObject, sqlCon);
        this.SetEventLogSourceId(eventlogObject, sqlCon);
        this.SetEventLogUserId(eventlogObject, sqlCon);
        this.SetEventLogMessageId(eventlogObject, sqlCon);
    }

    /// <summary>
    /// Resolves the log file name to its id, first from the in-memory cache and then from the
    /// database. A cached value that Convert.ToInt32 turns into 0, as it does for null, counts as a
    /// miss. The lookup query and the insert query are passed to GetUniqueKey, and the result is
    /// cached.
    /// </summary>
    private void SetEventLogFileId(ExtractXmlEventlogObject eventlogObject, IDbConnection sqlCon)
    {
        var logFileId = 0;
        if (!string.IsNullOrEmpty(eventlogObject.LogFile.ParameterName))
        {
            // A null name becomes an empty key, so the cache is never indexed with null.
            eventlogObject.LogFileString = eventlogObject.LogFileString ?? string.Empty;
            // The lock spans the database call, so two threads that both miss cannot both add the
            // same key.
            lock (this.scanConfig.LockNTLogFileTable)
            {
                logFileId = Convert.ToInt32(this.scanConfig.NTLogFileTable[MyStrings.LCase(eventlogObject.LogFileString)]);
                if (logFileId == 0)
                {
                    logFileId = this.db.GetUniqueKey(sqlCon,
                        "SELECT logfileid FROM tblntlogfile WHERE Logfile = @Logfile",
                        "INSERT INTO tblntlogfile(logfile) VALUES (@Logfile)",
                        eventlogObject.LogFile);
                    this.scanConfig.NTLogFileTable.Add(MyStrings.LCase(eventlogObject.LogFileString), logFileId);
                }
            }
        }

        eventlogObject.MyRow["LogfileID"] = logFileId;
    }

    /// <summary>
    /// Same cache-then-database pattern as the log file, keyed by the lower-cased source name, and
    /// it writes SourcenameID.
    /// </summary>
    private void SetEventLogSourceId(ExtractXmlEventlogObject eventlogObject, IDbConnection sqlCon)
    {
        var sourceNameId = 0;
        if (!string.IsNullOrEmpty(eventlogObject.SourceName.ParameterName))
        {
            lock (this.scanConfig.LockNTLogSourceTable)
            {
                sourceNameId = Convert.ToInt32(this.scanConfig.NTLogSourceTable[MyStrings.LCase(eventlogObject.SourceNameString)]);
                if (sourceNameId == 0)
                {
                    sourceNameId = this.db.GetUniqueKey(sqlCon,
                        "select sourcenameid from tblntlogsource where sourcename = @SourceName",
                        "insert into tblntlogsource (sourcename) values (@SourceName)",
                        eventlogObject.SourceName);
                    this.scanConfig.NTLogSourceTable.Add(MyStrings.LCase(eventlogObject.SourceNameString), sourceNameId);
                }
            }
        }

        eventlogObject.MyRow["SourcenameID"] = sourceNameId;
    }

    /// <summary>
    /// Same pattern again, keyed by the lower-cased user name, and it writes LoguserID.
    /// </summary>
    private void SetEventLogUserId(ExtractXmlEventlogObject eventlogObject, IDbConnection sqlCon)
    {
        var logUserId = 0;
        if (!string.IsNullOrEmpty(eventlogObject.LogUser.ParameterName))
        {
            lock (this.scanConfig.LockNTLogUserTable)
            {
                logUserId = Convert.ToInt32(this.scanConfig.NTLogUserTable[MyStrings.LCase(eventlogObject.LogUserString)]);
                if (logUserId == 0)
                {
                    logUserId = this.db.GetUniqueKey(sqlCon,
                        "select loguserid from tblntloguser where loguser = @User",
                        "insert into tblntloguser (loguser) values (@User)",
                        eventlogObject.LogUser);
                    this.scanConfig.NTLogUserTable.Add(MyStrings.LCase(eventlogObject.LogUserString), logUserId);
                }
            }
        }

        eventlogObject.MyRow["LoguserID"] = logUserId;
    }

    /// <summary>
    /// Needs both the hash and message parameters. It is keyed by the hash string, not by the text,
    /// and the insert stores the hash together with the message.
    /// </summary>
    private void SetEventLogMessageId(ExtractXmlEventlogObject eventlogObject, IDbConnection sqlCon)
    {
        var messageId = 0;
        if (!string.IsNullOrEmpty(eventlogObject.HashParam.ParameterName) &&
            !string.IsNullOrEmpty(eventlogObject.Msg.ParameterName))
        {
            lock (this.scanConfig.LockNTLogMessageTable)
            {
                messageId = Convert.ToInt32(this.scanConfig.NTLogMessageTable[eventlogObject.Hash]);
                if (messageId == 0)
                {
                    messageId = this.db.GetUniqueKey(sqlCon,
                        "select messageid from tblntlogmessage where hash = @hash",
                        "insert into tblntlogmessage (hash, message) values (@hash, @Message)",
                        eventlogObject.HashParam, eventlogObject.Msg);
                    this.scanConfig.NTLogMessageTable.Add(eventlogObject.Hash, messageId);
                }
            }
        }

        eventlogObject.MyRow["MessageID"] = messageId;
    }

    /// <summary>
    /// Deserializes the log entry and attaches the shared message record for its text, creating
    /// that record when it does not exist.
    /// </summary>
    public HyperVLog GetHyperVLogFromNode(XmlNode node)
    {
        var log = XmlUtils.DeserializeXml<HyperVLog>(node);
        log.NtlogMessage = this.ntlogMessageManager.GetOrCreateNtLogMessage(log.MessageContent);
        return log;
    }

    /// <summary>
    /// Same as for Hyper-V logs, for cluster log entries.
    /// </summary>
    public WindowsClusterLog GetWindowsClusterLogFromNode(XmlNode node)
    {
        var log = XmlUtils.DeserializeXml<WindowsClusterLog>(node);
        log.NtlogMessage = this.ntlogMessageManager.GetOrCreateNtLogMessage(log.MessageContent);
        return log;
    }

    public static WindowsCluster GetWindowsClusterFromNode(XmlNode node)
    {
        return XmlUtils.DeserializeXml<WindowsCluster>(node);
    }

    /// <summary>
    /// A zero service-pack level is derived from the version string. A non-empty result goes
    /// through int.Parse, which throws when it is not numeric. A CLUSTER child becomes the cluster
    /// with its CLUSTERNODE members, and DATABASE and SQLSERVERSERVICE children fill the
    /// collections.
    /// </summary>
    public static SqlServer GetSqlServerFromNode(XmlNode node)
    {
        var sqlServer = XmlUtils.DeserializeXml<SqlServer>(node);
        if (sqlServer.SpLevel == 0)
        {
            var spLevel = SqlUtils.GenerateSpLevelForSqlServer2016(sqlServer.Version);
            if (!string.IsNullOrEmpty(spLevel))
            {
                sqlServer.SpLevel = int.Parse(spLevel);
            }
        }

        var clusterNode = node.SelectSingleNode("./CLUSTER");
        if (clusterNode != null)
        {
            var cluster = XmlUtils.DeserializeXml<SqlServerCluster>(clusterNode);
            var clusterNodeNodes = clusterNode.SelectNodes("./CLUSTERNODE");
            if (clusterNodeNodes != null)
            {
                foreach (XmlNode clusterNodeNode in clusterNodeNodes)
                {
                    cluster.ClusterNodes.Add(XmlUtils.DeserializeXml<SqlServerClusterNode>(clusterNodeNode));
                }
            }

            sqlServer.Cluster = cluster;
        }

        foreach (XmlNode databaseNode in node.SelectNodes("./DATABASE"))
        {
            sqlServer.Databases.Add(XmlUtils.DeserializeXml<SqlServerDatabase>(databaseNode));
        }

        foreach (XmlNode serviceNode in node.SelectNodes("./SQLSERVERSERVICE"))
        {
            sqlServer.Services.Add(XmlUtils.DeserializeXml<SqlServerService>(serviceNode));
        }

        return sqlServer;
    }

    /// <summary>
    /// Generic section import. It loads the asset's existing rows for the table, parses the XML
    /// rows, and lets CompareData reconcile them. Disabled sections return at once with zero
    /// seconds. Errors are logged, and the elapsed time is returned either way.
    /// </summary>
    private (string sectionName, double seconds) GetDataFromXMLNodes(ScanningAsset myScanningAsset,
        XmlDocument document, string table,
        string section,
        IDbConnection sqlCon)
    {
        if (IsSectionDisabled(section, myScanningAsset))
        {
            return (section, 0);
        }

        var start = DateTime.Now;

        var dataTable = new DataTable();

        // Ticks 0 is DateTime.MinValue. Only UPTIME replaces it.
        var dataStartDate = new DateTime(0); // by default no upload if not set
        DbDataAdapter da = this.db.NewDbDataAdapter();
        try
        {
            var sectionUpperCase = section.ToUpperInvariant();

            switch (sectionUpperCase)
            {
                // Share permissions and Hyper-V network rows have no AssetID column, so they are
                // selected through their parent table's rows for this asset.
                case "SHAREPERMISSIONS":
                    da.SelectCommand =
                        this.db.NewDbCommand(
                            "select * from tblSharePermissions where ShareID in (select shareid from tblShares where AssetID = @AssetID)",
                            sqlCon);
                    this.db.AddParameterWithValue(da.SelectCommand, "@AssetID",
                        myScanningAsset.AssetIdNumeric);
                    break;
                case "HYPERVETHERNET":
                    da.SelectCommand =
                        this.db.NewDbCommand(
                            "select * from TblHyperVGuestNetwork where HyperVGuestID in (select HyperVGuestID from tblHyperVGuest where AssetID = @AssetID)",
                            sqlCon);
                    this.db.AddParameterWithValue(da.SelectCommand, "@AssetID",
                        myScanningAsset.AssetIdNumeric);
                    break;
                // Uptime loads only the schema, so no stored rows are compared. Its start date is
                // the last uptime scan, or three months before database time when there is none.
                // SaveEvent drops events at or before the last uptime scan.
                case "UPTIME":
                {
                    SchemaCache.FillSchemaFromCache(table.ToLowerInvariant(), table.ToLowerInvariant(), ref da,
                        ref dataTable, sqlCon, false);

                    var lastScannedUptime = this.scanConfig.GetLastScannedUptime(myScanningAsset.AssetIdNumeric,
                        sqlCon, this.db);
                    dataStartDate = !lastScannedUptime.HasValue
                        ? this.dateTimeService.GetDatabaseDateTime().AddMonths(-3)
                        : lastScannedUptime.GetValueOrDefault();
                    break;
                }
                // Hyper-V logs are selected by the host id column and cluster logs through the
                // node rows of this asset. The table name comes from the literal list in
                // SaveDataFromTheExtractedXml.
                case "HYPERVLOG":
                    da.SelectCommand = this.db.NewDbCommand("select * from " + table +
                                                            " where HyperVHostScannedId = @AssetID",
                        sqlCon);
                    this.db.AddParameterWithValue(da.SelectCommand, "@AssetID",
                        myScanningAsset.AssetIdNumeric);
                    break;
                case "WINDOWSCLUSTERLOG":
                    da.SelectCommand =
                        this.db.NewDbCommand(
                            "select * from " + table +
                            " where WindowsClusterNodeScannedId in (select WindowsClusterNodeId from tblWindowsClusterNode where AssetID = @AssetID)",
                            sqlCon);
                    this.db.AddParameterWithValue(da.SelectCommand, "@AssetID",
                        myScanningAsset.AssetIdNumeric);
                    break;
                default:
                {
                    var query = "select * from " + table + " where AssetID = @assetId";
                    // When LoggedOnUserSID is an empty string, though not when it is null,
                    // existing per-user software rows are left out of the comparison.
                    if (section.CaseInsensitiveEquals("SOFTWARE") &&
                        myScanningAsset.LoggedOnUserSID is {Length: 0})
                    {
                        query += " AND CurrentUser = 0";
                    }

                    da.SelectCommand =
                        this.db.NewDbCommand(query, sqlCon,
                            this.db.NewDBParameter("@assetId", myScanningAsset.AssetID));
                    break;
                }
            }

            // Uptime and system information skip Fill. Uptime has its schema already, and system
            // information writes SystemSKU directly and is skipped by CompareData.
            if (sectionUpperCase != "UPTIME" && sectionUpperCase != "MSSYSTEMINFORMATION")
            {
                da.Fill(dataTable);

                // always allow nulls so we don't have to specify lastchanged in our xml files.
                // the column will get filled by our insert function.
                if (dataTable.Columns.Contains("lastchanged"))
                {
                    dataTable.Columns["lastchanged"].AllowDBNull = true;
                }
            }

            // All Details children are passed on, and GetDataPassthroughObject picks those named
            // like the section.
            var nodes = document.GetElementsByTagName("Details")[0].ChildNodes;

            // Antivirus data may be filled in from the service list before parsing, as described
            // at HandleAntivirus.
            if (table == "tblAntivirus")
            {
                HandleAntivirus(nodes);
            }

            // The fourth argument is true only for the PUSH scan method, so agent and service
            // scans pass false.
            var extractedXmlData = new ExtractedXmlData(section, table, dataStartDate,
                myScanningAsset.ScanMethod == ScanMethod.PUSH, dataTable, this.dateTimeService);

            this.GetDataPassthroughObject(nodes, sqlCon, extractedXmlData, da, myScanningAsset);
        }
        catch (Exception exception)
        {
            Logger.Info(myScanningAsset, exception, "Error during extract XML");
        }
        finally
        {
            da.Dispose();
        }

        return (section, (DateTime.Now - start).TotalSeconds);
    }

    /// <summary>If no antivirus data, try check if windows defender is on</summary>
    private static void HandleAntivirus(XmlNodeList notes)
    {
        // Acts only when an ANTIVIRUS node exists and is empty. It then reads the WinDefend
        // service State and writes one entry with productState ENABLED when that state is
        // "Running" and DISABLED otherwise. HandleMgcProductStateNode later turns that value into
        // the on-access flag.
        var antiVirusNode = notes?.Cast<XmlNode>().FirstOrDefault(t => t.Name == "ANTIVIRUS");
        if (antiVirusNode is null || !string.IsNullOrWhiteSpace(antiVirusNode.InnerXml))
        {
            return;
        }

        // Because the XPath starts with //, the lookup runs from the document root, not only under
        // SERVICES. It needs the SERVICES node only to exist.
        var windowsDefenderServiceState =
            notes.Cast<XmlNode>().FirstOrDefault(t => t.Name == "SERVICES")
                ?.SelectSingleNode("//*[Name[@value='WinDefend']]")
                ?.SelectSingleNode("./State");

        XmlAttributeCollection windowsDefenderAttributes = windowsDefenderServiceState?.Attributes;

        if (windowsDefenderAttributes == null)
        {
            return;
        }

        var simulatedProductState = windowsDefenderAttributes["value"]?.Value == "Running"
            ? "ENABLED"
            : "DISABLED";

        // The entry gets an empty instanceGuid and a fixed display name, the one that
        // WindowsDefenderStateFilter checks for.
        antiVirusNode.InnerXml = "<l1>\r\n" +
                                 "<displayName value=\"Windows Defender\"/>\r\n" +
                                 "<instanceGuid value=\"\"/>\r\n" +
                                 $"<productState value=\"{simulatedProductState}\"/>\r\n" +
                                 "</l1>";
    }

    /// <summary>Parses a monitor node from an LSPush or LSAgent XML</summary>
    /// <returns>A monitor, or null if the parsed monitor should be ignored</returns>
    internal static Monitor GetMonitorFromXml(XmlNode monitorNode, Func<string, string> translateSerial)
    {
        // Missing monitor fields become empty strings, except KeyManufacturer, which stays null so
        // it can fall back to the VESA manufacturer.
        var modelString = monitorNode["MonitorModel"]?.Attributes["value"].Value.XMLDecode() ?? string.Empty;
        var serialNumber = monitorNode["SerialNumber"]?.Attributes["value"].Value.XMLDecode() ?? string.Empty;
        var vesaManufacturer =
            monitorNode["MonitorManufacturer"]?.Attributes["value"].Value.XMLDecode() ?? string.Empty;
        var manufactureDateString =
            monitorNode["ManufacturedDate"]?.Attributes["value"].Value.XMLDecode() ?? string.Empty;
        var keyManufacturer = monitorNode["KeyManufacturer"]?.Attributes["value"].Value.XMLDecode();
        var pnpDeviceId = monitorNode["PNPDEviceID"]?.Attributes["value"].Value.XMLDecode() ?? string.Empty;
        // SerialHex is not XML-decoded, because it is only parsed as a hexadecimal number below.
        var serialHex = monitorNode["SerialHex"]?.Attributes["value"].Value ?? string.Empty;

        // Entries whose VESA manufacturer contains the literal below are left out by returning
        // null, and the caller drops them.
        if (!string.IsNullOrWhiteSpace(vesaManufacturer) &&
            vesaManufacturer.ToLowerInvariant().Contains("teamviewer"))
        {
            return null;
        }

        // An unusable serial is set to null first, so FixSerial can rebuild it from the hex value,
        // the key manufacturer and the model.
        if (MonitorScanner.IsUnusableSerial(serialNumber))
        {
            serialNumber = null;
        }

        serialNumber =
            MonitorSerialNumberFixes.FixSerial(serialNumber, serialHex, keyManufacturer, modelString);

        // The translation supplied from configuration runs last, on the fixed serial, and it runs
        // even when that serial is null.
        serialNumber = translateSerial(serialNumber);
        // The previous serial is fixed and translated only when usable; otherwise it stays null.
        var previousSerialNumber = monitorNode["PreviousSerialNumber"]?.Attributes["value"].Value.XMLDecode();
        if (MonitorScanner.IsUnusableSerial(previousSerialNumber))
        {
            previousSerialNumber = null;
        }
        else
        {
            // the previous serial number is always fixed, since it is only used to find an asset.
            previousSerialNumber =
                translateSerial(MonitorSerialNumberFixes.FixSerial(previousSerialNumber, serialHex,
                    keyManufacturer, modelString));
        }

        // KeyManufacturer falls back to the VESA manufacturer when the XML has none.
        var monitor = new Monitor
        {
            Model = modelString, SerialNumber = serialNumber, PreviousSerialNumber = previousSerialNumber,
            VesaManufacturer = vesaManufacturer, PNPDEviceID = pnpDeviceId,
            KeyManufacturer = keyManufacturer ?? vesaManufacturer
        };

        var serialFromEdidTextNode = monitorNode["SerialFromEdidText"];
        var hasSerialFromEdidTextNode = serialFromEdidTextNode != null;

        // True only when the node exists and its value is exactly "1" after trimming.
        monitor.SerialFromEdidText =
            hasSerialFromEdidTextNode && serialFromEdidTextNode.Attributes["value"]?.Value?.Trim() == "1";
        // Inferred only when the XML has no SerialFromEdidText node and no previous serial.
        // Example: SerialHex "0000ABCD" parses to 43981, so the flag is true when the serial is
        // "43981".
        monitor.SerialIsEdidSerialNumber = !hasSerialFromEdidTextNode &&
                                           string.IsNullOrEmpty(previousSerialNumber) &&
                                           !string.IsNullOrEmpty(serialNumber) &&
                                           uint.TryParse(serialHex, NumberStyles.AllowHexSpecifier,
                                               CultureInfo.InvariantCulture,
                                               out var parsedSerialHex) &&
                                           serialNumber == parsedSerialHex.ToString(CultureInfo.InvariantCulture);

        // The manufacture date must be exactly yyyyMMdd. Any other form leaves it unset.
        if (!string.IsNullOrWhiteSpace(manufactureDateString) && DateTime.TryParseExact(manufactureDateString,
                "yyyyMMdd", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var manufactureDate))
        {
            monitor.ManufactureDate = manufactureDate;
        }

        return monitor;
    }

    /// <summary>
    /// Every Details child whose name equals the section, ignoring case, is parsed into the same
    /// ExtractedXmlData. CompareData runs once afterwards, even when no child matched and the
    /// new-scan table is empty.
    /// </summary>
    private void GetDataPassthroughObject(XmlNodeList nodesXml, IDbConnection sqlCon,
        ExtractedXmlData extractedXmlData, DbDataAdapter dataAdapter,
        ScanningAsset myScanningAsset)
    {
        foreach (XmlNode detailNodeXml in nodesXml)
        {
            if (detailNodeXml.Name.ToLower() == extractedXmlData.Section.ToLower())
            {
                this.GetDataDetailNodes(detailNodeXml, myScanningAsset, extractedXmlData, sqlCon);
            }
        }

        this.CompareData(sqlCon, myScanningAsset, dataAdapter, extractedXmlData);
    }

    private void GetDataDetailNodes(XmlNode detailNodeXml, ScanningAsset myScanningAsset,
        ExtractedXmlData extractedXmlData, IDbConnection sqlCon)
    {
        // ExtractedXmlData.IsLsPush picks the log section for software parsing. True means the
        // general scanning section.
        var sourceSection = extractedXmlData.IsLsPush
            ? LogSection.Scanning
            : LogSection.LsAgentScanning;

        switch (extractedXmlData.Section.ToUpperInvariant())
        {
            // SQL servers, clusters, cluster logs and Hyper-V logs are built as objects for their
            // managers. Software becomes a list. Every other section becomes rows in RstNewscan.
            case "SQLSERVER":
                this.ProcessSqlServerData(detailNodeXml, extractedXmlData);
                break;
            case "WINDOWSCLUSTER":
                // Only a CLUSTER child is used. A WINDOWSCLUSTER node without one contributes
                // nothing.
                var clusterNode = detailNodeXml.SelectSingleNode("./CLUSTER");
                if (clusterNode is null)
                {
                    break;
                }

                var cluster = GetWindowsClusterFromNode(clusterNode);
                extractedXmlData.WindowsClusters.Add(cluster);
                break;
            case "WINDOWSCLUSTERLOG":
                foreach (XmlNode node in detailNodeXml.ChildNodes)
                {
                    var log = this.GetWindowsClusterLogFromNode(node);
                    extractedXmlData.WindowsClusterLogs.Logs.Add(log);
                }

                break;
            case "HYPERVLOG":
                foreach (XmlNode node in detailNodeXml.ChildNodes)
                {
                    var log = this.GetHyperVLogFromNode(node);
                    extractedXmlData.HyperVLogs.Logs.Add(log);
                }

                break;
            case "SOFTWARE":
                // The flag is true when the store-app section is disabled, and the Where then
                // drops every software item marked as a store app.
                var hasMsStoreApp = IsSectionDisabled(Constants.MsStoreAppSection, myScanningAsset);

                extractedXmlData.Software = detailNodeXml.ChildNodes.Cast<XmlNode>()
                    .Select(x => PushScanningSoftware.ReadFromXmlNode(
                        x, sourceSection, myScanningAsset.AssetUnique))
                    .Where(x => !hasMsStoreApp || !x.MsStore)
                    .ToList();
                break;
            default:
                this.GetDataHelper(detailNodeXml, extractedXmlData.RstNewscan, myScanningAsset,
                    extractedXmlData.Section, sqlCon, extractedXmlData.StartDate,
                    extractedXmlData.LastUptimeScan);
                break;
        }

        // Runs after each matching Details child. Example: two records with the same key whose
        // times differ by two seconds become one row.
        if (extractedXmlData.Section.ToLowerInvariant() == "reliabilityrecords")
        {
            // filter out duplicate rows. Dates might differ in the seconds - ignore this when comparing
            extractedXmlData.RstNewscan = MergeReliabilityRecords(extractedXmlData.RstNewscan);
        }
    }

    /// <summary>
    /// Each SERVER child is added unless an equal server is already in the list, so a server
    /// reported twice is saved once.
    /// </summary>
    private void ProcessSqlServerData(XmlNode detailNodeXml, ExtractedXmlData extractedXmlData)
    {
        var serverNodes = detailNodeXml.SelectNodes("./SERVER");
        if (serverNodes == null)
        {
            return;
        }

        foreach (XmlNode serverNode in serverNodes)
        {
            var sqlServer = GetSqlServerFromNode(serverNode);

            // Equality is decided by SqlServer.Equals.
            var sqlServerAlreadyAdded = extractedXmlData.SqlServers.Any(s => s.Equals(sqlServer));

            if (!sqlServerAlreadyAdded)
            {
                extractedXmlData.SqlServers.Add(sqlServer);
            }
        }
    }

    /// <summary>
    /// One passthrough object serves the whole section. Per row, only StringToHash, Parameters and
    /// DoNotAdd are reset. Other fields, such as names, captions and the uptime event code, keep
    /// the previous row's value until this row's XML overwrites them. The processor count, name and
    /// memory total add up across rows and are written to tblassets at the end.
    /// </summary>
    private void GetDataHelper(XmlNode detailNodeXml, DataTable rstNewscan, ScanningAsset myScanningAsset,
        string section, IDbConnection sqlCon, DateTime startdate, DateTime lastUptimeScan)
    {
        var getDataPassThroughObject = new GetDataPassthroughObject(this.db, startdate, lastUptimeScan);

        foreach (XmlNode child in detailNodeXml.ChildNodes)
        {
            getDataPassThroughObject.StringToHash.Clear();
            getDataPassThroughObject.Parameters.Clear();
            try
            {
                var myRow = rstNewscan.NewRow();

                getDataPassThroughObject.DoNotAdd = false;

                if (rstNewscan.Columns.Contains("AssetID"))
                {
                    // Sections whose table has no AssetID column, such as the Hyper-V network and
                    // share permission tables, are keyed through other columns.
                    myRow["AssetID"] = myScanningAsset.AssetID;
                }

                // A software row marked as a store app is dropped when the store-app section is
                // disabled.
                if (section.ToLower() == "software")
                {
                    if (child.ChildNodes.Cast<XmlNode>().Any(y => y.Name == "MsStore" && y.Attributes?[0].InnerText == "1") &&
                        IsSectionDisabled(Constants.MsStoreAppSection, myScanningAsset))
                    {
                        continue;
                    }
                }

                // Fields are read in XML order. The first one whose handler returns false ends the
                // row, but the row is still finished below and is added only if DoNotAdd stays
                // false.
                foreach (XmlNode detailNodeChildXml in child.ChildNodes)
                {
                    if (!this.GetDataDetailNodeChildren(detailNodeChildXml, rstNewscan, myRow, myScanningAsset,
                            section, sqlCon, getDataPassThroughObject))
                    {
                        break;
                    }
                }

                // Finishes the row by resolving lookup ids and adding it unless DoNotAdd was set.
                this.GetDataCaseStatementForTable(section, myRow, myScanningAsset, sqlCon,
                    getDataPassThroughObject, rstNewscan);
            }
            catch (Exception exception)
            {
                // A failure in one row is logged and that row is not added, since the add happens
                // inside the same try.
                Logger.Info(myScanningAsset, exception, "Error iterating detail nodes during extract XML");
            }
        }

        // These two writes run once per section, after all rows.
        this.GetDataCaseStatementForTableCpu(section, getDataPassThroughObject.AmountOfProcessors,
            getDataPassThroughObject.Processor, myScanningAsset, sqlCon);
        this.GetDataCaseStatementForTableMemory(section, getDataPassThroughObject.TotalMem, myScanningAsset, sqlCon);
    }

    /// <summary>
    /// A node with a matching column is stored by column type and the method returns true. A node
    /// without one goes to GetDataDetailNodeChildrenElse, whose false return ends the row.
    /// </summary>
    private bool GetDataDetailNodeChildren(XmlNode detailNodeChildXml, DataTable rstNewscan, DataRow myRow,
        ScanningAsset myScanningAsset, string section, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        if (rstNewscan.Columns[detailNodeChildXml.Name] != null)
        {
            switch (Type.GetTypeCode(rstNewscan.Columns[detailNodeChildXml.Name].DataType))
            {
                case TypeCode.Boolean:
                    this.GetDataDetailNodeChildrenBoolean(detailNodeChildXml, myRow, section);
                    break;
                case TypeCode.DateTime:
                    GetDataDetailNodeChildrenDateTime(detailNodeChildXml, myRow, section);
                    break;
                case TypeCode.Decimal:
                    getDataPassThroughObject.TotalMem =
                        GetDataDetailNodeChildrenDecimal(detailNodeChildXml, myRow, section,
                            getDataPassThroughObject.TotalMem);
                    break;
                case TypeCode.Int64:
                    GetDataDetailNodeChildrenDouble(detailNodeChildXml, myRow, section);
                    break;
                default:
                    getDataPassThroughObject.Processor =
                        this.GetDataDetailNodeChildrenString(detailNodeChildXml, myRow, section,
                            myScanningAsset,
                            getDataPassThroughObject.Processor);
                    break;
            }

            return true;
        }

        return this.GetDataDetailNodeChildrenElse(detailNodeChildXml, myRow, section, myScanningAsset, sqlCon,
            getDataPassThroughObject);
    }

    /// <summary>
    /// Antivirus columns go through the product-state handler. Otherwise "1" gives true, any other
    /// text gives false, and empty gives DBNull, except the services Started column, where empty
    /// becomes false.
    /// </summary>
    private void GetDataDetailNodeChildrenBoolean(XmlNode detailNodeChildXml, DataRow myRow,
        string section)
    {
        if (section.ToLowerInvariant() == "antivirus")
        {
            this.HandleMgcProductStateNode(detailNodeChildXml, myRow);
            return;
        }

        var value = detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim();

        if (value == "1")
        {
            myRow[detailNodeChildXml.Name] = true;
        }
        else if (value == string.Empty)
        {
            if (section.ToLower() == "services" && detailNodeChildXml.Name == "Started")
            {
                myRow[detailNodeChildXml.Name] = false;
            }
            else
            {
                myRow[detailNodeChildXml.Name] = DBNull.Value;
            }
        }
        else
        {
            myRow[detailNodeChildXml.Name] = false;
        }
    }

    /// <summary>
    /// Empty values give DBNull. Software InstallDate and monitor ManufacturedDate use their first
    /// eight characters as yyyyMMdd and stay DBNull when those do not parse. Other columns are
    /// treated as WMI dates and kept only when SqlUtils accepts them as SQL dates. Any exception
    /// also gives DBNull.
    /// </summary>
    private static void GetDataDetailNodeChildrenDateTime(XmlNode detailNodeChildXml, DataRow myRow,
        string section)
    {
        try
        {
            var value = detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim();
            if (value == string.Empty)
            {
                myRow[detailNodeChildXml.Name] = DBNull.Value;
                return;
            }

            if (section.ToLower() == "software" &&
                detailNodeChildXml.Name.ToLower() == "installdate")
            {
                myRow["InstallDate"] = DBNull.Value;

                if (DateTime.TryParseExact(MyStrings.Left(value, 8), "yyyyMMdd", CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out var date))
                {
                    myRow["InstallDate"] = date;
                }
            }
            else if (section.ToLower() == "monitor" &&
                     detailNodeChildXml.Name.ToLower() == "manufactureddate")
            {
                myRow["ManufacturedDate"] = DBNull.Value;

                if (DateTime.TryParseExact(MyStrings.Left(value, 8), "yyyyMMdd", CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out var date))
                {
                    myRow["ManufacturedDate"] = date;
                }
            }
            else
            {
                var wmiDate = WmiUtils.WmiDateToDate(value);
                if (SqlUtils.IsValidSqlDate(wmiDate))
                {
                    myRow[detailNodeChildXml.Name] = wmiDate;
                }
                else
                {
                    myRow[detailNodeChildXml.Name] = DBNull.Value;
                }
            }
        }
        catch
        {
            myRow[detailNodeChildXml.Name] = DBNull.Value;
        }
    }

    /// <summary>
    /// Returns the running memory total, which changes only for Capacity in the MEMORY section.
    /// Empty values give DBNull and leave the total unchanged.
    /// </summary>
    private static long GetDataDetailNodeChildrenDecimal(XmlNode detailNodeChildXml, DataRow myRow,
        string section, long totalMem)
    {
        if (detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim() == string.Empty)
        {
            myRow[detailNodeChildXml.Name] = DBNull.Value;
            return totalMem;
        }

        try
        {
            switch (section.ToLowerInvariant())
            {
                // Example: a speed of "100000000" is divided by 1000 twice and stored as 100.
                case "networkadapter":
                    if (detailNodeChildXml.Name.ToLowerInvariant() == "speed")
                    {
                        if (!string.IsNullOrEmpty(detailNodeChildXml.Attributes[0].Value))
                        {
                            myRow["speed"] = Math.Round(
                                Convert.ToDouble(detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim()) / 1000d
                                / 1000d);
                        }
                        else
                        {
                            myRow["speed"] = DBNull.Value;
                        }

                        return totalMem;
                    }

                    break;
                // Commas are replaced by dots before conversion, and the result is rounded to one
                // decimal place. For example, "7,94" is stored as 7.9.
                case "winsat":
                    myRow[detailNodeChildXml.Name] = Math.Round(
                        Convert.ToDecimal(detailNodeChildXml.Attributes[0].InnerText.XMLDecode()
                            .Trim().Replace(',', '.')), 1);
                    return totalMem;
            }

            // This parse accepts a comma as the decimal mark and no thousands separators. For
            // example, "1,5" becomes 1.5. Text it rejects is stored as it is, and the DataRow
            // converts it to the column type.
            if (double.TryParse(detailNodeChildXml.Attributes[0].InnerText.Trim(),
                    NumberStyles.AllowDecimalPoint,
                    new NumberFormatInfo {NumberDecimalSeparator = ","}, out var doubleConvertResult))
            {
                myRow[detailNodeChildXml.Name] = doubleConvertResult;
            }
            else
            {
                myRow[detailNodeChildXml.Name] = detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim();
            }

            totalMem = CalculateTotalMemory(detailNodeChildXml, section, totalMem);
        }
        catch
        {
            myRow[detailNodeChildXml.Name] = DBNull.Value;
        }

        return totalMem;
    }

    /// <summary>
    /// Adds each Capacity value of the MEMORY section to the running total.
    /// GetDataCaseStatementForTableMemory later divides that total by 1024 twice.
    /// </summary>
    private static long CalculateTotalMemory(XmlNode detailNodeChildXml, string section, long totalMem)
    {
        var memory = 0L;

        if (section.ToLower() == "memory" && detailNodeChildXml.Name == "Capacity")
        {
            memory = Convert.ToInt64(detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim());
            totalMem += memory;
        }

        if (section.ToLower() == "memory" &&
            detailNodeChildXml.Name == "MemoryType" &&
            detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim() == "11")
        {
            totalMem -= memory;
        }

        return totalMem;
    }

    /// <summary>
    /// Int64 columns store the text as it is, except network adapter speed, which is scaled like
    /// the decimal case. A failed speed conversion leaves the column untouched.
    /// </summary>
    private static void GetDataDetailNodeChildrenDouble(XmlNode detailNodeChildXml, DataRow myRow,
        string section)
    {
        if (section.ToLowerInvariant() == "networkadapter" &&
            detailNodeChildXml.Name.ToLowerInvariant() == "speed")
        {
            try
            {
                if (!string.IsNullOrEmpty(detailNodeChildXml.Attributes[0].Value))
                {
                    myRow["speed"] = Math.Round(
                        Convert.ToDouble(detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim()) /
                        1000d / 1000d);
                }
                else
                {
                    myRow["speed"] = DBNull.Value;
                }
            }
            catch
            {
                //empty on purpose
            }
        }
        else
        {
            myRow[detailNodeChildXml.Name] = detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim();
        }
    }

    /// <summary>
    /// The first switch stores values that need special handling for a section. Anything it did not
    /// handle is stored as trimmed text if not empty. The second switch then updates the asset
    /// itself from certain fields. It returns the processor name, which ends up as the last one
    /// seen in the section.
    /// </summary>
    private string GetDataDetailNodeChildrenString(XmlNode detailNodeChildXml, DataRow myRow,
        string section, ScanningAsset myScanningAsset, string processor)
    {
        var handled = false;
        switch (section.ToLowerInvariant())
        {
            // Processor names are cleaned before storing. The cleaned name is also the value later
            // written to tblassets.
            case "processor":
                if (detailNodeChildXml.Name == "Name")
                {
                    processor = StringHelpers.RemoveJunk(detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim());
                    myRow[detailNodeChildXml.Name] = processor;
                    handled = true;
                }

                break;
            // For Hyper-V, the Name node holds the instance id. It sets InstanceID and the memory
            // looked up for that id.
            case "hyperv":
                if (detailNodeChildXml.Name.ToLowerInvariant() == "name")
                {
                    GetDataDetailNodeChildrenHyperVDataRow(detailNodeChildXml, myRow);
                    handled = true;
                }

                break;
            case "floppy":
                if (detailNodeChildXml.Name.ToLowerInvariant() == "serialnumber")
                {
                    myRow[detailNodeChildXml.Name] =
                        this.wmiScanningManager.FixHexadecimalSerial(detailNodeChildXml.Attributes[0].InnerText
                            .XMLDecode()
                            .Trim());
                    handled = true;
                }

                break;
            // InstalledOn is converted by the WMI manager's file-time helper instead of being
            // stored as text.
            case "quickfix":
                if (detailNodeChildXml.Name == "InstalledOn")
                {
                    myRow[detailNodeChildXml.Name] =
                        this.wmiScanningManager.GetDateFromFileTime(detailNodeChildXml.Attributes[0].InnerText.Trim());
                    handled = true;
                }

                break;
            case "sqlserver":
                if (detailNodeChildXml.Name.ToLowerInvariant() == "version")
                {
                    GetDataDetailNodeChildrenSqlServerDataRow(detailNodeChildXml, myRow);
                    handled = true;
                }

                break;
            // MemoryType fills the column only when it is still empty or "0". A positive
            // SMBIOSMemoryType therefore wins whichever order the two nodes come in, because that
            // handler overwrites the column unconditionally.
            case "memory":
                if (detailNodeChildXml.Name == "MemoryType")
                {
                    var value = detailNodeChildXml.Attributes[0].InnerText?.Trim();
                    if (!string.IsNullOrEmpty(value) &&
                        (string.IsNullOrEmpty(myRow[detailNodeChildXml.Name].ToString()) ||
                         myRow[detailNodeChildXml.Name].ToString() == "0"))
                    {
                        myRow[detailNodeChildXml.Name] = value;
                    }

                    handled = true;
                }

                break;
            // Every firewall field goes through the MUI lookup, so references to localized
            // resource strings are stored as readable text where the cache knows them.
            case "firewallrules":
                this.ExtractMsiLangResourcesIfNeeded(detailNodeChildXml, myRow);
                handled = true;
                break;
            // Synthesized ENABLED and DISABLED states are stored as DBNull here. The handler at
            // the second switch turns them into the on-access flag.
            case "antivirus":
                if (string.Equals(detailNodeChildXml.Name, "productstate",
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    var innerText = detailNodeChildXml.Attributes[0].InnerText?.Trim();
                    myRow[detailNodeChildXml.Name] = innerText is "DISABLED" or "ENABLED"
                        ? DBNull.Value
                        : innerText;
                    handled = true;
                }

                break;
            // Reliability times are DMTF date strings, converted with ManagementDateTimeConverter.
            case "reliabilityrecords":
                if (detailNodeChildXml.Name == "TimeGenerated")
                {
                    myRow[detailNodeChildXml.Name] = ManagementDateTimeConverter.ToDateTime(detailNodeChildXml
                        .Attributes[0].InnerText?.Trim());
                    handled = true;
                }

                break;
        }

        // Empty text does not overwrite the column, so it keeps whatever value it already had in
        // the new row.
        if (!handled)
        {
            var innerText = detailNodeChildXml.Attributes[0].InnerText?.Trim();
            if (!string.IsNullOrEmpty(innerText))
            {
                myRow[detailNodeChildXml.Name] = innerText;
            }
        }

        switch (section.ToLowerInvariant())
        {
            // Every network MAC is added to the asset's list as well. SaveAssetNetworkData and IP
            // sync use that list after the sections.
            case "network":
                if (detailNodeChildXml.Name.ToLowerInvariant() == "macaddress")
                {
                    var mac = detailNodeChildXml.Attributes[0].InnerText.Trim();
                    myScanningAsset.MacAddresses.AddLast(mac);
                }

                break;
            case "antivirus":
                this.HandleMgcProductStateNode(detailNodeChildXml, myRow);
                break;
            // The product version is stored on the asset so the COMPSYSTEM section, saved later,
            // can use it for the model rule.
            case "compsysprod":
                if (detailNodeChildXml.Name == "Version")
                {
                    myScanningAsset.ComputerSystemProductVersion = GetTrimmedAttributesValue(detailNodeChildXml);
                }

                break;
            // Same model rule as in the rename check. Manufacturer here was set from COMPSYSTEM by
            // GetDataDetailNodeChildrenElse.
            case "compsystem":
                if (detailNodeChildXml.Name == "Model")
                {
                    if (myScanningAsset.Manufacturer.ToLowerInvariant().Contains("lenovo") &&
                        !StringHelpers.DigitsOnlyRegex.IsMatch(myScanningAsset.ComputerSystemProductVersion))
                    {
                        myScanningAsset.Model = myScanningAsset.ComputerSystemProductVersion;
                    }
                    else
                    {
                        myScanningAsset.Model = GetTrimmedAttributesValue(detailNodeChildXml);
                    }
                }

                break;
        }

        return processor;
    }

    /// <summary>
    /// Values that start with "@" but not "@{" are looked up in the MUI cache and replaced by the
    /// friendly name when found. Other values, and names missing from the cache, are stored as they
    /// are. Empty values leave the column unchanged.
    /// </summary>
    private void ExtractMsiLangResourcesIfNeeded(XmlNode detailNodeChildXml, DataRow myRow)
    {
        var value = detailNodeChildXml.Attributes[0].InnerText?.Trim();
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        if (value.Length >= 2 && value[0] == '@' && value[1] != '{' &&
            this.muiCacheManager.TryGetValue(value, out var friendlyName))
        {
            myRow[detailNodeChildXml.Name] = friendlyName;
        }
        else
        {
            myRow[detailNodeChildXml.Name] = value;
        }
    }

    /// <summary>
    /// Stores the instance id. When that id is a GUID, it also stores the memory from the matching
    /// HYPERVMEMORY entry's VirtualQuantity, as text, with "0" when it is not an integer.
    /// </summary>
    private static void GetDataDetailNodeChildrenHyperVDataRow(XmlNode detailNodeChildXml, DataRow myRow)
    {
        if (detailNodeChildXml.Attributes == null || detailNodeChildXml.Attributes.Count == 0)
        {
            return;
        }

        var instanceId = detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim();
        myRow["InstanceID"] = instanceId;

        // Only GUIDs go on to the XPath lookup, so the text placed inside the quoted XPath literal
        // cannot contain a quote character.
        if (!Guid.TryParse(instanceId, out _))
        {
            return;
        }

        // The XPath starts with //, so the whole document is searched for a memory entry whose
        // InstanceID contains the id.
        var memoryNode = detailNodeChildXml.SelectSingleNode(
            "//HYPERVMEMORY/*/InstanceID[contains(@value,'" + instanceId + "')]/../VirtualQuantity");

        if (memoryNode?.Attributes == null || memoryNode.Attributes.Count <= 0)
        {
            return;
        }

        var memVal = memoryNode.Attributes[0].InnerText.XMLDecode().Trim();
        var memory = 0;
        try
        {
            memory = int.Parse(memVal);
        }
        catch
        {
        }

        myRow["Memory"] = memory.ToString();
    }

    /// <summary>
    /// Stores the version. If spLevel was already read as "0" earlier in the same row, it also
    /// derives the level from the version. When spLevel comes after version in the XML, no level is
    /// derived here.
    /// </summary>
    private static void GetDataDetailNodeChildrenSqlServerDataRow(XmlNode detailNodeChildXml, DataRow myRow)
    {
        myRow[detailNodeChildXml.Name] = detailNodeChildXml.Attributes[0].InnerText.Trim();

        if (myRow["spLevel"].ToString() == "0")
        {
            var spLevel = SqlUtils.GenerateSpLevelForSqlServer2016(myRow["version"].ToString());
            if (!string.IsNullOrEmpty(spLevel))
            {
                try
                {
                    myRow["spLevel"] = spLevel;
                }
                catch
                {
                    //empty on purpose
                }
            }
        }
    }

    /// <summary>
    /// Handles nodes that have no table column. Some update the asset directly. Others collect the
    /// values, parameters and hash text used for the lookups in GetDataCaseStatementForTable.
    /// Returns false only for a Hyper-V network row whose guest cannot be found.
    /// </summary>
    private bool GetDataDetailNodeChildrenElse(XmlNode detailNodeChildXml, DataRow myRow, string section,
        ScanningAsset myScanningAsset, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        switch (section.ToLowerInvariant())
        {
            // Serial and manufacturer found here are kept on the asset for later use in the
            // COMPSYSPROD and COMPSYSTEM updates.
            case "compsysprod":
                if (detailNodeChildXml.Name == "IdentifyingNumber")
                {
                    myScanningAsset.SerialNumber = GetTrimmedAttributesValue(detailNodeChildXml);
                }

                break;
            case "compsystem":
                if (detailNodeChildXml.Name == "Manufacturer")
                {
                    myScanningAsset.Manufacturer = GetAttributesValueOrEmpty(detailNodeChildXml);
                }

                break;
            // Software name and publisher are kept as fields and parameters. Only the publisher
            // field is cut to 150 characters.
            case "software":
                if (detailNodeChildXml.Name == "softwareName")
                {
                    getDataPassThroughObject.SoftwareName = GetAttributesValueOrEmpty(detailNodeChildXml);
                    getDataPassThroughObject.Parameters.Add(
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                            GetAttributesValueOrEmpty(detailNodeChildXml)));
                }
                else if (detailNodeChildXml.Name == "softwarePublisher")
                {
                    getDataPassThroughObject.SoftwarePublisher =
                        GetAttributesValueOrEmpty(detailNodeChildXml, 150);
                    getDataPassThroughObject.Parameters.Add(
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                            GetAttributesValueOrEmpty(detailNodeChildXml)));
                }

                break;
            // The caption field is cut to 150 characters. The feature key and insert in
            // GetDataCaseStatementForUpdateFeatureTable use these fields.
            case "features":
                if (detailNodeChildXml.Name.ToLowerInvariant() == "name")
                {
                    getDataPassThroughObject.FeatureName = GetTrimmedAttributesValue(detailNodeChildXml);
                    getDataPassThroughObject.Parameters.Add(
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                            GetTrimmedAttributesValue(detailNodeChildXml)));
                }
                else if (detailNodeChildXml.Name.ToLowerInvariant() == "caption")
                {
                    getDataPassThroughObject.FeatureCaption =
                        GetTrimmedAttributesValue(detailNodeChildXml, 150);
                    getDataPassThroughObject.Parameters.Add(
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                            GetTrimmedAttributesValue(detailNodeChildXml)));
                }

                break;
            // Services build stateid and startid codes, plus the text that is hashed into the
            // unique service key.
            case "services":
                this.GetDataDetailNodeChildrenServicesCase(detailNodeChildXml, myRow, getDataPassThroughObject);
                break;
            // The five boot values are joined with tabs in XML order, and TempDirectory gets no
            // trailing tab. Example: values A, B, C, D, T give "A\tB\tC\tD\tT" before hashing.
            case "bootconfig":
                if (new[] {"BootDirectory", "Caption", "ConfigurationPath", "ScratchDirectory", "TempDirectory"}
                    .Any(name => detailNodeChildXml.Name == name))
                {
                    getDataPassThroughObject.Parameters.Add(this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                        GetAttributesValueOrEmpty(detailNodeChildXml)));

                    if (detailNodeChildXml.Name == "TempDirectory")
                    {
                        getDataPassThroughObject.StringToHash.Append(
                            GetAttributesValueOrEmpty(detailNodeChildXml));
                    }
                    else
                    {
                        getDataPassThroughObject.StringToHash.Append(
                            GetAttributesValueOrEmpty(detailNodeChildXml) + "\t");
                    }
                }

                break;
            // Name and SID become both the cache key fields and the parameters of the group
            // insert.
            case "groups":
                if (detailNodeChildXml.Name == "Name")
                {
                    getDataPassThroughObject.Name = GetAttributesValueOrEmpty(detailNodeChildXml);
                    getDataPassThroughObject.Parameters.Add(
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                            GetAttributesValueOrEmpty(detailNodeChildXml)));
                }
                else if (detailNodeChildXml.Name == "SID")
                {
                    getDataPassThroughObject.sid = GetAttributesValueOrEmpty(detailNodeChildXml);
                    getDataPassThroughObject.Parameters.Add(
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                            GetAttributesValueOrEmpty(detailNodeChildXml)));
                }

                break;
            case "shares":
                this.GetDataDetailNodeChildrenSharesCase(detailNodeChildXml, getDataPassThroughObject);
                break;
            // Location gets its own parameter outside Parameters, so it is used only for the
            // location lookup and not for the caption and command insert.
            case "autorun":
                if (detailNodeChildXml.Name == "Caption")
                {
                    getDataPassThroughObject.Caption = GetAttributesValueOrEmpty(detailNodeChildXml);
                    getDataPassThroughObject.Parameters.Add(
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                            GetAttributesValueOrEmpty(detailNodeChildXml)));
                }
                else if (detailNodeChildXml.Name == "Command")
                {
                    getDataPassThroughObject.Command =
                        GetAttributesValueOrEmpty(detailNodeChildXml, 1000);
                    getDataPassThroughObject.Parameters.Add(
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name, getDataPassThroughObject.Command));
                }
                else if (detailNodeChildXml.Name == "Location")
                {
                    getDataPassThroughObject.Location = GetAttributesValueOrEmpty(detailNodeChildXml);
                    getDataPassThroughObject.LocationDbParameter =
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name, getDataPassThroughObject.Location);
                }

                break;
            // Description, FixComments and HotFixID are each followed by a tab, and
            // ServicePackInEffect comes last without one. InstalledBy is resolved separately, like
            // the autorun location.
            case "quickfix":
                if (new[] {"Description", "FixComments", "HotFixID"}.Any(name => detailNodeChildXml.Name == name))
                {
                    getDataPassThroughObject.StringToHash.Append(
                        GetAttributesValueOrEmpty(detailNodeChildXml) + "\t");
                    getDataPassThroughObject.Parameters.Add(this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                        GetAttributesValueOrEmpty(detailNodeChildXml)));
                }
                else if (detailNodeChildXml.Name == "ServicePackInEffect")
                {
                    getDataPassThroughObject.StringToHash.Append(
                        GetAttributesValueOrEmpty(detailNodeChildXml));
                    getDataPassThroughObject.Parameters.Add(this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                        GetAttributesValueOrEmpty(detailNodeChildXml)));
                }
                else if (detailNodeChildXml.Name == "InstalledBy")
                {
                    getDataPassThroughObject.InstalledBy = GetAttributesValueOrEmpty(detailNodeChildXml);
                    getDataPassThroughObject.InstalledByDbParameter =
                        this.db.NewDBParameter("@" + detailNodeChildXml.Name, getDataPassThroughObject.InstalledBy);
                }

                break;
            // Uptime nodes set the event type and time, and may mark the row as already stored.
            case "uptime":
                this.SaveEvent(detailNodeChildXml, myRow, getDataPassThroughObject, myScanningAsset);
                break;
            // The Name node is turned into this asset's ShareID by matching the share name. That
            // works only because SHARES was saved earlier in the same run.
            case "sharepermissions":
                if (detailNodeChildXml.Name.ToLowerInvariant() != "name")
                {
                    break;
                }

                var sharedId =
                    this.db.ExecuteScalar(sqlCon,
                        "select ShareID from tblshares where AssetID = @assetId and ShareUniqueID in (select ShareUniqueID from tblSharesUni where Name =@name)",
                        this.db.NewDBParameter("@assetId", myScanningAsset.AssetID),
                        this.db.NewDBParameter("@name", detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim()));
                if (sharedId != null && int.TryParse(sharedId.ToString(), out var intSharedId))
                {
                    myRow["ShareID"] = intSharedId;
                }

                break;
            // Hyper-V ElementName fills the Name column. The Name node itself holds the instance
            // id.
            case "hyperv":
                if (detailNodeChildXml.Name.ToLowerInvariant() != "elementname")
                {
                    break;
                }

                myRow["Name"] = detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim();
                break;
            // Returning false ends the row, and DoNotAdd keeps it out of the table.
            case "hypervethernet":
                if (!this.GetDataDetailNodeChildrenScanningHyperVNetworkTable(detailNodeChildXml, myRow,
                        getDataPassThroughObject, myScanningAsset, sqlCon))
                {
                    return false;
                }

                break;
            // SystemSKU is written straight to tblAssetCustom unless LockSystemSKU is set. The
            // section's CompareData does nothing else.
            case "mssysteminformation":
                if (detailNodeChildXml.Name.ToLowerInvariant() != "systemsku")
                {
                    break;
                }

                myScanningAsset.SystemSKU = detailNodeChildXml.Attributes[0].InnerText.Trim();
                this.db.ExecuteNonQuery(sqlCon,
                    "UPDATE tblAssetCustom SET SystemSKU = @SystemSKU, Lastchanged = GETDATE() \r\n" +
                    "                    WHERE AssetID = @assetId AND (LockSystemSKU IS NULL OR LockSystemSKU = 0)",
                    this.db.NewDBParameter("@SystemSKU", myScanningAsset.SystemSKU),
                    this.db.NewDBParameter("@assetId", myScanningAsset.AssetID));
                break;
            // Only a positive integer SMBIOSMemoryType is used, and it overwrites MemoryType.
            case "memory":
                if (detailNodeChildXml.Name != "SMBIOSMemoryType" ||
                    !int.TryParse(detailNodeChildXml.Attributes[0].InnerText.Trim(), out var smbIosMemoryType) ||
                    smbIosMemoryType <= 0)
                {
                    break;
                }

                myRow["MemoryType"] = smbIosMemoryType;
                break;
            // These three values form the reliability record hash in
            // GetDataCaseStatementForTableReliabilityRecords.
            case "reliabilityrecords":
                if (new[] {"ProductName", "SourceName", "EventIdentifier"}.Any(name => detailNodeChildXml.Name == name))
                {
                    getDataPassThroughObject.Parameters.Add(this.db.NewDBParameter("@" + detailNodeChildXml.Name,
                        GetAttributesValueOrEmpty(detailNodeChildXml)));
                }

                break;
        }

        return true;
    }

    /// <summary>
    /// State and StartMode become numeric codes. An empty Started becomes 0. Caption, Name,
    /// PathName and StartName become both insert parameters and hash text.
    /// </summary>
    private void GetDataDetailNodeChildrenServicesCase(XmlNode detailNodeChildXml, DataRow myRow,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        switch (detailNodeChildXml.Name)
        {
            case "State":
                myRow["stateid"] = GetDataDetailNodeChildrenServiceState(detailNodeChildXml);
                break;
            case "StartMode":
                myRow["startid"] = GetDataDetailNodeChildrenServiceStartMode(detailNodeChildXml);
                break;
            case "Started":
                if (MyStrings.LCase(detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim()) == string.Empty)
                {
                    myRow["Started"] = 0;
                }

                break;
            case "StartName":
            case "Caption":
            case "Name":
            case "PathName":
                var value = GetTrimmedAttributesValue(detailNodeChildXml);
                // PathName is cut to 1000 characters before it is used in both the parameter and
                // the hash.
                if (detailNodeChildXml.Name == "PathName")
                {
                    value = MyStrings.Left(value, 1000);
                }

                getDataPassThroughObject.Parameters.Add(
                    this.db.NewDBParameter("@" + detailNodeChildXml.Name, value));

                // StartName gets no trailing tab. The hash text is the four values in XML order,
                // separated by tabs.
                if (detailNodeChildXml.Name == "StartName")
                {
                    getDataPassThroughObject.StringToHash.Append(value);
                }
                else
                {
                    getDataPassThroughObject.StringToHash.Append(value + "\t");
                }

                break;
        }
    }

    /// <summary>
    /// Matching ignores case. Example: "Running" gives 4, and any text not listed, including empty,
    /// gives 8.
    /// </summary>
    private static int GetDataDetailNodeChildrenServiceState(XmlNode detailNodeChildXml)
    {
        switch (MyStrings.LCase(detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim()))
        {
            case "stopped":
                return 1;
            case "start pending":
                return 2;
            case "stop pending":
                return 3;
            case "running":
                return 4;
            case "continue pending":
                return 5;
            case "pause pending":
                return 6;
            case "paused":
                return 7;
            default:
                return 8;
        }
    }

    /// <summary>
    /// Example: "Auto" gives 3. "unknown" and anything not listed give 6.
    /// </summary>
    private static int GetDataDetailNodeChildrenServiceStartMode(XmlNode detailNodeChildXml)
    {
        switch (MyStrings.LCase(detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim()))
        {
            case "boot":
                return 1;
            case "system":
                return 2;
            case "auto":
                return 3;
            case "manual":
                return 4;
            case "disabled":
                return 5;
            case "unknown":
            default:
                return 6;
        }
    }

    /// <summary>
    /// An empty Type is passed as a null parameter but adds empty text to the hash. Other fields
    /// are followed by a tab in the hash text.
    /// </summary>
    private void GetDataDetailNodeChildrenSharesCase(XmlNode detailNodeChildXml,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        if (detailNodeChildXml.Name == "Type")
        {
            if (GetAttributesValueOrEmpty(detailNodeChildXml) == string.Empty)
            {
                getDataPassThroughObject.Parameters.Add(
                    this.db.NewDBParameter("@" + detailNodeChildXml.Name, (string)null));
            }
            else
            {
                getDataPassThroughObject.Parameters.Add(
                    this.db.NewDBParameter("@" + detailNodeChildXml.Name, GetAttributesValueOrEmpty(detailNodeChildXml)));
            }

            getDataPassThroughObject.StringToHash.Append(GetAttributesValueOrEmpty(detailNodeChildXml));
        }
        else
        {
            getDataPassThroughObject.Parameters.Add(
                this.db.NewDBParameter("@" + detailNodeChildXml.Name, GetAttributesValueOrEmpty(detailNodeChildXml)));
            getDataPassThroughObject.StringToHash.Append(GetAttributesValueOrEmpty(detailNodeChildXml) + "\t");
        }
    }

    private bool GetDataDetailNodeChildrenScanningHyperVNetworkTable(XmlNode detailNodeChildXml, DataRow myRow,
        GetDataPassthroughObject getDataPassThroughObject, ScanningAsset myScanningAsset, IDbConnection sqlCon)
    {
        // A bare MAC gets a colon before every even position. Example: "AABBCCDDEEFF" becomes
        // "AA:BB:CC:DD:EE:FF" before FormatMacAddress.
        if (detailNodeChildXml.Name.ToLowerInvariant() == "address")
        {
            var inputVal = detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim();

            var outputVal = new StringBuilder();
            if (inputVal.Length > 0)
            {
                outputVal.Append(inputVal[0]);
                for (var position = 1; position < inputVal.Length; position++)
                {
                    if (position % 2 == 0)
                    {
                        outputVal.Append(':');
                    }

                    outputVal.Append(inputVal[position]);
                }
            }

            myRow["MacAddress"] = DeviceScanHelpers.FormatMacAddress(outputVal.ToString());
        }
        else if (detailNodeChildXml.Name.ToLowerInvariant() == "instanceid")
        {
            // The incoming id must contain the stored guest InstanceID, and the guest must belong
            // to this asset. That matches rows saved by the HYPERV section of this run.
            var objResult = this.db.ExecuteScalar(sqlCon,
                "SELECT hypervguestID FROM tblHyperVGuest WHERE @instanceid like '%'+InstanceID+'%' AND AssetId = @assetid",
                this.db.NewDBParameter("@instanceid", detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim()),
                this.db.NewDBParameter("@assetid", myScanningAsset.AssetID));

            if (objResult != null && objResult != DBNull.Value)
            {
                myRow["HyperVGuestID"] = objResult;
            }
            else
            {
                // With no matching guest, the row is marked to be skipped and the remaining fields
                // are not read.
                getDataPassThroughObject.DoNotAdd = true;

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// EventCode must come before TimeGenerated in the XML, because the time parsing depends on the
    /// event type. If a row has no EventCode node, the previous row's type is used.
    /// </summary>
    private void SaveEvent(XmlNode detailNodeChildXml, DataRow myRow,
        GetDataPassthroughObject getDataPassThroughObject, ScanningAsset myScanningAsset)
    {
        switch (detailNodeChildXml.Name)
        {
            case "EventCode":
                if (ushort.TryParse(detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim(), out var eventType))
                {
                    getDataPassThroughObject.UptimeEventType = eventType;
                    myRow["EventType"] = WmiScanningManager.uptimeCodeWmiToDb(eventType);
                }

                break;
            case "TimeGenerated":
                DateTime eventTime;
                // For event code 6008, the time comes from the sibling Data node with square
                // brackets removed. All other codes use the event's own TimeGenerated with the
                // asset's bias.
                if (getDataPassThroughObject.UptimeEventType == 6008)
                {
                    eventTime = WmiScanningManager.event6008DataToDateTime(
                        detailNodeChildXml.SelectSingleNode("../Data").Attributes[0].Value.XMLDecode().Trim()
                            .Replace("[", string.Empty)
                            .Replace("]", string.Empty));
                }
                else
                {
                    eventTime = this.eventLogScanning.EventLogToDateTime(
                        detailNodeChildXml.Attributes[0].InnerText.XMLDecode().Trim(),
                        myScanningAsset.IsVistaOrLater,
                        myScanningAsset.Bias);
                }

                myRow["EventTime"] = eventTime;
                // Events at or before the last stored uptime time are skipped, so re-sent events
                // are not inserted twice.
                if (eventTime <= getDataPassThroughObject.LastUptimeScan)
                {
                    getDataPassThroughObject.DoNotAdd = true;
                    return;
                }

                // Keeps the newest event time, which CompareData stores as the next cut-off.
                if (getDataPassThroughObject.NewLastUptimeScan == null ||
                    eventTime > getDataPassThroughObject.NewLastUptimeScan)
                {
                    getDataPassThroughObject.NewLastUptimeScan = eventTime;
                }

                break;
        }
    }

    /// <summary>
    /// Finishes a parsed row. It counts processors, sets the built-in admin flag, pushes system
    /// product data to the custom table, or resolves lookup ids for the hashed sections. It adds
    /// the row only when DoNotAdd is false.
    /// </summary>
    private void GetDataCaseStatementForTable(string section, DataRow myRow, ScanningAsset myScanningAsset,
        IDbConnection sqlCon, GetDataPassthroughObject getDataPassThroughObject, DataTable rstNewscan)
    {
        switch (section.ToLower())
        {
            case "processor":
                getDataPassThroughObject.AmountOfProcessors++;
                break;
            case "users":
                // True when the SID ends in "-500".
                myRow["BuildInAdmin"] = MyStrings.Right(myRow["SID"].ToString(), 4) == "-500";
                break;
            // These two updates run once for every row of their section, not once per section.
            case "compsysprod":
                this.wmiScanningManager.UpdateAssetCustomFromCSP(sqlCon, myScanningAsset,
                    getDataPassThroughObject.Startdate);
                break;
            case "compsystem":
                this.wmiScanningManager.UpdateAssetCustomFromCS(sqlCon, myScanningAsset.Model,
                    myScanningAsset.Manufacturer, myScanningAsset.AssetID);
                break;
            case "features":
                this.GetDataCaseStatementForUpdateFeatureTable(myRow, sqlCon, getDataPassThroughObject);
                break;
            case "services":
                this.GetDataCaseStatementForUpdateServicesTable(myRow, sqlCon, getDataPassThroughObject);
                break;
            case "bootconfig":
                this.GetDataCaseStatementForUpdateBootConfigurationTable(myRow, sqlCon, getDataPassThroughObject);
                break;
            case "groups":
                this.GetDataCaseStatementForUpdateGroupsTable(myRow, sqlCon, getDataPassThroughObject);
                break;
            case "shares":
                this.GetDataCaseStatementForUpdateSharesTable(myRow, sqlCon, getDataPassThroughObject);
                break;
            case "autorun":
                this.GetDataCaseStatementForUpdateAutorunTable(myRow, sqlCon, getDataPassThroughObject);
                break;
            case "quickfix":
                this.GetDataCaseStatementForUpdateQuickfixTable(myRow, sqlCon, getDataPassThroughObject);
                break;
            case "reliabilityrecords":
                this.GetDataCaseStatementForTableReliabilityRecords(myRow, sqlCon, getDataPassThroughObject);
                break;
        }

        if (!getDataPassThroughObject.DoNotAdd)
        {
            rstNewscan.Rows.Add(myRow);
        }
    }

    /// <summary>
    /// Key is the lower-cased "name\tcaption". On a cache miss the id comes from the database. Only
    /// ids greater than zero are cached, so a failed lookup is retried for the next row.
    /// </summary>
    private void GetDataCaseStatementForUpdateFeatureTable(DataRow myRow, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        var featureUniqueId = 0;
        var featureKey = MyStrings.LCase(getDataPassThroughObject.FeatureName + "\t" +
                                         getDataPassThroughObject.FeatureCaption);

        // Holding the lock across the database call keeps concurrent imports from both missing the
        // key and both adding it.
        lock (this.scanConfig.LockFeatureUniTable)
        {
            featureUniqueId = Convert.ToInt32(this.scanConfig.FeatureUniTable[featureKey]);

            if (featureUniqueId == 0)
            {
                featureUniqueId = this.db.GetUniqueKey(sqlCon,
                    "SELECT featuniid FROM tblfeatureUni WHERE featureName = @name AND featureCaption = @caption",
                    "INSERT INTO [tblFeatureUni]([featureName], [featureCaption]) VALUES (@name, @caption)",
                    this.db.NewDBParameter("@name", getDataPassThroughObject.FeatureName),
                    this.db.NewDBParameter("@caption", getDataPassThroughObject.FeatureCaption));

                if (featureUniqueId > 0)
                {
                    this.scanConfig.FeatureUniTable.Add(featureKey, featureUniqueId);
                }
            }
        }

        myRow["featUniId"] = featureUniqueId;
    }

    private void GetDataCaseStatementForUpdateServicesTable(DataRow myRow, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        getDataPassThroughObject.Hash =
            Sha1Hasher.GetSHA1(MyStrings.LCase(getDataPassThroughObject.StringToHash.ToString()));

        getDataPassThroughObject.Parameters.Add(this.db.NewHashParameter("@hash",
            getDataPassThroughObject.Hash));

        var serviceUniqueId = 0;

        lock (this.scanConfig.LockServiceUniTable)
        {
            serviceUniqueId = Convert.ToInt32(this.scanConfig.ServiceUniTable[getDataPassThroughObject.Hash]);

            if (serviceUniqueId == 0)
            {
                serviceUniqueId = this.db.GetUniqueKey(sqlCon,
                    "select ServiceuniqueID from tblservicesuni where hash = @hash",
                    "insert into tblservicesuni (Caption, Name, Pathname, Startname, hash) values (@Caption, @Name, @PathName, @StartName, @hash)",
                    getDataPassThroughObject.Parameters.ToArray());

                this.scanConfig.ServiceUniTable.Add(getDataPassThroughObject.Hash, serviceUniqueId);
            }
        }

        myRow["ServiceuniqueID"] = serviceUniqueId;
    }

    private void GetDataCaseStatementForUpdateBootConfigurationTable(DataRow myRow, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        getDataPassThroughObject.Hash =
            Sha1Hasher.GetSHA1(MyStrings.LCase(getDataPassThroughObject.StringToHash.ToString()));

        getDataPassThroughObject.Parameters.Add(this.db.NewHashParameter("@hash",
            getDataPassThroughObject.Hash));

        var bootConfigurationUniqueId = 0;
        lock (this.scanConfig.LockBootConfigurationUniTable)
        {
            bootConfigurationUniqueId =
                Convert.ToInt32(this.scanConfig.BootConfigurationUniTable[getDataPassThroughObject.Hash]);

            if (bootConfigurationUniqueId == 0)
            {
                bootConfigurationUniqueId = this.db.GetUniqueKey(sqlCon,
                    "select BootConfigurationuniid from tblBootConfigurationUni where hash = @hash",
                    "insert into tblBootConfigurationUni (BootDirectory, Caption, ConfigurationPath, ScratchDirectory, TempDirectory, hash) values (@BootDirectory, @Caption, @ConfigurationPath, @ScratchDirectory, @TempDirectory, @hash)",
                    getDataPassThroughObject.Parameters.ToArray());

                this.scanConfig.BootConfigurationUniTable.Add(getDataPassThroughObject.Hash,
                    bootConfigurationUniqueId);
            }
        }

        myRow["BootConfigurationuniid"] = bootConfigurationUniqueId;
    }

    /// <summary>
    /// Key is the lower-cased "sid\tname". The insert receives the row's Name and SID parameters.
    /// </summary>
    private void GetDataCaseStatementForUpdateGroupsTable(DataRow myRow, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        var groupUniqeId = 0;
        var groupKey = MyStrings.LCase(getDataPassThroughObject.sid + "\t" + getDataPassThroughObject.Name);

        lock (this.scanConfig.LockGroupUniTable)
        {
            groupUniqeId = Convert.ToInt32(this.scanConfig.GroupUniTable[groupKey]);
            if (groupUniqeId == 0)
            {
                groupUniqeId = this.db.GetUniqueKey(sqlCon,
                    "select groupid from tblgroupuni where Name = @Name and SID = @SID",
                    "insert into tblGroupuni (Name, SID) values (@Name, @SID)",
                    getDataPassThroughObject.Parameters.ToArray());

                this.scanConfig.GroupUniTable.Add(groupKey, groupUniqeId);
            }
        }

        myRow["GroupID"] = groupUniqeId;
    }

    /// <summary>
    /// Same hash-keyed pattern for shares. The insert names Caption, Name, Path, Type and hash.
    /// </summary>
    private void GetDataCaseStatementForUpdateSharesTable(DataRow myRow, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        getDataPassThroughObject.Hash =
            Sha1Hasher.GetSHA1(MyStrings.LCase(getDataPassThroughObject.StringToHash.ToString()));

        getDataPassThroughObject.Parameters.Add(this.db.NewHashParameter("@hash",
            getDataPassThroughObject.Hash));
        var shareUniqueId = 0;

        lock (this.scanConfig.LockShareUniTable)
        {
            shareUniqueId = Convert.ToInt32(this.scanConfig.ShareUniTable[getDataPassThroughObject.Hash]);

            if (shareUniqueId == 0)
            {
                shareUniqueId = this.db.GetUniqueKey(sqlCon,
                    "select ShareUniqueID from tblSharesUni where hash = @hash",
                    "insert into tblSharesUni (Caption, Name, Path, Type, hash) values (@Caption, @Name, @Path, @Type, @hash)",
                    getDataPassThroughObject.Parameters.ToArray());

                this.scanConfig.ShareUniTable.Add(getDataPassThroughObject.Hash, shareUniqueId);
            }
        }

        myRow["ShareUniqueID"] = shareUniqueId;
    }

    /// <summary>
    /// Resolves two ids in turn: the location, keyed by the lower-cased location text, and the
    /// autorun entry, keyed by the lower-cased "caption\tcommand". Each uses its own lock and
    /// cache.
    /// </summary>
    private void GetDataCaseStatementForUpdateAutorunTable(DataRow myRow, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        var locationId = 0;
        var autorunUni = 0;
        lock (this.scanConfig.LockAutorunLocTable)
        {
            locationId =
                Convert.ToInt32(this.scanConfig.AutorunLocTable[MyStrings.LCase(getDataPassThroughObject.Location)]);
            if (locationId == 0)
            {
                locationId = this.db.GetUniqueKey(sqlCon,
                    "SELECT LocationID FROM tblautorunloc WHERE Location = @Location",
                    "INSERT INTO [tblautorunloc]([Location]) VALUES (@Location)",
                    getDataPassThroughObject.LocationDbParameter);

                this.scanConfig.AutorunLocTable.Add(MyStrings.LCase(getDataPassThroughObject.Location), locationId);
            }
        }

        myRow["LocationID"] = locationId;

        var autorunKey = MyStrings.LCase(getDataPassThroughObject.Caption + "\t" + getDataPassThroughObject.Command);
        lock (this.scanConfig.LockAutorunUniTable)
        {
            autorunUni = Convert.ToInt32(this.scanConfig.AutorunUniTable[autorunKey]);
            if (autorunUni == 0)
            {
                autorunUni =
                    this.db.GetUniqueKey(sqlCon,
                        "SELECT AutorunUNI FROM tblautorununi WHERE Caption = @Caption AND [Command] = @Command",
                        "INSERT INTO tblautorununi(Caption, [Command]) VALUES (@Caption, @Command)",
                        getDataPassThroughObject.Parameters.ToArray());

                this.scanConfig.AutorunUniTable.Add(autorunKey, autorunUni);
            }
        }

        myRow["AutorunUNI"] = autorunUni;
    }

    /// <summary>
    /// Resolves the installer id from the lower-cased InstalledBy text, then the update id from the
    /// hash of its descriptive fields. The two caches have separate locks.
    /// </summary>
    private void GetDataCaseStatementForUpdateQuickfixTable(DataRow myRow, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        getDataPassThroughObject.Hash =
            Sha1Hasher.GetSHA1(MyStrings.LCase(getDataPassThroughObject.StringToHash.ToString()));

        getDataPassThroughObject.Parameters.Add(this.db.NewHashParameter("@hash",
            getDataPassThroughObject.Hash));
        var qfeInstalledByIdentifier = 0;
        var quickFixEngineeringIdentifier = 0;

        lock (this.scanConfig.LockQFEinstalledByTable)
        {
            qfeInstalledByIdentifier =
                Convert.ToInt32(
                    this.scanConfig.QFEinstalledByTable[MyStrings.LCase(getDataPassThroughObject.InstalledBy)]);

            if (qfeInstalledByIdentifier == 0)
            {
                qfeInstalledByIdentifier = this.db.GetUniqueKey(sqlCon,
                    "SELECT installedbyID FROM tblQuickFixEngineeringInstalledBy WHERE installedby = @InstalledBy",
                    "INSERT INTO tblQuickFixEngineeringInstalledBy(installedby) VALUES (@InstalledBy)",
                    getDataPassThroughObject.InstalledByDbParameter);

                this.scanConfig.QFEinstalledByTable.Add(MyStrings.LCase(getDataPassThroughObject.InstalledBy),
                    qfeInstalledByIdentifier);
            }
        }

        myRow["InstalledByID"] = qfeInstalledByIdentifier;

        lock (this.scanConfig.LockQFEtable)
        {
            quickFixEngineeringIdentifier =
                Convert.ToInt32(this.scanConfig.QFEtable[getDataPassThroughObject.Hash]);

            if (quickFixEngineeringIdentifier == 0)
            {
                quickFixEngineeringIdentifier = this.db.GetUniqueKey(sqlCon,
                    "SELECT QFEID FROM tblQuickFixEngineeringUni WHERE [hash] = @hash",
                    "INSERT INTO tblQuickFixEngineeringUni(Description, FixComments, HotFixID, ServicePackInEffect, hash) VALUES (@Description, @FixComments, @HotFixID, @ServicePackInEffect, @hash)",
                    getDataPassThroughObject.Parameters.ToArray());

                this.scanConfig.QFEtable.Add(getDataPassThroughObject.Hash, quickFixEngineeringIdentifier);
            }
        }

        myRow["QFEID"] = quickFixEngineeringIdentifier;
    }

    private void GetDataCaseStatementForTableReliabilityRecords(DataRow myRow, IDbConnection sqlCon,
        GetDataPassthroughObject getDataPassThroughObject)
    {
        // All three parameters must be present. If one is missing, FirstOrDefault returns null,
        // the lookup throws, and GetDataHelper logs the error and leaves the row out.
        var eventIdentifierParameter =
            getDataPassThroughObject.Parameters.FirstOrDefault(p => p.ParameterName == "@EventIdentifier").Value;

        var sourceNameParameter =
            getDataPassThroughObject.Parameters.FirstOrDefault(p => p.ParameterName == "@SourceName").Value;

        var productNameParameter =
            getDataPassThroughObject.Parameters.FirstOrDefault(p => p.ParameterName == "@ProductName").Value;

        // Example: event 1001, source "App", product "Tool" gives the text "1001\tApp\tTool",
        // which is lower-cased and hashed.
        var hashSeed = $"{eventIdentifierParameter}\t{sourceNameParameter}\t{productNameParameter}";

        getDataPassThroughObject.Hash = Sha1Hasher.GetSHA1(MyStrings.LCase(hashSeed));
        // A plain parameter named @Hash, not created by NewHashParameter, is used both for the
        // lookup and for the insert.
        getDataPassThroughObject.Parameters.Add(this.db.NewDBParameter("@Hash", getDataPassThroughObject.Hash));

        var reliabilityRecordId = 0;

        lock (this.scanConfig.LockReliabilityRecordstable)
        {
            reliabilityRecordId =
                Convert.ToInt32(this.scanConfig.ReliabilityRecordstable[getDataPassThroughObject.Hash]);

            if (reliabilityRecordId == 0)
            {
                reliabilityRecordId = this.db.GetUniqueKey(sqlCon,
                    "SELECT ReliabilityRecordUniId FROM tblReliabilityRecordUni WHERE [Hash] = @Hash",
                    " INSERT INTO tblReliabilityRecordUni (EventIdentifier, ProductName, SourceName, Hash) VALUES (@EventIdentifier, @ProductName, @SourceName, @Hash)",
                    getDataPassThroughObject.Parameters.ToArray());

                this.scanConfig.ReliabilityRecordstable.Add(getDataPassThroughObject.Hash, reliabilityRecordId);
            }
        }

        myRow["ReliabilityRecordUniId"] = reliabilityRecordId;
    }

    /// <summary>
    /// Group equal rows and keep only the row with the latest timestamp.
    /// Rows might differ on the timestamp in seconds.
    /// </summary>
    private static DataTable MergeReliabilityRecords(DataTable dataTable)
    {
        // Null tables and tables with one row or fewer are returned unchanged.
        if (dataTable == null || dataTable.Rows.Count <= 1)
        {
            return dataTable;
        }

        // Keys compare without regard to case.
        var latestByKey =
            new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);

        foreach (DataRow row in dataTable.Rows)
        {
            var reliabilityRecordUniqueId = row["ReliabilityRecordUniId"];
            var logFile = row["Logfile"];
            var user = row["User"];
            var message = row["Message"];

            // Two rows are duplicates when their record id, log file, user and message all match.
            // The time is not part of the key.
            var key = $"{reliabilityRecordUniqueId}|{logFile}|{user}|{message}";

            var timeStampObj = row["TimeGenerated"];

            // A time that is not a DateTime counts as DateTime.MinValue, so any real time wins
            // over it.
            var timeStamp = timeStampObj is DateTime dt ? dt : DateTime.MinValue;

            if (!latestByKey.TryGetValue(key, out var existing))
            {
                latestByKey[key] = row;
            }
            else
            {
                var existingObj = existing["TimeGenerated"];

                var existingTs = existingObj is DateTime existingDateTime ? existingDateTime : DateTime.MinValue;

                // With equal times, the row seen first is kept.
                if (timeStamp > existingTs)
                {
                    latestByKey[key] = row;
                }
            }
        }

        // When nothing merged, the same table instance is returned. Otherwise a new table with the
        // kept rows is built.
        if (latestByKey.Count == dataTable.Rows.Count)
        {
            return dataTable;
        }

        var mergedRows = latestByKey.Values;

        return mergedRows.CopyToDataTable();
    }

    /// <summary>
    /// Takes the first attribute, trims it, removes tabs and trims again, without XML decoding.
    /// Null gives an empty string. Removing tabs keeps the tab separators in hash text and cache
    /// keys unambiguous.
    /// </summary>
    private static string GetTrimmedAttributesValue(XmlNode node)
    {
        return MyStrings.Trim(MyStrings.Replace(XmlUtils.GetFirstAttributeValue(node)?.Trim() ?? string.Empty,
            "\t", string.Empty));
    }

    /// <summary>
    /// Example: a 200-character value is cut to the first maxLength characters.
    /// </summary>
    private static string GetTrimmedAttributesValue(XmlNode node, int maxLength)
    {
        return MyStrings.Left(GetTrimmedAttributesValue(node), maxLength);
    }

    /// <summary>
    /// Same as GetTrimmedAttributesValue but XML-decodes the value first.
    /// </summary>
    private static string GetAttributesValueOrEmpty(XmlNode node)
    {
        var value = XmlUtils.GetFirstAttributeValue(node)?.XMLDecode() ?? string.Empty;
        return MyStrings.Trim(MyStrings.Replace(value, "\t", string.Empty));
    }

    private static string GetAttributesValueOrEmpty(XmlNode node, int maxLength)
    {
        return MyStrings.Left(GetAttributesValueOrEmpty(node), maxLength);
    }

    /// <summary>
    /// Writes the row count as NrProcessors and the last cleaned processor name to tblassets. It
    /// does nothing when the section had no rows.
    /// </summary>
    private void GetDataCaseStatementForTableCpu(string section, int amountOfProcessors,
        string processor,
        ScanningAsset myScanningAsset, IDbConnection sqlCon)
    {
        if (section.ToLower() == "processor" && amountOfProcessors != 0)
        {
            this.db.ExecuteNonQuery(sqlCon,
                "update tblassets set NrProcessors=@NrProcessors, Processor=@Processor where assetid=@assetid",
                this.db.NewDBParameter("@NrProcessors", amountOfProcessors),
                this.db.NewDBParameter("@Processor", processor),
                this.db.NewDBParameter("@assetid", myScanningAsset.AssetIdNumeric));
        }
    }

    /// <summary>
    /// Example: two 8589934592 capacities total 17179869184, which is stored as 16384 after
    /// dividing by 1024 twice.
    /// </summary>
    private void GetDataCaseStatementForTableMemory(string section, long totalMem,
        ScanningAsset myScanningAsset, IDbConnection sqlCon)
    {
        if (section.ToLower() == "memory" && totalMem != 0)
        {
            this.db.ExecuteNonQuery(sqlCon, "update tblassets set memory=@memory where assetid=@assetid",
                this.db.NewDBParameter("@memory", totalMem / 1024d / 1024d),
                this.db.NewDBParameter("@assetid", myScanningAsset.AssetIdNumeric));
        }
    }

    /// <summary>
    /// Reconciles one section. Object-based sections go to their managers, software goes to the
    /// software handler, firewall rules use a key-column comparison, and the rest use the generic
    /// sync. It then stamps the section's last-scan time and stores the uptime cut-off.
    /// </summary>
    private void CompareData(IDbConnection sqlCon, ScanningAsset myScanningAsset,
        DbDataAdapter dataAdapter, ExtractedXmlData extractedXmlData)
    {
        // Registry values are cut to 4000 characters before any comparison.
        AddInExtendedFiles(extractedXmlData.Section, extractedXmlData.RstNewscan);

        switch (extractedXmlData.Section.ToUpperInvariant())
        {
            case "SQLSERVER":
                using (var dbContext = this.dbContextFactory.Create(sqlCon,
                           nameof(this.SaveDataFromTheExtractedXml)))
                {
                    this.sqlServerManager.SaveSqlServers(extractedXmlData.SqlServers, myScanningAsset.AssetIdNumeric,
                        true, dbContext);
                }

                break;
            case "HYPERVLOG":
                if (extractedXmlData.HyperVLogs is {Logs.Count: > 0})
                {
                    using (var dbContext = this.dbContextFactory.Create(sqlCon,
                               nameof(this.SaveDataFromTheExtractedXml)))
                    {
                        this.hyperVLogManager.SaveHyperVLogsOfAsset(extractedXmlData.HyperVLogs,
                            myScanningAsset.AssetIdNumeric, extractedXmlData.StartDate, dbContext);
                    }
                }

                break;
            case "WINDOWSCLUSTER":
                if (extractedXmlData.WindowsClusters is {Count: > 0})
                {
                    using (var dbContext = this.dbContextFactory.Create(sqlCon,
                               nameof(this.SaveDataFromTheExtractedXml)))
                    {
                        // Only the first cluster parsed for the section is saved.
                        this.windowsClusterNodeManager.ScanAndSaveWindowsClusterNodeOfAsset(
                            myScanningAsset.AssetIdNumeric, true, myScanningAsset.Domain, null, null,
                            extractedXmlData.WindowsClusters[0], dbContext);
                    }
                }

                break;
            case "WINDOWSCLUSTERLOG":
                if (extractedXmlData.WindowsClusterLogs is {Logs.Count: > 0})
                {
                    using (var dbContext = this.dbContextFactory.Create(sqlCon,
                               nameof(this.SaveDataFromTheExtractedXml)))
                    {
                        this.windowsClusterLogManager.SaveWindowsClusterLogsOfAsset(
                            extractedXmlData.WindowsClusterLogs,
                            myScanningAsset.AssetIdNumeric, dbContext, extractedXmlData.StartDate);
                    }
                }

                break;
            // Software is saved from the parsed list, not from RstNewscan.
            case "SOFTWARE":
                this.softwareScanning.HandlePushSoftware(myScanningAsset, extractedXmlData.Software, sqlCon);
                break;
            case "FIREWALLRULES":
                this.GetDataCaseStatementForFirewall(myScanningAsset, dataAdapter, sqlCon, extractedXmlData);
                break;
            // System information was already written directly during parsing.
            case "MSSYSTEMINFORMATION":
                break;
            default:
                this.GetDataCaseStatementFalse(myScanningAsset, dataAdapter, sqlCon, extractedXmlData);
                break;
        }

        // Share permissions never stamp a last-scan time. An encryptable volume section with no
        // new rows does not stamp one either.
        if (extractedXmlData.Section != "SHAREPERMISSIONS" &&
            (!string.Equals(extractedXmlData.Section, "ENCRYPTABLEVOLUME", StringComparison.InvariantCultureIgnoreCase) ||
             extractedXmlData.RstNewscan.Rows.Count != 0))
        {
            myScanningAsset.UpdateLastScan(extractedXmlData.Section,
                extractedXmlData.StartDate, sqlCon, this.db);
        }

        // The uptime cut-off is kept only for existing assets and only when a newer event was
        // seen.
        if (extractedXmlData.NewLastUptimeScan is not null &&
            extractedXmlData.NewLastUptimeScan != DateTime.MinValue &&
            myScanningAsset.AssetIdNumeric > 0)
        {
            this.scanConfig.SetLastScannedUptime(myScanningAsset.AssetIdNumeric,
                extractedXmlData.NewLastUptimeScan.Value);
        }
    }

    /// <summary>
    /// Syncs the new rows into the original table and writes the changes through the adapter under
    /// the PUSH-prefixed name. A push scan with no encryptable volume rows leaves the stored rows
    /// as they are.
    /// </summary>
    private void GetDataCaseStatementFalse(ScanningAsset myScanningAsset, DbDataAdapter dataAdapter, IDbConnection sqlCon,
        ExtractedXmlData extractedXmlData)
    {
        if (myScanningAsset.ScanMethod == ScanMethod.PUSH &&
            extractedXmlData.Section.ToUpperInvariant() == "ENCRYPTABLEVOLUME" &&
            extractedXmlData.RstNewscan.Rows.Count <= 0)
        {
            return;
        }

        DatasetSynchronizer.SyncTableRows(extractedXmlData.Section, extractedXmlData.RstOriginal,
            extractedXmlData.RstNewscan, extractedXmlData.Table, myScanningAsset, sqlCon);
        DataTableUpdater.UpdateTable(dataAdapter, "PUSH" + extractedXmlData.Section, extractedXmlData.RstOriginal,
            sqlCon, false, null);
    }

    private void GetDataCaseStatementForFirewall(ScanningAsset myScanningAsset, DbDataAdapter dataAdapter, IDbConnection sqlCon,
        ExtractedXmlData extractedXmlData)
    {
        // Rows are matched on the firewall key columns, not on the generic sync rule.
        DatasetSynchronizer.CompareDataSets(new CompareDataSetsModel
        {
            Section = "FIREWALLRULES",
            RstOriginal = extractedXmlData.RstOriginal, RstNewScan = extractedXmlData.RstNewscan,
            Table = "tblFirewallRule", MyScanningAsset = myScanningAsset, SqlCon = sqlCon,
            KeyColumns = FirewallScanning.KeyColumns
        });
        DataTableUpdater.UpdateTable(dataAdapter, "PUSHFIREWALLRULES", extractedXmlData.RstOriginal, sqlCon, false, null);
    }

    private static void AddInExtendedFiles(string section, DataTable rstNewscan)
    {
        if (section.ToUpperInvariant() != "REGISTRY")
        {
            return;
        }

        foreach (DataRow row in rstNewscan.Rows)
        {
            // Values longer than 4000 characters are cut to the first 4000.
            row["Value"] = MyStrings.Left(row["Value"].ToString(), 4000);
        }
    }

    /// <summary>
    /// Sets the antivirus flags from the product-state node. ENABLED and DISABLED set the on-access
    /// flag directly. A numeric state is decoded into the enabled and up-to-date flags. Empty
    /// values clear all three. The last two branches handle the up-to-date and on-access nodes and
    /// every other column. Every exception is swallowed, so a field that fails keeps its earlier
    /// value.
    /// </summary>
    private void HandleMgcProductStateNode(XmlNode detailNodeChildXml, DataRow myRow)
    {
        if (string.Equals(detailNodeChildXml.Name, "productstate",
                StringComparison.InvariantCultureIgnoreCase))
        {
            try
            {
                if (!string.IsNullOrEmpty(detailNodeChildXml.Attributes[0].Value))
                {
                    var productState = detailNodeChildXml.Attributes[0].InnerText.Trim();
                    // These two texts come only from the entry built in HandleAntivirus.
                    if (productState.Equals("ENABLED"))
                    {
                        myRow["productstate"] = DBNull.Value;
                        myRow["onAccessScanningEnabled"] = true;
                    }
                    else if (productState.Equals("DISABLED"))
                    {
                        myRow["productstate"] = DBNull.Value;
                        myRow["onAccessScanningEnabled"] = false;
                    }
                    else
                    {
                        // The enabled flag from the state code may be replaced by
                        // SophosProductStateFilter, while the up-to-date flag is set afterwards
                        // and is not filtered.
                        myRow["onAccessScanningEnabled"] = WmiScanningManager.AntivirusEnabled(productState);
                        this.SophosProductStateFilter(myRow);
                        myRow["productUpToDate"] = WmiScanningManager.AntivirusUpToDate(productState);
                    }
                }
                else
                {
                    myRow["productstate"] = DBNull.Value;
                    myRow["onAccessScanningEnabled"] = DBNull.Value;
                    myRow["productUpToDate"] = DBNull.Value;
                }
            }
            catch
            {
                //empty on purpose
            }
        }
        else if (string.Equals(detailNodeChildXml.Name, "productuptodate",
                     StringComparison.InvariantCultureIgnoreCase))
        {
            try
            {
                if (!string.IsNullOrEmpty(detailNodeChildXml.Attributes?[0].Value))
                {
                    myRow["productstate"] = DBNull.Value;
                    myRow[detailNodeChildXml.Name] = detailNodeChildXml.Attributes[0].InnerText.Trim();
                }
                else
                {
                    myRow["productstate"] = DBNull.Value;
                    myRow[detailNodeChildXml.Name] = DBNull.Value;
                }
            }
            catch
            {
                //empty on purpose
            }
        }
        else if (string.Equals(detailNodeChildXml.Name, "onaccessscanningenabled",
                     StringComparison.InvariantCultureIgnoreCase))
        {
            try
            {
                // A reported on-access value is not stored directly. The two filters below decide
                // the stored flag.
                if (!string.IsNullOrEmpty(detailNodeChildXml.Attributes[0].Value))
                {
                    myRow["productstate"] = DBNull.Value;
                    this.SophosProductStateFilter(myRow);
                    WindowsDefenderStateFilter(myRow, detailNodeChildXml.Attributes[0].Value);
                }
                else
                {
                    myRow["productstate"] = DBNull.Value;
                    myRow["onAccessScanningEnabled"] = DBNull.Value;
                }
            }
            catch
            {
                //empty on purpose
            }
        }
        else
        {
            // Any other antivirus field is stored as trimmed text.
            try
            {
                myRow[detailNodeChildXml.Name] = detailNodeChildXml.Attributes[0].InnerText.Trim();
            }
            catch
            {
                //empty on purpose
            }
        }
    }

    /// <summary>
    /// Applies only when displayname contains the literal checked below. It compares the row's
    /// on-access flag with the stored value for the same name, asset and scan server. When they
    /// match, the stored value is kept as lower-case text; when they differ, the flag is cleared to
    /// DBNull.
    /// </summary>
    private void SophosProductStateFilter(DataRow myRow)
    {
        if (myRow["displayname"].ToString()?.ToLower().Contains("sophos") != true)
        {
            return;
        }

        // This query runs without the section's connection and ignores the name's case only as far
        // as the database collation does.
        var onAccessScanningEnabled = this.db.ExecuteScalar(
            "select tblantivirus.onAccessScanningEnabled from tblantivirus inner join tblAssets on tblAssets.assetid = tblantivirus.assetid where tblantivirus.displayname = @name and tblantivirus.assetid = @assetid and tblAssets.scanserver = @server",
            new object[]
            {
                this.db.NewDBParameter("@name", myRow["displayname"]),
                this.db.NewDBParameter("@assetid", myRow["assetid"]),
                this.db.NewDBParameter("@server", this.scanConfig.ThisServer)
            });

        if (!string.Equals(myRow["onAccessScanningEnabled"].ToString(),
                onAccessScanningEnabled.ToString(),
                StringComparison.InvariantCultureIgnoreCase))
        {
            myRow["onAccessScanningEnabled"] = DBNull.Value;
        }
        else
        {
            myRow["onAccessScanningEnabled"] = onAccessScanningEnabled.ToString().ToLower();
        }
    }

    /// <summary>
    /// Applies only when displayname contains the built-in antivirus name. The text "true", in any
    /// case, sets the flag, and anything else clears it to DBNull.
    /// </summary>
    private static void WindowsDefenderStateFilter(DataRow myRow, string innerText)
    {
        if (myRow["displayname"].ToString()?.ToLower().Contains("windows defender") != true)
        {
            return;
        }

        if (innerText.ToLower().Equals("true"))
        {
            myRow["onAccessScanningEnabled"] = true;
        }
        else
        {
            myRow["onAccessScanningEnabled"] = DBNull.Value;
        }
    }

    /// <summary>
    /// Push scans are never treated as network-disabled, and neither is a missing NETWORK setting.
    /// </summary>
    private static bool IsNetworkScanningDisabled(ScanningAsset componentScanningAsset)
    {
        return componentScanningAsset.ScanMethod != ScanMethod.PUSH &&
               componentScanningAsset.TblWaitTime.ContainsKey("NETWORK") &&
               componentScanningAsset.TblWaitTime["NETWORK"].Mode == ScanItemMode.Disabled;
    }

    /// <summary>
    /// Push scans and sections without a setting are never disabled. Agent scans are disabled by
    /// Disabled or OnlyWmiScanning. Service scans are disabled by Disabled or OnlyLsAgentScanning.
    /// Example: an agent scan with SOFTWARE set to OnlyWmiScanning skips software.
    /// </summary>
    private static bool IsSectionDisabled(string sectionName, ScanningAsset myAsset)
    {
        var sectionDisabled = false;
        // Share permissions follow the SHARES setting, and the Hyper-V network and memory names
        // follow the HYPERV setting.
        if (sectionName == "SHAREPERMISSIONS")
        {
            sectionName = "SHARES";
        }

        if (sectionName is "HYPERVETHERNET" or "HYPERVMEMORY")
        {
            sectionName = "HYPERV";
        }

        if (myAsset.TblWaitTime.ContainsKey(sectionName) && myAsset.ScanMethod != ScanMethod.PUSH)
        {
            if (myAsset.ScanMethod == ScanMethod.LSAGENT)
            {
                sectionDisabled = myAsset.TblWaitTime[sectionName].Mode == ScanItemMode.Disabled ||
                                  myAsset.TblWaitTime[sectionName].Mode == ScanItemMode.OnlyWmiScanning;
            }
            else
            {
                sectionDisabled = myAsset.TblWaitTime[sectionName].Mode == ScanItemMode.Disabled ||
                                  myAsset.TblWaitTime[sectionName].Mode == ScanItemMode.OnlyLsAgentScanning;
            }
        }

        return sectionDisabled;
    }

    /// <summary>
    /// Returns the first GUID found anywhere in the text, with or without braces, or Guid.Empty
    /// when none parses. Example: "id={12345678-1234-1234-1234-1234567890ab};" returns that GUID.
    /// </summary>
    public static Guid ExtractGuid(string guidString)
    {
        const string regularExpressionGuidPattern =
            @"(\{){0,1}[0-9a-fA-F]{8}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{12}(\}){0,1}";

        // The 500 ms limit makes Regex throw RegexMatchTimeoutException instead of running on when
        // a long input takes too long to match.
        if (!Guid.TryParse(
                Regex.Match(guidString, regularExpressionGuidPattern, RegexOptions.None,
                    TimeSpan.FromMilliseconds(500)).Value, out var guid))
        {
            return Guid.Empty;
        }

        return guid;
    }

    private static void LogXmlStep(LsScanInfo scanInfo, string message, LogLevel logLevel = LogLevel.Debug)
    {
        // Agent messages add the agent key and source description. AssetUnique is empty until
        // ProcessScanXml has copied it into scanInfo.
        var section = scanInfo.FromLsAgent ? LogSection.LsAgentScanning : LogSection.Scanning;
        Logger.LogSection(section, logLevel,
            $"{message}.{(scanInfo.FromLsAgent ? $" AssetKey:{scanInfo.AssetId} Source: {LsAgentScanSourceMethods.GetDescription(scanInfo.AgentScanSource)}" : string.Empty)} AssetUnique: {scanInfo.AssetUnique}");
    }

    /// <summary>
    /// Moves the asset to this scan server when the agent's group allows it. It does nothing for a
    /// missing agent record or one without a linked asset id.
    /// </summary>
    private void UpdateScanServer(EchoAsset echoAsset, IDbContext dbContext)
    {
        if (echoAsset is null || !echoAsset.AssetID.HasValue)
        {
            return;
        }

        // The update runs through db without the connection used elsewhere in this import.
        if (this.echoGroupManager.IsUpdateScanserverEnabled(echoAsset.EchoGroupID, dbContext))
        {
            this.db.ExecuteNonQuery("UPDATE tblAssets SET Scanserver = @Scanserver WHERE AssetID = @AssetID",
                this.db.NewDBParameter("@Scanserver", this.scanConfig.ThisServer),
                this.db.NewDBParameter("@AssetID", echoAsset.AssetID));
        }
    }
}
