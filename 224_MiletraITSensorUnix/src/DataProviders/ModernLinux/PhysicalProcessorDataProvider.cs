/*
 * Builds the physical processor part of a Unix scan. It tries PhysicalProcessorsWithLscpuCommand
 * first and runs PhysicalProcessorsWithCatProcCpuinfoCommand only when the first yields no
 * entries. Both commands come from the injected factory and run against the scan's data source and
 * command information. GetData copies the resulting list into a new PhysicalProcessors message.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Processor;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;
using System.Threading.Tasks;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class PhysicalProcessorDataProvider(IUnixCommandFactory unixCommandFactory)
    : ModernLinuxBaseDataProvider<Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalProcessors>
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;

    public override ScannableSection Section => ScannableSection.Processor;

    public override async Task<Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalProcessors> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var data = new Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalProcessors();
        var physicalProcessors = data.Entries;

        physicalProcessors.AddRange(await GetPhysicalProcessors(scan, cancellationToken).ConfigureAwait(false));

        return data;
    }

    private async Task<List<Miletra.Discovery.Model.Proto.Sensor.Unix.PhysicalProcessorEntry>> GetPhysicalProcessors(UnixScan scan, CancellationToken cancellationToken)
    {
        var lscpuResult = await _unixCommandFactory
            .GetCommand<PhysicalProcessorsWithLscpuCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        var processors = lscpuResult.Item1;
        
        // IsNullOrEmpty treats a null list and an empty list alike, so the fallback runs in either
        // case. Its result replaces the first one even when it is also null or empty.
        if (processors.IsNullOrEmpty())
        {  
            var procCpuinfoResult = await _unixCommandFactory
               .GetCommand<PhysicalProcessorsWithCatProcCpuinfoCommand>()
               .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            
            processors = procCpuinfoResult.Item1;
        }
        
        // A null from the fallback becomes an empty list, so GetData never adds null.
        return processors ?? [];
    }
}
