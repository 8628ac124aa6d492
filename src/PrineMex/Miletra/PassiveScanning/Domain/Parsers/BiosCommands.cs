extern alias sensor;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the BiosCommands members that have a same-named command in 224: they run it (UnixCommandRunner); both need sudo
public partial class BiosCommands
{
    public LinuxBios GetBiosWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo) => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Bios.BiosWithSmbiosCommand, Miletra.Discovery.Model.Proto.Sensor.Unix.Bios>(dataSource, useSudo, smbiosPath));
    public LinuxBios GetBiosWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo) => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Bios.BiosWithDmidecodeCommand, Miletra.Discovery.Model.Proto.Sensor.Unix.Bios>(dataSource, useSudo, dmidecodePath));
    private static LinuxBios Map(Miletra.Discovery.Model.Proto.Sensor.Unix.Bios e) => e == null ? null : new()
    {
        Vendor = e.Vendor, Version = e.Version, ReleaseDate = e.ReleaseDate, Address = e.Address, RuntimeSize = e.RuntimeSize, RomSize = e.RomSize,
    };
}
