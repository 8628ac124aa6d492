using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.SiemensS7.Models;
using Microsoft.Extensions.Logging;

/// <summary>
/// Finds a device's rack configurations by probing subracks, then enriches each communication
/// module with details read from that module.
/// </summary>
internal sealed class SiemensS7RackProvider : IRackConfigFetcher
{

    private readonly IRackConfigReader cotpProtocol;
    private readonly IDeviceInfoScanner szlReader;
    private readonly ILogger<SiemensS7RackProvider> logger;

    public SiemensS7RackProvider(IRackConfigReader cotpProtocol, IDeviceInfoScanner szlReader, ILogger<SiemensS7RackProvider> logger)
    {
        this.cotpProtocol = cotpProtocol;
        this.szlReader = szlReader;
        this.logger = logger;
    }

    public async Task<Result<List<RackConfig>>> FetchRackConfigsAsync(
        ConnectionInfo connection,
        bool useTls,
        string deviceId,
        CancellationToken cancellationToken)
    {
        // Module details are read only after a rack list exists, since each module read is
        // addressed by that rack's index and the module's index.
        var xNetResult = await FetchXNetConfigurationsAsync(connection, useTls, cancellationToken);
        if (xNetResult.IsSuccess)
        {
            var warnings = await FetchRackInformation(xNetResult.Value, connection, deviceId, cancellationToken);
            return Result.Ok(xNetResult.Value).WithWarnings(warnings);
        }
        // On failure the probe's reasons are kept as warnings, so the caller sees why every
        // subrack attempt failed.
        return Result.Fail<List<RackConfig>>("Protocol failed to read x net configurations").WithWarnings(xNetResult.Reasons);
    }

    /// <summary>
    /// Enriches the xnetconfig with information about the rack and modules present on the device
    /// </summary>
    /// <param name="xNetConfigResult"></param>
    /// <param name="connection"></param>
    /// <param name="deviceId"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<List<IReason>> FetchRackInformation(List<RackConfig> xNetConfigResult, ConnectionInfo connection, string deviceId, CancellationToken cancellationToken)
    {

        List<IReason> newReasons = [];
        foreach (var xNetConfig in xNetConfigResult)
        {
            // Only modules whose name contains "CP" are read; a null name counts as no match
            // rather than throwing.
            foreach (var module in xNetConfig.Modules.Where(m => m.DeviceName?.Contains("CP") ?? false))
            {
                // The scope tags every log line from this module's read with its rack and module
                // index, so repeated reads in the loop can be told apart.
                using var _ = logger.BeginScope(new Dictionary<string, object>
                {
                    { "Location", $"{xNetConfig.RackIndex} {module.ModuleIndex}" }
                });
                var result = await this.szlReader.ScanDeviceInfoAsync(connection, RackConfigRules.CreateInstanceFromModuleAddress(xNetConfig.RackIndex, module.ModuleIndex), cancellationToken);
                // A failed module read is not fatal: the module keeps its existing data and only
                // the warnings are collected.
                if (result.IsSuccess)
                {
                    module.InheritDeviceInfo(result.Value, deviceId);
                }
                newReasons.AddRange(result.Warnings);
            }
        }

        return newReasons;
    }


    /// <summary>
    /// Fetch the x net configuration of the device
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="useTls"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<Result<List<RackConfig>>> FetchXNetConfigurationsAsync(
        ConnectionInfo connection,
        bool useTls,
        CancellationToken cancellationToken)
    {
        logger.LogDebug("Fetching x net configurations");
        List<RackConfig>? result = null;
        var warnings = new List<IWarning>();
        // Subracks 2 through 16 are tried in order and the loop stops at the first success; for
        // example, if 2 and 3 fail and 4 succeeds, 5 to 16 are never queried.
        for (ushort subrackIndex = 2; result == null && subrackIndex <= 16; subrackIndex++)
        {
            var localId = RackConfigRules.CreateInstanceFromModuleAddress(0, subrackIndex);
            var getStateResult = await cotpProtocol.ReadRackConfigsAsync(
                 connection,
                 localId,
                 useTls,
                 cancellationToken);
            if (getStateResult.IsSuccess)
            {
                result = getStateResult.Value;
            }
            // Warnings from every attempt are kept, including the failed ones before the success.
            warnings.AddRange(getStateResult.Warnings);
        }

        return result != null ? Result.Ok(result).WithWarnings(warnings) : Result.Fail<List<RackConfig>>("Unsolicited reply received from other subrack").WithWarnings(warnings);
    }
}
