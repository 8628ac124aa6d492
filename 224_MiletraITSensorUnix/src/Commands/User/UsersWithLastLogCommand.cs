using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Google.Protobuf.WellKnownTypes;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.User;

/// <summary>
/// Get all the users from lastlog (latest login timestamp)
/// </summary>
public class UsersWithLastLogCommand : UnixCommand<List<UserLogonEntry>>
{
    public UsersWithLastLogCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<UsersWithLastLogCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    /// <summary>
    /// Command
    /// </summary>
    public override string Command => "lastlog";

    public override List<UserLogonEntry> Parse(string commandOutput)
    {
        var lines = commandOutput.Split('\n').ToList();
        lines.RemoveAll(line => line == "");
        // Drops the header row; empty output after blank removal makes RemoveAt(0) throw.
        lines.RemoveAt(0);

        var userLogonEntries = new List<UserLogonEntry>();
        foreach (var line in lines)
        {
            // User name is the leading run of word characters; each regex gets a three-second
            // timeout.
            var userNameMatch = Regex.Match(line, @"^\w+", RegexOptions.None, TimeSpan.FromSeconds(3));
            // Without an anchor this matches the first word in the line, the same start as the
            // user name.
            var portMatch = Regex.Match(line, @"\w+", RegexOptions.None, TimeSpan.FromSeconds(3));
            var ipMatch = Regex.Match(line, @"\d+\.\d+\.\d+\.\d+", RegexOptions.None, TimeSpan.FromSeconds(3));

            var portStartIndex = userNameMatch.Index + userNameMatch.Length;
            // Port spans from the end of the user name up to the IP address, or up to the
            // portMatch index when no IP is found; that index is normally zero, giving a negative
            // length that Substring rejects.
            var portLength = (String.IsNullOrWhiteSpace(ipMatch.Value) ? portMatch.Index : ipMatch.Index) - portStartIndex;

            var portValue = line.Substring(portStartIndex, portLength);

            var logonEntry = new UserLogonEntry
            {
                UserName = userNameMatch.Value,
                Port = portValue.Trim(),
                IpAddress = ipMatch.Value,
                LogonTime = Timestamp.FromDateTime(ParseDateTimeSlashSeparator(portMatch.Value).SetKind(DateTimeKind.Utc))
            };

            userLogonEntries.Add(logonEntry);
        }

        return userLogonEntries;
    }

    /// <summary>
    /// Parse the date.  This method will parse the last logon date even with different locales.
    /// Ex. lastlog -u for Russian will have the date as:  05.апр.22 11:31:10 +0300 2023
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static DateTime ParseDateTimeSlashSeparator(string value)
    {
        //Important:  value will have "05.апр.22 11:31:10 +0300 2023" as the default string
        //Needs to be reformatted as "05.апр.2022 11:31:10 +0300" so the format can be read.
        string dateOnly = Regex.Replace(value, @"[\d]{2}(\.)[^. ]+\1[\d]{2}(?!\d)", "$&20", RegexOptions.None, TimeSpan.FromSeconds(3));
        // Every culture is tried so localized month abbreviations parse; the first match wins.
        var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
        foreach (var cultureInfo in cultures)
        {
            if (DateTimeOffset.TryParseExact(dateOnly, "dd.MMM.yyyy HH:mm:ss zzz", cultureInfo, DateTimeStyles.None, out var dateTimeOffset))
            {
                // Returns the clock time as written, dropping the offset.
                return dateTimeOffset.DateTime;
            }
        }
        throw new ArgumentException("Date could not be parsed: " + value);
    }
}
