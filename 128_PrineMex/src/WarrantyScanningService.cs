/*
 * Runs warranty lookups for assets in two stages that share static, case-insensitive dictionaries
 * keyed by each asset's unique string. StartScanning takes asset ids from the TsysWarrantyQueue
 * table one at a time, loads each asset's details and collects them in NormalWarranties until the
 * queue is empty or ten are waiting. It then refreshes the scraper's proxy settings, adds back
 * rate-limited assets, and starts a background thread that scrapes each collected asset and writes
 * the results to tblWarranty, tblWarrantyDetails, tblAssetCustom and TsysLastscan.
 * AddAssetIfNeeded is the other entry point: it uses wait-time settings and the stored try and
 * success timestamps to decide whether an asset is due, and queues it if so.
 */
using Miletra.Scanning;
using PrineMex;
using PrineMex.BL;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Syncer;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Security.Encryption;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Unopinionated;
using Miletra.WarrantyScanning;
using Miletra.WarrantyScanning.Helper;
using PrineMex.WarrantyScanning;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;

/// <summary>
/// Implements IWarrantyScanning. All instances share the two static dictionaries, while the proxy
/// timestamp and the running flag belong to each instance.
/// </summary>
internal sealed class WarrantyScanningService : IWarrantyScanning
{
    /// <summary>
    /// Performs the actual lookups. UpdateWarrantyProxyProperties reconfigures it in place before
    /// each processing batch.
    /// </summary>
    private readonly IWarrantyScraper _scraper;
    /// <summary>
    /// Timestamp of the proxy settings last applied. Because it starts at MinValue, the first
    /// comparison with tsysUpdate.proxy normally triggers a configuration.
    /// </summary>
    private DateTime _proxyTime = DateTime.MinValue;
    /// <summary>
    /// Set by the processing thread while it works. FinishStartNormalWarrantyScanning reads it and
    /// skips launching another thread while one is marked running.
    /// </summary>
    private bool _normalWarrantyRunning;
    private readonly IScanConfig _scanConfig;
    private readonly IDB _db;
    private readonly IDateTimeService _dateTimeService;
    private readonly IAssetFactory _assetFactory;
    
    /// <summary>
    /// Validates every dependency, including registryManager, which is checked but not kept. Builds
    /// a WarrantyScraper from the date service and the scan config.
    /// </summary>
    public WarrantyScanningService(IScanConfig scanConfig, IDB db, IRegistryManager registryManager, IDateTimeService dateTimeService, IAssetFactory assetFactory)
    {
        if (registryManager == null)
        {
            throw new ArgumentNullException(nameof(registryManager));
        }
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
        _scraper = new WarrantyScraper(_dateTimeService, _scanConfig);
    }

