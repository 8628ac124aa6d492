/*
 * Lists /sbin/smbios with "ls -l" and returns the trimmed listing, or null when the output
 * contains no '1'.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode;
public class SmbiosPathWithSbinSmbiosCommand : UnixCommand<string>
{
    public SmbiosPathWithSbinSmbiosCommand(ILogger<SmbiosPathWithSbinSmbiosCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "ls -l /sbin/smbios";

    public override string Parse(string commandOutput)
    {
        // The whole output is searched for the digit '1'. Passing output comes back as the full ls
        // line, trimmed, not as a path.
        if (!commandOutput.Contains('1'))
        {
            return null;
        }

        return commandOutput.Trim();
    }
}
