/*
 * Gets a file's size in bytes by running ls -l on the quoted path and parsing its output as an
 * integer.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class FileSizeWithLsCommand : UnixCommand<int?>
{
    public FileSizeWithLsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<FileSizeWithLsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return "ls -l --format=single-column --time-style=+'%s' " + QuotePath(parameters.First());
    }

    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override int? Parse(string commandOutput)
    {
        // Parsing succeeds only if the whole output, apart from surrounding whitespace, is an
        // integer within int range; a 3 GB file overflows and gives null.
        return int.TryParse(commandOutput, out var bytes) ? bytes : null;
    }
}
