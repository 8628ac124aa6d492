/*
 * Runs machinfo and fills a SystemInfoDto with processor, model, serial and memory values taken
 * from its text. Each field is read by a private helper that tries one label or separator first
 * and falls back to another when the first finds nothing. ParseSerial is the shared helper: it
 * tries ':' and then the given separator, and both the serial and the memory size are read through
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.Machinfo;
public class MachinfoCommand : UnixCommand<SystemInfoDto>
{
    public MachinfoCommand(ILogger<MachinfoCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(
        logger,
        commonCommandsValidator)
    {
    }

    public override string Command => "machinfo";

    public override SystemInfoDto Parse(string commandOutput)
    {
        var outputRows = commandOutput.Split('\n');
        // Serial is looked up with ':' first and then with '=', through ParseSerial.
        var systemInfoDto = new SystemInfoDto
        {
            UnixPhysicalProcessors = ParsePhysicalProcessor(commandOutput), Model = ParseSystemModel(outputRows),
            Serial = ParseSerial(outputRows, "Serial Number", '='),
            TotalMemory = ParseTotalMemory(outputRows)
        };
        return systemInfoDto;
    }

    /// <summary>
    /// Always returns a list with exactly one entry; the entry stays empty when no leading socket
    /// count can be parsed.
    /// </summary>
    private static List<Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalProcessorEntry> ParsePhysicalProcessor(string commandOutput)
    {
        const string machinfoProcessorKey = @"Machine type = Intel\(R\)";
        // Splits the raw output on the machine-type text, which is escaped for the regex. The
        // three-second timeout makes Regex throw RegexMatchTimeoutException if matching takes
        // longer.
        var processorData = Regex.Split(commandOutput, machinfoProcessorKey, RegexOptions.None, TimeSpan.FromSeconds(3));
        var processorInformation = new List<Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalProcessorEntry>();

        var processorEntry = new Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalProcessorEntry();
        // The label is searched within the split segments, not within rows. A null or empty result
        // triggers the fallback below.
        var processorOutput = ParsingUtility.FindValue(processorData, "processor type", ':')?.Trim();

        if (string.IsNullOrEmpty(processorOutput))
        {
            // The fallback scans the newline-split rows with a label that still contains the regex
            // escapes.
            processorOutput = ParsingUtility
                .FindValue(commandOutput.Split('\n'), @"ProcessorType = Intel\(R\)", ':')?.Trim();
        }

        // A null value becomes an empty array, so the length check below guards against indexing
        // it.
        var processorValues = processorOutput?.Split(' ', '\t') ?? Array.Empty<string>();

        // The first token must be an integer. For "4 Model X", Sockets is 4 and ModelName is
        // "Model X". If the value starts with a space, the first token is empty and nothing is
        // set.
        if (processorValues.Length != 0 && int.TryParse(processorValues[0], out var socket))
        {
            processorEntry.Sockets = socket;
            processorEntry.ModelName = processorOutput?.Substring(processorValues[0].Length).Trim();
        }

        processorInformation.Add(processorEntry);
        return processorInformation;
    }

    private static string ParseSystemModel(string[] commandOutput)
    {
        // Trims whitespace and then any surrounding quote characters. For example, "\"Model 1\""
        // becomes "Model 1". "Model Name" with ':' is tried before "SystemModel" with '='.
        var systemModel = ParsingUtility.FindValue(commandOutput, "Model Name", ':')?.Trim().Trim('"', '\'');
        if (string.IsNullOrEmpty(systemModel))
        {
            systemModel = ParsingUtility.FindValue(commandOutput, "SystemModel", '=')?.Trim().Trim('"', '\'');
        }

        return systemModel;
    }

    private static string ParseTotalMemory(string[] commandOutput)
    {
        // Reuses ParseSerial as a general two-separator lookup for the memory line.
        var totalMemory = ParseSerial(commandOutput, "Memory size", '=');
        if (totalMemory != null)
        {
            var parenthesisLength = totalMemory.IndexOf('(');

            // Removes everything from the first '(' onward. For example, "8192 MB (8 GB)" becomes
            // "8192 MB". A '(' at index 0 leaves the value as it is, because the check is greater
            // than zero.
            if (parenthesisLength > 0)
            {
                totalMemory = totalMemory.Remove(parenthesisLength).Trim();
            }
        }

        return totalMemory;
    }

    private static string ParseSerial(string[] commandOutput, string valueToFind, char colonType)
    {
        // ':' is always tried first. colonType only matters when that lookup comes back null or
        // empty.
        var serial = ParsingUtility.FindValue(commandOutput, valueToFind, ':')?.Trim();

        if (string.IsNullOrEmpty(serial))
        {
            serial = ParsingUtility.FindValue(commandOutput, valueToFind, colonType)?.Trim();
        }

        return serial;
    }
}
