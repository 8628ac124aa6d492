/*
 * Extracts processor details from command output text. ParsePhysicalProcessorFromPrtconf looks up
 * values for labels such as "Processor Type" with ParsingUtility.FindValue. It returns a list
 * holding one entry, even when no label is found. ParsePhysicalProcessorModelNameFromPsrinfoPv
 * scans every line for a model phrase and returns the last line, with the model added when that
 * line lacks '@'. Lines that fail to parse are logged as warnings through the injected logger.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Parsers;

public class ProcessorParser : IProcessorParser
{
    private readonly ILogger<ProcessorParser> _logger;

    public ProcessorParser(ILogger<ProcessorParser> logger)
    {
        _logger = logger;
    }

    public List<PhysicalProcessorEntry> ParsePhysicalProcessorFromPrtconf(string commandResult)
    {
        string filteredResult = commandResult;

        var physicalProcessorEntries = new List<PhysicalProcessorEntry>();
        var commandOutputNoNewLineLines = filteredResult.Split('\n');
        var PhysicalProcessor = new PhysicalProcessorEntry();

        int someInt;
        // Sockets is set only when the value parses as an int; otherwise it keeps its default.
        if (int.TryParse(ParsingUtility.FindValue(commandOutputNoNewLineLines, "Processor Implementation Mode", ':'), out someInt))
        {
            PhysicalProcessor.Sockets = someInt;
        }

        var ModelName = ParsingUtility.FindValue(commandOutputNoNewLineLines, "Processor Type", ':');
        var ProcessorSubtype = ParsingUtility.FindValue(commandOutputNoNewLineLines, "Processor Version", ':');

        // ModelName is set only when a type was found. The version follows after a space when
        // present, so type "A" and version "B" give "A B" before RemoveJunk.
        if (!String.IsNullOrWhiteSpace(ModelName))
        {
            if (String.IsNullOrWhiteSpace(ProcessorSubtype))
            {
                PhysicalProcessor.ModelName = ParsingUtility.RemoveJunk(ModelName);
            }
            else
            {
                PhysicalProcessor.ModelName = ParsingUtility.RemoveJunk(ModelName + " " + ProcessorSubtype);
            }
        }

        physicalProcessorEntries.Add(PhysicalProcessor);

        return physicalProcessorEntries;
    }

    public String ParsePhysicalProcessorModelNameFromPsrinfoPv(string commandResult)
    {

        // Removing one trailing newline stops Split from producing an empty last element, so the
        // final element is the last real line.
        if (commandResult.EndsWith("\n"))
        {
            commandResult = commandResult[..^1];
        }

        var commandOutputNoNewLineLines = commandResult.Split('\n');

        int numberofthread = 0;
        
        string ModelName = String.Empty;
        string FilterThread = String.Empty;
        
        foreach (var line in commandOutputNoNewLineLines)
        {
            var index = line.IndexOf("The physical processor", StringComparison.Ordinal);

            try
            {
                if (index >= 0)
                {
                    // Each matching line overwrites ModelName, so the last match wins; a line too
                    // short for this Substring throws and is logged below.
                    ModelName = line.Substring(index+6, line.Length-index-7);
                    ModelName = ParsingUtility.RemoveJunk(ModelName);
                }

                // numberofthread counts the lines handled so far, so this branch targets the final
                // line.
                if (numberofthread == commandOutputNoNewLineLines.Length-1)
                {
                    // The model is added only when the line has no '@' and a model was found;
                    // otherwise the line is kept as is.
                    FilterThread = (!line.Contains('@')) && (!String.IsNullOrEmpty(ModelName)) ? line + ' ' + ModelName : line;
                }
                numberofthread++;

            }
            catch (Exception e)
            {
                // Failures are logged and skipped, so one malformed line doesn't end the loop.
                _logger.LogWarning(e, "Physical processor was not processed for: {0}", line);
            }
        }
        
        return FilterThread;
    }
}
