/*
 * Identifies a file's MIME type with file --mime-type and reports it, marking any type other than
 * application/x-executable as unknown.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class FileTypeWithFileCommand : UnixCommand<string>
{
    public FileTypeWithFileCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<FileTypeWithFileCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return $"file --mime-type {FileTypeCmd}: " + QuotePath(parameters.First());
    }

    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override string Parse(string commandOutput)
    {
        // The FileTypeCmd marker is stripped first so that only the type remains to compare.
        var output = commandOutput.Replace(FileTypeCmd, string.Empty).Trim();

        if (output == "application/x-executable")
        {
            return output;
        }

        // Traced: application/x-executable returns unchanged, text/plain becomes "text/plain
        // (unknown executable type)", and empty or whitespace-only text becomes "unknown".
        return string.IsNullOrWhiteSpace(output) ? "unknown" : $"{output} (unknown executable type)";
    }
}
