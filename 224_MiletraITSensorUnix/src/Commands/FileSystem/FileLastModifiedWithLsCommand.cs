/*
 * Gets a file's modification time from ls -l with full times in the LastModifiedTime style, then
 * strips that marker and parses the rest as a date.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class FileLastModifiedWithLsCommand : UnixCommand<DateTime?>
{
    public FileLastModifiedWithLsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<FileLastModifiedWithLsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return $"ls -l --full-time --time-style {LastModifiedTime} {QuotePath(parameters.First())}";
    }

    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override DateTime? Parse(string commandOutput)
    {
        var time = commandOutput.Replace(LastModifiedTime, string.Empty).Trim();

        // TryParse uses the current culture; output it cannot read, such as an error message,
        // yields null instead of throwing.
        return DateTime.TryParse(time, out var lastModifiedUtc) ? lastModifiedUtc : null;
    }
}
