using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;

using Miletra.IT.Sensor.Unix.Constants;

namespace Miletra.IT.Sensor.Unix.Commands.Processor
{
    /// <summary>
    /// Gets the processors with dmidecode
    /// </summary>
    public class ProcessorWithDmidecodeCommand : UnixCommand<List<ProcessorEntry>>
    {
        /// <summary>
        /// DMI type 4 is the processor information structure.
        /// </summary>
        private const int _processorDmiType = 4;

        public ProcessorWithDmidecodeCommand(
            ILogger<ProcessorWithDmidecodeCommand> logger,
            ICommonCommandsValidator commonCommandsValidator)
            : base(logger, commonCommandsValidator)
        {
        }

        public override bool TryWithSudo => true;

        public override bool SudoRequired => true;

        public override UnixBaseCommand? BaseCommand => UnixBaseCommand.DmiDecode;

        /// <summary>
        /// The first parameter is the resolved dmidecode path; the type is asked for with -t,
        /// e.g. "/usr/sbin/dmidecode -t 4" (a bare 4 is no option: dmidecode lists every type).
        /// </summary>
        public override string CommandBuilder(params string[] parameters)
        {
            return $"{parameters.First()} -t {_processorDmiType}"; // Processor Dmi Type: 4
        }

        public override List<ProcessorEntry> Parse(string commandOutput)
        {
            // The output is split into one block per DMI entry; a block with no matching keys
            // still becomes an entry and is filtered below.
            string[] processorsOutput = ParsingRegexes.DmidecodeCommandSplitRegex.Split(commandOutput);
            List<ProcessorEntry> processorList = new();
            foreach (string processorOutput in processorsOutput)
            {
                string[] lines = processorOutput.Split('\n');
                ProcessorEntry processor = new()
                {
                    Type = lines.FindValue("Type")!,
                    Socket = lines.FindValue("Socket Designation")!,
                    Voltage = lines.FindValue("Voltage")!,
                    Status = lines.FindValue("Status")!,
                    Family = lines.FindValue("Family")!,
                    ExternalClock = lines.FindValue("External Clock")!,
                    CurrentSpeed = lines.FindValue("Current Speed")!,
                    SerialNumber = lines.FindValue("Serial Number")!,
                    Manufacturer = lines.FindValue("Manufacturer")!,
                    Id = lines.FindValue("ID")!,
                    Version = lines.FindValue("Version")!
                };
                // MaxSpeed must parse as an integer downstream, so "Unknown" is stored as "0"; a
                // missing value stays null.
                string? maxSpeed = lines.FindValue("Max Speed");
                // "Unknown" causes an exception since the protobuf model expects a valid int value
                processor.MaxSpeed = maxSpeed != null && maxSpeed.Contains("Unknown") ? "0" : maxSpeed;

                // Remove rows with "-" only
                if (new string(processor.Id?.ToCharArray().Distinct().ToArray() ?? Array.Empty<char>()).Trim() != "-")
                {
                    processorList.Add(processor);
                }
            }

            // A missing serial number or family marks a block that is not a real processor entry,
            // such as the header block before the first entry.
            processorList.RemoveAll(x => x.SerialNumber == null || x.Family == null); // These null values indicate that there are unknown values

            return processorList;
        }
    }
}
