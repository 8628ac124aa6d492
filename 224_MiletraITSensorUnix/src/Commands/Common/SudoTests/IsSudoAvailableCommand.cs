/*
 * Checks whether sudo can run without a password prompt: the command succeeds only if
 * non-interactive sudo is allowed, and Validate judges that by the exit status alone.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;

public class IsSudoAvailableCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public IsSudoAvailableCommand(ILogger<IsSudoAvailableCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    /// <summary>
    /// With -n, sudo fails rather than prompting, and true does nothing but exit zero, so a zero
    /// status means passwordless sudo works.
    /// </summary>
    public override string Command => "sudo -n true";

    public override bool TryWithSudo => true;

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        return true;
    }
}
