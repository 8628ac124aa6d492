/*
 * Builds the HardDisk section of a Solaris scan by running HardDisksWithDfkCommand from the
 * injected command factory against the scan's data source and command information. The resulting
 * entries are copied into a new HardDisks message. If the command yields no value, an empty
 * collection is returned instead.
 */
using Google.Protobuf.Collections;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.FluentResults;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.HardDisk;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;
using Miletra.IT.Sensor.Unix.Extensions;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class HardDiskDataProvider : SolarisBaseDataProvider<HardDisks>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public HardDiskDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.HardDisk;

    public override async Task<HardDisks> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        // The collection initializer appends every entry from the list to the repeated Entries
        // field.
        var collection = new HardDisks { Entries = { await GetHardDisks(scan, cancellationToken).ConfigureAwait(false) } };

        return collection;
    }

    private async Task<List<HardDiskEntry>> GetHardDisks(UnixScan scan, CancellationToken ct)
    {
        // The second element of the deconstructed result is ignored, so only the value reaches the
        // caller.
        var (resultValue, _) = await _unixCommandFactory.GetCommand<HardDisksWithDfkCommand>()
                                                       .ExecuteCommand(scan.DataSource,
                                                                       scan.BasicInfo.CommandInformation,
                                                                       ct);

        // A null value is replaced by an empty list, so an empty section is returned rather than
        // null.
        return resultValue ?? [];
    }
}
