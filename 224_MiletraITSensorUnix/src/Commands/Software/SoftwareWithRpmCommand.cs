/*
 * Runs rpm with a query format that prints nine newline-separated fields per installed package and
 * a blank line after each, and turns the output into SoftwareEntry records. Parse splits the
 * output into items, splits each item on real newlines, and maps fields 0 to 8 by position into
 * the entry and its RhelBasedSoftwareDataPoints. It then adds a UTC install timestamp when the
 * date text parses, and keeps only entries whose name is not blank. Each item runs in its own try
 * block, so a failure is logged and the loop goes on to the next item.
 */
using Google.Protobuf.WellKnownTypes;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithRpmCommand(Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator, ILogger<SoftwareWithRpmCommand> logger) :UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    private static readonly string[] spliter = [@"\n"];
    /// <summary>
    /// The string is verbatim, so the \n escapes reach rpm as written and rpm's query format turns
    /// them into newlines; the field order here fixes the indexes Parse reads.
    /// </summary>
    public override string Command => @"rpm -qa --queryformat '%{NAME}\n%{VERSION}\n%{RELEASE}\n%{ARCH}\n%{INSTALLTIME:date}\n%{SUMMARY}\n%{VENDOR}\n%{EPOCH}\n%{SOURCERPM}\n\n'";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var outputItems = new List<SoftwareEntry>();
        var items = commandOutput.Split(spliter, StringSplitOptions.RemoveEmptyEntries).ToList();
        Logger.LogDebug("Items count is {Count} ", items.Count);
        foreach (var item in items)
        {
            try
            {
                var data = item.Split('\n');
                // Indexes 0 through 8 are read below, so a shorter item is logged and skipped
                // instead of throwing IndexOutOfRangeException.
                if (data.Length < 9)
                {
                    Logger.LogInformation("Could not parse this as software: {Item}", item );
                    continue;
                }

                // Epoch text that isn't an unsigned integer, including empty text, is stored as 0
                // because TryParse fails.
                var entry = new SoftwareEntry()
                {
                    Name = data[0],
                    Version = data[1],
                    Release = data[2],
                    Architecture = data[3],
                    InstallDate = data[4],
                    Description = data[5],
                    SoftwarePublisher = data[6],
                    RpmDataPoints = new RhelBasedSoftwareDataPoints()
                    {
                        Epoch = uint.TryParse(data[7], out uint epochUint) ? epochUint : 0,
                        SourceRpm = data[8]
                    },
                    Type = SoftwareType.Software
                };
                
                // A null result leaves InstallDateUtc unset; Timestamp.FromDateTime accepts only
                // UTC-kind values, which is why the kind is set first.
                var convertedInstallDate = ParsingUtility.ConvertStringToDateTime(entry.InstallDate);

                if (convertedInstallDate != null)
                {
                    entry.InstallDateUtc = Timestamp.FromDateTime(convertedInstallDate.Value.SetKind(DateTimeKind.Utc));
                }

                if (!string.IsNullOrWhiteSpace(entry.Name))
                {
                    outputItems.Add(entry);
                }
                else
                {
                    Logger.LogInformation("Could not parse this as software: {Item}", item );
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Error while parsing item: {Item}", item);
            }
        }
        return outputItems;
    }
}
