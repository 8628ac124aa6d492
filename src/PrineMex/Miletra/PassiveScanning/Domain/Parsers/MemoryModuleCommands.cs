extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the memory modules from the host's SMBIOS tool, run as 224's commands (UnixCommandRunner); both need sudo
public partial class MemoryModuleCommands : Miletra.IScanning.Linux.Commands.IMemoryModuleCommands
{
    public List<LinuxMemoryModule> GetMemoryModuleWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.MemoryModule.MemoryModuleWithSmbiosCommand, MemoryModuleEntry, LinuxMemoryModule>(dataSource, smbiosCommandsInfo.UseSudo, Map, smbiosCommandsInfo.SmbiosPath);
    public List<LinuxMemoryModule> GetMemoryModuleWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.MemoryModule.MemoryModuleWithDmidecodeCommand, MemoryModuleEntry, LinuxMemoryModule>(dataSource, smbiosCommandsInfo.UseSudo, Map, smbiosCommandsInfo.DmidecodePath);
    private static LinuxMemoryModule Map(MemoryModuleEntry e) => new()
    {
        Socket = e.Socket, BankConnections = e.BankConnections, CurrentSpeed = e.CurrentSpeed, Type = e.Type, InstalledSize = e.InstalledSize, EnabledSize = e.EnabledSize, ErrorStatus = e.ErrorStatus,
    };
}
