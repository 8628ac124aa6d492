/*
 * Detects whether sudo demands a terminal by running a non-interactive sudo whoami and searching
 * its output for a terminal complaint; Validate checks the exit status.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.Tty;

public class TtyRequiredTestCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public TtyRequiredTestCommand(ILogger<TtyRequiredTestCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    public override bool TryWithSudo => true;

    /// <summary>
    /// The parameters are ignored; the command text is fixed.
    /// </summary>
    public override string CommandBuilder(params string[] parameters)
    {
        return "sudo -n whoami";
    }

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        // The match ignores case, so output such as "A terminal is required" gives true, and any
        // output without the phrase gives false.
        return commandOutput.Contains("a terminal", StringComparison.InvariantCultureIgnoreCase);
    }
}
