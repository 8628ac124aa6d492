/*
 * Reads the system section of the firmware DMI tables through the dmidecode tool and fills a
 * system DTO from the key/value lines it prints. Command is not overridden, so the base
 * ExecuteCommand builds the command line with CommandBuilder, runs it with sudo and hands the
 * output to Parse. Sudo is both tried and required here. If the command information entry for
 * dmidecode reports no sudo, the base class throws, logs the failure and returns the default
 * result.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;

namespace Miletra.IT.Sensor.Unix.Commands.System
{
    public class SystemInfoWithDmidecodeCommand : UnixCommand<DmiDecodeCommandsSystemDto>
    {
        public SystemInfoWithDmidecodeCommand(ILogger<SystemInfoWithDmidecodeCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
        {
        }

        /// <summary>
        /// Indicates whether the command can be executed with sudo.
        /// </summary>
        public override bool TryWithSudo => true;

        /// <summary>
        /// Indicates whether the command is required to be executed with sudo.
        /// </summary>
        public override bool SudoRequired => true;
        
        /// <summary>
        /// The base class matches this enum name against the Command of each CommandInformation
        /// entry to decide whether sudo is available.
        /// </summary>
        public override UnixBaseCommand? BaseCommand => UnixBaseCommand.DmiDecode;

        /// <summary>
        /// The first parameter is the base command text, and the section number comes from the
        /// enum. With no parameters First throws, and ExecuteCommand catches it and returns the
        /// default result.
        /// </summary>
        public override string CommandBuilder(params string[] parameters) => parameters.First() + $" -t {(int)DmiDecodeType.System}";

        public override DmiDecodeCommandsSystemDto Parse(string commandOutput)
        {
            var output = commandOutput.Split('\n');
            var system = new DmiDecodeCommandsSystemDto();

            // Each field keeps the DTO's initial value when the lookup returns null or an empty
            // string, and otherwise takes the found value. The lookup runs twice per field.
            system.Manufacturer = string.IsNullOrEmpty(ParsingUtility.FindValue(output, "Manufacturer", ':'))
                ? system.Manufacturer
                : ParsingUtility.FindValue(output, "Manufacturer", ':');

            system.Serial = string.IsNullOrEmpty(ParsingUtility.FindValue(output, "Serial Number", ':'))
                ? system.Serial
                : ParsingUtility.FindValue(output, "Serial Number", ':');

            system.Model = string.IsNullOrEmpty(ParsingUtility.FindValue(output, "Product Name", ':'))
                ? system.Model
                : ParsingUtility.FindValue(output, "Product Name", ':');

            // The SKU follows another rule: only a value equal to "not specified", in any letter
            // case, keeps the initial value, so a missing or empty SKU is written as found.
            system.SystemSku = ParsingUtility.FindValue(output, "SKU Number", ':')?.ToLowerInvariant() == "not specified"
                ? system.SystemSku
                : ParsingUtility.FindValue(output, "SKU Number", ':');

            system.Uuid = string.IsNullOrEmpty(ParsingUtility.FindValue(output, "UUID", ':'))
                ? system.Uuid
                : ParsingUtility.FindValue(output, "UUID", ':');

            system.Version = string.IsNullOrEmpty(ParsingUtility.FindValue(output, "Version", ':'))
                ? system.Version
                : ParsingUtility.FindValue(output, "Version", ':');

            system.WakeupTime = string.IsNullOrEmpty(ParsingUtility.FindValue(output, "Wake-up Type", ':'))
                ? system.WakeupTime
                : ParsingUtility.FindValue(output, "Wake-up Type", ':');

            return system;
        }
    }
}
