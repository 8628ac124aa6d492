/*
 * Runs one vendor's warranty API scan about once a minute and writes the results back to the
 * database. Execute is a chain of gates: the cloud-migration toggle, the per-server switch, the
 * vendor's cached API key row, the daily request cap and the schedule. Only after these does it
 * resolve credentials and query the assets that are due. Subclasses supply the vendor name,
 * settings, manufacturer filter, row mapping and the API calls. Due assets are fetched chunk by
 * chunk and persisted; when no asset is due, only the credentials are checked. Either path updates
 * the request counter, last scan, status and cache flag on the same vendor row.
 */
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.Warranty;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Warranty;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;
using Miletra.WarrantyScanning;
using System.Data;
using DbContextFactory = Miletra.EF.Toolkit.IDbContextFactory;

namespace PrineMex.Jobs;

/// <summary>
/// Base job for vendor warranty API scans. A vendor API has its own credentials and rate limits.
/// </summary>
/// <typeparam name="TDevice">The device data the vendor API works with.</typeparam>
public abstract class WarrantyApiJobBase<TDevice> : JobDefinition
    where TDevice : IWarrantyDeviceData
{
    private readonly IScanConfig scanConfiguration;
    private readonly DbContextFactory dbContextFactory;
    private readonly IInvalidWarrantySerialRepository invalidWarrantySerialRepository;
    private readonly IWarrantyApiKeyRepository warrantyApiKeyRepository;
    private readonly IDateTimeService dateTimeService;
    private readonly ISystemUpdateRepository systemUpdateRepository;
    private readonly IWarrantyScanning warrantyScanning;
    private readonly IDB db;

    /// <summary>
    /// Matched case-insensitively against the Type of the cached API key rows, and used as the row
    /// key for every status, request and last-scan update.
    /// </summary>
    protected abstract string VendorType { get; }
    protected abstract LogSection Section { get; }
    /// <summary>
    /// Name of the integer setting that caps API requests per database day; Execute passes 90 as
    /// the fallback value.
    /// </summary>
    protected abstract string RequestLimitSetting { get; }
    /// <summary>
    /// Name of the integer setting for chunk size; DefaultChunkSize is passed as its fallback
    /// value.
    /// </summary>
    protected abstract string ChunkSizeSetting { get; }
    protected abstract int DefaultChunkSize { get; }

    /// <summary>
    /// The manufacturer strings for the device query.
    /// </summary>
    protected abstract IReadOnlyList<string> ManufacturerIndications { get; }

    /// <summary>
    /// Maps one database row to the device that is sent to the vendor API.
    /// </summary>
    protected abstract TDevice MapAsset(DataRow row);

    /// <summary>
    /// One vendor API pass over a chunk of devices.
    /// </summary>
    protected abstract WarrantyApiResult Fetch(WarrantyCredentials credentials, List<TDevice> chunk);

    /// <summary>
    /// Checks the credentials with the vendor API.
    /// </summary>
    protected abstract WarrantyApiResult ValidateCredentials(WarrantyCredentials credentials);

    /// <summary>
    /// The base is given a one-minute interval and starts enabled. Every dependency is required,
    /// and a null one throws ArgumentNullException.
    /// </summary>
    protected WarrantyApiJobBase(IScanConfig scanConfiguration, DbContextFactory dbContextFactory, IInvalidWarrantySerialRepository invalidWarrantySerialRepository, IWarrantyApiKeyRepository warrantyApiKeyRepository, IDateTimeService dateTimeService, ISystemUpdateRepository systemUpdateRepository, IWarrantyScanning warrantyScanning, IDB db) : base(TimeSpan.FromMinutes(1), enabled: true)
    {
        TriggerOnStartup = true;
        this.db = db ?? throw new ArgumentNullException(nameof(db));
        this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.invalidWarrantySerialRepository = invalidWarrantySerialRepository ?? throw new ArgumentNullException(nameof(invalidWarrantySerialRepository));
        this.warrantyApiKeyRepository = warrantyApiKeyRepository ?? throw new ArgumentNullException(nameof(warrantyApiKeyRepository));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
        this.warrantyScanning = warrantyScanning ?? throw new ArgumentNullException(nameof(warrantyScanning));
    }

    public override void Execute(JobExecutionResultEventArgs e)
    {
        if (FeatureTogglesProvider.IsMigrateToCloudEnabled && scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
        {
            // Network discovery has taken over, the server-side scanning is disabled
            Logger.LogSection(Section, LogLevel.Debug, string.Format("Skipping {0} scanning due to migrating to Network Discovery.", "warranty"));
            return;
        }
        // Respect the per-scan-server setting so scanning can be turned off on specific servers
        if (!scanConfiguration.TsysAsServersCache.ThisServer.enableWarrantyScanning)
        {
            Logger.LogSection(Section, LogLevel.Debug, "Warranty scanning is disabled for this scan server, skipping this run.");
            return;
        }
        // With several rows of the same type, the first one in cache order is used.
        TsysWarrantyApiKeyCachedRow tsysWarrantyApiKeyCachedRow = scanConfiguration.TsysWarrantyApiKeyCache.GetData().FirstOrDefault((TsysWarrantyApiKeyCachedRow e) => e.Type.Equals(VendorType, StringComparison.InvariantCultureIgnoreCase));
        if (tsysWarrantyApiKeyCachedRow == null)
        {
            Logger.LogSection(Section, LogLevel.Debug, "No warranty API configuration row found.");
            return;
        }
        // Database time, not local time, decides which day the request counter and LastScan belong
        // to.
        DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
        int intSetting = ConfigurationReader.GetIntSetting(RequestLimitSetting, 90);
        // The counter only blocks while it belongs to today. For example, with a limit of 90,
        // LastScan earlier today and Requests 90, the run stops; with LastScan yesterday and
        // Requests 200, it goes on.
        if (tsysWarrantyApiKeyCachedRow.LastScan.HasValue && tsysWarrantyApiKeyCachedRow.LastScan.Value.Date == databaseDateTime.Date && tsysWarrantyApiKeyCachedRow.Requests >= intSetting)
        {
            Logger.LogSection(Section, LogLevel.Debug, $"Daily warranty API request limit ({intSetting}) reached.");
            return;
        }
        // Manual trigger, or the scheduled run is due
        if (tsysWarrantyApiKeyCachedRow.Triggered != true && tsysWarrantyApiKeyCachedRow.LastScan.HasValue && !tsysWarrantyApiKeyCachedRow.Schedule.IsScheduledNow(tsysWarrantyApiKeyCachedRow.LastScan.Value))
        {
            // A run goes ahead when Triggered is true, when the row was never scanned (no
            // LastScan), or when the schedule is due since LastScan. Otherwise it returns without
            // writing any status.
            return;
        }
        WarrantyCredentials warrantyCredentials = ResolveCredentials(tsysWarrantyApiKeyCachedRow);
        if (warrantyCredentials == null)
        {
            using IDbContext dbContext = dbContextFactory.Create();
            LogStatus("No usable warranty API credentials.", dbContext);
            systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.TsysWarrantyApiKey);
            return;
        }
        using IDbContext dbContext2 = dbContextFactory.Create();
        LogStatus("Fetching assets to process warranty", dbContext2);
        // Each returned row becomes a device through the subclass's MapAsset, in query order.
        List<TDevice> list = (from DataRow row in db.ExecuteDataset(BuildSelectQuery(tsysWarrantyApiKeyCachedRow)).AsEnumerable()
                              select MapAsset(row)).ToList();
        string text = string.Empty;
        string fallbackReason = string.Empty;
        bool incomplete = false;
        // True when no asset is due. In that case the credentials are only validated, and the flag
        // later picks the completion wording.
        bool allRejectedAlready = !list.Any();
        if (!allRejectedAlready)
        {
            LogStatus($"Fetching warranty for {list.Count} assets.", dbContext2);
            (text, fallbackReason, incomplete) = FetchAndPersist(list, warrantyCredentials, tsysWarrantyApiKeyCachedRow, dbContext2, databaseDateTime);
        }
        else
        {
            Logger.LogSection(Section, LogLevel.Debug, "No assets found to fetch warranty for.");
            (text, fallbackReason, incomplete) = ValidateOnly(warrantyCredentials, tsysWarrantyApiKeyCachedRow, dbContext2, databaseDateTime);
        }
        // The third argument is true only when an error message remains and it was not marked
        // transient. A clean run or a transient failure passes false.
        warrantyApiKeyRepository.UpdateLastScan(VendorType, databaseDateTime, !string.IsNullOrEmpty(text) && !incomplete, dbContext2);
        LogStatus(BuildCompletionStatus(text, fallbackReason, incomplete, allRejectedAlready), dbContext2);
        systemUpdateRepository.UpdateCacheItems(dbContext2, SystemUpdate.TsysWarrantyApiKey);
    }

    private string BuildSelectQuery(TsysWarrantyApiKeyCachedRow cache)
    {
        // Without a configured interval, a successful warranty result counts as fresh for 50 days.
        int scanInterval = cache.ScanInterval.GetValueOrDefault(50);
        // Each manufacturer string becomes a LIKE '%value%' test with single quotes doubled,
        // joined with OR. For example, Dell and O'Co give LIKE '%Dell%' OR LIKE '%O''Co%'. A null
        // entry yields LIKE '%%', which matches any non-null manufacturer.
        string arg = string.Join(" OR ", ManufacturerIndications.Select((string e) => "tblAssetCustom.Manufacturer LIKE '%" + e?.Replace("'", "''") + "%'"));
        // Selects assets with a non-empty serial that is not listed as invalid, and whose warranty
        // row is missing, has never succeeded, or succeeded more than scanInterval days before
        // GETDATE(). AdditionalAssetColumns is pasted directly after Serialnumber, so it must
        // bring its own leading comma.
        return $"""
            SELECT tblAssetCustom.AssetID, tblAssetCustom.Serialnumber{AdditionalAssetColumns}
            FROM tblAssetCustom
            LEFT JOIN tsysInvalidWarrantySerial ON tsysInvalidWarrantySerial.Serialnumber = tblAssetCustom.Serialnumber
            LEFT JOIN tblWarranty ON tblWarranty.AssetId = tblAssetCustom.AssetID
            WHERE tsysInvalidWarrantySerial.InvalidWarrantySerialId IS NULL AND
            tblAssetCustom.Serialnumber IS NOT NULL AND tblAssetCustom.Serialnumber <> '' AND
            (tblWarranty.WarrantyId IS NULL OR tblWarranty.LastWarrantySuccess IS NULL OR DATEADD(day, {scanInterval}, tblWarranty.LastWarrantySuccess) < GETDATE()) AND
            ({arg})
            """;
    }

    /// <summary>
    /// Extra columns appended to the select list of the asset query.
    /// </summary>
    protected virtual string AdditionalAssetColumns => string.Empty;

    /// <summary>
    /// Whether this vendor falls back to the Miletra credentials when the configured ones are
    /// rejected.
    /// </summary>
    protected virtual bool AllowsFallback(TsysWarrantyApiKeyCachedRow cache) => false;

    /// <summary>
    /// The configured credentials when both key and secret are set, otherwise null.
    /// </summary>
    protected virtual WarrantyCredentials ResolveCredentials(TsysWarrantyApiKeyCachedRow cache)
    {
        (string key, string text) keyAndSecret = GetKeyAndSecret(cache);
        string item = keyAndSecret.key;
        string item2 = keyAndSecret.text;
        // Both parts must be non-empty. A key without a secret, or a secret without a key, counts
        // as no credentials.
        if (!string.IsNullOrEmpty(item) && !string.IsNullOrEmpty(item2))
        {
            return WarrantyCredentials.Customer(item, item2);
        }
        Logger.LogSection(Section, LogLevel.Debug, "No usable warranty API key and secret.");
        return null;
    }

    private (string errorMessage, string fallbackReason, bool incomplete) ValidateOnly(WarrantyCredentials credentials, TsysWarrantyApiKeyCachedRow cache, IDbContext context, DateTime today)
    {
        string item = string.Empty;
        WarrantyApiResult warrantyApiResult = ValidateCredentials(credentials);
        int requestsDone = warrantyApiResult.RequestsDone;
        string errorMessage = warrantyApiResult.ErrorMessage;
        // Marks a failure the API reported as incomplete (transient). Such a failure is not
        // retried with the fallback credentials.
        bool text = !string.IsNullOrEmpty(errorMessage) && warrantyApiResult.Incomplete;
        // The fallback is tried only for a non-transient rejection of customer credentials, and
        // only when the subclass allows it for this row.
        if (!string.IsNullOrEmpty(errorMessage) && !text && !credentials.IsFallback && AllowsFallback(cache))
        {
            // The first rejection is kept as the fallback reason, even when the fallback check
            // later succeeds.
            item = errorMessage;
            Logger.LogSection(Section, LogLevel.Warning, "The configured credentials were rejected (" + errorMessage + "), checking the Miletra credentials.");
            WarrantyApiResult warrantyApiResult2 = ValidateCredentials(WarrantyCredentials.SharedFallback);
            requestsDone += warrantyApiResult2.RequestsDone;
            // A successful fallback check clears the error. A failed one combines both messages as
            // "Configured key: X | Miletra key: Y".
            errorMessage = (string.IsNullOrEmpty(warrantyApiResult2.ErrorMessage) ? string.Empty : ("Configured key: " + item + " | Miletra key: " + warrantyApiResult2.ErrorMessage));
        }
        if (requestsDone > 0)
        {
            // Requests already counted today are the baseline; an older LastScan starts from zero.
            // For example, 40 stored today plus 3 used gives 43, but with LastScan yesterday it
            // gives 3.
            int requests = ((cache.LastScan.HasValue && cache.LastScan.Value.Date == today.Date) ? cache.Requests.GetValueOrDefault() : 0);
            warrantyApiKeyRepository.UpdateRequests(VendorType, requests + requestsDone, context);
        }
        return (errorMessage, item, text);
    }

    private (string errorMessage, string fallbackReason, bool incomplete) FetchAndPersist(List<TDevice> devices, WarrantyCredentials credentials, TsysWarrantyApiKeyCachedRow cache, IDbContext context, DateTime today)
    {
        WarrantyApiResult warrantyApiResult;
        string item = string.Empty;
        int num;
        string text;
        string item2 = string.Empty;
        bool item3 = false;
        // The chunk size bounds how many devices go into each Fetch call.
        int intSetting = ConfigurationReader.GetIntSetting(ChunkSizeSetting, DefaultChunkSize);
        List<List<TDevice>> list = (from dns in Utils.Chunk(devices, intSetting)
                                    select dns.ToList()).ToList();
        int num2 = 1;
        num = 0;
        foreach (List<TDevice> list2 in list)
        {
            // The first chunk that still has an error after any fallback stops the loop. Later
            // chunks are neither fetched nor have their tries counted.
            if (!string.IsNullOrEmpty(item))
            {
                break;
            }
            Logger.LogSection(Section, LogLevel.Debug, $"Fetching warranty for chunk {num2++} of {list.Count}.");
            warrantyApiResult = Fetch(credentials, list2);
            // num adds up requests across all chunks and both credential passes, not just the
            // current chunk.
            num += warrantyApiResult.RequestsDone;
            item = warrantyApiResult.ErrorMessage;
            // Holds the asset IDs actually sent, so that a failure only increments tries for those
            // assets.
            HashSet<int> hashSet = new HashSet<int>(warrantyApiResult.SentAssetIds);
            if (!string.IsNullOrEmpty(item) && warrantyApiResult.Incomplete)
            {
                // A transient failure sets the incomplete flag. The error left in item ends the
                // loop before the next chunk.
                item3 = true;
                Logger.LogSection(Section, LogLevel.Debug, "The warranty API failed transiently (" + item + "); the assets are retried next cycle.");
            }
            else if (!string.IsNullOrEmpty(item) && !credentials.IsFallback && AllowsFallback(cache))
            {
                text = item;
                item2 = text;
                Logger.LogSection(Section, LogLevel.Warning, "The warranty API failed with the configured credentials (" + text + "), retrying with the Miletra credentials.");
                // The credentials variable is reassigned, so later chunks also use the fallback.
                // Its IsFallback then prevents a second switch.
                credentials = WarrantyCredentials.SharedFallback;
                warrantyApiResult = Fetch(credentials, list2);
                num += warrantyApiResult.RequestsDone;
                // The union covers assets sent in either pass, so a failure after the retry counts
                // tries for all of them.
                hashSet.UnionWith(warrantyApiResult.SentAssetIds);
                item = (string.IsNullOrEmpty(warrantyApiResult.ErrorMessage) ? string.Empty : ("Configured key: " + text + " | Miletra key: " + warrantyApiResult.ErrorMessage));
            }
            if (string.IsNullOrEmpty(item))
            {
                // Invalid serials are recorded before warranties are saved, both from the last
                // successful result.
                SaveInvalidWarrantySerials(list2, warrantyApiResult.Warranties, context);
                LogStatus($"Saving warranty for {warrantyApiResult.Warranties.Count} assets.", context);
                SaveWarranties(list2, warrantyApiResult.Warranties);
            }
            else
            {
                IncrementWarrantyTries(hashSet);
            }
            // Because num is cumulative, each write recomputes the total from the cached baseline
            // rather than adding twice. For example, baseline 40, chunk one using 5 and chunk two
            // using 4 write 45 and then 49.
            if (num <= 0)
            {
                continue;
            }
            Logger.LogSection(Section, LogLevel.Debug, $"{num} requests used during this warranty API scan.");
            int requests = ((cache.LastScan.HasValue && cache.LastScan.Value.Date == today.Date) ? cache.Requests.GetValueOrDefault() : 0);
            warrantyApiKeyRepository.UpdateRequests(VendorType, requests + num, context);
        }
        return (item, item2, item3);
    }

    private static string BuildCompletionStatus(string error, string fallbackReason, bool incomplete, bool allRejectedAlready)
    {
        // An error wins over a fallback reason. It is returned alone unless it was transient, in
        // which case a retry note is added.
        if (!string.IsNullOrEmpty(error))
        {
            if (!incomplete)
            {
                return error;
            }
            return allRejectedAlready ? (error + " - no assets were due; the credential check is retried next cycle.") : (error + " - the remaining assets are retried next cycle.");
        }
        // No error but a fallback reason means the fallback credentials carried the run.
        if (!string.IsNullOrEmpty(fallbackReason))
        {
            return allRejectedAlready
                ? "No assets were due a warranty refresh. The configured key was rejected (" + fallbackReason + ") - the Miletra credentials are usable."
                : "Completed on the Miletra credentials - the configured key failed: " + fallbackReason;
        }
        return "Completed" + (allRejectedAlready ? " - no assets were due a warranty refresh." : "");
    }

    /// <summary>
    /// Logs the status and stores it, cut to 255 characters, on the warranty API key row.
    /// </summary>
    protected void LogStatus(string status, IDbContext context)
    {
        Logger.LogSection(Section, LogLevel.Debug, status);
        warrantyApiKeyRepository.UpdateStatus(VendorType, MyStrings.Left(status, 255), context);
    }

    private void SaveInvalidWarrantySerials(IEnumerable<TDevice> assets, Dictionary<int, List<Warranty>> warranties, IDbContext context)
    {
        foreach (TDevice asset in assets)
        {
            // A device absent from the result dictionary is marked invalid, so the asset query
            // skips its serial from then on.
            if (!warranties.ContainsKey(asset.AssetId))
            {
                SaveInvalidWarrantySerial(asset.Serialnumber, "No warranty information found.", context);
                continue;
            }
            // Max over nullable dates ignores nulls. With no end dates at all it gives null, and
            // the serial is not marked.
            DateTime? dateTime = warranties[asset.AssetId].Max((Warranty db) => db.WarrantyEndDate);
            // The cutoff is read from the database again for each asset: five years before
            // database time.
            DateTime dateTime2 = dateTimeService.GetDatabaseDateTime().AddYears(-5);
            if (dateTime.HasValue && dateTime.GetValueOrDefault() < dateTime2)
            {
                SaveInvalidWarrantySerial(asset.Serialnumber, "Last warranty date is more than 5 years old.", context);
            }
        }
    }

    private void SaveInvalidWarrantySerial(string serialnumber, string message, IDbContext context)
    {
        // Upserts by serial. An existing row keeps its ID and only gets the new message, and each
        // call saves immediately.
        InvalidWarrantySerial invalidWarrantySerial = invalidWarrantySerialRepository.FirstOrDefault((InvalidWarrantySerial x) => x.Serialnumber == serialnumber, context);
        if (invalidWarrantySerial == null)
        {
            invalidWarrantySerialRepository.AddAndSave(new InvalidWarrantySerial
            {
                Serialnumber = serialnumber,
                Message = message
            }, context);
            return;
        }
        invalidWarrantySerial.Message = message;
        invalidWarrantySerialRepository.UpdateAndSave(invalidWarrantySerial, context);
    }

    private void SaveWarranties(IEnumerable<TDevice> assets, Dictionary<int, List<Warranty>> warranties)
    {
        // One connection is opened and shared by all assets of the chunk.
        using (IDbConnection connection = db.NewDbConnection())
        {
            db.OpenConn(connection);
            foreach (int item in assets.Select((TDevice ba) => ba.AssetId))
            {
                ScanningAsset scanningAsset = new ScanningAsset(string.Empty, scanConfiguration)
                {
                    AssetID = item.ToString()
                };
                // The asset is filled here once, which is why SaveWarranties is told not to fill
                // it again.
                warrantyScanning.FillScanningAsset(scanningAsset);
                // Assets with no returned warranties get an empty list, so they still go through
                // SaveWarranties.
                List<Warranty> warranties2 = warranties.ContainsKey(item) ? warranties[item] : new List<Warranty>();
                warrantyScanning.SaveWarranties(scanningAsset, warranties2, connection, fillScanningAsset: false);
            }
        }
    }

    private void IncrementWarrantyTries(IEnumerable<int> assetIds)
    {
        // The IDs come from a HashSet in FetchAndPersist, so each asset gets one try per failed
        // chunk.
        foreach (int assetId in assetIds)
        {
            warrantyScanning.SaveWarrantyTry(assetId);
        }
    }

    /// <summary>
    /// The decrypted key and secret, both empty when the row is not set up yet.
    /// </summary>
    protected (string key, string secret) GetKeyAndSecret(TsysWarrantyApiKeyCachedRow cache)
    {
        // An empty pair makes ResolveCredentials return null, which stops Execute before any asset
        // query.
        if (cache == null || string.IsNullOrEmpty(cache.Key) || string.IsNullOrEmpty(cache.Secret))
        {
            return ("", "");
        }
        try
        {
            // Each value is decoded with its stored hash.
            return (scanConfiguration.CredentialEncryptionManager.TryDecodePassword(cache.Key, cache.KeyHash), scanConfiguration.CredentialEncryptionManager.TryDecodePassword(cache.Secret, cache.SecretHash));
        }
        catch (Exception ex)
        {
            // Any decryption exception is logged and treated like unset credentials instead of
            // failing the run.
            Logger.LogSection(Section, LogLevel.Error, ex, "Could not decrypt the configured warranty API key and secret.");
            return ("", "");
        }
    }

    /// <summary>
    /// A ScrapingException that is not meant to be logged is written without its exception.
    /// </summary>
    protected void Log(string message, Exception ex)
    {
        // A ScrapingException that opts out of exception logging is still logged at Error, but
        // only with the message.
        if (ex is ScrapingException { LogException: false })
        {
            Logger.LogSection(Section, LogLevel.Error, message);
        }
        else
        {
            // A null exception means a plain Debug message. Any other exception is logged at Error
            // with its details.
            Logger.LogSection(Section, (ex == null) ? LogLevel.Debug : LogLevel.Error, ex, message);
        }
    }
}
