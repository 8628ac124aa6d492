/*
 * Locates smbios through "command -v" and returns the trimmed output as its result. Unlike the
 * dmidecode lookup, this one is marked for sudo and tied to the Smbios base command.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode;
public class SmbiosPathWithCommandVSmbiosCommand : UnixCommand<string>
{
    public SmbiosPathWithCommandVSmbiosCommand(ILogger<SmbiosPathWithCommandVSmbiosCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "command -v smbios";
    /// <summary>
    /// TryWithSudo, SudoRequired and BaseCommand are all set here, while the matching dmidecode
    /// lookup sets only TryWithSudo to false.
    /// </summary>
    public override bool TryWithSudo => true;
    public override bool SudoRequired => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

    public override string Parse(string commandOutput)
    {
        // Empty output yields an empty string, not null.
        return commandOutput.Trim();
    }
}
