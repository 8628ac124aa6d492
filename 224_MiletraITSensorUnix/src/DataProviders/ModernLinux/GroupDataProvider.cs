/*
 * Fills the groups section of a Unix scan. GetData builds an empty Groups message and appends the
 * group entries that the private helper gets by running one command from the injected factory
 * against the scan's data source and command information.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Group;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class GroupDataProvider : ModernLinuxBaseDataProvider<Groups>
{
    private readonly IUnixCommandFactory commandFactory;

    public GroupDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        commandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.Groups;

    public override async Task<Groups> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        Groups groups = new Groups();
        groups.Entries.AddRange(await GetGroups(scan, cancellationToken).ConfigureAwait(continueOnCapturedContext: false));
        return groups;
    }

    private async Task<List<GroupEntry>> GetGroups(UnixScan scan, CancellationToken cancellationToken)
    {
        (List<GroupEntry>, int?) tuple = await commandFactory.GetCommand<GroupsWithCatGroupCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        // The nullable int in the command's result is dropped. A null list part is replaced by an
        // empty list, so GetData always appends from a list and the message can end up with zero
        // entries.
        return tuple.Item1 ?? new List<GroupEntry>();
    }
}
