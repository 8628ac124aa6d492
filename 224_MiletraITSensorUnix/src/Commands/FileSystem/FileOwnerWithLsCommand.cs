/*
 * Reports a file's owner as the text ls prints once the FileOwner marker is removed and the result
 * is trimmed.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class FileOwnerWithLsCommand : UnixCommand<string>
{
    public FileOwnerWithLsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<FileOwnerWithLsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        // The marker goes into a custom time style so Parse can strip it, and the path is
        // single-quoted so names with spaces or quotes pass through the shell intact.
        return $"ls -l --format=single-column --time-style=+'{FileOwner} %U' {QuotePath(parameters.First())}";
    }

    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override string Parse(string commandOutput)
    {
        return commandOutput.Replace(FileOwner, string.Empty).Trim();
    }
}
