extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the ProcessorCommands members that have a same-named command in 224: they run it (UnixCommandRunner)
public partial class ProcessorCommands
{
    public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithLscpu(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Processor.PhysicalProcessorsWithLscpuCommand, PhysicalProcessorEntry, LinuxPhysicalProcessor>(dataSource, Map);
    public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithCatProcCpuinfo(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Processor.PhysicalProcessorsWithCatProcCpuinfoCommand, PhysicalProcessorEntry, LinuxPhysicalProcessor>(dataSource, Map);
    public string GetPhysicalProcessorModelNameWithPsrinfoPv(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Processor.PhysicalProcessorModelNameWithPsrinfoPvCommand, string>(dataSource);
    public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithSystctlHwNcpuHwModel(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Processor.PhysicalProcessorsWithSystctlHwNcpuHwModelCommand, PhysicalProcessorEntry>(dataSource) is { } e ? [Map(e)] : null;
    public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithPrtconf(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.Prtconf.PrtconfCommand, sensor::Miletra.IT.Sensor.Unix.Dto.SystemInfoDto>(dataSource)?.UnixPhysicalProcessors?.ConvertAll(Map);
    public List<LinuxProcessor> GetProcessorWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Processor.ProcessorWithSmbiosCommand, ProcessorEntry, LinuxProcessor>(dataSource, smbiosCommandsInfo.UseSudo, Map, smbiosCommandsInfo.SmbiosPath);
    public List<LinuxProcessor> GetProcessorWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Processor.ProcessorWithDmidecodeCommand, ProcessorEntry, LinuxProcessor>(dataSource, smbiosCommandsInfo.UseSudo, Map, smbiosCommandsInfo.DmidecodePath);
    private static LinuxProcessor Map(ProcessorEntry e) => new()
    {
        Socket = e.Socket, Type = e.Type, Family = e.Family, Manufacturer = e.Manufacturer, ID = e.Id, Version = e.Version, Voltage = e.Voltage,
        ExternalClock = e.ExternalClock, MaxSpeed = e.MaxSpeed, CurrentSpeed = e.CurrentSpeed, Status = e.Status, SerialNumber = e.SerialNumber,
    };
    private static LinuxPhysicalProcessor Map(PhysicalProcessorEntry e) => new() { ModelName = e.ModelName, Sockets = e.Sockets };
}
