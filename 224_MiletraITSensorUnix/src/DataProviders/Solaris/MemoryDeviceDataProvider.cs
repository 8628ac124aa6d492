/*
 * Builds the MEMDEVICES section by running MemoryDeviceWithSmbiosCommand from the injected command
 * factory and copying its entries into a new MemoryDevices message. The command runs against the
 * scan's data source, with the command information and DmiDecodePath from the scan's basic info.
 */
using Google.Protobuf.Collections;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.MemoryDevice;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class MemoryDeviceDataProvider : SolarisBaseDataProvider<MemoryDevices>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public MemoryDeviceDataProvider(IUnixCommandFactory unixCommandFactory) : base()
    {
        _unixCommandFactory = unixCommandFactory;
    }
    
    public override ScannableSection Section => ScannableSection.MEMDEVICES;

    public override async Task<MemoryDevices> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var result = new MemoryDevices();
        var entries = result.Entries;
        
        // The entries are added to the message's own Entries collection, so an empty helper result
        // yields a section with no entries.
        entries.AddRange(await GetMemoryDeviceEntries(scan, cancellationToken).ConfigureAwait(false));
        
        return result; 
    }

    private async Task<List<MemoryDeviceEntry>> GetMemoryDeviceEntries(UnixScan scan, CancellationToken cancellationToken)
    {
        var data = await _unixCommandFactory.GetCommand<MemoryDeviceWithSmbiosCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath);
        
        // Only the tuple's first item is used. A null there becomes an empty list, so GetData
        // never passes null to AddRange.
        return data.Item1 ?? [];
    }
}
