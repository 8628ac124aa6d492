/*
 * Builds the UserLogon section of a Unix scan from a single run of the UsersWithLastLogCommand.
 * GetData creates the UserLogons message and appends whatever GetUsersWithLastLogContent returns.
 * That helper runs the command against the scan's data source and command information and discards
 * the second tuple element. A null result becomes an empty list, so the section is returned with
 * zero entries.
 */
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.User;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Dto;
using System.Collections.Generic;
using System;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback
{
    public class UserLogonDataProvider : FallbackBaseDataProvider<UserLogons>, IUnixDataProvider, IDataProvider<UnixScan>
    {
        private readonly IUnixCommandFactory _unixCommandFactory;

        public UserLogonDataProvider(IUnixCommandFactory unixCommandFactory)
        {
            _unixCommandFactory = unixCommandFactory;
        }

        public override ScannableSection Section => ScannableSection.UserLogon;

        public override async Task<UserLogons> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var userLogons = new UserLogons();
            // Entries is the message's own repeated field, so adding to it fills the returned
            // message directly.
            var userLogonData = userLogons.Entries;

            var userLogonEntries = await GetUsersWithLastLogContent(scan, cancellationToken)
                .ConfigureAwait(false);

            userLogonData.AddRange(userLogonEntries);

            return userLogons;
        }

        private async Task<List<UserLogonEntry>> GetUsersWithLastLogContent(UnixScan scan, CancellationToken cancellationToken)
        {
            var (lastLogonUsers, _) = await _unixCommandFactory.GetCommand<UsersWithLastLogCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // Entries pass through unchanged; no filtering, ordering or deduplication happens
            // here.
            return lastLogonUsers ?? new List<UserLogonEntry>();
        }
    }
}
