/*
 * Takes a batch of queued agent scan files and processes them in parallel, with the degree of
 * parallelism capped by a configured limit. Each item's payload is decompressed and decoded as
 * UTF-8 once, then checked for JSON. JSON payloads go to the echo manager as Linux or Mac scans,
 * and all others are parsed as Windows XML by the push scanning service. Any exception that
 * escapes the batch, including failures inside parallel workers, is logged here and not rethrown.
 */
using System.Text;
using PrineMex.BL.Echo;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Extensions;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Zipping;
using static PrineMex.Logging.Logger;
using LogSection = PrineMex.Logging.LogSection;

namespace PrineMex;
#pragma warning disable IDE0290
public sealed class ProcessAgentQueue(IPushScanning pushScanning,
    IAgentScanQueueManager agentScanQueueManager,
    IEchoManager echoManager)
#pragma warning restore IDE0290
{
    private readonly IAgentScanQueueManager _agentScanQueueManager = agentScanQueueManager ?? throw new ArgumentNullException(nameof(agentScanQueueManager));
    private readonly IPushScanning _pushScanning = pushScanning ?? throw new ArgumentNullException(nameof(pushScanning));
    private readonly IEchoManager _echoManager = echoManager ?? throw new ArgumentNullException(nameof(echoManager));

#pragma warning disable RCS1141
    /// <summary>
    /// The field is static, so the setting is read once per process; the call passes a default of 3
    /// and a minimum of 1.
    /// </summary>
    private static readonly int _maxConcurrency =
        ConfigurationReader.GetIntSetting("AgentQueueMaxConcurrency", 3, min: 1);

    public async Task ProcessQueue()
    {
        try
        {
            // With the default concurrency of 3, one call dequeues at most 15 items, and anything
            // left stays queued for a later call.
            var batchSize = _maxConcurrency * 5;
            var batch = new List<AgentQueueItem>(batchSize);
            for (var i = 0; i < batchSize; i++)
            {
                // An empty queue ends the batch early, and an empty batch skips the parallel step
                // entirely.
                if (!_agentScanQueueManager.TryDequeue(out var item))
                    break;
                batch.Add(item);
                item.Log("Scanfile dequeued");
                item.Log($"{_agentScanQueueManager.AmountOfScansInQueue} files left in the queue");
            }

            if (batch.Count != 0)
            {
                var parallelOpts = new ParallelOptions { MaxDegreeOfParallelism = _maxConcurrency };
                await Parallel.ForEachAsync(
                    batch.Select((item, index) => (item, index)),
                    parallelOpts,
                    async (tuple, ct) =>
                    {
                        var (item, index) = tuple;
                        // The first wave of items starts immediately, and later items are
                        // staggered by their position within the wave: with a limit of 3, indexes
                        // 3, 4 and 5 wait 0, 10 and 20 ms.
                        if (index >= _maxConcurrency)
                            await Task.Delay((index % _maxConcurrency) * 10, ct);

                        // Processing is synchronous, so each worker slot stays busy until the
                        // whole scan has been handed off.
                        ProcessAgentScanFile(item);
                    });
            }
        }
        catch (Exception ex)
        {
            Error("Error during push it", ex);
        }
    }

    private void ProcessAgentScanFile(AgentQueueItem agentScanFile)
    {
        var scanData = GetAgentScanData(agentScanFile, out var isJson);

        // Only LsAgent items carry a scan source and asset id into the scan info.
        var scanInfo = agentScanFile.FromLsAgent
            ? new LsScanInfo
            {
                DecompressedData = scanData,
                FromLsAgent = true,
                AgentScanSource = agentScanFile.LsAgentScanSource,
                AssetId = agentScanFile.AssetId
            }
            : new LsScanInfo
            {
                DecompressedData = scanData,
                FromLsAgent = false,
            };

        // For non-LsAgent items the asset unique is always read from the XML; for LsAgent JSON
        // scans, neither the asset unique nor the agent version is set here.
        if (!agentScanFile.FromLsAgent)
        {
            scanInfo.AssetUnique = AgentScanXmlUtils.GetComputerUniqueFromXml(scanInfo.DecompressedData);
        }
        else if (!isJson)
        {
            scanInfo.AssetUnique = AgentScanXmlUtils.GetComputerUniqueFromXml(scanInfo.DecompressedData);
            scanInfo.LsAgentVersion = scanInfo.GetLsAgentVersionFromXml();
        }

        scanInfo.ScanDate = agentScanFile.ScanDate;

        // The JSON check made during decoding is what separates the Linux or Mac path from the
        // Windows XML path.
        if (isJson)
        {
            _echoManager.SaveLinuxOrMacScan(scanInfo);
        }
        else
        {
            agentScanFile.Log($"Scanfile identified as Windows. LsAgent AssetKey:{scanInfo.AssetId}, Source: {LsAgentScanSourceMethods.GetDescription(scanInfo.AgentScanSource)}");
            _pushScanning.ProcessScanXml(scanInfo.DecompressedData, scanInfo);
        }
    }

    private static string GetAgentScanData(AgentQueueItem agentScanFile, out bool isJson)
    {
        // The decompression routine and the encoding are passed in as a delegate and a value, so
        // the item controls when and how its stored bytes are turned into text.
        var scanData = agentScanFile.GetScanData(ZippingUtils.Decompress, Encoding.UTF8);

        isJson = JsonHelper.IsJson(scanData);

        return scanData;
    }
}

internal static class AgentQueueItemExtension
{
    /// <summary>
    /// Logs to the LsAgent section for LsAgent items and to the push scanning section otherwise;
    /// only LsAgent items get the asset key and source appended, so other items log just the
    /// message followed by a period.
    /// </summary>
    public static void Log(this AgentQueueItem agentScanFile, string message, LogLevel logLevel = LogLevel.Debug1)
    {
        var logSection = agentScanFile.FromLsAgent ? LogSection.LsAgentImplementation : LogSection.PushScanningService;

        var logText = $"{message}. {(agentScanFile.FromLsAgent ?
            $"AssetKey:{agentScanFile.AssetId} Source: {LsAgentScanSourceMethods.GetDescription(agentScanFile.LsAgentScanSource)}"
            : string.Empty)}";

        LogSection(logSection, logLevel, logText);
    }
}
#pragma warning restore RCS1141
