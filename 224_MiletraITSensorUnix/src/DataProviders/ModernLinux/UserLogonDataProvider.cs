/*
 * Fills the UserLogons section of a scan by running a single command through the injected factory
 * and copying its entries into the message's Entries collection.
 */
using Google.Protobuf.Collections;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.User;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;
using UserLogonEntry = Miletra.Discovery.Model.Proto.Sensor.Unix.UserLogonEntry;
using UserLogons = Miletra.Discovery.Model.Proto.Sensor.Unix.UserLogons;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux
{
    public class UserLogonDataProvider(
        IUnixCommandFactory unixCommandFactory)
        : ModernLinuxBaseDataProvider<UserLogons>
    {
        public override Discovery.Model.Scan.ScannableSection Section =>
            Discovery.Model.Scan.ScannableSection.UserLogons;

        public override async Task<UserLogons> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var userLogons = new UserLogons();
            var entries = userLogons.Entries;
            entries.AddRange(await GetUserLogons(scan, cancellationToken).ConfigureAwait(false));
            return userLogons;
        }

        private async Task<List<UserLogonEntry>> GetUserLogons(UnixScan scan,
            CancellationToken cancellationToken)
        {
            // Only the first tuple element is used, and the command receives the scan's data
            // source and command information.
            var (userLogonEntries, _) = await unixCommandFactory.GetCommand<UsersWithLastLogCommand>().ExecuteCommand(scan.DataSource,
                scan.BasicInfo.CommandInformation, cancellationToken);

            // A null command result becomes an empty list, so GetData returns a section with no
            // entries instead of passing null to AddRange.
            return userLogonEntries ?? [];
        }
    }
}
