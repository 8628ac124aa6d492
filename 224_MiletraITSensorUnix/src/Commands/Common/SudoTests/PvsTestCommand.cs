/*
 * Probes whether the LVM pvs tool can list physical volumes, with sudo where possible; Validate
 * checks only the status code, and Parse yields true whatever the output holds.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;

public class PvsTestCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public PvsTestCommand(ILogger<PvsTestCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    /// <summary>
    /// Requests every physical volume in the same headerless, name-prefixed, unquoted form the
    /// other LVM probes use, though nothing here reads the fields.
    /// </summary>
    public override string Command => "pvs --all --units G --nosuffix --noheadings --nameprefixes --unquoted --units m --binary";

    public override bool TryWithSudo => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Pvs;

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        return true;
    }
}
