/*
 * Fills the optical drive section of a Unix scan by trying several command sources in turn and
 * keeping the first that yields any entries. GetData wraps the result of
 * GetOpticalDriveWithHwinfo, which runs hwinfo, then hwinfo with the extended listing, then lshw,
 * and finally HAL. Each later stage runs only when the earlier ones produced a null or empty list.
 * The HAL stage first lists drive names, then queries each drive's properties one command at a
 * time.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.OpticalDrive;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class OpticalDriveDataProvider(IUnixCommandFactory unixCommandFactory) : FallbackBaseDataProvider<OpticalDrives>
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;
    public override ScannableSection Section { get => ScannableSection.OpticalDriveEntries; }

    /// <summary>
    /// Entries are never given null, because the helper turns a null result into an empty list.
    /// </summary>
    public override async Task<OpticalDrives> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var section = new OpticalDrives();
        section.Entries.AddRange(await GetOpticalDriveWithHwinfo(scan, cancellationToken).ConfigureAwait(false));
        return section;
    }

    private async Task<List<OpticalDriveEntry>> GetOpticalDriveWithHwinfo(UnixScan scan,
        CancellationToken cancellationToken)
    {
        // Exit codes are discarded here, so only an empty or null list triggers the next fallback.
        var (opticalDrives, _) = await _unixCommandFactory
            .GetCommand<OpticalDrivesWithHwinfoCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // Runs the same hwinfo command again with the ListExtended parameter when the plain
        // listing found nothing.
        if (opticalDrives.IsNullOrEmpty())
        {
            (opticalDrives, _) = await _unixCommandFactory
                .GetCommand<OpticalDrivesWithHwinfoCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                    AdditionalCommandParameter.ListExtended);
        }

        if (opticalDrives.IsNullOrEmpty())
        {
            (opticalDrives, _) = await _unixCommandFactory
                .GetCommand<OpticalDrivesWithLshwCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        }

        // HAL is tried only when the scan's basic info reports it as available, so a host without
        // HAL whose earlier commands all fail ends with an empty list.
        if (opticalDrives.IsNullOrEmpty() && scan.BasicInfo.IsHalAvailable)
        {
            opticalDrives = await GetOpticalDriveWithHal(scan, cancellationToken);
        }

        // Only the command results can be null here, since the HAL helper always returns a list.
        return opticalDrives ?? [];
    }

    private async Task<List<OpticalDriveEntry>> GetOpticalDriveWithHal(UnixScan scan, CancellationToken cancellationToken)
    {
        var (halOpticalDisks, _) = await _unixCommandFactory
            .GetCommand<OpticalDriveNamesWithHalFindByPropertyCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        var opticalDriveEntries = new List<OpticalDriveEntry>();
        // When no drive names come back, the loop is skipped and an empty list is returned.
        if (halOpticalDisks != null)
        {
            foreach (var opticalDisk in halOpticalDisks)
            {
                // Five queries run in sequence for each drive, each passing the drive name as an
                // extra argument. The entry is added whatever each query returns.
                OpticalDriveEntry entry = new();
                // vendor
                (entry.Vendor, var vendorExitCode) = await _unixCommandFactory
                    .GetCommand<OpticalDriveVendorWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, opticalDisk);
                // Path
                (entry.Path, var pathExitCode) = await _unixCommandFactory
                    .GetCommand<OpticalDrivePathWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, opticalDisk);
                // product
                (entry.Product, var productExitCode) = await _unixCommandFactory
                    .GetCommand<OpticalDriveProductWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, opticalDisk);
                // Bus
                (entry.Bus, _) = await _unixCommandFactory
                    .GetCommand<OpticalDriveBusWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, opticalDisk);
                // Mount
                (entry.Mount, _) = await _unixCommandFactory
                    .GetCommand<OpticalDriveMountWithHalGetPropertyCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, opticalDisk);

                opticalDriveEntries.Add(entry);
            }
        }
        return opticalDriveEntries;
    }
}
