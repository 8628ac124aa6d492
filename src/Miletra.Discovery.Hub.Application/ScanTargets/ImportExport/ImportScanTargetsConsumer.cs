// Missing half of 218's partial ImportScanTargetsConsumer: reading one CSV line ("Name,Type,Target" after a header row)
// and storing the imported scan targets. The answer lists the lines that could not be imported.
using Miletra.Discovery.Hub.Application.Contracts.ScanTargets;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model.Scan;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Hub.Application.ScanTargets.ImportExport;

/// <summary>One scan target read from an import file.</summary>
public record ImportScanTargetData(string Name, ScanTargetType Type, string Target);

public partial class ImportScanTargetsConsumer(HubContext dbContext, ILogger<ImportScanTargetsConsumer> logger)
{
    protected override async Task<Result<List<string>>> Consume(ImportScanTargetsCommand message, CancellationToken cancellationToken)
    {
        var errors = new List<string>();
        foreach (var parsed in ParseCsv(message.ScanTargetsToImportRaw ?? string.Empty))
        {
            if (parsed.IsFailed)
            {
                errors.AddRange(parsed.Errors.Select(e => e.Message));
                continue;
            }

            var data = parsed.Value;
            if (dbContext.ScanTargetConfigurations.Local.Any(s => s.Name == data.Name)
                || await dbContext.ScanTargetConfigurations.AnyAsync(s => s.Name == data.Name, cancellationToken))
            {
                errors.Add($"Scan target '{data.Name}' already exists");
                continue;
            }

            dbContext.ScanTargetConfigurations.Add(new ScanTargetConfiguration
            {
                Id = Guid.NewGuid(),
                Name = data.Name,
                Type = data.Type,
                Target = data.Target,
                Source = ScanTargetConfigurationSource.Imported
            });
        }

        await dbContext.SaveChangesAsync(cancellationToken);
        logger.LogInformation("Scan targets imported, {Errors} line(s) refused", errors.Count);
        return Result.Ok(errors);
    }

    private static Result<ImportScanTargetData> HelperExportReadObject(string line, int lineNum)
    {
        var fields = line.TrimEnd('\r').Split(',').Select(f => f.Trim()).ToArray();
        if (fields.Length < 3 || fields[0].Length == 0 || fields[2].Length == 0)
            return Result.Fail($"Error parsing line {lineNum}: expected Name,Type,Target");
        if (!Enum.TryParse<ScanTargetType>(fields[1], true, out var type) || type == ScanTargetType.NoTargetType)
            return Result.Fail($"Error parsing line {lineNum}: unknown scan target type '{fields[1]}'");
        return Result.Ok(new ImportScanTargetData(fields[0], type, fields[2]));
    }
}