    /// <summary>
    /// Hidden from the editor. Accepts the scraper directly instead of building one, and takes no
    /// asset factory.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal WarrantyScanningService(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService, IWarrantyScraper scraper)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _scraper = scraper ?? throw new ArgumentNullException(nameof(scraper));
    }

    /// <summary>
    /// Keyed by AssetUnique, ignoring case. Items land here when a scrape reports RateLimited.
    /// Every batch end copies them back into NormalWarranties, and while an asset is listed here
    /// its scan time is not written.
    /// </summary>
    public static readonly ConcurrentDictionary<string, NormalWarranty> RateLimitedWarranties = new ConcurrentDictionary<string,NormalWarranty>(StringComparer.InvariantCultureIgnoreCase); //keep track of scannings per 30 minutes to avoid rate limits.
    /// <summary>
    /// The current batch of assets awaiting a scrape. StartScanning fills it and the processing
    /// thread drains it, so both touch it concurrently.
    /// </summary>
    private static readonly ConcurrentDictionary<string, NormalWarranty> NormalWarranties = new ConcurrentDictionary<string,NormalWarranty>(StringComparer.InvariantCultureIgnoreCase); //CircleCI: Define here thread-safe, it's a shared variable
    /// <summary>
    /// Returns at once when warranty scanning is disabled for this server. Otherwise it loops until
    /// a batch is handed off or an error occurs, so each call hands off at most one batch.
    /// </summary>
    public void StartScanning()
    {
        // Forces invariant culture on this thread so that culture-sensitive formatting behaves the
        // same on every server.
        Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        if (!_scanConfig.TsysAsServersCache.ThisServer.enableWarrantyScanning)
        {
            return;
        }

        // One connection serves the whole loop. It is reopened at the top of each pass because
        // UpdateWarrantyProxyProperties and FinishWarrantyScanning close it.
        using (var cn = _db.NewDbConnection(96, "StartScanning"))
        {
            while (true) //we need repeat as long as we have items, but not while(_warrantyScanning) as it will exit if no items
            {
                try
                {
                    _db.OpenConn(cn);
                    var asset = GetWarrantyAsset(cn);
                    if (asset != null)
                    {
                        // Loads name, manufacturer, serial, model, unique key and type from the
                        // database onto the asset.
                        FillScanningAsset(asset);
                        // Monitors from manufacturers the scraper cannot handle are dropped. Their
                        // queue row is already deleted, and continue skips the batch-size check
                        // for this pass.
                        if (asset.AssetType == AssetTypes.Monitor && !WarrantyScraper.SupportedMonitorManufacturer(asset))
                        {
                            continue;
                        }
                        // Only the first copy of an AssetUnique is kept in the batch.
                        AddAsset(asset);
                    }
                    // A null asset means the queue is empty or could not be read. Either that or a
                    // full batch ends this run.
                    if (FinishWarrantyScanning(asset, cn))
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Any unexpected error ends the run. Assets already placed in NormalWarranties
                    // stay there for a later batch.
                    Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex, "Start warranty scanning.");
                    _db.CloseConn(cn);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// An existing entry is never replaced, so a batch holds one NormalWarranty per AssetUnique.
    /// </summary>
    private static void AddAsset(ScanningAsset asset)
    {
        if (!NormalWarranties.ContainsKey(asset.AssetUnique))
        {
            NormalWarranties.TryAdd(asset.AssetUnique, new NormalWarranty(asset));
        }
    }

    /// <summary>
    /// Marks the batch boundary, reached when asset is null or NormalWarranties holds exactly ten
    /// entries. Proxy settings are refreshed first so the processing thread uses them. Rate-limited
    /// assets that are not already in the batch are then added back with their extra constructor
    /// flags, and the thread is started. Returns true, after closing the connection, whenever the
    /// boundary is reached; otherwise it returns false and scanning continues.
    /// </summary>
    private bool FinishWarrantyScanning(ScanningAsset asset, IDbConnection cn)
    {
        if (asset == null || NormalWarranties.Count == 10)
        {
            UpdateWarrantyProxyProperties(cn);

            foreach (var n in RateLimitedWarranties.Values.Where(t => !NormalWarranties.ContainsKey(t.ScanningAsset.AssetUnique)).Select(@as => @as.ScanningAsset))
            {
                NormalWarranties.TryAdd(n.AssetUnique, new NormalWarranty(n, true, false));
            }
            if (FinishStartNormalWarrantyScanning(asset))
            {
                _db.CloseConn(cn);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Repeats the boundary test. Starts the processing thread only when something is in the batch
    /// and no thread of this instance is marked running. Still returns true at the boundary when no
    /// thread is started, for example when the queue and the batch are both empty.
    /// </summary>
    private bool FinishStartNormalWarrantyScanning(ScanningAsset asset)
    {
        if (asset == null || NormalWarranties.Count == 10)
        {
            if (NormalWarranties.Any() && !_normalWarrantyRunning)
            {
                new Thread(StartNormalWarrantyProcessing) { IsBackground = true, Name = "NormalWarrantyProcessing" }.Start();
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads one row joined from tblAssetCustom, tblAssets and tblComputersystem by numeric asset
    /// id, then copies its fields onto the asset. With no matching row, Rows[0] throws and the
    /// error is only logged.
    /// </summary>
    public void FillScanningAsset(IScanningAsset asset)
    {
        try
        {
            using (var t = _db.ExecuteDataset(@"
                        SELECT a.AssetName, c.Manufacturer, c.Model, c.Serialnumber, a.assetunique, a.assetType, c.SystemSKU, s.Model ComputersystemModel
                        FROM tblAssetCustom c 
                          JOIN tblAssets a ON c.assetid = a.assetid 
                          LEFT join tblComputersystem s ON s.assetid = a.assetid
                        WHERE a.AssetID=@AssetID", _db.NewDBParameter("@AssetID", asset.AssetIdNumeric)))
            {
                asset.AssetName = t.Rows[0]["AssetName"].ToString();
                asset.Manufacturer = t.Rows[0]["Manufacturer"].ToString();
                asset.SerialNumber = t.Rows[0]["SerialNumber"].ToString();
                asset.Model = t.Rows[0]["Model"].ToString();
                asset.AssetUnique = t.Rows[0]["assetunique"].ToString();
                // The column is unboxed directly into AssetTypes, so a null or differently typed
                // value throws and is caught below.
                asset.AssetType = (AssetTypes)t.Rows[0]["assetType"];
                asset.SystemSKU = t.Rows[0]["SystemSKU"].ToString();
                var cModel = t.Rows[0]["ComputersystemModel"].ToString();
                // For Lenovo machines, the tblComputersystem model replaces the custom model
                // unless it is blank or matches DigitsOnlyRegex. A blank manufacturer also keeps
                // the original model.
                if (!string.IsNullOrWhiteSpace(asset.Manufacturer) && !string.IsNullOrWhiteSpace(cModel)
                    && asset.Manufacturer.CaseInsensitiveContains("lenovo")
                    && !StringHelpers.DigitsOnlyRegex.IsMatch(cModel))
                {
                    asset.Model = cModel;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex);
        }
    }

    /// <summary>
    /// Applies this server's proxy settings only when the proxy timestamp in tsysUpdate is newer
    /// than the one last applied, so repeated batch ends do not reset the scraper. Always closes
    /// the connection on exit.
    /// </summary>
    private void UpdateWarrantyProxyProperties(IDbConnection cn)
    {
        try
        {
            _db.OpenConn(cn);
            // The cast expects a DateTime. A null result throws, and the error is logged without
            // changing anything.
            var lu = (DateTime)_db.ExecuteScalar(cn, "SELECT proxy FROM tsysUpdate");
            if (lu <= _proxyTime)
            {
                return;
            }

            var row = _scanConfig.TsysAsServersCache.ThisServer;
            
            if (row.EnableProxy)
            {
                Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, "Using proxy to scan warranty.");
                var proxyServer = row.ProxyName;
                var proxyPort = row.ProxyPort;
                // The stored timeout is multiplied by 1000 before it is passed on, so a setting of
                // 30 becomes 30000.
                var proxyTimeout = row.ProxyTimeout * 1000;
                //with authorization
                if (row.EnableProxyAuth)
                {
                    Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, "Proxy authorization enabled.");
                    // If the password cannot be decoded, the error is logged and SetProxy is not
                    // called, so the previous proxy stays in place. _proxyTime still advances
                    // below, so this timestamp is not tried again.
                    try
                    {
                        var password = _scanConfig.CredentialEncryption.DecodePassword(row.ProxyPassword, row.ProxyPasswordEncryptionKeyHash);
                        _scraper.SetProxy(proxyServer, proxyPort, proxyTimeout, row.ProxyLogin, password, row.ProxyDomain);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex, "Could not decode proxy credentials.");
                    }
                }
                else
                {
                    Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, "Proxy authorization disabled.");
                    _scraper.SetProxy(proxyServer, proxyPort, proxyTimeout, null, null, null);
                }
            }
            else
            {
                // With no proxy, the server and credentials are cleared and a fixed timeout of
                // 100000 is passed.
                _scraper.SetProxy(null, 0, 100000, null, null, null);
            }
            // Reached only when nothing above throws. An exception leaves _proxyTime unchanged, so
            // the next batch end tries again.
            _proxyTime = lu;
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex, "Warranty update scraper.");
        }
        finally
        {
            _db.CloseConn(cn);
        }
    }

    /// <summary>
    /// Thread body started by FinishStartNormalWarrantyScanning. It works on a snapshot of
    /// NormalWarranties taken at the start, and assets added while it runs wait for the next
    /// thread. The running flag is set and cleared here, and it is cleared even when processing
    /// throws.
    /// </summary>
    private void StartNormalWarrantyProcessing()
    {
        Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        using (var cn = _db.NewDbConnection(286, "StartNormalWarrantyProcessing"))
        {
            _normalWarrantyRunning = true;

            try
            {
                // ToList takes a snapshot, so the loop can remove entries from the live dictionary
                // without disturbing its enumeration.
                var it = NormalWarranties.Values.ToList();
                ProcessWarrantyList(it, cn);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex, "Normal warranty processing.");
            }

            _normalWarrantyRunning = false;
            _db.CloseConn(cn);
        }
    }

    /// <summary>
    /// For each item, in order: remove it from the batch, scrape, drop ignored service types, save,
    /// and record the scan time. A ScrapingException is handled per item and the loop goes on. Any
    /// other exception escapes to the caller and leaves the remaining items in NormalWarranties.
    /// </summary>
    internal void ProcessWarrantyList(List<NormalWarranty> _items, IDbConnection cn)
    {
        foreach (var item in _items)
        {
            // Start time for the scan duration that SaveWarrantyTime writes.
            var t0 = _dateTimeService.GetDatabaseDateTime();
            NormalWarranty removed;
            try
            {
                // Because the entry is removed before scraping, StartScanning can add this asset
                // again meanwhile. The second removal at the end discards such a re-add.
                NormalWarranties.TryRemove(item.ScanningAsset.AssetUnique, out removed);
                //get the warranty.
                var ws = _scraper.GetWarranty(item, _scanConfig, item.ForceHpe);
                // ws may be null here, in which case the log reports 0.
                Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, item.ScanningAsset, $"{ws?.Count ?? 0} warranty items found.");
                ws = FilterIgnoredWarranties(ws, item.ScanningAsset);
                _db.OpenConn(cn);
                // ForceStartDate becomes SaveWarranties' forceWarrantyData. That makes the
                // earliest start date the purchase date even when a ship date is known.
                SaveWarranties(item.ScanningAsset, ws, cn, item.ForceStartDate);
            }
            catch (ScrapingException ex)
            {
                //Delay warranty checks for this asset to 30 mins
                if (ex.RateLimited)
                {
                    // TryAdd keeps the first stored item if the asset is already listed.
                    RateLimitedWarranties.TryAdd(item.ScanningAsset.AssetUnique, item);
                }

                HandleScrapingException(ex, item);
            }

            //Only write time when not delayed 30 mins
            if (!RateLimitedWarranties.ContainsKey(item.ScanningAsset.AssetUnique))
            {
                // Skipped while the asset is listed as rate-limited, whether it was added in this
                // pass or earlier. Example: if t0 is 10.0 s and the finish is 12.5 s, 2.5 is
                // stored.
                SaveWarrantyTime(cn, (_dateTimeService.GetDatabaseDateTime()) - t0, item.ScanningAsset.AssetID);
            }
            // Clears any copy that StartScanning re-added during this item's scrape.
            NormalWarranties.TryRemove(item.ScanningAsset.AssetUnique, out removed);
        }
    }

    /// <summary>
    /// Reads the IgnoreWarranties setting as a semicolon-separated list, discards empty entries,
    /// and drops warranties whose ServiceType equals any entry, ignoring case. For example,
    /// 'Base;;Onsite' removes types 'base' and 'ONSITE' but keeps 'Onsite Plus'. When the setting
    /// is empty, ws is returned unchanged.
    /// </summary>
    private static List<Warranty> FilterIgnoredWarranties(List<Warranty> ws, IScanningAsset asset)
    {
        var ignoreString = ConfigurationReader.GetStringSetting("IgnoreWarranties", string.Empty);
        if (!string.IsNullOrEmpty(ignoreString))
        {
            var ignoreList = ignoreString.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            var resultList = ws.Where(w => !ignoreList.Any(s => s.Equals(w.ServiceType, StringComparison.InvariantCultureIgnoreCase))).ToList();
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, asset, $"{ws.Count - resultList.Count} warranty items have been ignored.");
            return resultList;
        }
        return ws;
    }

    /// <summary>
    /// Incomplete scrapes record only a try timestamp, and only when WarrantyApiFailure reports
    /// that the manufacturer was reached; otherwise nothing is written. Complete failures store the
    /// error message on the asset, and an error is logged only when LogException is set.
    /// </summary>
    private void HandleScrapingException(ScrapingException ex, NormalWarranty item)
    {
        Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Warning, item.ScanningAsset, $"Warranty scraping error (incomplete={ex.Incomplete}): {ex.Message}");
        if (ex.Incomplete)
        {
            if (WarrantyApiFailure.ReachedTheManufacturer(ex))
            {
                SaveWarrantyTry(item.ScanningAsset.AssetIdNumeric);
            }
        }
        else
        {
            WarrantyCommon.SaveError(item.ScanningAsset, ex.Message, _db, _dateTimeService);
            if (ex.LogException)
            {
                Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, item.ScanningAsset, ex, "Normal warranty processing, scraping exception.");
            }
        }
    }

    /// <summary>
    /// Writes scraped warranties for one asset. It makes sure a tblWarranty header row exists. If
    /// there are warranties, it adds new detail rows, marks the header successful with an optional
    /// ship date and purchase country, and copies purchase date, latest end date and country code
    /// to tblAssetCustom where those fields are not locked. Any failure is logged and recorded on
    /// the asset as a database error.
    /// </summary>
    public void SaveWarranties(IScanningAsset asset, IEnumerable<Warranty> ws, IDbConnection cn, bool forceWarrantyData = false)
    {
        try
        {
            // Adjusts the end dates before anything compares or stores them, so it must run before
            // LastEndDate.
            WarrantyUtils.FixWarrantyEndDates(ws);

            //get the warranty id for the asset. 
            var id = Utils.FixDbNullInt(_db.ExecuteScalar(cn, "select WarrantyId from tblWarranty where AssetID=@AssetID", _db.NewDBParameter("@AssetID", asset.AssetID)));
            // if doesn't exist create.
            if (id == 0)
            {
                // The new header gets the current time as its first try, and ExecuteInsert returns
                // the generated key through out id.
                _db.ExecuteInsert("INSERT INTO tblWarranty (AssetId ,LastWarrantyTry) VALUES (@AssetID, @LastWarrantyTry)",
                    out id, _db.NewDBParameter("@LastWarrantyTry", _dateTimeService.GetDatabaseDateTime()), _db.NewDBParameter("@AssetID", asset.AssetID));
            }
            // An empty result still counts as a try: the header's error is cleared and its try
            // time updated, while LastWarrantySuccess stays as it was.
            if (!ws.Any())
            {
                if (id > 0)
                {
                    _db.ExecuteNonQuery(BuildClearErrorQuery(), _db.NewDBParameter("@LastWarrantyTry", _dateTimeService.GetDatabaseDateTime()),
                        _db.NewDBParameter("@AssetID", asset.AssetID));
                }
                return;
            }
            
            DateTime? shipDate = null;
            string purchaseCountry = null;
            DateTime? lastEndDate = null;
            DateTime? warrantyDate = null;
            
            // wt holds every detail row already stored for this asset's header, and it is the
            // table written back below.
            using (var wt = new DataTable())
            {
                //Obtain warranty info
                using (var adaptar = _db.NewDbDataAdapter())
                {
                    adaptar.SelectCommand = _db.NewDbCommand("select * from tblWarrantyDetails where WarrantyId in ( select WarrantyId from tblWarranty where AssetId=@AssetId)", cn);
                    adaptar.SelectCommand.Parameters.Add(_db.NewDBParameter("@AssetId", asset.AssetID));
                    adaptar.Fill(wt);
                    Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, asset, $"{wt.Rows.Count} existing warranties found.");
                    // dt starts as an empty copy of wt's schema and receives only the incoming
                    // warranties. WarrantyExists checks against dt, so duplicates are removed
                    // within the scraped list, not against the stored rows.
                    using (var dt = wt.Clone())
                    {
                        dt.Clear(); //remove all rows. Get structure table only
                        lastEndDate = LastEndDate(ws, dt, id, ref warrantyDate, ref shipDate, ref purchaseCountry);
                        Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, asset, $"Latest warranty: {lastEndDate}.");
                        Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, asset, $"Adding/updating {dt.Rows.Count} warranties.");
                        DatasetSynchronizer.RemoveDuplicateRows(wt, dt, "tblWarrantyDetails", null);
                    }
                    // Writes wt back through the adapter after RemoveDuplicateRows has been
                    // applied with the new rows in dt.
                    DataTableUpdater.UpdateTable(adaptar, "tblwarrantydetails", wt, cn, false, null);
                }
            }

            //Update the query when new data is obtained
            var queryString = BuildWarrantySuccessQuery(shipDate.HasValue, !string.IsNullOrWhiteSpace(purchaseCountry));

            // The two conditional parameters are added under the same conditions passed to
            // BuildWarrantySuccessQuery, so every placeholder in the query gets a value.
            var parameters = new List<IDbDataParameter> { _db.NewDBParameter("@LastWarrantyTry", _dateTimeService.GetDatabaseDateTime()), _db.NewDBParameter("@LastWarrantySuccess", _dateTimeService.GetDatabaseDateTime()), _db.NewDBParameter("@AssetId", asset.AssetID) };
            if (shipDate.HasValue)
            {
                parameters.Add(_db.NewDBParameter("@shipDate", shipDate.Value));
            }
            if (!string.IsNullOrWhiteSpace(purchaseCountry))
            {
                parameters.Add(_db.NewDBParameter("@purchaseCountry", purchaseCountry));
            }
            
            _db.ExecuteNonQuery(cn, queryString, parameters.ToArray());
            
            using (var c = new DataTable())
            {
                //If there is no previous warranty date, save the warranty date in ' tblAssetCustom'
                using (var adpater = _db.NewDbDataAdapter())
                {
                    adpater.SelectCommand = _db.NewDbCommand("select * from tblAssetCustom where AssetID = @assetId", cn);
                    adpater.SelectCommand.Parameters.Add(_db.NewDBParameter("@assetId", asset.AssetID));
                    adpater.Fill(c);
                
                    bool update = false;
                    
                    // The purchase date is written only when it is not locked and a ship date or
                    // start date was found. The ship date wins unless forceWarrantyData selects
                    // the earliest start date.
                    if ((c.Rows[0]["PurchaseDateLock"] is DBNull || !Convert.ToBoolean(c.Rows[0]["PurchaseDateLock"]))
                        && (shipDate ?? warrantyDate).HasValue)
                    {
                        if (forceWarrantyData)
                        {
                            c.Rows[0]["PurchaseDate"] = warrantyDate.Value;
                        }
                        else
                        {
                            c.Rows[0]["PurchaseDate"] = (shipDate ?? warrantyDate).Value;
                        }
                        update = true;
                    }
                    
                    // The warranty date becomes the latest end date across all scraped warranties,
                    // unless it is locked.
                    if ((c.Rows[0]["WarrantydateLock"] is DBNull || !Convert.ToBoolean(c.Rows[0]["WarrantydateLock"])))
                    {
                        if (lastEndDate != null)
                        {
                            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Verbose, asset, "Updating the latest warranty.");
                            c.Rows[0]["Warrantydate"] = lastEndDate.Value;
                            update = true;
                        }
                    }

                    // Only two-character values are stored as the country code. A value such as
                    // 'USA' is kept on tblWarranty but not copied here.
                    if (purchaseCountry?.Length == 2)
                    {
                        c.Rows[0]["WarrantyCountryCode"] = purchaseCountry; 
                        update = true;
                    }

                    // The row is written back only when at least one field changed.
                    if (update)
                    {
                        DataTableUpdater.UpdateTable(adpater, "warranty_tblAssetCustom", c, cn, false, null);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex, "Saving warranties.");
            WarrantyCommon.SaveError(asset, "Database error", _db, _dateTimeService);
        }
    }

    /// <summary>
    /// Records an attempt that produced no results. The query updates the header's try time or,
    /// when no header exists, inserts one for an asset present in tblAssets. Failures are only
    /// logged.
    /// </summary>
    public void SaveWarrantyTry(int assetId)
    {
        try
        {
            _db.ExecuteNonQuery(BuildWarrantyTryQuery(), _db.NewDBParameter("@LastWarrantyTry", _dateTimeService.GetDatabaseDateTime()),
                _db.NewDBParameter("@AssetID", assetId));
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex, $"Saving the warranty try date for asset {assetId}.");
        }
    }

    internal static string BuildWarrantyTryQuery()
    {
        return "UPDATE tblWarranty SET LastWarrantyTry = @LastWarrantyTry WHERE AssetID = @AssetID; IF @@ROWCOUNT = 0 INSERT INTO tblWarranty (AssetID, LastWarrantyTry) SELECT a.AssetID, @LastWarrantyTry FROM tblAssets a WHERE a.AssetID = @AssetID AND NOT EXISTS (SELECT 1 FROM tblWarranty w WITH (UPDLOCK, HOLDLOCK) WHERE w.AssetID = @AssetID)";
    }

    /// <summary>
    /// Clears the stored error and stamps a try, leaving LastWarrantySuccess untouched.
    /// </summary>
    internal static string BuildClearErrorQuery()
    {
        return "UPDATE tblwarranty SET LastWarrantyTry = @LastWarrantyTry, Error = NULL WHERE AssetID = @AssetID";
    }

    internal static string BuildWarrantySuccessQuery(bool hasShipDate, bool hasPurchaseCountry)
    {
        var query = "update tblwarranty set LastWarrantyTry=@LastWarrantyTry, LastWarrantySuccess=@LastWarrantySuccess, Error=NULL ";
        if (hasShipDate)
        {
            query += ", shipDate=@shipDate ";
        }
        if (hasPurchaseCountry)
        {
            query += ", purchaseCountry=@purchaseCountry ";
        }
        query += "where AssetId=@AssetId";
        return query;
    }

    /// <summary>
    /// Walks the scraped warranties once. It returns the latest end date and, through the ref
    /// arguments, the earliest start date, the last non-null ship date and the last non-blank
    /// purchase country in list order. Each warranty not already present in dt is added to it under
    /// header id. Example: end dates of day 10, none and day 30 give day 30.
    /// </summary>
    private static DateTime? LastEndDate(IEnumerable<Warranty> warranties, DataTable dt, int id, ref DateTime? warrantyDate, ref DateTime? shipDate, ref string purchaseCountry)
    {
        DateTime? lastEndDate = null;
        // Save new warranties
        foreach (var w in warranties)
        {
            lastEndDate = FillLastEndDate(lastEndDate, w);
            warrantyDate = FillWarrantyDate(warrantyDate, w);
            shipDate = FillShipDate(shipDate, w);
            purchaseCountry = FillpurchaseCountry(purchaseCountry, w);
            if (!WarrantyExists(dt, w))
            {
                AddWarrantyToTable(dt, id, w);
            }
        }
        return lastEndDate;
    }

    /// <summary>
    /// Copies only the columns that BuildWarrantyColumns offers, then links the row to the
    /// tblWarranty header through WarrantyId. All other columns keep their defaults.
    /// </summary>
    private static void AddWarrantyToTable(DataTable dt, int id, Warranty w)
    {
        var r = dt.NewRow();
        foreach (var kvp in BuildWarrantyColumns(w, dt.Columns))
        {
            r[kvp.Key] = kvp.Value;
        }
        r["WarrantyId"] = id;
        dt.Rows.Add(r);
    }

    /// <summary>
    /// A warranty with no end date or no service type counts as existing, so such warranties are
    /// never added. Otherwise a row matches when its end date is within one second of the
    /// warranty's and its service type is equal under ordinal, case-sensitive comparison.
    /// </summary>
    private static bool WarrantyExists(DataTable dt, Warranty warranty)
    {
        if (!warranty.WarrantyEndDate.HasValue || warranty.ServiceType == null)
        {
            return true;
        }
        foreach (DataRow r in dt.Rows)
        {
            var endDate = r["WarrantyEndDate"].FixDbNullNullableDateTime();
            var serviceType = r["ServiceType"].FixDbNull<string>();
            if (endDate != null && Math.Abs((endDate.Value - warranty.WarrantyEndDate.Value).TotalSeconds) <= 1 &&
                serviceType == warranty.ServiceType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Later non-blank values replace earlier ones, so the last warranty that names a country wins.
    /// </summary>
    private static string FillpurchaseCountry(string purchaseCountry, Warranty w)
    {
        if (string.IsNullOrWhiteSpace(w.PurchaseCountry))
        {
            return purchaseCountry;
        }
        return w.PurchaseCountry;
    }

    /// <summary>
    /// Works like FillpurchaseCountry: the last warranty that has a ship date wins.
    /// </summary>
    private static DateTime? FillShipDate(DateTime? shipDate, Warranty w)
    {
        if (!w.ShipDate.HasValue)
        {
            return shipDate;
        }
        return w.ShipDate;
    }

    /// <summary>
    /// Keeps the earlier start date. A null start on w compares false, so the current value stays;
    /// a null current value takes w's value, even when that is null. Example: current day 5 and w
    /// at day 3 give day 3.
    /// </summary>
    private static DateTime? FillWarrantyDate(DateTime? warrantyDate, Warranty w)
    {
        if (warrantyDate.HasValue && !(warrantyDate > w.WarrantyStartDate))
        {
            return warrantyDate;
        }
        return w.WarrantyStartDate;
    }

    /// <summary>
    /// Keeps the later end date. A null end on w leaves the current value, and a null current value
    /// takes w's value. Example: current day 20 and w at day 25 give day 25.
    /// </summary>
    private static DateTime? FillLastEndDate(DateTime? endDate, Warranty w)
    {
        if (endDate.HasValue && !(endDate < w.WarrantyEndDate))
        {
            return endDate;
        }
        return w.WarrantyEndDate;
    }

    /// <summary>
    /// Represents warranty properties in a key-value collection
    /// </summary>
    public static IEnumerable<KeyValuePair<string, object>> BuildWarrantyColumns(Warranty w, DataColumnCollection columns)
    {
        // A pair is included only when the value is non-null and the table has that column, so a
        // new row built from it leaves the other columns at their defaults.
        var keyValues = new List<KeyValuePair<string, object>>();
        if (w.WarrantyStartDate != null && columns.Contains("warrantyStartDate"))
        {
            keyValues.Add(new KeyValuePair<string, object>("warrantyStartDate", w.WarrantyStartDate));
        }
        if (w.WarrantyEndDate != null && columns.Contains("warrantyEndDate"))
        {
            keyValues.Add(new KeyValuePair<string, object>("warrantyEndDate", w.WarrantyEndDate));
        }
        if (w.ServiceType != null && columns.Contains("serviceType"))
        {
            // Left cuts the service type to its first 1024 characters before it is stored.
            keyValues.Add(new KeyValuePair<string, object>("serviceType", w.ServiceType.Left(1024)));
        }
        if (w.PurchaseCountry != null && columns.Contains("PurchaseCountry"))
        {
            keyValues.Add(new KeyValuePair<string, object>("PurchaseCountry", w.PurchaseCountry));
        }
        if (w.ShipDate != null && columns.Contains("ShipDate"))
        {
            keyValues.Add(new KeyValuePair<string, object>("ShipDate", w.ShipDate));
        }
        return keyValues;
    }

    /// <summary>
    /// Decides whether to queue an asset. It fills a missing manufacturer or serial from
    /// tblAssetCustom, then adds the asset to TsysWarrantyQueue if NeedsWarrantyCheck agrees. Null
    /// assets are ignored.
    /// </summary>
    public void AddAssetIfNeeded(IScanningAsset asset, IDbConnection cn)
    {
        if (asset == null) { return; }
        FillAssetFields(asset);
        if (NeedsWarrantyCheck(asset, cn))
        {
            AddAssetToQueue(asset, cn);
        }
    }

    /// <summary>
    /// Queries only when one of the two fields is blank, and then overwrites both. A missing row
    /// throws at Rows[0] and is only logged.
    /// </summary>
    private void FillAssetFields(IScanningAsset asset)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(asset.Manufacturer) || string.IsNullOrWhiteSpace(asset.SerialNumber))
            {
                using (var t = _db.ExecuteDataset("SELECT c.Manufacturer, c.Serialnumber " +
                                                    "FROM tblAssetCustom c " +
                                                    "WHERE c.AssetID=@AssetID",
                                                    _db.NewDBParameter("@AssetID", asset.AssetIdNumeric)))
                {
                    asset.Manufacturer = t.Rows[0]["Manufacturer"].ToString();
                    asset.SerialNumber = t.Rows[0]["SerialNumber"].ToString();
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex);
        }
    }

    /// <summary>
    /// Rejects unsupported manufacturers, blank serials, serials starting with 'vmware' in any
    /// case, and unsupported monitor makers before timing is considered. Any exception yields
    /// false, so an error never queues an asset.
    /// </summary>
    private bool NeedsWarrantyCheck(IScanningAsset asset, IDbConnection cn)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(asset.Manufacturer) || !WarrantyScraper.SupportedManufacturer(asset))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(asset.SerialNumber) || asset.SerialNumber.StartsWith("vmware", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            if (asset.AssetType == AssetTypes.Monitor && !WarrantyScraper.SupportedMonitorManufacturer(asset))
            {
                return false;
            }

            // Both wait-time entries are reloaded from the scan config when either is missing,
            // because NeedsScraping reads both keys.
            if (!asset.TblWaitTime.ContainsKey("warranty") || !asset.TblWaitTime.ContainsKey("warrantyretry"))
            {
                asset.TblWaitTime["warranty"] = _scanConfig.TsysWaitTime.GetData(69);
                asset.TblWaitTime["warrantyretry"] = _scanConfig.TsysWaitTime.GetData(70);
            }

            return NeedsScraping(asset, cn);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex, "Warranty check needs.");
            return false;
        }
    }

    /// <summary>
    /// Decides from the tblWarranty header whether the asset is due, and only when the warranty
    /// wait-time mode is Automatic or Immediate. Any of these makes it due: no header, a firstScan
    /// flag or ForceUpdate, waitDays of zero, a success older than waitDays, or no try at all. A
    /// success no later than the last try means it waits out waitDays. Otherwise (no success, or a
    /// success stamped after the try), retryWaitDays governs retries.
    /// </summary>
    private bool NeedsScraping(IScanningAsset asset, IDbConnection cn)
    {
        using (var tblWarranty = _db.ExecuteDataset(cn, "SELECT LastWarrantyTry, LastWarrantySuccess, ForceUpdate, " +
                                                    "case when exists (select 1 from tblWarranty where AssetId=@AssetId) then 0 else 1 end as firstScan " +
                                                    "FROM tblWarranty where AssetId=@AssetId",
                                                    _db.NewDBParameter("@AssetId", asset.AssetID)))
        {
            var waitDays = asset.TblWaitTime["warranty"].WaitDays;
            var retryWaitDays = asset.TblWaitTime["warrantyretry"].WaitDays;

            if (asset.TblWaitTime["warranty"].Mode != ScanItemMode.Automatic && asset.TblWaitTime["warranty"].Mode != ScanItemMode.Immediate)
            {
                return false;
            }
            if (tblWarranty.Rows.Count == 0)
            {
                return true;
            }
            var dr = tblWarranty.Rows[0];
            if ((int)dr["firstScan"] > 0 || (bool)dr["ForceUpdate"])
            {
                return true;
            }

            if (waitDays == 0)
            {
                return true;
            }
            // Example: with waitDays 7, a success eight days before the database time makes the
            // asset due.
            if (!(dr["LastWarrantySuccess"] is DBNull) && (DateTime)dr["LastWarrantySuccess"] <= _dateTimeService.GetDatabaseDateTime().AddDays(Convert.ToDouble(-waitDays)))
            {
                return true;
            }

            if (dr["LastWarrantyTry"] is DBNull)
            {
                return true;
            }

            if (!(dr["LastWarrantySuccess"] is DBNull) && (DateTime)dr["LastWarrantySuccess"] <= (DateTime)dr["LastWarrantyTry"])
            {
                return false;
            }
            if (retryWaitDays == 0)
            {
                return true;
            }
            // Example: with retryWaitDays 1, a last try two days ago makes the asset due, while a
            // try six hours ago does not.
            if ((DateTime)dr["LastWarrantyTry"] <= _dateTimeService.GetDatabaseDateTime().AddDays(Convert.ToDouble(-retryWaitDays)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Inserts only when the asset exists in tblassets and no queue row exists for it, so repeated
    /// calls do not add a second row this way. Errors are only logged.
    /// </summary>
    private void AddAssetToQueue(IScanningAsset asset, IDbConnection cn)
    {
        try
        {
            _db.ExecuteNonQuery(cn, "INSERT INTO TsysWarrantyQueue (AssetId) " +
                                    "SELECT AssetId FROM tblassets WHERE AssetId=@assetid " +
                                    "and NOT EXISTS (SELECT 1 FROM TsysWarrantyQueue WHERE AssetId=@assetid)",
                                    _db.NewDBParameter("@assetid", asset.AssetIdNumeric));
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex);
        }
    }

    /// <summary>
    /// Takes the next asset id from the queue through the SQL repository and deletes its queue row
    /// before any processing, so a later failure does not put it back. Returns a new direct-scan
    /// asset that carries only the id. Any exception returns null, which StartScanning treats like
    /// an empty queue.
    /// </summary>
    private ScanningAsset GetWarrantyAsset(IDbConnection cn)
    {
        try
        {
            _db.OpenConn(cn);
            var assetId = _scanConfig.SqlRepository.GetFirstTsysWarranty(_db, cn);
            if (assetId == null)
            {
                return null;
            }
            _db.ExecuteNonQuery(cn, "delete from TsysWarrantyQueue where assetId = @assetId", _db.NewDBParameter("@assetId", assetId.ToString()));
            var item = _assetFactory.Create();
            item.AssetID = assetId.ToString();
            item.ScanMethod = ScanMethod.Direct;
            item.ScanMethodDescription = "Warranty";
            return item;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Upserts the TsysLastscan row for this asset under config code 69, storing the current
    /// database time and the elapsed seconds. Errors are only logged.
    /// </summary>
    private void SaveWarrantyTime(IDbConnection cn, TimeSpan elapsed, string assetId)
    {
        try
        {
            _db.OpenConn(cn);
            var existsWarQuery = (int)_db.ExecuteScalar(cn, "select COUNT(1) from TsysLastscan s where s.AssetID =@AssetId and CFGCode = @cfgcode", _db.NewDBParameter("@AssetId", assetId), _db.NewDBParameter("@cfgcode", 69)) > 0;
            var queryW = existsWarQuery ? "UPDATE TsysLastscan SET lasttime=@lasttime,scantime=@scantime WHERE AssetID=@AssetID AND CFGcode=@cfgcode"
                                               : "INSERT INTO TsysLastscan (AssetID, CFGcode, lasttime, Scantime) VALUES (@AssetID, @cfgcode, @lasttime, @scantime)";
            _db.ExecuteNonQuery(cn, queryW, _db.NewDBParameter("@lasttime", _dateTimeService.GetDatabaseDateTime()), _db.NewDBParameter("@AssetID", assetId), _db.NewDBParameter("@cfgcode", 69), _db.NewDBParameter("@scantime", elapsed.TotalSeconds));
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, ex, "Warranty last scanned.");
        }
    }
}
