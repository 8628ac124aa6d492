/*
 * Gets a file's last access time by running ls with full times, the FileTime time style and --time
 * access, then parses what remains of the output as a date.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class FileLastAccessedWithLsCommand : UnixCommand<DateTime?>
{
    public FileLastAccessedWithLsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<FileLastAccessedWithLsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return $"ls -l --full-time --time-style {FileTime} {QuotePath(parameters.First())} --time access";
    }

    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override DateTime? Parse(string commandOutput)
    {
        // Removing the FileTime text and trimming must leave only a date that DateTime.TryParse
        // accepts under the current culture; anything else gives null.
        var time = commandOutput.Replace(FileTime, string.Empty).Trim();

        return DateTime.TryParse(time, out var lastAccessedUtc) ? lastAccessedUtc : null;
    }
}
