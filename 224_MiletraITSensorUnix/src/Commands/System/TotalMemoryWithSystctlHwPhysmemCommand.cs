/*
 * Reads total physical memory from sysctl and normalises a plain byte count to a kilobyte string.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Numerics;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;

namespace Miletra.IT.Sensor.Unix.Commands.System
{
    public class TotalMemoryWithSystctlHwPhysmemCommand : UnixCommand<string>
    {
        public TotalMemoryWithSystctlHwPhysmemCommand(ILogger<TotalMemoryWithSystctlHwPhysmemCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => "sysctl hw | grep physmem";

        public override string Parse(string commandOutput)
        {
            var output = commandOutput.Split('\n');
            var result = ParsingUtility.FindValue(output, "hw.physmem", ':');
            // sysctl prints either "name: value" or "name=value" depending on the system, so the
            // '=' separator is tried when ':' finds nothing.
            if (string.IsNullOrWhiteSpace(result))
            {
                result = ParsingUtility.FindValue(output, "hw.physmem", '=');
            }

            // A numeric byte count is integer-divided by 1024; for example 8589934592 becomes
            // "8388608 kB". A non-numeric value is returned unchanged.
            if (long.TryParse(result, out var tres))
            {
                result = (tres/1024).ToString() + " kB";
            }

            return result;
        }
    }
}
