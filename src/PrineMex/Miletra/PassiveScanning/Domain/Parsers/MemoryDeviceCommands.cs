extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the memory devices from the host's SMBIOS tool, run as 224's commands (UnixCommandRunner); both need sudo
public partial class MemoryDeviceCommands : Miletra.IScanning.Linux.Commands.IMemoryDeviceCommands
{
    public List<LinuxMemoryDevice> GetMemoryDeviceWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.MemoryDevice.MemoryDeviceWithSmbiosCommand, MemoryDeviceEntry, LinuxMemoryDevice>(dataSource, smbiosCommandsInfo.UseSudo, Map, smbiosCommandsInfo.SmbiosPath);
    public List<LinuxMemoryDevice> GetMemoryDeviceWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.MemoryDevice.MemoryDeviceWithDmidecodeCommand, MemoryDeviceEntry, LinuxMemoryDevice>(dataSource, smbiosCommandsInfo.UseSudo, Map, smbiosCommandsInfo.DmidecodePath);
    private static LinuxMemoryDevice Map(MemoryDeviceEntry e) => new()
    {
        Locator = e.Locator, BankLocator = e.BankLocator, Size = e.Size, Type = e.Type, TypeDetail = e.TypeDetail, Speed = e.Speed, FormFactor = e.FormFactor,
        TotalWidth = e.TotalWidth, DataWidth = e.DataWidth, Set = e.Set, Manufacturer = e.Manufacturer, SerialNumber = e.SerialNumber,
    };
}
