/*
 * Returns the MemTotal value from /proc/meminfo, taken after the ':' separator, as text with
 * whatever unit the file prints.
 */
using System.Linq;
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;

namespace Miletra.IT.Sensor.Unix.Commands.System
{
    public class TotalMemoryWithCatProcMeminfoCommand : UnixCommand<string>
    {
        public TotalMemoryWithCatProcMeminfoCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<TotalMemoryWithCatProcMeminfoCommand> logger) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => "cat /proc/meminfo | grep MemTotal";

        /// <summary>
        /// grep has already filtered the output down to MemTotal lines. The value is passed on as a
        /// string, with no numeric conversion.
        /// </summary>
        public override string Parse(string commandOutput) => ParsingUtility.FindValue(commandOutput.Split('\n').ToList(), "MemTotal", ':');
    }
}
