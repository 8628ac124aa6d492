/*
 * Lists the subdirectory names directly inside a directory: ls -p marks directories with a
 * trailing slash, grep keeps only those lines, and Parse strips the slash.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class FoldersWithLsCommand : UnixCommand<List<string>>
{
    public FoldersWithLsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<FoldersWithLsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return "ls -1 -p " + QuotePath(parameters.First()) + " | grep '/$'";
    }

    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override List<string> Parse(string commandOutput)
    {
        // Only the final newlines are removed, so output of bin/ and lib/ each ending in a newline
        // becomes bin and lib, with no empty entry at the end.
        commandOutput = commandOutput.TrimEnd('\n');

        return commandOutput
            .Split("\n")
            .Select(folder => folder.TrimEnd('/'))
            .ToList();
    }
}
