/*
 * Lists executable regular files under a directory, down to two levels, with find printing one
 * path per line; the validator's empty-result check runs on the raw output.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.FileSystem;

public class ExecutablesWithFindCommand : UnixCommand<List<string>>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public ExecutablesWithFindCommand(ILogger<ExecutablesWithFindCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return "find " + QuotePath(parameters.First()) + " -maxdepth 2 -executable -type f -printf \"%p\\n\"";
    }

    /// <summary>
    /// Wraps the path in single quotes and turns each embedded quote into '\'' so the shell reads
    /// it literally: O'Brien becomes 'O'\''Brien'.
    /// </summary>
    private static string QuotePath(string path)
    {
        return "'" + path.Replace("'", "'\\''") + "'";
    }

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
    }

    public override List<string> Parse(string commandOutput)
    {
        // Trailing newlines are trimmed and blank lines are dropped, so empty output gives an
        // empty list.
        commandOutput = commandOutput.TrimEnd('\n');

        return commandOutput
            .Split("\n")
            .Where(executable => !string.IsNullOrWhiteSpace(executable))
            .ToList();
    }
}
