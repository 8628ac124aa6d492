/*
 * Reads total_memory from the output of the xl info tool and appends a megabyte unit to it.
 */
using System.Linq;
using Microsoft.Extensions.Logging;
using System;
using System.Numerics;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;

namespace Miletra.IT.Sensor.Unix.Commands.System
{
    public class TotalMemoryWithXlInfoCommand : UnixCommand<string>
    {
        public TotalMemoryWithXlInfoCommand(ILogger<TotalMemoryWithXlInfoCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => $"xl info | grep total_memory";

        public override string Parse(string commandOutput)
        {
            var output = commandOutput.Split('\n').ToList();
            var result = ParsingUtility.FindValue(output, "total_memory", ':');
            // The unit is added only to a non-blank value, so "16384" becomes "16384 MB", while a
            // missing value stays null or blank and carries no unit.
            if (!string.IsNullOrWhiteSpace(result))
            {
                result = result + " MB";
            }

            return result;
        }
    }
}
