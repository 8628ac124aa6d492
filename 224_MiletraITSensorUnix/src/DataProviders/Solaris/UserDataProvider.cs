/*
 * Supplies the Users section for Solaris scans by running a user-listing command from the command
 * factory and returning its user entries. GetData only awaits GetUsers, which runs the command
 * against the scan's data source and command information.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.User;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class UserDataProvider(IUnixCommandFactory unixCommandFactory) : SolarisBaseDataProvider<List<UserEntry>>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;
    /// <summary>
    /// Ties this provider to the Users section of a scan.
    /// </summary>
    public override ScannableSection Section => ScannableSection.Users;

    public override async Task<List<UserEntry>> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        return await GetUsers(scan, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
    }

    private async Task<List<UserEntry>> GetUsers(UnixScan scan, CancellationToken cancellationToken)
    {
        // The command returns a tuple, and only its first element (the user list) is used here.
        var (list, _) = await _unixCommandFactory.GetCommand<UsersWithCatPasswdCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        // A null list becomes an empty list, so callers always get a non-null collection.
        return list ?? [];
    }
}
