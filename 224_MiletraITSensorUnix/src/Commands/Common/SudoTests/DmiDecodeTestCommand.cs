/*
 * Checks whether dmidecode can run by calling it with --help. Validate looks only at the exit
 * status, and Parse returns true regardless of the output. The tool path comes from the first
 * parameter of CommandBuilder.
 */
using System.Linq;
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;
public class DmiDecodeTestCommand : UnixCommand<bool>
{
    /// <summary>
    /// Kept so Validate can call it; the same instance is also passed to the base constructor.
    /// </summary>
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public DmiDecodeTestCommand(ILogger<DmiDecodeTestCommand> logger,
        ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    /// <summary>
    /// Sets TryWithSudo but does not override SudoRequired, unlike the record-reading dmidecode
    /// commands.
    /// </summary>
    public override bool TryWithSudo => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.DmiDecode;

    public override string CommandBuilder(params string[] parameters)
    {
        // Throws if no parameter is passed, because First requires at least one element.
        return $"{parameters.First()} --help";
    }

    public override void Validate(CommandResult commandResult)
    {
        // Only the status code is checked; the text of the help output is not examined.
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        // Always true, so the result is informative only together with the outcome of Validate.
        return true;
    }
}
