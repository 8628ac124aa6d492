/*
 * Runs the DmiDecode base command with selector -t 6, splits the output into record blocks with
 * the shared dmidecode regex, and fills one MemoryModuleEntry per block from seven labelled
 * fields. Entries in which every field is absent or unknown are removed before the list is
 * returned.
 */
using System.Collections.Generic;
using System.Linq;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Constants;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.MemoryModule
{
    public class MemoryModuleWithDmidecodeCommand :
        UnixCommand<List<MemoryModuleEntry>>
    {
        public MemoryModuleWithDmidecodeCommand(
            ILogger<MemoryModuleWithDmidecodeCommand> logger,
            ICommonCommandsValidator commonCommandsValidator)
            : base(logger, commonCommandsValidator)
        {
        }

        public override bool TryWithSudo => true;

        public override bool SudoRequired => true;

        public override UnixBaseCommand? BaseCommand => UnixBaseCommand.DmiDecode;

        public override string CommandBuilder(params string[] parameters)
        {
            // Requires at least one parameter, since First throws on an empty array. The first is
            // followed by " -t 6", so dmidecode becomes dmidecode -t 6.
            return parameters.First() + " -t " + 6;
        }

        public override List<MemoryModuleEntry> Parse(string commandOutput)
        {
            // Every piece the regex yields becomes an entry, including any text before the first
            // record. Pieces without the labels are discarded by the removal below.
            string[] splitted = ParsingRegexes.DmidecodeCommandSplitRegex.Split(commandOutput);

            var result = new List<MemoryModuleEntry>();

            foreach (string block in splitted)
            {
                // Lines are taken from this block alone, so each entry holds only its own record's
                // values.
                string[] splittedBlock = block.Split('\n');
                var entry = new MemoryModuleEntry()
                {
                    Socket = ParsingUtility.FindValue(splittedBlock, "Socket Designation"),
                    BankConnections = ParsingUtility.FindValue(splittedBlock, "Bank Connections"),
                    CurrentSpeed = ParsingUtility.FindValue(splittedBlock, "Current Speed"),
                    Type = ParsingUtility.FindValue(splittedBlock, "Type"),
                    InstalledSize = ParsingUtility.FindValue(splittedBlock, "Installed Size"),
                    EnabledSize = ParsingUtility.FindValue(splittedBlock, "Enabled Size"),
                    ErrorStatus = ParsingUtility.FindValue(splittedBlock, "Error Status"),
                };

                result.Add(entry);
            }

            // Unlike the memory device commands, Size has no No Module Installed alternative here.
            // An entry is removed only when all seven fields are null, Unknown or Unknown with a
            // trailing space. For example, an entry whose Installed Size reads Not Installed is
            // kept.
            result.RemoveAll(
                item =>
                item.Socket is null or "Unknown" or "Unknown " &&
                item.BankConnections is null or "Unknown" or "Unknown " &&
                item.CurrentSpeed is null or "Unknown" or "Unknown " &&
                item.Type is null or "Unknown" or "Unknown " &&
                item.InstalledSize is null or "Unknown" or "Unknown " &&
                item.EnabledSize is null or "Unknown" or "Unknown " &&
                item.ErrorStatus is null or "Unknown" or "Unknown ");
            return result;
        }
    }
}
