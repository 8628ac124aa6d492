/*
 * Runs the Smbios base command with selector -t 17 and splits the output into per-record blocks
 * with ParsingRegexes.SmbiosCommandSplitRegex. It reads twelve labelled fields from each block
 * into a MemoryDeviceEntry. It then discards entries whose fields are all absent or unknown, so
 * only records with at least one meaningful value are returned.
 */
using System.Collections.Generic;
using System.Linq;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Constants;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.MemoryDevice
{
    public class MemoryDeviceWithSmbiosCommand : UnixCommand<List<MemoryDeviceEntry>>
    {
        public MemoryDeviceWithSmbiosCommand(
            ILogger<MemoryDeviceWithSmbiosCommand> logger,
            ICommonCommandsValidator commonCommandsValidator)
            : base(logger, commonCommandsValidator)
        {
        }

        public override bool TryWithSudo => true;

        public override bool SudoRequired => true;

        public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

        public override string CommandBuilder(params string[] parameters)
        {
            // First throws when no parameter is given, so at least one is required. The first gets
            // " -t 17" appended, e.g. smbios becomes smbios -t 17.
            return parameters.First() + " -t " + 17;
        }

        public override List<MemoryDeviceEntry> Parse(string commandOutput)
        {
            // The regex determines record boundaries. Each piece it returns, including any leading
            // text before the first record, is turned into an entry and filtered only afterwards.
            string[] splitted = ParsingRegexes.SmbiosCommandSplitRegex.Split(commandOutput);

            var result = new List<MemoryDeviceEntry>();

            foreach (string block in splitted)
            {
                // Each block is split into its own lines, so FindValue sees only this record's
                // labels and cannot pick up values from another record.
                string[] splittedBlock = block.Split('\n');
                var entry = new MemoryDeviceEntry()
                {
                    TotalWidth = ParsingUtility.FindValue(splittedBlock, "Total Width"),
                    DataWidth = ParsingUtility.FindValue(splittedBlock, "Data Width"),
                    Size = ParsingUtility.FindValue(splittedBlock, "Size"),
                    FormFactor = ParsingUtility.FindValue(splittedBlock, "Form Factor"),
                    Set = ParsingUtility.FindValue(splittedBlock, "Set:"),
                    Locator = ParsingUtility.FindValue(splittedBlock, "Locator"),
                    BankLocator = ParsingUtility.FindValue(splittedBlock, "Bank Locator"),
                    Type = ParsingUtility.FindValue(splittedBlock, "Type"),
                    TypeDetail = ParsingUtility.FindValue(splittedBlock, "Type Detail"),
                    Speed = ParsingUtility.FindValue(splittedBlock, "Speed"),
                    Manufacturer = ParsingUtility.FindValue(splittedBlock, "Manufacturer"),
                    SerialNumber = ParsingUtility.FindValue(splittedBlock, "Serial Number"),
                };

                result.Add(entry);
            }

            // Removal requires every one of the twelve fields to be null, Unknown or Unknown with
            // a trailing space, with No Module Installed also accepted for Size. An empty slot
            // listing only those values disappears. A slot whose Manufacturer holds any other text
            // survives.
            result.RemoveAll(
                item =>
                item.TotalWidth is null or "Unknown" or "Unknown " &&
                item.DataWidth is null or "Unknown" or "Unknown " &&
                item.Size is null or "Unknown" or "Unknown " or "No Module Installed" &&
                item.FormFactor is null or "Unknown" or "Unknown " &&
                item.Type is null or "Unknown" or "Unknown " &&
                item.TypeDetail is null or "Unknown" or "Unknown " &&
                item.Speed is null or "Unknown" or "Unknown " &&
                item.Set is null or "Unknown" or "Unknown " &&
                item.BankLocator is null or "Unknown" or "Unknown " &&
                item.Locator is null or "Unknown" or "Unknown " &&
                item.Manufacturer is null or "Unknown" or "Unknown " &&
                item.SerialNumber is null or "Unknown" or "Unknown ");
            return result;
        }
    }
}
