/*
 * Probes whether lspci can be run, with sudo where possible; only its exit status is checked, and
 * the device listing it prints is ignored.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;

public class LspciTestCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;

    public LspciTestCommand(ILogger<LspciTestCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    /// <summary>
    /// -mm gives machine-readable records, -vvv maximum detail, -nn both numeric IDs and names, -k
    /// kernel drivers and -D PCI domain numbers.
    /// </summary>
    public override string Command => "lspci -mmvvvnnkD";

    public override bool TryWithSudo => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Lspci;

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        return true;
    }
}
