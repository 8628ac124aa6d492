/*
 * Collects hard-disk entries for a Unix scan by running a fixed chain of disk-listing commands
 * from the command factory, stopping at the first that yields any entries. Each command gets the
 * scan's data source and command information, and only the first element of its result tuple is
 * used. The surviving list goes through the shared deduplication service and is then wrapped in a
 * HardDisks message. If every command yields nothing, the section comes back with no entries
 * rather than null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ByteSizeLib;
using Google.Protobuf.Collections;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.HardDisk;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Extensions;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class HardDiskDataProvider : FallbackBaseDataProvider<HardDisks>, IUnixDataProvider
{
    private readonly IHardDiskDataCommon _hardDiskDataCommon;
    private readonly IUnixCommandFactory _unixCommandFactory;

    public HardDiskDataProvider(IUnixCommandFactory unixCommandFactory, IHardDiskDataCommon hardDiskDataCommon)
    {
        _unixCommandFactory = unixCommandFactory;
        _hardDiskDataCommon = hardDiskDataCommon;
    }

    public override ScannableSection Section => ScannableSection.Harddisks;

    public override async Task<HardDisks> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var hardDisks = new HardDisks();
        var entries = hardDisks.Entries;
        // The helper never returns null, so AddRange always gets a list, possibly an empty one.
        entries.AddRange(await GetHardDisksFromDfTk(scan, cancellationToken).ConfigureAwait(false));

        return hardDisks;
    }

    /// <summary>
    /// Tries six commands in a fixed order, each run only if all earlier ones gave null or an empty
    /// list. For example, if the first returns an empty list and the second returns three entries,
    /// the remaining four never run.
    /// </summary>
    private async Task<List<HardDiskEntry>> GetHardDisksFromDfTk(UnixScan scan, CancellationToken cancellationToken)
    {
        var result = await _unixCommandFactory
            .GetCommand<HardDisksWithDfTkCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // Only the first tuple element is read; the second is ignored here.
        var disks = result.Item1;

        // A null list and an empty list both count as failure, so both lead on to the next
        // command.
        if (disks.IsNullOrEmpty())
        {
            var dfResult = await _unixCommandFactory
                .GetCommand<HardDisksWithDfkCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            disks = dfResult.Item1;
        }

        if (disks.IsNullOrEmpty())
        {
            var dflResult = await _unixCommandFactory
                .GetCommand<HardDisksWithDflCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            disks = dflResult.Item1;
        }

        if (disks.IsNullOrEmpty())
        {
            var dfPKklTResult = await _unixCommandFactory
                .GetCommand<HardDisksWithDfPkCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            disks = dfPKklTResult.Item1;
        }


        if (disks.IsNullOrEmpty())
        {
            var dfgResult = await _unixCommandFactory
                .GetCommand<HardDisksWithDfgCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            disks = dfgResult.Item1;
        }

        if (disks.IsNullOrEmpty())
        {
            var bdfResult = await _unixCommandFactory
                .GetCommand<HardDisksWithBdfCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            disks = bdfResult.Item1;
        }

        // The last command's result may still be empty; deduplication then runs on an empty list
        // and only a null result skips it.
        if (disks != null)
        {
            disks = _hardDiskDataCommon.DeduplicateRecords(disks);
        }

        // If the last command yields null, callers get an empty list instead.
        return disks ?? new List<HardDiskEntry>();
    }
}
