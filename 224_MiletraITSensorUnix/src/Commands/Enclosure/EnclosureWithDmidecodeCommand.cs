/*
 * Reads the chassis record from dmidecode and maps its labelled lines onto a SystemEnclosure
 * message. CommandBuilder appends the type selector to the tool passed in. Parse splits the output
 * into lines and looks up each field by its label. It turns the security status and chassis type
 * text into enum values and stores them as integers.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Enclosure;

public class EnclosureWithDmidecodeCommand : UnixCommand<SystemEnclosure>
{
    public EnclosureWithDmidecodeCommand(ILogger<EnclosureWithDmidecodeCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override bool TryWithSudo => true;
    public override bool SudoRequired => true;

    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.DmiDecode;

    public override string CommandBuilder(params string[] parameters)
    {
        // SMBIOS structure type 3 is the system enclosure or chassis, so "dmidecode" becomes
        // "dmidecode --type 3".
        return parameters.First() + " --type " + 3;
    }

    public override SystemEnclosure Parse(string commandOutput)
    {
        var lines = commandOutput.Split("\n");

        var manufacturer = ParsingUtility.FindValue(lines, "Manufacturer");
        var smBiosAssetTag = ParsingUtility.FindValue(lines, "Asset Tag");
        var serial = ParsingUtility.FindValue(lines, "Serial Number");
        var version = ParsingUtility.FindValue(lines, "Version");
        // Only the exact value Present sets the flag; a missing label or any other text leaves it
        // false.
        var lockPresent = ParsingUtility.FindValue(lines, "Lock") == "Present";
        var securityStatusText = ParsingUtility.FindValue(lines, "Security Status");
        // A missing label gives 0; otherwise the description lookup runs with Unknown passed as
        // its default, and the same pattern applies to the chassis type below.
        var securityStatus = securityStatusText is null ? 0 : securityStatusText.GetValueFromDescription(SecurityStatus.Unknown);
        var chassisTypeText = ParsingUtility.FindValue(lines, "Type");
        var chassisType = chassisTypeText is null ? 0 : chassisTypeText.GetValueFromDescription(ChassisType.Unknown);

        var systemEnclosure = new SystemEnclosure
        {
            Manufacturer = manufacturer,
            SmBiosAssetTag = smBiosAssetTag,
            Serial = serial,
            Version = version,
            LockPresent = lockPresent,
            SecurityStatus = (int)securityStatus,
            ChassisTypes = (int)chassisType
        };

        return systemEnclosure;
    }
}
