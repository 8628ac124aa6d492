/*
 * Collects physical hard disk entries for a Unix scan by running PhysicalHardDisksWithLsblkCommand
 * from the injected factory and copying its parsed entries into a PhysicalHardDisks message.
 */
using Google.Protobuf.Collections;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands.HardDisk;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Commands;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class PhysicalHardDiskDataProvider : FallbackBaseDataProvider<PhysicalHardDisks>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public PhysicalHardDiskDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.PhysicalDisks;

    public override async Task<PhysicalHardDisks> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var result = new PhysicalHardDisks();
        var entries = result.Entries;
        
        entries.AddRange(await GetPhysicalHardDiskEntries(scan, cancellationToken).ConfigureAwait(false));
        
        return result;
    }

    private async Task<List<PhysicalHardDiskEntry>> GetPhysicalHardDiskEntries(UnixScan scan, CancellationToken cancellationToken)
    {
        // Runs the command only once with no extra arguments, so a null or empty Item1 is not
        // retried here.
        var result = await _unixCommandFactory.GetCommand<PhysicalHardDisksWithLsblkCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // Substitutes an empty list for a null Item1, so GetData returns a PhysicalHardDisks
        // message with no entries instead of passing null to AddRange.
        return result.Item1 ?? new List<PhysicalHardDiskEntry>();
    }
}
