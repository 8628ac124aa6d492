/*
 * Checks whether hwinfo can run by calling "hwinfo --help". It judges the result by the exit
 * status alone, and Parse always returns true.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;
public class HwinfoTestCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public HwinfoTestCommand(ILogger<HwinfoTestCommand> logger,
        ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
        // Stored for Validate; the base constructor receives the same instance.
        _commonCommandsValidator = commonCommandsValidator;
    }

    /// <summary>
    /// A fixed command string invokes hwinfo by name, so no CommandBuilder path parameter is
    /// involved.
    /// </summary>
    public override string Command => "hwinfo --help";
    public override bool TryWithSudo => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Hwinfo;

    public override void Validate(CommandResult commandResult)
    {
        // Validation is limited to the status code, so output text does not affect the result.
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        // Returns true for any output, including empty output.
        return true;
    }
}
