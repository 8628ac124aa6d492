/*
 * Collects hard disk entries for the hard disk status section by running a command against the
 * scan's data source. GetData wraps whatever GetHardDisks returns in a new HardDisks result.
 * GetHardDisks deduplicates the command's records through the injected common helper and falls
 * back to an empty list. When the command yields null records, the result is therefore still
 * returned, just with no entries.
 */
using System.Threading;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.HardDisk;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class HardDiskDataProvider : ModernLinuxBaseDataProvider<HardDisks>, IUnixDataProvider
{
    private readonly IHardDiskDataCommon _hardDiskDataCommon;
    private readonly IUnixCommandFactory _unixCommandFactory;

    public HardDiskDataProvider(IUnixCommandFactory unixCommandFactory,
        IHardDiskDataCommon hardDiskDataCommon)
    {
        _unixCommandFactory = unixCommandFactory;
        _hardDiskDataCommon = hardDiskDataCommon;
    }

    public override ScannableSection Section => ScannableSection.SectionHardDiskStatus;

    public override async Task<HardDisks> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var result = new HardDisks();
        var entries = result.Entries;
        
        entries.AddRange(await GetHardDisks(scan, cancellationToken).ConfigureAwait(false));

        return result;
    }

    private async Task<List<HardDiskEntry>> GetHardDisks(UnixScan scan, CancellationToken cancellationToken)
    {
        // Only the first tuple element is used; the second value the command returns is discarded.
        var (hardDiskInfos, _) = await _unixCommandFactory.GetCommand<HardDisksWithDfTkCommand>().ExecuteCommand(
            scan.DataSource,
            scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);

        // Deduplication is skipped when the command yields null, so the common helper is never
        // handed a null list.
        hardDiskInfos = hardDiskInfos != null ? _hardDiskDataCommon.DeduplicateRecords(hardDiskInfos) : null;

        // The empty fallback lets AddRange in GetData always receive a non-null collection.
        return hardDiskInfos ?? new();
    }
}
