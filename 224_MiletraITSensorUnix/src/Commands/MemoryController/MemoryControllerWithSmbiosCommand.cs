/*
 * Runs the Smbios base command with a -t selector and maps eight labelled memory controller values
 * from its output onto a MemoryController. It uses the same labels and the same all-empty check as
 * the DmiDecode variant, so both commands yield the same shape of result.
 */
using System.Linq;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.MemoryController
{
    public class MemoryControllerWithSmbiosCommand :
        UnixCommand<Discovery.Model.Proto.Sensor.Unix.MemoryController>
    {
        public MemoryControllerWithSmbiosCommand(
            ILogger<MemoryControllerWithSmbiosCommand> logger,
            ICommonCommandsValidator commonCommandsValidator)
            : base(logger, commonCommandsValidator)
        {
        }

        public override bool TryWithSudo => true;

        public override bool SudoRequired => true;

        public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

        public override string CommandBuilder(params string[] parameters)
        {
            // Requires at least one parameter, since First throws on an empty array. The first
            // parameter gets " -t 5" appended, for example smbios becomes smbios -t 5, and the
            // rest are ignored.
            return parameters.First() + " -t " + 5;
        }

        public override Discovery.Model.Proto.Sensor.Unix.MemoryController Parse(string commandOutput)
        {
            // Lines are split once here, and every label below is searched across all of them with
            // ParsingUtility.FindValue.
            string[] splitted = commandOutput.Split('\n');

            var memoryController = new Discovery.Model.Proto.Sensor.Unix.MemoryController()
            {
                SupportedInterleave = ParsingUtility.FindValue(splitted, "Supported Interleave"),
                CurrentInterleave = ParsingUtility.FindValue(splitted, "Current Interleave"),
                MaxMemoryModuleSize = ParsingUtility.FindValue(splitted, "Max Memory Module Size"),
                MaxTotalMemorySize = ParsingUtility.FindValue(splitted, "Max Total Memory Size"),
                MemoryModuleVoltage = ParsingUtility.FindValue(splitted, "Memory Module Voltage"),
                NumberOfSlots = ParsingUtility.FindValue(splitted, "Number Of Slots"),
                SupportedSpeeds = ParsingUtility.FindValue(splitted, "Supported Speeds"),
                SupportedMemTypes = ParsingUtility.FindValue(splitted, "Supported Mem Types"),
            };

            // Null is returned instead of an empty MemoryController when all string properties are
            // null or whitespace. An output with none of the eight labels therefore yields null,
            // while one matching label yields an object.
            return ParsingUtility.AreAllStringPropertiesNullOrWhiteSpace(memoryController) ? null : memoryController;
        }
    }
}
