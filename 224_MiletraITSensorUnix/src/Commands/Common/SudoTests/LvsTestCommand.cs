/*
 * Probes whether the LVM lvs tool can list logical volumes, with sudo where possible; success is
 * decided only by the status code in Validate, and Parse returns true without reading the output.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;

public class LvsTestCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public LvsTestCommand(ILogger<LvsTestCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    /// <summary>
    /// Lists all logical volumes with their devices as headerless, name-prefixed, unquoted
    /// key=value text; this probe uses the run only for its exit code.
    /// </summary>
    public override string Command => "lvs -a -o +devices --all --units g --nosuffix --noheadings --nameprefixes --unquoted --units m --binary";

    public override bool TryWithSudo => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Lvs;

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        return true;
    }
}
