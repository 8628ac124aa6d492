/*
 * Probes whether the LVM vgs tool can list volume groups, with sudo where possible; Validate
 * checks the status code, and Parse returns true without reading the report.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;

public class VgsTestCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public VgsTestCommand(ILogger<VgsTestCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    /// <summary>
    /// --all includes every volume group, and --noheadings, --nameprefixes and --unquoted give one
    /// key=value line per group; the probe needs only the exit status.
    /// </summary>
    public override string Command => "vgs --all --units g --nosuffix --noheadings --nameprefixes --unquoted --units m --binary";

    public override bool TryWithSudo => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Vgs;

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        return true;
    }
}
