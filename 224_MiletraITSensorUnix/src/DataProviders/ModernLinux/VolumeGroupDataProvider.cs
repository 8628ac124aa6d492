/*
 * Collects the host's volume groups for a Unix scan by running the volume group command through
 * the command factory. It then runs the logical volume and physical volume commands, but only if
 * at least one group came back. Each logical and physical volume is attached to the group with the
 * same VgName. A null group result yields an empty section.
 */
using Google.Protobuf.Collections;

using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Volumes;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class VolumeGroupDataProvider(IUnixCommandFactory unixCommandFactory) : ModernLinuxBaseDataProvider<VolumeGroups>, IUnixDataProvider
{
    public override ScannableSection Section => ScannableSection.VolumeGroups;

    public override async Task<VolumeGroups> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var volumeGroups = new VolumeGroups();

        var volumeGroupEntries = await GetVolumeGroupEntries(scan, cancellationToken).ConfigureAwait(false);

        volumeGroups.Entries.AddRange(volumeGroupEntries);
        return volumeGroups;
    }

    private async Task<List<VolumeGroupEntry>> GetVolumeGroupEntries(UnixScan scan, CancellationToken ct)
    {
        // The second element of the command's result tuple is discarded, and only the parsed
        // entries are used.
        var (volumeGroupEntries, _) = await unixCommandFactory.GetCommand<VolumeGroupsWithVgsCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct).ConfigureAwait(false);

        // When no groups were found, the two further commands are never run, because no group
        // exists for their entries to attach to.
        if (!volumeGroupEntries.IsNullOrEmpty())
        {
            var (logicalVolumes, _) = await unixCommandFactory.GetCommand<LogicalVolumesWithLvsCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct).ConfigureAwait(false);
            var (physicalVolumes, _) = await unixCommandFactory.GetCommand<PhysicalVolumesWithPvsCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct).ConfigureAwait(false);

            foreach (var volumeGroup in volumeGroupEntries)
            {
                // A null result from either command leaves every group's list empty. Entries whose
                // VgName matches no group are dropped.
                volumeGroup.LogicalVolumes.AddRange(logicalVolumes?.Where(lvg => lvg.VgName == volumeGroup.VgName) ?? Enumerable.Empty<LogicalVolumeEntry>());
                volumeGroup.PhysicalVolumes.AddRange(physicalVolumes?.Where(pvg => pvg.VgName == volumeGroup.VgName) ?? Enumerable.Empty<PhysicalVolumeEntry>());
            }
        }

        // Turns a null result into an empty list, so the AddRange in GetData never receives null.
        return volumeGroupEntries ?? new List<VolumeGroupEntry>();
    }
}
