/*
 * Collects processor entries by running the base command with " -t 4" and turning each record in
 * its output into a ProcessorEntry. Parse splits the output into records with
 * SmbiosCommandSplitRegex and looks up each field by key in that record's lines. It keeps a record
 * only when its Id is not made purely of zeros and whitespace. A second pass then drops entries
 * with a "DMTF" or empty manufacturer or an empty serial number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Constants;
using Miletra.IT.Sensor.Unix.Constants.ParsingObjectKeys;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Processor;

public class ProcessorWithSmbiosCommand(ILogger<ProcessorWithSmbiosCommand> logger, ICommonCommandsValidator commonCommandsValidator) : UnixCommand<List<ProcessorEntry>>(logger, commonCommandsValidator)
{
    public override bool TryWithSudo => true;
    public override bool SudoRequired => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

    /// <summary>
    /// Appends " -t 4" to the first parameter, so a parameter P yields "P -t 4". First() throws
    /// when no parameter is passed.
    /// </summary>
    public override string CommandBuilder(params string[] parameters) => parameters.First() + " -t " + 4;

    public override List<ProcessorEntry> Parse(string commandOutput)
    {
        string[] subCommands = ParsingRegexes.SmbiosCommandSplitRegex.Split(commandOutput);
        List<ProcessorEntry> entries = [];

        foreach (string subCommand in subCommands)
        {
            string[] lines = subCommand.Split('\n');
            // MaxSpeed falls back to "0" when the key is missing or its value contains "Unknown",
            // so "Unknown" becomes "0" while "3000 MHz" is kept. The other fields are copied as
            // FindValue returns them.
            var entry = new ProcessorEntry
            {
                Type = ParsingUtility.FindValue(lines, SmbiosKey.Type),
                Socket = ParsingUtility.FindValue(lines, SmbiosKey.Socket),
                Voltage = ParsingUtility.FindValue(lines, SmbiosKey.Voltage),
                MaxSpeed = ParsingUtility.FindValue(lines, SmbiosKey.MaxSpeed) is { } maxSpeed && maxSpeed.Contains("Unknown") == false ? maxSpeed : "0",
                Status = ParsingUtility.FindValue(lines, SmbiosKey.Status),
                Family = ParsingUtility.FindValue(lines, SmbiosKey.Family),
                ExternalClock = ParsingUtility.FindValue(lines, SmbiosKey.ExternalClock),
                CurrentSpeed = ParsingUtility.FindValue(lines, SmbiosKey.CurrentSpeed),
                SerialNumber = ParsingUtility.FindValue(lines, SmbiosKey.SerialNumber),
                Manufacturer = ParsingUtility.FindValue(lines, SmbiosKey.Manufacturer),
                Id = ParsingUtility.FindValue(lines, SmbiosKey.Id),
                Version = ParsingUtility.FindValue(lines, SmbiosKey.Version),
            };

            // The Id is reduced to its distinct characters in order of first appearance, then
            // trimmed. "00 00 00 00" becomes "0 " and then "0", so it is dropped, while "0A 00"
            // gives "0A" and is kept. A null Id is never added.
            if (entry.Id is { } id && new string(id.ToCharArray().Distinct().ToArray()).Trim() != "0") entries.Add(entry);
        }

        // In a system where physical machines are present and KVM, we can get bad entries. Let's filter them out
        entries.RemoveAll(x => x.Manufacturer is "DMTF" or "" || x.SerialNumber is "" || x.Id is null || new string(x.Id.ToCharArray().Distinct().ToArray()).Trim() == "0");

        // The result may be empty when every record was filtered out. A null Manufacturer is not
        // removed, because only "DMTF" and the empty string match.
        return entries;
    }
}
