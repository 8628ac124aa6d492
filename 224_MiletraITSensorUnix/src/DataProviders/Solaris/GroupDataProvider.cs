/*
 * Builds the Group section of a Solaris scan by running GroupsWithCatGroupCommand from the
 * injected command factory against the scan's data source and command information. The returned
 * entries are copied into a new Groups message. If the command yields no value, the message is
 * still returned, just with no entries.
 */
using System.Collections.Immutable;
using Google.Protobuf.Collections;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.FluentResults;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Group;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;
using Miletra.IT.Sensor.Unix.Extensions;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class GroupDataProvider : SolarisBaseDataProvider<Groups>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public GroupDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.Group;

    public override async Task<Groups> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        // The collection initializer adds every returned entry to the repeated Entries field in
        // one step.
        var groupCollection = new Groups { Entries = { await GetGroups(scan, cancellationToken).ConfigureAwait(false) } };

        return groupCollection;
    }

    private async Task<List<GroupEntry>> GetGroups(UnixScan scan, CancellationToken ct)
    {
        // Only the value half of the command result is kept; the second element is discarded.
        var (resultValue, _) = await _unixCommandFactory.GetCommand<GroupsWithCatGroupCommand>()
                                                       .ExecuteCommand(scan.DataSource,
                                                                       scan.BasicInfo.CommandInformation,
                                                                       ct);

        // A null value becomes an empty list, so the add in GetData never receives null.
        return resultValue ?? [];
    }
}
