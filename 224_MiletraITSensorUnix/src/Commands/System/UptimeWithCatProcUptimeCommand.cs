/*
 * Reads the system uptime in whole seconds from /proc/uptime.
 */
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.System
{
    public class UptimeWithCatProcUptimeCommand : UnixCommand<long>
    {
        public UptimeWithCatProcUptimeCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<UptimeWithCatProcUptimeCommand> logger) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => "cat /proc/uptime";

        public override long Parse(string commandOutput)
        {
            // The first field is cut at its first '.', so "12345.67 54321.00" gives 12345. An
            // unparsable or non-positive value returns 0.
            if (long.TryParse(commandOutput.Trim().Split('.')[0], out var uptime))
            {
                if (uptime > 0)
                {
                    return uptime;
                }
            }

            return 0;
        }
    }
}
