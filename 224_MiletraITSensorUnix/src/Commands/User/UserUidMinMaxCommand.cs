/*
 * Reads the UID_MIN and UID_MAX settings from /etc/login.defs and parses them into integers.
 */
using System.Linq;
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Exceptions;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.User
{
    public class UserUidMinMaxCommand : UnixCommand<UserUidMinMaxDto>
    {
        public UserUidMinMaxCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<UserUidMinMaxCommand> logger) : base(logger, commonCommandsValidator)
        {
        }

        /// <summary>
        /// When grep finds no matching line, its non-zero exit status makes the shell print UID_MIN
        /// 5000 and UID_MAX 6000 instead.
        /// </summary>
        public override string Command => "cat /etc/login.defs | grep '^UID_M[AI][NX]';if [ $? -ne 0 ];then echo 'UID_MIN 5000';echo 'UID_MAX 6000';fi";

        public override string CommandBuilder(params string[] parameters) => parameters.First() + " -t " + 2;

        public override UserUidMinMaxDto Parse(string commandOutput)
        {
            var lines = commandOutput.Split('\n').ToList();
            // Lines beginning with "---" are discarded before the settings are searched.
            lines.RemoveAll(s => s.StartsWith("---"));
            // Keys are found case-insensitively at line start, but only the upper-case key text is
            // removed, so "UID_MIN   1000" gives "1000".
            var rawMin = lines.FirstOrDefault(s => s.StartsWith("UID_MIN", global::System.StringComparison.OrdinalIgnoreCase))?.Replace("UID_MIN", string.Empty).Trim();
            var rawMax = lines.FirstOrDefault(s => s.StartsWith("UID_MAX", global::System.StringComparison.OrdinalIgnoreCase))?.Replace("UID_MAX", string.Empty).Trim();
            // A missing key parses "0" and gives 0. Non-numeric text makes int.Parse throw, and
            // ExecuteCommand returns the default result.
            var result = new UserUidMinMaxDto
            {
                UidMin = int.Parse(rawMin ?? 0.ToString()),
                UidMax = int.Parse(rawMax ?? 0.ToString())
            };

            return result;
        }
    }
}
