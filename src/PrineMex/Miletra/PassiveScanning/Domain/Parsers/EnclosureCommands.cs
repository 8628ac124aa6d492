extern alias sensor;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the chassis from the host's SMBIOS tool, run as 224's commands (UnixCommandRunner); both need sudo. 224 gives the chassis type and
// security status as its enums' numbers and the lock as present or not: kept as their names and dmidecode's words
public partial class EnclosureCommands : Miletra.IScanning.Linux.Commands.IEnclosureCommands
{
    public LinuxEnclosure GetEnclosureWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo) => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Enclosure.EnclosureWithSmbiosCommand, SystemEnclosure>(dataSource, useSudo, smbiosPath));
    public LinuxEnclosure GetEnclosureWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo) => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Enclosure.EnclosureWithDmidecodeCommand, SystemEnclosure>(dataSource, useSudo, dmidecodePath));
    private static LinuxEnclosure Map(SystemEnclosure e) => e == null ? null : new()
    {
        Manufacturer = e.Manufacturer, Version = e.Version, SerialNumber = e.Serial, AssetTag = e.SmBiosAssetTag, Lock = e.LockPresent ? "Present" : "Not Present",
        Type = e.ChassisTypes == 0 ? null : ((sensor::Miletra.IT.Sensor.Unix.Enums.ChassisType)e.ChassisTypes).ToString(),
        SecurityStatus = e.SecurityStatus == 0 ? null : ((sensor::Miletra.IT.Sensor.Unix.Enums.SecurityStatus)e.SecurityStatus).ToString(),
    };
}
