/*
 * Lists mounted file systems with df, adding the -T file system type column and the BdfFlag
 * option, and hands the whole output to the injected hard disk parser.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.HardDisk;

public class HardDisksWithBdfCommand : UnixCommand<List<HardDiskEntry>>
{
    private readonly IHardDiskParser _hardDiskParser;

    public HardDisksWithBdfCommand(IHardDiskParser hardDiskParser, ILogger<HardDisksWithBdfCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _hardDiskParser = hardDiskParser;
    }

    public override string Command => $"df -{BdfFlag}T";

    public override List<HardDiskEntry> Parse(string commandOutput)
    {
        // Row splitting and field mapping happen in IHardDiskParser, not here.
        return _hardDiskParser.ParseHardDisks(commandOutput);
    }
}
