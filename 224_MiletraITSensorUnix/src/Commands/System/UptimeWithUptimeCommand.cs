/*
 * Parses the human-readable text of the uptime command into seconds. Parse cuts out the part
 * between " up " and the user count, and ConvertUptime turns forms such as "3 days,  4:05", "45
 * min" or "4:05" into a number. A conversion failure throws FormatException, which the base
 * ExecuteCommand catches and logs, returning the default result.
 */
using System ;
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.System
{
    public class UptimeWithUptimeCommand : UnixCommand<long>
    {
        public UptimeWithUptimeCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<UptimeWithUptimeCommand> logger) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => "uptime";

        public override long Parse(string commandOutput)
        {
            // Both markers are located with ordinal search. The end marker matches only the exact
            // text " user, ".
            var startIndex = commandOutput.IndexOf(" up ", StringComparison.Ordinal);
            var endIndex = commandOutput.IndexOf(" user, ", StringComparison.Ordinal);

            // Returns 0 when a marker is missing or when nothing would remain between " up " and
            // the four characters before the end marker.
            if (startIndex < 0 || endIndex < 4 || endIndex - 4 <= startIndex + 3)
            {
                return 0;
            }

            // Drops the four characters before " user, " (the count and the preceding separator)
            // and everything after them, then " up" and the leading spaces. For example "10:15:01
            // up 3 days,  4:05,  1 user, ..." becomes "3 days,  4:05".
            commandOutput = commandOutput.Remove(endIndex - 4).TrimEnd(',', ' ');
            commandOutput = commandOutput.Substring(startIndex + 3).TrimStart(' ');
            return ConvertUptime(commandOutput);
        }

        /// <summary>
        /// Each unit is cut off by removing from one character before it, which takes the space
        /// that separates it from its number. The pieces are then parsed with Convert.ToInt32,
        /// which accepts surrounding whitespace. The total is days*86400 + hours*3600 + minutes*60
        /// + seconds.
        /// </summary>
        public static long ConvertUptime(string input)
        {
            string[] subStrings;
            var days = 0;
            var hours = 0;
            var minutes = 0;
            var seconds = 0;

            var indexOfDay = input.IndexOf("day", StringComparison.InvariantCultureIgnoreCase);
            if (indexOfDay != -1)
            {
                // With days present, the text before the first comma holds the day count and the
                // text after it holds minutes, seconds or "h:mm". For example "3 days,  4:05"
                // gives 3 days, 4 hours and 5 minutes, which is 273900 seconds.
                subStrings = input.Split(',');
                subStrings[0] = subStrings[0].Remove(indexOfDay - 1);
                days = Convert.ToInt32(subStrings[0]);

                var indexOfMinute = subStrings[1].IndexOf("min", StringComparison.InvariantCultureIgnoreCase);

                if (indexOfMinute != -1)
                {
                    subStrings[1] = subStrings[1].Remove(indexOfMinute - 1);
                    minutes = Convert.ToInt32(subStrings[1]);
                }

                var indexOfSecond = subStrings[1].IndexOf("sec", StringComparison.InvariantCultureIgnoreCase);
                if (indexOfSecond != -1)
                {
                    subStrings[1] = subStrings[1].Remove(indexOfSecond - 1);
                    seconds = Convert.ToInt32(subStrings[1]);
                }

                // With no colon, only the minutes or seconds found above count; "3 days, 10 min"
                // gives 259200 + 600 = 259800.
                var indexOfColon = subStrings[1].IndexOf(':');

                if (indexOfColon == -1)
                {
                    return days * 24 * 60 * 60 + hours * 60 * 60 + minutes * 60 + seconds;
                }
                var uptime = subStrings[1].Split(':');
                hours = Convert.ToInt32(uptime[0]);
                minutes = Convert.ToInt32(uptime[1]);
                return days * 24 * 60 * 60 + hours * 60 * 60 + minutes * 60 + seconds;
            }

            // Without days, the whole input is one unit: "45 min" gives 2700, and "4:05" gives
            // 4*3600 + 5*60 = 14700.
            var indexOfMinute2 = input.IndexOf("min", StringComparison.InvariantCultureIgnoreCase);

            if (indexOfMinute2 != -1)
            {
                minutes = Convert.ToInt32(input.Remove(indexOfMinute2 - 1));
            }

            var indexOfSecond2 = input.IndexOf("sec", StringComparison.InvariantCultureIgnoreCase);
            if (indexOfSecond2 != -1)
            {
                seconds = Convert.ToInt32(input.Remove(indexOfSecond2 - 1));
            }

            var indexOfColon2 = input.IndexOf(':');

            if (indexOfColon2 == -1)
            {
                return days * 24 * 60 * 60 + hours * 60 * 60 + minutes * 60 + seconds;
            }
            var uptime2 = input.Split(':');
            hours = Convert.ToInt32(uptime2[0]);
            minutes = Convert.ToInt32(uptime2[1]);
            return days * 24 * 60 * 60 + hours * 60 * 60 + minutes * 60 + seconds;
        }
    }
}
