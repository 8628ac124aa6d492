/*
 * Runs "ls -l" on /usr/sbin/dmidecode and returns the trimmed listing, or null when the output has
 * no '1'.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode;
public class DmidecodePathWithUsrSbinDmidecodeCommand : UnixCommand<string>
{
    public DmidecodePathWithUsrSbinDmidecodeCommand(ILogger<DmidecodePathWithUsrSbinDmidecodeCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "ls -l /usr/sbin/dmidecode";

    public override string Parse(string commandOutput)
    {
        // Any '1' anywhere in the text passes the check. Passing output comes back as the full ls
        // line, trimmed, rather than a bare path.
        if (!commandOutput.Contains('1'))
        {
            return null;
        }

        return commandOutput.Trim();
    }
}
