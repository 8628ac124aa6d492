/*
 * Collects memory module entries for a Unix scan, trying a dmidecode-based command first and an
 * SMBIOS-based command second, and returns them inside a MemoryModules message. GetData calls the
 * private GetMemoryModules and appends its list to the message's Entries. Each command comes from
 * the injected factory and receives the scan's data source, command information and DmiDecodePath
 * as its single argument.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.MemoryModule;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class MemoryModuleDataProvider : FallbackBaseDataProvider<MemoryModules>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public MemoryModuleDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    /// <summary>
    /// Ties this provider to the MemoryModules scan section.
    /// </summary>
    public override ScannableSection Section => ScannableSection.MemoryModules;

    public override async Task<MemoryModules> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var memoryModuleList = new MemoryModules();
        var memoryModules = memoryModuleList.Entries;

        memoryModules.AddRange(await GetMemoryModules(scan, cancellationToken).ConfigureAwait(false));

        return memoryModuleList;
    }

    private async Task<List<MemoryModuleEntry>> GetMemoryModules(UnixScan unixScanInformation,
        CancellationToken cancellationToken)
    {
        // Only Item1 of the command's tuple result is used; any other tuple elements are ignored.
        var memoryModules = (await _unixCommandFactory
            .GetCommand<MemoryModuleWithDmidecodeCommand>()
            .ExecuteCommand(unixScanInformation.DataSource,
                unixScanInformation.BasicInfo.CommandInformation,
                cancellationToken,
                [
                    unixScanInformation.BasicInfo.DmiDecodePath
                ])).Item1;

        // Unlike the IsNullOrEmpty check in MemoryDeviceDataProvider, only null triggers the
        // SMBIOS command here, so an empty list from dmidecode is returned as it is.
        if (memoryModules is null)
        {
            memoryModules = (await _unixCommandFactory
                .GetCommand<MemoryModuleWithSmbiosCommand>()
                .ExecuteCommand(unixScanInformation.DataSource,
                    unixScanInformation.BasicInfo.CommandInformation,
                    cancellationToken,
                    [
                        unixScanInformation.BasicInfo.DmiDecodePath
                    ])).Item1;
        }

        // A null result from both commands becomes an empty list, so AddRange in GetData always
        // receives a list.
        return memoryModules ?? [];
    }
}
