/*
 * Greps lshal output for the line naming the snd_fm801 driver plus the line after it, and hands
 * that text to the injected HAL parser, which returns a list of strings.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Parsers.Common;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Sound;

public class SoundCardNamesWithHalFindByPropertyCommand : UnixCommand<List<string>>
{
    private readonly IHalCommandParsersCommon _halCommandParsersCommon;

    public SoundCardNamesWithHalFindByPropertyCommand(IHalCommandParsersCommon halCommandParsersCommon, ILogger<SoundCardNamesWithHalFindByPropertyCommand> logger, Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
        _halCommandParsersCommon = halCommandParsersCommon;
    }

    public override string Command => "lshal -t | grep -A 1 \"info.linux.driver = \\\"snd_fm801\\\"\"";
    
    /// <summary>
    /// Parsing is delegated entirely to the parser; this class adds no checks of its own.
    /// </summary>
    public override List<string> Parse(string commandOutput) => _halCommandParsersCommon.ParseDataFromHallFindByProperty(commandOutput);
}
