/*
 * Builds the volume group section of a Unix scan from command output. GetData asks GetVolumeGroups
 * for the groups and wraps them in a VolumeGroups message. GetVolumeGroups first runs the
 * VolumeGroupsWithVgsCommand. It then runs the logical and physical volume commands and files each
 * volume under the group whose Id matches its VolumeGroupEntryId. All three commands use the same
 * data source and command information from the scan.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Volumes;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

/// <summary>
/// Registers under ScannableSection.VolumeGroups and builds on the fallback provider base.
/// </summary>
public class VolumeGroupDataProvider : FallbackBaseDataProvider<VolumeGroups>, IUnixDataProvider
{
    private readonly IUnixCommandFactory unixCommandFactory;

    public override ScannableSection Section => ScannableSection.VolumeGroups;

    public VolumeGroupDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        this.unixCommandFactory = unixCommandFactory;
    }

    public override async Task<VolumeGroups> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var volumeGroups = new VolumeGroups();
        var entries = volumeGroups.Entries;

        var volumeGroupEntries = await GetVolumeGroups(scan, cancellationToken).ConfigureAwait(false);
        entries.AddRange(volumeGroupEntries);

        return volumeGroups;
    }

    private async Task<List<VolumeGroupEntry>> GetVolumeGroups(UnixScan scan, CancellationToken cancellationToken)
    {
        var (volumeGroupEntries, exitCode) = await unixCommandFactory.GetCommand<VolumeGroupsWithVgsCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // The logical and physical volume commands run only when at least one group was found, so
        // a host without groups skips both calls.
        if (!volumeGroupEntries.IsNullOrEmpty())
        {
            var (logicalVolumes, outputCode) = await unixCommandFactory.GetCommand<LogicalVolumesWithLvsCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            var (physicalVolumes, pvsCode) = await unixCommandFactory.GetCommand<PhysicalVolumesWithPvsCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // A volume whose VolumeGroupEntryId matches no group is dropped, and a volume is added
            // to every group that shares its id.
            foreach (var volumeGroupEntry in volumeGroupEntries)
            {
                var entryLogicalVolumes = volumeGroupEntry.LogicalVolumes;
                entryLogicalVolumes.AddRange(logicalVolumes?.Where(lvEntry => lvEntry.VolumeGroupEntryId == volumeGroupEntry.Id));

                var entryPhysicalVolumes = volumeGroupEntry.PhysicalVolumes;
                entryPhysicalVolumes.AddRange(physicalVolumes?.Where(pEntry => pEntry.VolumeGroupEntryId == volumeGroupEntry.Id));
            }
        }

        // A null group result becomes an empty list, so GetData never receives null.
        return volumeGroupEntries ?? new List<VolumeGroupEntry>();
    }
}
