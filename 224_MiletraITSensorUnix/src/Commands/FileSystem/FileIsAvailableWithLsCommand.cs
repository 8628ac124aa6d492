/*
 * Runs ls -l on the quoted path; Parse ignores the listing and returns true, so the result says
 * nothing beyond the command having reached Parse.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class FileIsAvailableWithLsCommand : UnixCommand<bool>
{
    public FileIsAvailableWithLsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<FileIsAvailableWithLsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return "ls -l " + QuotePath(parameters.First());
    }

    /// <summary>
    /// Quotes the path for the shell, so a'b becomes 'a'\''b'.
    /// </summary>
    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override bool Parse(string commandOutput)
    {
        return true;
    }
}
