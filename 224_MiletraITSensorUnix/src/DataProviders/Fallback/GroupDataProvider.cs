/*
 * Builds the Groups section of a Unix scan from one command that reads the group file on the
 * target, with no second command to fall back on. GetData adds the entries from GetEntries to the
 * Entries collection of a new Groups instance.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.OsScanner.DataProviders;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Group;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;
public class GroupDataProvider(IUnixCommandFactory unixCommandFactory) : FallbackBaseDataProvider<Groups>, IUnixDataProvider, IDataProvider<UnixScan>
{
    public override Miletra.Discovery.Model.Scan.ScannableSection Section => Miletra.Discovery.Model.Scan.ScannableSection.Groups;

    public override async Task<Groups> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var result = new Groups();
        var entries = result.Entries;
        // The entries are added to the collection the result already owns rather than assigned, so
        // Groups needs no settable list.
        entries.AddRange(await GetEntries(scan, cancellationToken).ConfigureAwait(false));
        return result;
    }

    private async Task<List<GroupEntry>> GetEntries(UnixScan scan, CancellationToken ct)
    {
        //Try with cat /etc/group
        var catGroupCommand = unixCommandFactory.GetCommand<GroupsWithCatGroupCommand>();
        var (groups, returnCode) = await catGroupCommand.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct);

        // A null parse result becomes an empty list, so the section is still returned, just with
        // no entries.
        return groups ?? [];
    }
}
