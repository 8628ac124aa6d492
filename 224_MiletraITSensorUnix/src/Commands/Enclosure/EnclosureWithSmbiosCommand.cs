/*
 * Reads the chassis record from the SMBIOS tool passed in and fills a SystemEnclosure message from
 * it. Parse splits the output into lines and finds each field by its label. Either of two lock
 * values counts as present. Security status and chassis type text become enum values stored as
 * integers, with 0 when their labels are absent.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Enclosure;

public class EnclosureWithSmbiosCommand : UnixCommand<SystemEnclosure>
{
    public EnclosureWithSmbiosCommand(ILogger<EnclosureWithSmbiosCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override bool TryWithSudo => true;
    public override bool SudoRequired => true;

    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

    public override string CommandBuilder(params string[] parameters)
    {
        // Type 3 selects the chassis record; the tool name or path comes from the first parameter,
        // which must exist or First throws.
        return parameters.First() + " --type " + 3;
    }

    public override SystemEnclosure Parse(string commandOutput)
    {
        var lines = commandOutput.Split("\n");

        var manufacturer = ParsingUtility.FindValue(lines, "Manufacturer");
        var smBiosAssetTag = ParsingUtility.FindValue(lines, "Asset Tag");
        var serial =  ParsingUtility.FindValue(lines, "Serial Number");
        var version = ParsingUtility.FindValue(lines, "Version");
        // Either Present or Valid sets the flag; the null from a missing label matches neither, so
        // the flag stays false.
        var lockPresent = (ParsingUtility.FindValue(lines, "Lock") == "Present") || ((ParsingUtility.FindValue(lines, "Lock") == "Valid"));
        var securityStatusText = ParsingUtility.FindValue(lines, "Security Status");
        var securityStatus = securityStatusText is null ? 0 : securityStatusText.GetValueFromDescription(SecurityStatus.Unknown);
        // This lookup uses the Chassis Type label, whereas the dmidecode variant uses the bare
        // Type label.
        var chassisTypeText =  ParsingUtility.FindValue(lines, "Chassis Type");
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
