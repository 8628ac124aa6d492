/*
 * Probes whether lshw can be run, with sudo where possible, by asking it for its XML report;
 * success is judged only from the exit status, and the report itself is discarded.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;

public class LshwTestCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public LshwTestCommand(ILogger<LshwTestCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    public override string Command => "lshw -xml -quiet";

    public override bool TryWithSudo => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Lshw;

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    /// <summary>
    /// The output is never inspected and reaching Parse yields true, so the status-code check in
    /// Validate is the only test of success here.
    /// </summary>
    public override bool Parse(string commandOutput)
    {
        return true;
    }
}
