/*
 * Reports whether hal-find-by-property can be found, by running "command -v" on it and checking
 * the text that comes back.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.Hal;
public class IsHalAvailableWithHalFindByPropertyCommand : UnixCommand<bool>
{
    public IsHalAvailableWithHalFindByPropertyCommand(ILogger<IsHalAvailableWithHalFindByPropertyCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "command -v hal-find-by-property";

    public override bool Parse(string commandOutput)
    {
        // The output is not trimmed, so leading whitespace makes this false. For example,
        // "/usr/bin/hal-find-by-property\n" gives true, empty output gives false, and a path
        // containing "not" also gives false.
        return commandOutput.StartsWith("/") && !commandOutput.Contains("not");
    }
}
