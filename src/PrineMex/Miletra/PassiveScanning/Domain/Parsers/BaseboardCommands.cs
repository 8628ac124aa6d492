extern alias sensor;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the mainboard from the host's SMBIOS tool (dmidecode, or Solaris' smbios), run as 224's commands (UnixCommandRunner); both need sudo
public partial class BaseboardCommands : Miletra.IScanning.Linux.Commands.IBaseboardCommands
{
    public LinuxBaseboard GetBaseBoardWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo) => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.BaseBoard.BaseBoardWithSmbiosCommand, Baseboard>(dataSource, useSudo, smbiosPath));
    public LinuxBaseboard GetBaseBoardWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo) => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.BaseBoard.BaseBoardWithDmidecodeCommand, Baseboard>(dataSource, useSudo, dmidecodePath));
    private static LinuxBaseboard Map(Baseboard e) => e == null ? null : new()
    {
        Manufacturer = e.Manufacturer, ProductName = e.ProductName, Version = e.Version, SerialNumber = e.SerialNumber, LocationInChassis = e.LocationInChassis, Type = e.Type,
    };
}
