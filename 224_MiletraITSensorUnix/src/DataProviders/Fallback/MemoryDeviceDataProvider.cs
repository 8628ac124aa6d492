/*
 * Collects memory device entries for a Unix scan by running a dmidecode-based command and, when
 * that yields nothing, an SMBIOS-based command, then wraps the resulting list in a MemoryDevices
 * message. GetData delegates to GetMemoryDevices and copies its entries into the message's Entries
 * collection. Both commands come from the injected command factory and receive the scan's data
 * source, command information and DmiDecodePath.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.MemoryDevice;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class MemoryDeviceDataProvider : FallbackBaseDataProvider<MemoryDevices>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public MemoryDeviceDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    /// <summary>
    /// Ties this provider to the MemoryDevices scan section.
    /// </summary>
    public override ScannableSection Section => ScannableSection.MemoryDevices;

    public override async Task<MemoryDevices> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var memoryDeviceList = new MemoryDevices();
        var memoryDevices = memoryDeviceList.Entries;

        memoryDevices.AddRange(await GetMemoryDevices(scan, cancellationToken).ConfigureAwait(false));

        return memoryDeviceList;
    }

    public async Task<List<MemoryDeviceEntry>> GetMemoryDevices(
        UnixScan scan, CancellationToken cancellationToken = default)
    {
        // Only the first element of the command's tuple result is kept; any other elements are
        // discarded.
        var memoryDevices = (await _unixCommandFactory.GetCommand<MemoryDeviceWithDmidecodeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation,
                cancellationToken, [scan.BasicInfo.DmiDecodePath])).Item1;


        // The SMBIOS command runs when the dmidecode result is null or has no entries, so an empty
        // list also triggers the fallback.
        if (memoryDevices.IsNullOrEmpty())
        {
            memoryDevices = (await _unixCommandFactory.GetCommand<MemoryDeviceWithSmbiosCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation,
                    cancellationToken, [scan.BasicInfo.DmiDecodePath])).Item1;
        }

        // A null result from both commands becomes an empty list, so GetData never passes null to
        // AddRange.
        return memoryDevices ?? [];
    }
}
