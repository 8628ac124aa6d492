/*
 * Builds the physical hard disk part of a Unix scan by running PhysicalHardDisksWithLsblkCommand
 * from the injected command factory against the scan's data source and command information.
 * GetData creates a new PhysicalHardDisks message and appends whatever entries
 * GetLsblkLogicalDisks returns. Its result is never null.
 */
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.HardDisk;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class PhysicalHardDiskDataProvider(IUnixCommandFactory unixCommandFactory) 
    : ModernLinuxBaseDataProvider<Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalHardDisks>
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;

    /// <summary>
    /// This provider is reported under the HardDiskParition section value as the enum spells it.
    /// </summary>
    public override ScannableSection Section => ScannableSection.HardDiskParition;

    public override async Task<Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalHardDisks> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var data = new Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalHardDisks();
        var logicalDisks = data.Entries;

        logicalDisks.AddRange(await GetLsblkLogicalDisks(scan, cancellationToken).ConfigureAwait(false));

        return data;
    }

    private async Task<List<Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalHardDiskEntry>> GetLsblkLogicalDisks(UnixScan scan, CancellationToken cancellationToken)
    {
        var result = await _unixCommandFactory
           .GetCommand<PhysicalHardDisksWithLsblkCommand>()
           .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // Item1 of the command's result tuple holds the parsed entries; a null there becomes an
        // empty list, so GetData always has a list to add.
        return result.Item1 ?? [];
    }
}
