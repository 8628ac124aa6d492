/*
 * Returns the contents of /etc/machine-id without trailing newlines; the shell prints nothing when
 * the file does not exist.
 */
using Microsoft.Extensions.Logging;
using System;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.System
{
    public class SystemUdiWithHalCommand : UnixCommand<string>
    {
        public SystemUdiWithHalCommand(ILogger<SystemUdiWithHalCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
        {
        }

        /// <summary>
        /// sed drops a trailing carriage return from each line, so a file with CRLF endings gives
        /// the same ID.
        /// </summary>
        public override string Command => "if [ -f /etc/machine-id ]; then cat /etc/machine-id | sed 's/\r$//';fi";

        public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
    }
}
