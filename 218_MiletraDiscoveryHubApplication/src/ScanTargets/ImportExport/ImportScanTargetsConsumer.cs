using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

namespace Miletra.Discovery.Hub.Application.ScanTargets.ImportExport;

public partial class ImportScanTargetsConsumer : Consumer<ImportScanTargetsCommand, List<string>>
{
    /// <summary>
    /// Extracts the scan target data for each valid csv entry
    /// </summary>
    /// <param name="csv">Each csv line</param>
    /// <returns>An enumerable of <see cref="ImportScanTargetData"/></returns>
    private IEnumerable<Result<ImportScanTargetData>> ParseCsv(string csv)
    {
        // Skip(1) drops the header row, so lineNum 1 is the file's second line.
        var lines = csv.Split(Environment.NewLine).Skip(1).ToArray();

        for (var i = 0; i < lines.Length; i++)
        {
            var lineNum = i + 1;
            var line = lines[i];

            if (!string.IsNullOrWhiteSpace(line))
            {
                yield return HelperExportReadObject(line, lineNum);
                continue;
            }
            
            // Only a blank final line, such as one left by a trailing newline, is ignored. Other
            // blank lines become errors.
            if (i != lines.Length - 1)
            {
                yield return Result.Fail($"Error parsing line {lineNum}");
            }
        }
    }
}
