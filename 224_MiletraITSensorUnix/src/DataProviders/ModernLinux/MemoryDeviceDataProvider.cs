/*
 * Collects memory device entries for the memory devices section by running a dmidecode-based
 * command against the scan's data source. GetData creates an empty MemoryDevices result and
 * appends the list from GetMemoryDevices. GetMemoryDevices is public and takes the dmidecode path
 * as a parameter, while GetData supplies it from the scan's basic info.
 */
using System.Threading;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.MemoryDevice;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class MemoryDeviceDataProvider : ModernLinuxBaseDataProvider<MemoryDevices>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public MemoryDeviceDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.SectionMemoryDevicesInfo;

    public override async Task<MemoryDevices> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var result = new MemoryDevices();
        var entries = result.Entries;

        entries.AddRange(await GetMemoryDevices(scan, scan.BasicInfo.DmiDecodePath, cancellationToken)
            .ConfigureAwait(false));

        return result;
    }

    public async Task<List<MemoryDeviceEntry>> GetMemoryDevices(UnixScan scan, string dmiDecodePath,
        CancellationToken cancellationToken = default)
    {
        // The dmidecode path goes last, after the cancellation token, and the second tuple element
        // is discarded.
        var (memoryDevices, _) = await _unixCommandFactory
            .GetCommand<MemoryDeviceWithDmidecodeCommand>().ExecuteCommand(
                scan.DataSource,
                scan.BasicInfo.CommandInformation, cancellationToken, dmiDecodePath).ConfigureAwait(false);

        // A null list becomes an empty one, so AddRange in GetData never receives null and the
        // result simply has no entries.
        return memoryDevices ?? new();
    }
}
