/*
 * Builds the MEMORYMODULES section by running MemoryModuleWithSmbiosCommand from the injected
 * command factory and copying its entries into a new MemoryModules message. The command runs
 * against the scan's data source, with the command information and DmiDecodePath taken from the
 * scan's basic info.
 */
using Google.Protobuf.Collections;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.MemoryModule;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class MemoryModuleDataProvider : SolarisBaseDataProvider<MemoryModules>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public MemoryModuleDataProvider(IUnixCommandFactory unixCommandFactory) : base()
    {
        _unixCommandFactory = unixCommandFactory;
    }
    
    public override ScannableSection Section => ScannableSection.MEMORYMODULES;

    public override async Task<MemoryModules> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var result = new MemoryModules();
        var entries = result.Entries;
        
        // Entries can only be added to the message's existing collection; a command that yields
        // nothing leaves the section empty.
        entries.AddRange(await GetMemoryModuleEntries(scan, cancellationToken).ConfigureAwait(false));
        
        return result;
    }

    private async Task<List<MemoryModuleEntry>> GetMemoryModuleEntries(UnixScan scan, CancellationToken cancellationToken)
    {
        var data = await _unixCommandFactory.GetCommand<MemoryModuleWithSmbiosCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath);
        
        // The tuple's second item is ignored here. A null first item is replaced with an empty
        // list, so AddRange never gets null.
        return data.Item1 ?? [];
    }
}
