/*
 * Runs "ls -l" on /sbin/dmidecode and returns the listing when it looks present, or null when it
 * does not.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode;
public class DmidecodePathWithSbinDmidecodeCommand : UnixCommand<string>
{
    public DmidecodePathWithSbinDmidecodeCommand(ILogger<DmidecodePathWithSbinDmidecodeCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "ls -l /sbin/dmidecode";

    public override string Parse(string commandOutput)
    {
        // The test only looks for the character '1' anywhere in the output, not in any particular
        // field. Output without one gives null; otherwise the whole trimmed ls line is returned,
        // not only a path.
        if (!commandOutput.Contains('1'))
        {
            return null;
        }

        return commandOutput.Trim();
    }
}
