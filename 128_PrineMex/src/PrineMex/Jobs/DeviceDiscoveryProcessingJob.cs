/*
 * Buffers ARP table entries reported by scans in a static in-memory queue and, on a recurring
 * one-minute job, matches them to existing assets by MAC and IP so that assets are updated,
 * enriched with a MAC, or created in bulk. QueueEntries passes each incoming list through a lazy
 * filter chain (required fields, ARP type, duplicate cache, MAC blacklist) before enqueuing, up to
 * 500000 entries. Execute drains the queue in batches of 1000, each with its own context over one
 * shared connection. ProcessEntriesBulk pre-fetches assets by MAC and IP, CategorizeEntries sorts
 * each entry into an update, enrichment or new-asset list, and each list is then written in bulk.
 * A static MAC:IP cache, filled when entries are enqueued, skipped or written, suppresses repeats
 * across scan configs and is pruned by age at the start of each run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;
using Miletra.PassiveScanning.Identity;

using IScanConfig = PrineMex.BL.IScanConfig;

namespace PrineMex.Jobs
{
    /// <summary>
    /// Periodically processes device discovery entries from the queue.
    /// Matches ARP table entries to existing assets or creates new ones.
    /// </summary>
    public class DeviceDiscoveryProcessingJob : JobDefinition
    {
        /// <summary>
        /// Collaborators supplied through the constructor, which throws ArgumentNullException if
        /// any of them is null.
        /// </summary>
        private readonly IAssetManager _assetManager;
        private readonly IDateTimeService _dateTimeService;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IRecognitionQueueManager _recognitionQueueManager;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Upper bound on queued entries: QueueEntries drops a whole list when the queue is already
        /// this full on entry, and drops the rest of a list when the queue fills partway through
        /// it.
        /// </summary>
        private const int MaxQueueSize = 500000;
        /// <summary>
        /// Once the duplicate cache holds this many keys, FilterDuplicateEntries passes every entry
        /// through without checking or caching it, until cleanup brings the count back down.
        /// </summary>
        private const int MaxCacheSize = 200000;
        /// <summary>
        /// Entries drained per batch; each batch gets its own context and a single round of MAC and
        /// IP lookups.
        /// </summary>
        private const int BatchSize = 1000;

        /// <summary>
        /// Passes a one-minute period to the base job, and TriggerOnStartup is set to true after
        /// all arguments are checked.
        /// </summary>
        public DeviceDiscoveryProcessingJob(IScanConfig scanconfig, IAssetManager assetManager, IDateTimeService datetimeService, IDbContextFactory dbContextFactory, IRecognitionQueueManager recognitionQueueManager)
            : base(TimeSpan.FromMinutes(1), null, true)
        {
            _scanConfig = scanconfig ?? throw new ArgumentNullException(nameof(scanconfig));
            _assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
            _dateTimeService = datetimeService ?? throw new ArgumentNullException(nameof(datetimeService));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _recognitionQueueManager = recognitionQueueManager ?? throw new ArgumentNullException(nameof(recognitionQueueManager));
            TriggerOnStartup = true;
        }

        // In-memory queue for device discovery entries awaiting processing
        private static readonly ConcurrentQueue<ArpTableEntry> ProcessedDevices = new();

        // Cache of recently processed MAC/IP pairs to filter duplicates from concurrent scan configs
        private static readonly ConcurrentDictionary<string, long> RecentlyProcessedEntries = new(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Also used by CategorizeEntries as the MAC backfill window: a MAC-less asset last seen
        /// more than 24 hours before the scan time is not enriched. Cache pruning uses its own
        /// 12-hour cutoff instead of this value.
        /// </summary>
        internal static readonly TimeSpan CacheRetention = TimeSpan.FromHours(24);

        // Asset types that are never considered for MAC backfill
        private static readonly HashSet<AssetTypes> MacLessRecentAssetTypeScopes = new HashSet<AssetTypes>
        {
            AssetTypes.AgentlessDevice,
            AssetTypes.NetworkDevice
        };
        /// <summary>
        /// FilterStaleArpEntries drops entries whose ArpType is one of these values; an entry with
        /// no ArpType is kept.
        /// </summary>
        private static readonly HashSet<int> InvalidEntryArpTypes = new HashSet<int> { 1, 2 };

        // Per-lookup timeout and total batch window for reverse DNS lookups.
        private static readonly TimeSpan DnsLookupPerEntryTimeout = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Each per-entry token is linked to the batch token, so a single lookup ends after 5
        /// seconds or when the 30-second batch window closes, whichever comes first.
        /// </summary>
        private static readonly TimeSpan DnsLookupBatchWindow = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Adds device discovery entries to the processing queue.
        /// </summary>
        public static void QueueEntries(List<ArpTableEntry> entries)
        {
            // A null or empty list is a no-op and logs nothing.
            if (entries == null || entries.Count == 0) return;

            // Check queue size before adding to prevent memory issues
            if (ProcessedDevices.Count >= MaxQueueSize)
            {
                // The whole list is dropped here rather than partly queued, because the queue is
                // already full before any entry is looked at.
                Logger.LogSection(LogSection.General, LogLevel.Warning,
                    $"Device discovery queue at capacity ({MaxQueueSize}), dropping {entries.Count} entries");
                return;
            }

            int queued = 0;
            // The filters run lazily, one entry at a time, in this order: missing fields, ARP
            // type, duplicate cache, blacklist. The duplicate filter adds keys as entries pass it,
            // so an entry that the blacklist or the size cap later stops still keeps its key in
            // the cache.
            foreach (var entry in FilterBlacklistedEntries(FilterDuplicateEntries(FilterStaleArpEntries(FilterEntriesMissingRequiredFields(entries)))))
            {
                // Checked again for each entry because the queue can reach the cap in the middle
                // of this list; the break then drops the remaining entries.
                if (ProcessedDevices.Count < MaxQueueSize)
                {
                    ProcessedDevices.Enqueue(entry);
                    queued++;
                }
                else
                {
                    Logger.LogSection(LogSection.General, LogLevel.Warning,
                        $"Device discovery queue reached max size ({MaxQueueSize}), dropping remaining entries");
                    break;
                }
            }

            Logger.LogSection(LogSection.General, LogLevel.Info,
                $"Queued {queued} device discovery entries for processing. Device discovery queue now contains {ProcessedDevices.Count} entries");
        }

        /// <summary>
        /// Returns true only when the device discovery toggle is on, and not when the cloud
        /// migration toggle is on and the scan config has any MigrateToNetworkDiscovery value set.
        /// </summary>
        private bool IsDeviceDiscoveryEnabled()
        {
            if (!FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled)
            {
                return false;
            }

            if (FeatureTogglesProvider.IsMigrateToCloudEnabled && _scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery.HasValue)
            {
                Logger.LogSection(LogSection.DeviceDiscovery, LogLevel.Info,
                    string.Format("Skipping {0} scanning due to migrating to Network Discovery.", "devicediscovery"));
                return false;
            }

            return true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Cleanup runs before the enabled check, so the duplicate cache is pruned even while
            // the feature is off; in that case the queue is not drained and keeps its entries.
            CleanupExpiredProcessedEntries();

            if (!IsDeviceDiscoveryEnabled())
            {
                Logger.LogSection(LogSection.DeviceDiscovery, LogLevel.Debug, "Skipping Device discovery job execution based on configuration/feature toggles");
                return;
            }

            // Sets the invariant culture on the job thread before any processing, so formatting
            // done later on this thread does not depend on the host locale.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            if (ProcessedDevices.IsEmpty)
            {
                Logger.LogSection(LogSection.DeviceDiscovery, LogLevel.Debug, "Device discovery job: queue is empty, nothing to process");
                return;
            }

            Logger.LogSection(LogSection.DeviceDiscovery, LogLevel.Info, $"Device discovery job starting with {ProcessedDevices.Count} entries in queue");

            // One connection is opened for the whole run and shared by every batch's context. The
            // finally closes it even if processing throws, and the exception still leaves Execute.
            using (var db = DB.Instance.NewDbConnection())
            {
                DB.Instance.OpenConn(db);
                try
                {
                    ProcessEntries(db);
                }
                finally
                {
                    DB.Instance.CloseConn(db);
                }
            }
        }

        /// <summary>
        /// Entries are taken off the queue only as enumeration reaches them, so entries queued by
        /// concurrent scans during a run can be processed by that same run.
        /// </summary>
        private static IEnumerable<ArpTableEntry> DequeueEntries()
        {
            while (ProcessedDevices.TryDequeue(out var entry))
            {
                yield return entry;
            }
        }

        /// <summary>
        /// Keeps the first sighting of each MAC:IP key, compared case-insensitively, and drops
        /// later sightings until cleanup expires the key. TryAdd makes the check and the insert one
        /// atomic step across concurrent callers.
        /// </summary>
        private static IEnumerable<ArpTableEntry> FilterDuplicateEntries(IEnumerable<ArpTableEntry> entries)
        {
            foreach (var entry in entries)
            {
                // Filter duplicate entries; entries stay cached so that concurrent scan configs can filter duplicates.
                var cacheKey = GetCacheKey(entry);

                // Prevent unbounded cache growth (protects against memory exhaustion from diverse IP/MAC combinations)
                if (RecentlyProcessedEntries.Count >= MaxCacheSize)
                {
                    yield return entry;
                    continue;
                }

                // TryAdd fails for any key already present, whether it was added here, by an
                // earlier run, or by a processing step that marked the entry done. The stored
                // value is the insertion time in UTC ticks, which cleanup compares against its
                // cutoff.
                if (!RecentlyProcessedEntries.TryAdd(cacheKey, DateTime.UtcNow.Ticks))
                {
                    Logger.LogSection(LogSection.General, LogLevel.Debug, $"Skipping duplicate device discovery entry: {cacheKey}");
                    continue;
                }

                yield return entry;
            }
        }

        internal static IEnumerable<ArpTableEntry> FilterStaleArpEntries(IEnumerable<ArpTableEntry> entries)
        {
            foreach (var entry in entries)
            {
                // Only a present ArpType that is in the invalid set drops the entry.
                if (entry.ArpType.HasValue && InvalidEntryArpTypes.Contains(entry.ArpType.Value))
                {
                    Logger.LogSection(LogSection.General, LogLevel.Debug,
                        $"Filtering stale/invalid ARP entry (type={entry.ArpType}): MAC={entry.MacAddress}, IP={entry.IpAddress}");
                    continue;
                }

                yield return entry;
            }
        }

        private static IEnumerable<ArpTableEntry> FilterBlacklistedEntries(IEnumerable<ArpTableEntry> entries)
        {
            // Reads the blacklist from the process-wide scan config, not the injected _scanConfig,
            // since this runs from the static QueueEntries. With no config or no filter, every
            // entry passes.
            var blacklistFilter = ServiceStart.ScanConfig?.MacAddressBlackListFilter;

            if (blacklistFilter == null)
            {
                foreach (var entry in entries)
                {
                    yield return entry;
                }
                yield break;
            }

            foreach (var entry in entries)
            {
                // The MAC is matched exactly as received; nothing here normalizes it first.
                if (blacklistFilter.IsMatch(entry.MacAddress))
                {
                    Logger.LogSection(LogSection.General, LogLevel.Debug, $"Filtering blacklisted MAC from device discovery entry: {entry.MacAddress}");
                    continue;
                }

                yield return entry;
            }
        }

        /// <summary>
        /// Filters out entries with a missing or whitespace MAC or IP address.
        /// </summary>
        private static IEnumerable<ArpTableEntry> FilterEntriesMissingRequiredFields(IEnumerable<ArpTableEntry> entries)
        {
            foreach (var entry in entries)
            {
                // Runs first in the chain, so the later filters and GetCacheKey never see a null
                // or blank MAC or IP.
                if (string.IsNullOrWhiteSpace(entry.IpAddress) || string.IsNullOrWhiteSpace(entry.MacAddress))
                {
                    continue;
                }

                yield return entry;
            }
        }

        /// <summary>
        /// Each batch of up to 1000 dequeued entries gets a fresh context over the shared
        /// connection, disposed when the batch ends. An exception escaping a batch ends the loop,
        /// and entries not yet dequeued stay queued for the next run.
        /// </summary>
        private void ProcessEntries(IDbConnection db)
        {
            foreach (var batch in DequeueEntries().Slice(BatchSize))
            {
                using var ctx = _dbContextFactory.Create(db);
                ProcessEntriesBulk(batch, ctx);
            }
        }

        /// <summary>
        /// Bulk version of processing that collects all entries first, then processes in bulk operations.
        /// </summary>
        internal void ProcessEntriesBulk(IList<ArpTableEntry> batch, IDbContext ctx)
        {
            // Collect all MAC addresses and IP addresses for bulk lookup
            var macAddresses = batch.Select(e => e.MacAddress).Distinct().ToList();
            // Each distinct MAC and IP in the batch is looked up once, rather than once per entry.
            var ipAddresses = batch.Select(e => e.IpAddress).Distinct().ToList();

            // Bulk lookup all existing assets by MAC address and IP address
            var assetsByMac = _assetManager.GetAssetsByMacAddresses(macAddresses, ctx);

            // SVI-flagged MACs are skipped during categorization
            var sviMacs = CollectSviMacAddresses(assetsByMac);

            // The IP map holds a list per address because several assets can share an IP; the MAC
            // map holds one asset per MAC.
            var assetsByIp = _assetManager.GetAssetsByIpAddresses(ipAddresses, ctx);

            var newAssetEntries = new List<ArpTableEntry>();
            var updateEntries = new List<(ArpTableEntry Entry, Asset Asset)>();
            var enrichmentEntries = new List<(ArpTableEntry Entry, Asset Asset)>();

            // The database time, not the local clock, serves as the scan time for the backfill
            // window check in CategorizeEntries.
            CategorizeEntries(batch, assetsByMac, assetsByIp, newAssetEntries, updateEntries, enrichmentEntries, _dateTimeService.GetDatabaseDateTime(), sviMacs);

            // The order is updates, then enrichments, then new assets. Each step logs failures of
            // its bulk writes instead of rethrowing them, and the summary log counts categorized
            // entries, not rows written.
            ProcessAssetUpdates(ctx, updateEntries);
            EnrichAssetsByMac(ctx, enrichmentEntries);
            ProcessNewAssets(ctx, newAssetEntries);

            Logger.LogSection(LogSection.General, LogLevel.Info,
                $"Bulk processing complete: {updateEntries.Count} updates, {enrichmentEntries.Count} enriched, {newAssetEntries.Count} new assets");
        }

        private void ProcessNewAssets(IDbContext ctx, List<ArpTableEntry> entries)
        {
            if (entries.Count == 0) return;

            Logger.LogSection(LogSection.General, LogLevel.Info, $"Creating {entries.Count} new assets in bulk");

            // DNS lookups happen only when the app setting is exactly "1"; they fill HostName on
            // the entries before assets are built from them.
            var doDnsLookupDuringDeviceDiscovery = ConfigurationManager.AppSettings["doDnsLookupDuringDeviceDiscovery"] == "1";
            if (doDnsLookupDuringDeviceDiscovery)
            {
                PerformBatchDnsLookups(entries);
            }

            // An empty build result ends the step before any insert, cache update or recognition
            // enqueue happens.
            var assetsToCreate = _assetManager.BuildAssetsForBulkInsert(entries, ctx, ScannedBy.DeviceDiscovery);
            if (assetsToCreate.Count == 0)
            {
                Logger.LogSection(LogSection.General, LogLevel.Warning, "No assets to insert after preparation");
                return;
            }

            try
            {
                _assetManager.BulkInsertAssets(assetsToCreate, ctx);
                foreach (var entry in entries)
                {
                    // Keys are added only after a successful insert. TryAdd leaves any key already
                    // present, such as one cached at enqueue, with its original timestamp.
                    RecentlyProcessedEntries.TryAdd(GetCacheKey(entry), DateTime.UtcNow.Ticks);
                }
                Logger.LogSection(LogSection.General, LogLevel.Info, $"Bulk asset creation complete: {assetsToCreate.Count} assets created");
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.General, LogLevel.Error, ex, $"Error performing bulk asset insert for {assetsToCreate.Count} assets");
                // Returning here skips recognition enqueueing for assets whose insert failed.
                return;
            }

            try
            {
                // A failure to enqueue for recognition is only logged; the inserted assets are
                // kept.
                _recognitionQueueManager.TryEnqueueAssets(assetsToCreate.Select(a => a.Id), RecognitionQueuePriority.High, ctx);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.General, LogLevel.Error, ex, $"Failed to enqueue {assetsToCreate.Count} newly created assets for recognition");
            }
        }

        private void ProcessAssetUpdates(IDbContext ctx, List<(ArpTableEntry Entry, Asset Asset)> entries)
        {
            if (entries.Count == 0) return;

            var assetsToUpdate = new List<Asset>();
            int updatedCount = 0, errorCount = 0;
            var assetCustomsToUpdate = new List<AssetCustom>();

            var now = _dateTimeService.GetDatabaseDateTime();
            var macsToMarkAsProcessed = new List<string>();
            // A failure while preparing one asset is counted and logged, and the remaining assets
            // still go into the bulk write.
            foreach (var (entry, asset) in entries)
            {
                try
                {
                    // Only the IP, LastChanged and vendor data change here; the MAC is already the
                    // key that matched this asset.
                    asset.IPAddress = entry.IpAddress;
                    asset.LastChanged = now;

                    // The first AssetCustom row is queued for saving only when
                    // ApplyMacVendorToAsset returns true and the asset has at least one custom
                    // row.
                    if (_assetManager.ApplyMacVendorToAsset(asset, entry.MacAddress) && asset.AssetCustom != null && asset.AssetCustom.Count > 0)
                    {
                        assetCustomsToUpdate.Add(asset.AssetCustom[0]);
                    }

                    assetsToUpdate.Add(asset);
                    macsToMarkAsProcessed.Add(GetCacheKey(entry));
                    updatedCount++;
                }
                catch (Exception ex)
                {
                    errorCount++;
                    Logger.LogSection(LogSection.General, LogLevel.Error, ex,
                        "Error preparing asset update: MAC=" + entry.MacAddress +
                        ", IP=" + entry.IpAddress);
                }
            }

            if (assetsToUpdate.Count > 0)
            {
                try
                {
                    // Assets are saved before their custom rows. Cache keys are added only after
                    // both writes return; if either throws, no key is added here and the error is
                    // logged.
                    _assetManager.UpdateAndSaveBulk(assetsToUpdate, ctx);
                    _assetManager.UpdateAssetCustomsBulk(assetCustomsToUpdate, ctx);
                    foreach (var mac in macsToMarkAsProcessed)
                    {
                        RecentlyProcessedEntries.TryAdd(mac, DateTime.UtcNow.Ticks);
                    }
                    Logger.LogSection(LogSection.General, LogLevel.Info,
                        $"Bulk asset updates complete: {updatedCount} updated, {errorCount} errors");
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.General, LogLevel.Error, ex,
                        "Error performing bulk asset updates");
                }
            }
        }

        /// <summary>
        /// Enriches existing assets that lack a MAC address with the MAC discovered through the ARP table.
        /// Updates Asset.Mac and AssetUnique in place instead of creating a new asset, then registers the MAC
        /// as an additional AssetMacAddress.
        /// </summary>
        internal void EnrichAssetsByMac(IDbContext ctx, List<(ArpTableEntry Entry, Asset Asset)> entries)
        {
            if (entries.Count == 0)
            {
                return;
            }

            var enrichedAssets = new List<Asset>();
            var enrichedCustoms = new List<AssetCustom>();
            var enrichedMacs = new List<AssetMacAddress>();
            var processedCacheKeys = new List<string>();
            var now = _dateTimeService.GetDatabaseDateTime();
            // In the first pass, each candidate's new AssetUnique is computed with the MAC
            // temporarily set, so collisions for the whole batch can be fetched in one query
            // before any asset is changed.
            var computedUniques = new List<(ArpTableEntry Entry, Asset Asset, string NewUnique)>(entries.Count);
            var requestedAssetUniques = new List<string>();

            foreach (var (entry, asset) in entries)
            {
                string originalMac = asset.Mac;
                try
                {
                    // The MAC is set only so that CreateAssetUnique sees it; the finally restores
                    // the original value even if the computation throws.
                    asset.Mac = entry.MacAddress;
                    var newUnique = asset.CreateAssetUnique();
                    computedUniques.Add((entry, asset, newUnique));

                    // Uniques that stay the same are not looked up for collisions.
                    if (!string.Equals(newUnique, asset.AssetUnique, StringComparison.OrdinalIgnoreCase))
                    {
                        requestedAssetUniques.Add(newUnique);
                    }
                }
                catch (Exception ex)
                {
                    // A candidate whose unique cannot be computed never enters computedUniques, so
                    // it is never enriched.
                    Logger.LogSection(LogSection.General, LogLevel.Error, ex,
                        "Error computing AssetUnique for enrichment candidate: MAC=" + entry.MacAddress +
                        ", IP=" + entry.IpAddress);
                }
                finally
                {
                    asset.Mac = originalMac;
                }
            }

            // Pre-fetch potential collisions to avoid database unique constraint explosions inside the loop
            var collidingAssetsByUnique = _assetManager.GetAssetsByAssetUniques(requestedAssetUniques, ctx);

            foreach (var (entry, asset, newAssetUnique) in computedUniques)
            {
                try
                {
                    if (!string.Equals(newAssetUnique, asset.AssetUnique, StringComparison.OrdinalIgnoreCase))
                    {
                        // Example: if asset 7 would become unique U but asset 9 already holds U,
                        // asset 7 keeps its empty MAC, is not written, and its cache key is not
                        // added.
                        if (collidingAssetsByUnique.TryGetValue(newAssetUnique, out var colliding) && colliding.Id != asset.Id)
                        {
                            Logger.LogSection(LogSection.General, LogLevel.Info,
                                $"Skipping MAC enrichment for AssetID {asset.Id}: AssetUnique '{newAssetUnique}' already taken by AssetID {colliding.Id}");
                            continue;
                        }
                        asset.AssetUnique = newAssetUnique;
                    }

                    asset.Mac = entry.MacAddress;
                    asset.IPAddress = entry.IpAddress;
                    asset.LastChanged = now;
                    if (_assetManager.ApplyMacVendorToAsset(asset, entry.MacAddress) && asset.AssetCustom != null && asset.AssetCustom.Count > 0)
                    {
                        enrichedCustoms.Add(asset.AssetCustom[0]);
                    }

                    // The discovered MAC is also recorded as an AssetMacAddress row, flagged as
                    // found by device discovery and dated with the database time.
                    enrichedMacs.Add(new AssetMacAddress
                    {
                        AssetID = asset.Id,
                        Mac = entry.MacAddress,
                        LastChanged = now,
                        FoundByLastScanTypeBitmask = ScannedBy.DeviceDiscovery
                    });

                    enrichedAssets.Add(asset);
                    processedCacheKeys.Add(GetCacheKey(entry));
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.General, LogLevel.Error, ex,
                        "Error preparing asset enrichment: MAC=" + entry.MacAddress +
                        ", IP=" + entry.IpAddress);
                }
            }

            if (enrichedAssets.Count == 0)
            {
                return;
            }

            try
            {
                // Writes the MAC rows, then the custom rows, then the assets. Cache keys are added
                // only when all three calls return without throwing.
                _assetManager.InsertAssetMacAddressesBulk(enrichedMacs, ctx);
                _assetManager.UpdateAssetCustomsBulk(enrichedCustoms, ctx);
                _assetManager.UpdateAndSaveBulk(enrichedAssets, ctx);
                foreach (var cacheKey in processedCacheKeys)
                {
                    RecentlyProcessedEntries.TryAdd(cacheKey, DateTime.UtcNow.Ticks);
                }

                Logger.LogSection(LogSection.General, LogLevel.Info,
                    $"MAC enrichment complete: {enrichedAssets.Count} assets enriched");
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.General, LogLevel.Error, ex,
                    "Error performing bulk asset enrichment");
            }
        }

        /// <summary>
        /// Collects every MAC currently registered as an SVI across the given asset map.
        /// </summary>
        internal static HashSet<string> CollectSviMacAddresses(Dictionary<string, Asset> assetsByMac)
        {
            // Uses a case-insensitive comparer, so CategorizeEntries matches SVI MACs whatever
            // their letter case.
            var sviMacs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Null or empty input returns an empty set, never null.
            if (assetsByMac == null || assetsByMac.Count == 0)
            {
                return sviMacs;
            }

            // The same Asset object can appear under multiple MAC keys.
            var seenAssetIds = new HashSet<int>();

            foreach (var asset in assetsByMac.Values)
            {
                // Each asset's MAC list is scanned once even when the asset is mapped under
                // several MACs; assets without a MAC list are skipped.
                if (asset?.AssetMacAddresses == null || !seenAssetIds.Add(asset.Id))
                {
                    continue;
                }

                foreach (var mac in asset.AssetMacAddresses)
                {
                    // IsSvi is nullable and only an explicit true counts. The set can include SVI
                    // MACs of matched assets that do not appear in the batch at all.
                    if (mac.IsSvi == true && !string.IsNullOrWhiteSpace(mac.Mac))
                    {
                        sviMacs.Add(mac.Mac);
                    }
                }
            }

            return sviMacs;
        }

        /// <summary>
        /// Determines whether an existing asset has a non-active state and must not be touched by device discovery.
        /// A missing or empty AssetCustom list is treated as active.
        /// </summary>
        private static bool IsAssetInNonRecognizedState(Asset asset)
        {
            var custom = asset.AssetCustom;
            // Only the first AssetCustom row is checked, and any State other than 1 returns true:
            // State 0 returns true, State 1 returns false.
            return custom != null && custom.Count > 0 && asset.AssetCustom[0].State != 1;
        }

        /// <summary>
        /// Categorizes device discovery entries into updates, enrichments, or new assets using pre-fetched lookup maps.
        /// </summary>
        internal static void CategorizeEntries(
            IList<ArpTableEntry> batch,
            Dictionary<string, Asset> assetsByMac,
            Dictionary<string, List<Asset>> assetsByIp,
            List<ArpTableEntry> newAssetEntries,
            List<(ArpTableEntry Entry, Asset Asset)> updateEntries,
            List<(ArpTableEntry Entry, Asset Asset)> enrichmentEntries,
            DateTime scanDateTime,
            ISet<string> sviMacs)
        {
            // newMacs holds the MACs already claimed by an enrichment or new-asset entry in this
            // batch; enrichedAssetIds keeps any asset from being enriched twice.
            var newMacs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var enrichedAssetIds = new HashSet<int>();

            foreach (var entry in batch)
            {
                try
                {
                    // The SVI check comes first, so an SVI MAC is never updated, enriched or
                    // created, even when it matches an asset.
                    if (sviMacs != null && sviMacs.Contains(entry.MacAddress))
                    {
                        // Skip SVI-flagged MACs to avoid gateway IP collisions.
                        Logger.LogSection(LogSection.General, LogLevel.Debug,
                            $"Skipping SVI-flagged MAC {entry.MacAddress} (IP {entry.IpAddress}) to avoid gateway IP collision");
                        RecentlyProcessedEntries.TryAdd(GetCacheKey(entry), DateTime.UtcNow.Ticks);
                        continue;
                    }

                    // A MAC match settles the entry: it becomes an update or is cached and
                    // skipped, and it never falls through to IP matching or asset creation.
                    if (assetsByMac.TryGetValue(entry.MacAddress, out var existingAssetByMac))
                    {
                        if (IsAssetInNonRecognizedState(existingAssetByMac))
                        {
                            // Do not touch non-active assets.
                            Logger.LogSection(LogSection.General, LogLevel.Info,
                                $"Skipping device discovery for non-Active asset {existingAssetByMac.AssetName} (state {existingAssetByMac.AssetCustom[0].State}) matched on MAC {entry.MacAddress} (IP {entry.IpAddress})");
                            RecentlyProcessedEntries.TryAdd(GetCacheKey(entry), DateTime.UtcNow.Ticks);
                            continue;
                        }

                        // Only a change of IP produces an update; a sighting at the same IP is
                        // cached without any database write.
                        if (!string.Equals(existingAssetByMac.IPAddress, entry.IpAddress, StringComparison.OrdinalIgnoreCase))
                        {
                            updateEntries.Add((entry, existingAssetByMac));
                        }
                        else
                        {
                            // Mark as processed so it won't be re-queued
                            RecentlyProcessedEntries.TryAdd(GetCacheKey(entry), DateTime.UtcNow.Ticks);
                        }

                        continue;
                    }

                    // This check comes after the MAC lookup, so a locally administered MAC that
                    // already belongs to an asset can still update it; only enrichment and
                    // creation are blocked.
                    if (MacAddressFlags.IsLocallyAdministered(entry.MacAddress))
                    {
                        // Locally administered MACs are not used to create assets.
                        Logger.LogSection(LogSection.General, LogLevel.Debug,
                            $"Skipping asset creation for locally administered MAC {entry.MacAddress} (IP {entry.IpAddress})");
                        RecentlyProcessedEntries.TryAdd(GetCacheKey(entry), DateTime.UtcNow.Ticks);
                        continue;
                    }

                    if (assetsByIp.TryGetValue(entry.IpAddress, out var assetsAtThisIp))
                    {
                        // Backfill candidates are the assets at this IP that have no MAC,
                        // excluding the two asset types in MacLessRecentAssetTypeScopes.
                        var macLessAssets = assetsAtThisIp.Where(a => string.IsNullOrEmpty(a.Mac) && !MacLessRecentAssetTypeScopes.Contains(a.Assettype)).ToList();

                        // Non-active assets at this IP are not candidates for MAC backfill
                        foreach (var nonRecognized in macLessAssets.Where(IsAssetInNonRecognizedState))
                        {
                            Logger.LogSection(LogSection.General, LogLevel.Info,
                                $"Skipping MAC backfill onto non-Active asset {nonRecognized.AssetName} (state {nonRecognized.AssetCustom[0].State}) at IP {entry.IpAddress} for MAC {entry.MacAddress}");
                        }

                        macLessAssets = macLessAssets.Where(a => !IsAssetInNonRecognizedState(a)).ToList();

                        // Enrichment needs exactly one active candidate. With zero or several
                        // candidates, or when enrichment is declined, the entry falls through to
                        // new-asset creation below.
                        if (macLessAssets.Count == 1)
                        {
                            var macLessAsset = macLessAssets[0];
                            // Example: with a scan time of 10:00, an asset last seen at 11:00 the
                            // previous day is enriched, while one last seen at 09:00 the previous
                            // day is not. An asset with no Lastseen always qualifies.
                            if (macLessAsset.Lastseen is null || macLessAsset.Lastseen.Value >= scanDateTime - CacheRetention)
                            {
                                // Enrich each asset at most once per batch.
                                if (!newMacs.Contains(entry.MacAddress) && enrichedAssetIds.Add(macLessAsset.Id))
                                {
                                    newMacs.Add(entry.MacAddress);
                                    enrichmentEntries.Add((entry, macLessAsset));
                                    continue;
                                }
                            }
                            else
                            {
                                Logger.LogSection(LogSection.General, LogLevel.Info,
                                    $"Skipping MAC enrichment: MAC-less asset {macLessAsset.Id} at IP {entry.IpAddress} last seen {macLessAsset.Lastseen?.ToString("o") ?? "never"}, outside {CacheRetention.TotalHours}h backfill window; MAC={entry.MacAddress}");
                            }
                        }
                        else if (macLessAssets.Count > 1)
                        {
                            Logger.LogSection(LogSection.General, LogLevel.Info,
                                $"Skipping MAC enrichment: {macLessAssets.Count} MAC-less assets share IP {entry.IpAddress}, MAC={entry.MacAddress}");
                        }
                    }

                    // Add fails for a MAC already claimed earlier in this batch, so only the first
                    // entry per MAC creates an asset; later entries with that MAC are dropped
                    // here.
                    if (!newMacs.Add(entry.MacAddress)) // Track MACs within the batch for duplicate suppression
                    {
                        continue;
                    }

                    newAssetEntries.Add(entry);
                }
                catch (Exception ex)
                {
                    // A failing entry is logged and skipped, and the rest of the batch is still
                    // categorized.
                    Logger.LogSection(LogSection.General, LogLevel.Error, ex,
                        "Error categorizing device discovery entry: MAC=" + entry.MacAddress +
                        ", IP=" + entry.IpAddress);
                }
            }
        }

        /// <summary>
        /// Builds a unique cache key combining MAC address and IP address.
        /// This allows the same asset (MAC) with multiple IP addresses to be discovered.
        /// </summary>
        private static string GetCacheKey(ArpTableEntry entry)
        {
            // Example: MAC M at IP X gives "M:X", while the same MAC at another IP gives a
            // different key. IsProcessedRecently builds keys in the same format.
            return $"{entry.MacAddress}:{entry.IpAddress}";
        }

        /// <summary>
        /// Clears the recently processed entries cache and the processing queue.
        /// </summary>
        internal static void ResetState()
        {
            // Clears both static stores, which every instance of the job in the process shares.
            RecentlyProcessedEntries.Clear();
            ProcessedDevices.Clear();
        }

        /// <summary>
        /// Checks whether a MAC/IP pair is in the recently-processed cache.
        /// </summary>
        internal static bool IsProcessedRecently(string macAddress, string ipAddress)
        {
            // The key format must stay the same as in GetCacheKey; the dictionary's comparer makes
            // the lookup ignore case.
            return RecentlyProcessedEntries.ContainsKey($"{macAddress}:{ipAddress}");
        }

        /// <summary>
        /// Removes entries older than 12 hours from the cache to prevent unbounded memory growth.
        /// </summary>
        private static void CleanupExpiredProcessedEntries()
        {
            try
            {
                // A key's age runs from its first TryAdd, since TryAdd never refreshes an existing
                // key. A key therefore expires 12 hours after it was first cached, even if it is
                // seen again in the meantime.
                var cutoffTime = DateTime.UtcNow.AddHours(-12).Ticks;

                // Collect the expired keys before removing them
                var keysToRemove = RecentlyProcessedEntries
                    .Where(kv => kv.Value < cutoffTime)
                    .Select(kv => kv.Key)
                    .ToList();

                // The expired keys are collected first and then removed one at a time; TryRemove
                // on a key another thread already removed just returns false.
                if (keysToRemove.Count > 0)
                {
                    foreach (var key in keysToRemove)
                    {
                        RecentlyProcessedEntries.TryRemove(key, out _);
                    }

                    Logger.LogSection(LogSection.General, LogLevel.Info,
                        $"Cleaned up {keysToRemove.Count} expired processed entries from cache");
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.General, LogLevel.Warning, ex,
                    "Error cleaning up expired processed entries");
            }
        }

        private static void PerformBatchDnsLookups(List<ArpTableEntry> entries)
        {
            // The token source starts its 30-second countdown when it is created and covers the
            // whole parallel loop.
            using var batchCts = new CancellationTokenSource(DnsLookupBatchWindow);
            try
            {
                var parallelOptions = new ParallelOptions
                {
                    MaxDegreeOfParallelism = 32,
                    CancellationToken = batchCts.Token
                };
                // Up to 32 lookups run at once, and blocking on the result keeps the caller
                // synchronous. When the batch token cancels, the remaining lookups leave HostName
                // unset and asset creation goes on with whatever names were resolved.
                Parallel.ForEachAsync(entries, parallelOptions, async (entry, token) => await ResolveHostNameAsync(entry, token)).GetAwaiter().GetResult();
            }
            catch (OperationCanceledException)
            {
                Logger.LogSection(LogSection.General, LogLevel.Info,
                    $"DNS batch window ({DnsLookupBatchWindow.TotalSeconds}s) elapsed before all lookups completed");
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.General, LogLevel.Warning, ex,
                    "Unexpected error during DNS lookup batch; continuing without resolved hostnames");
            }
        }

        private static async Task ResolveHostNameAsync(ArpTableEntry entry, CancellationToken batchToken)
        {
            try
            {
                Logger.LogSection(LogSection.General, LogLevel.Info, "Trying DNS lookup for IP address: " + entry.IpAddress);
                // The linked source is cancelled by either the batch token or its own 5-second
                // timer.
                using var perEntryCts = CancellationTokenSource.CreateLinkedTokenSource(batchToken);
                perEntryCts.CancelAfter(DnsLookupPerEntryTimeout);
                var hostEntry = await Dns.GetHostEntryAsync(entry.IpAddress, perEntryCts.Token);
                // An empty or whitespace host name leaves the entry's existing HostName unchanged.
                if (!string.IsNullOrWhiteSpace(hostEntry.HostName))
                {
                    entry.HostName = hostEntry.HostName;
                }
            }
            catch (OperationCanceledException)
            {
                // Timeouts and other failures are logged at Info and swallowed, so one failing
                // lookup does not stop the other lookups in the batch.
                Logger.LogSection(LogSection.General, LogLevel.Info,
                    "DNS lookup timed out for IP address: " + entry.IpAddress);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.General, LogLevel.Info, ex,
                    "DNS lookup failed for IP address: " + entry.IpAddress);
            }
        }
    }
}
