/*
 * Returns a file's whole content by running cat on the quoted path and passing the output through
 * unchanged.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class FileContentWithCatCommand : UnixCommand<string>
{
    public FileContentWithCatCommand(ILogger<FileContentWithCatCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return "cat " + QuotePath(parameters.First());
    }

    /// <summary>
    /// Single-quotes the path and rewrites each inner quote as '\'', so spaces, $ and quotes in a
    /// name reach cat literally.
    /// </summary>
    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override string Parse(string commandOutput)
    {
        return commandOutput;
    }
}
