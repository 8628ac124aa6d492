/*
 * Asks the shell's "command -v" to locate dmidecode and returns the printed output with
 * surrounding whitespace removed. Empty output gives an empty string, not null.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode;
public class DmidecodePathWithCommandVDmidecodeCommand : UnixCommand<string>
{
    public DmidecodePathWithCommandVDmidecodeCommand(ILogger<DmidecodePathWithCommandVDmidecodeCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "command -v dmidecode";
    /// <summary>
    /// Runs without sudo, unlike the smbios lookup in this folder.
    /// </summary>
    public override bool TryWithSudo => false;

    public override string Parse(string commandOutput)
    {
        // Trim removes the trailing newline from the printed path.
        return commandOutput.Trim();
    }
}
