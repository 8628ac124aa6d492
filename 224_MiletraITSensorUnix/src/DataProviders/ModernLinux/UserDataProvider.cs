/*
 * Fills the Users section of a scan from two commands obtained through the injected factory: one
 * yields a UID minimum and maximum, the other a list of user entries. Each entry whose UserId lies
 * in that range is typed Normal and every other one System, and the list is then copied into the
 * message's Entries collection.
 */
using Google.Protobuf.Collections;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.User;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;
using Miletra.IT.Sensor.Unix.Enums;
using UserEntry = Miletra.Discovery.Model.Proto.Sensor.Unix.UserEntry;
using Users = Miletra.Discovery.Model.Proto.Sensor.Unix.Users;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux
{
    public class UserDataProvider(IUnixCommandFactory unixCommandFactory)
        : ModernLinuxBaseDataProvider<Users>
    {
        public override Discovery.Model.Scan.ScannableSection Section =>
            Discovery.Model.Scan.ScannableSection.Users;

        public override async Task<Users> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var users = new Users();
            var entries = users.Entries;
            entries.AddRange(await GetUserEntries(scan, cancellationToken).ConfigureAwait(false));
            return users;
        }

        private async Task<List<UserEntry>> GetUserEntries(UnixScan scan, CancellationToken cancellationToken)
        {
            // The UID range is fetched first, and the second element of each returned tuple is
            // discarded.
            var (userUidMinMax, _) = await unixCommandFactory.GetCommand<UserUidMinMaxCommand>().ExecuteCommand(scan.DataSource,
                    scan.BasicInfo.CommandInformation, cancellationToken);

            var (userEntries, _) = await unixCommandFactory.GetCommand<UsersWithCatPasswdCommand>().ExecuteCommand(scan.DataSource,
                    scan.BasicInfo.CommandInformation, cancellationToken);

            // A null entry list yields an empty result, while a null range leaves the entries
            // untyped.
            return userEntries == null
                ? []
                : (userUidMinMax == null ? userEntries : SetUserType(userEntries, userUidMinMax!));
        }

        private static List<UserEntry> SetUserType(List<UserEntry> userEntries, Dto.UserUidMinMaxDto userUidMinMax)
        {
            foreach (var userEntry in userEntries)
            {
                // Both bounds are inclusive: with UidMin 1000 and UidMax 60000, UID 1000 is Normal
                // and UID 0 is System.
                var isUserTypeNormal = userEntry.UserId >= userUidMinMax.UidMin && userEntry.UserId <= userUidMinMax.UidMax;
                // Entries are changed in place, and the enum name is stored as a string.
                userEntry.Type = isUserTypeNormal
                    ? UserType.Normal.ToString()
                    : UserType.System.ToString();
            }

            return userEntries;
        }
    }
}
