extern alias sensor;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the memory controller from the host's SMBIOS tool, run as 224's commands (UnixCommandRunner); both need sudo
public partial class MemoryControllerCommands : Miletra.IScanning.Linux.Commands.IMemoryControllerCommands
{
    public LinuxMemoryController GetMemoryControllerWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo) => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.MemoryController.MemoryControllerWithSmbiosCommand, Miletra.Discovery.Model.Proto.Sensor.Unix.MemoryController>(dataSource, useSudo, smbiosPath));
    public LinuxMemoryController GetMemoryControllerWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo) => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.MemoryController.MemoryControllerWithDmidecodeCommand, Miletra.Discovery.Model.Proto.Sensor.Unix.MemoryController>(dataSource, useSudo, dmidecodePath));
    private static LinuxMemoryController Map(Miletra.Discovery.Model.Proto.Sensor.Unix.MemoryController e) => e == null ? null : new()
    {
        SupportedInterleave = e.SupportedInterleave, CurrentInterleave = e.CurrentInterleave, MaxMemoryModuleSize = e.MaxMemoryModuleSize, MaxTotalMemorySize = e.MaxTotalMemorySize,
        MemoryModuleVoltage = e.MemoryModuleVoltage, NumberOfSlots = e.NumberOfSlots, SupportedSpeeds = e.SupportedSpeeds, SupportedMemTypes = e.SupportedMemTypes,
    };
}
