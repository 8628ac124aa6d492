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
    private static LinuxPhysicalProcessor Map(PhysicalProcessorEntry e) => new() { ModelName = e.ModelName, Sockets = e.Sockets };
}
