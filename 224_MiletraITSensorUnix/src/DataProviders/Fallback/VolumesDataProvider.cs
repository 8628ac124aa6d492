/*
 * Builds the volumes section of a Unix scan from HAL queries run as remote commands. GetData
 * creates an empty Volumes message and appends whatever GetVolumes returns, which is an empty list
 * unless the scan's basic info reports HAL as available. GetVolumesWithHal runs one command to
 * list volume names, then runs per-volume property commands for type, size, mounted state and
 * label. It runs two more, for path and mount point, only when the mounted value is the string
 * "true". Every command uses the scan's data source, its command information and the shared
 * cancellation token, and only Item1 of each result is read.
 */
using Google.Protobuf.Collections;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Volumes;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class VolumesDataProvider : FallbackBaseDataProvider<Volumes>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public VolumesDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.VOLUMES;

    public override async Task<Volumes> GetData(
        UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var volumes = new Volumes();
        // Entries is the message's repeated field, so AddRange appends the gathered entries to it
        // in their original order.
        var entries = volumes.Entries;
        var volumeEntries = await GetVolumes(scan, cancellationToken).ConfigureAwait(false);
        entries.AddRange(volumeEntries);

        return volumes;
    }

    private async Task<List<VolumeEntry>> GetVolumes(UnixScan scan, CancellationToken cancellationToken)
    {
        var volumeEntries = new List<VolumeEntry>();

        // When HAL is not reported as available, no command runs and the section is returned with
        // zero entries.
        if (scan.BasicInfo.IsHalAvailable)
        {
            volumeEntries = await GetVolumesWithHal(scan, cancellationToken).ConfigureAwait(false);
        }

        return volumeEntries;
    }

    public async Task<List<VolumeEntry>> GetVolumesWithHal(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var output2_ = await _unixCommandFactory
            .GetCommand<VolumeNamesWithHalFindByPropertyCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        var compiledOutput = new List<VolumeEntry>();

        // A null list of names gives an empty result rather than an exception.
        if (output2_.Item1 is not null)
        {
            foreach (var volume in output2_.Item1)
            {
                var entry = new VolumeEntry();

                // All commands for a volume are awaited one after another: for 3 volumes with 2
                // mounted, that is 1 + 3 × 4 + 2 × 2 = 17 sequential commands.
                var output3_ = await _unixCommandFactory
                    .GetCommand<VolumeTypeWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, volume);

                entry.Type = output3_.Item1;

                var output4_ = await _unixCommandFactory
                    .GetCommand<VolumeSizeWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, volume);

                entry.Size = output4_.Item1;

                var output5_ = await _unixCommandFactory
                    .GetCommand<VolumeMountedWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, volume);

                entry.Mounted = output5_.Item1;

                var output6_ = await _unixCommandFactory
                    .GetCommand<VolumeLabelWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, volume);

                entry.Label = output6_.Item1;

                // This is an exact, case-sensitive string match, so values such as "True", "1" or
                // null leave Path and MountPoint at their defaults.
                if (entry.Mounted == "true")
                {
                    var output7_ = await _unixCommandFactory
                        .GetCommand<VolumePathWithHalGetPropertyCommand>()
                        .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, volume);

                    entry.Path = output7_.Item1;

                    var output8_ = await _unixCommandFactory
                        .GetCommand<VolumeMountPointWithHalGetPropertyCommand>()
                        .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, volume);

                    entry.MountPoint = output8_.Item1;
                }

                // The entry is added even when some property commands returned no value.
                compiledOutput.Add(entry);
            }
        }

        return compiledOutput;
    }
}
