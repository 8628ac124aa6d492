/*
 * Runs sysctl for hw.ncpu and hw.model and builds one PhysicalProcessorEntry from the output
 * lines. Each key is looked up first with ':' as separator and then with '=', so both "hw.ncpu: 6"
 * and "hw.ncpu=8" forms are read. The hw.ncpu count goes into Sockets, and the model goes through
 * RemoveJunk into ModelName.
 */
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Miletra.IT.Sensor.Unix.Enums;

namespace Miletra.IT.Sensor.Unix.Commands.Processor
{
    /// <summary>
    /// Returns the available information about the physical processors of the host device with systctl_hw_ncpu_hw_model
    /// </summary>
    public class PhysicalProcessorsWithSystctlHwNcpuHwModelCommand : UnixCommand<PhysicalProcessorEntry>
    {
        public PhysicalProcessorsWithSystctlHwNcpuHwModelCommand(
            ICommonCommandsValidator commonCommandsValidator,
            ILogger<PhysicalProcessorsWithSystctlHwNcpuHwModelCommand> logger) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => "sysctl hw.ncpu hw.model";

        public override PhysicalProcessorEntry Parse(string commandOutput)
        {
            string[] commandOutputLines = commandOutput.Split('\n');
            PhysicalProcessorEntry physicalProcessorEntry = new();

            string? hwNcpuValue = ParsingUtility.FindValue(commandOutputLines, "hw.ncpu", ':');
            // params may vary on macos version (e.g. "hw.ncpu: 6" or "hw.ncpu=8")
            if (string.IsNullOrWhiteSpace(hwNcpuValue))
            {
                // The '=' form is tried only when the ':' lookup gave null, empty or whitespace.
                hwNcpuValue = ParsingUtility.FindValue(commandOutputLines, "hw.ncpu", '=');
            }

            // TryParse fails on null or non-numeric text, so a missing or unreadable count leaves
            // Sockets at its default.
            if (int.TryParse(hwNcpuValue, out int logicalProcessorsValue))
            {
                // The value stored in Sockets is the hw.ncpu figure: a found value of "6" gives
                // Sockets 6.
                physicalProcessorEntry.Sockets = logicalProcessorsValue;
            }

            physicalProcessorEntry.ModelName = ParsingUtility.RemoveJunk(ParsingUtility.FindValue(commandOutputLines, "hw.model", ':'));
            if (string.IsNullOrWhiteSpace(physicalProcessorEntry.ModelName))
            {
                // The fallback is tested after RemoveJunk, so a ':' value that RemoveJunk reduces
                // to whitespace also triggers the '=' lookup.
                physicalProcessorEntry.ModelName = ParsingUtility.RemoveJunk(ParsingUtility.FindValue(commandOutputLines, "hw.model", '='));
            }
            return physicalProcessorEntry;
        }
    }
}
