/*
 * Builds the Users section of a Unix scan by running the UsersWithCatPasswdCommand and, when a UID
 * range is also returned, setting each entry's Type to Normal or System. GetData creates the Users
 * message and appends the entries from GetUsersWithCatPasswd. That helper runs the UID range
 * command first and the passwd command second, both against the scan's data source and command
 * information. A null passwd result becomes an empty list, and a null range leaves each Type as
 * the command produced it.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.Collections;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.User;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Enums;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback
{
    public class UserDataProvider : FallbackBaseDataProvider<Users>, IUnixDataProvider, IDataProvider<UnixScan>
    {
        private readonly IUnixCommandFactory _unixCommandFactory;

        public UserDataProvider(IUnixCommandFactory unixCommandFactory)
        {
            _unixCommandFactory = unixCommandFactory;
        }

        public override ScannableSection Section => ScannableSection.Users;

        public override async Task<Users> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var users = new Users();
            RepeatedField<UserEntry> usersData = users.Entries;

            var userEntries = await GetUsersWithCatPasswd(scan, cancellationToken)
                .ConfigureAwait(false);

            usersData.AddRange(userEntries);

            return users;
        }

        private async Task<List<UserEntry>> GetUsersWithCatPasswd(UnixScan scan, CancellationToken cancellationToken)
        {
            // Only the first element of each returned tuple is used; the second is discarded, so
            // it never affects the result.
            var (uidMinMax, _) = await _unixCommandFactory.GetCommand<UserUidMinMaxCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            var (passwdUsers, _) = await _unixCommandFactory.GetCommand<UsersWithCatPasswdCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // Substituting an empty list means GetData always receives a list, and AddRange then
            // adds nothing.
            var passwdUsersList = passwdUsers ?? [];

            return uidMinMax == null ? passwdUsersList : AddUserType(passwdUsersList, uidMinMax);
        }

        /// <summary>
        /// Changes the entries in place and returns the same list instance, not a copy.
        /// </summary>
        private static List<UserEntry> AddUserType(List<UserEntry> passwdUsersList,
            UserUidMinMaxDto uidLoginMinMax)
        {
            foreach (UserEntry user in passwdUsersList)
            {
                // Both bounds are inclusive: with UidMin 1000 and UidMax 60000, UID 1000 is
                // Normal, while 999 and 60001 are System.
                bool isRegularUser = user.UserId >= uidLoginMinMax.UidMin &&
                                      user.UserId <= uidLoginMinMax.UidMax;

                // Type is stored as the enum member's name string.
                user.Type = isRegularUser ? UserType.Normal.ToString() : UserType.System.ToString();
            }

            return passwdUsersList;
        }
    }
}
