/*
 * Probes whether the SMBIOS tool given as the first parameter can be run, with sudo where
 * possible, by asking it for type 3 records; only the exit status matters.
 */
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;

public class SmbiosTestCommand : UnixCommand<bool>
{
    private readonly ICommonCommandsValidator _commonCommandsValidator;
    
    public SmbiosTestCommand(ILogger<SmbiosTestCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _commonCommandsValidator = commonCommandsValidator;
    }

    public override bool TryWithSudo => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

    /// <summary>
    /// The first parameter supplies the tool itself, so "smbios" becomes "smbios type 3 -q"; an
    /// empty parameter array makes First throw InvalidOperationException.
    /// </summary>
    public override string CommandBuilder(params string[] parameters)
    {
        return parameters.First() + " type 3 -q";
    }

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override bool Parse(string commandOutput)
    {
        return true;
    }
}
