/*
 * Reads memory controller data for the memory controller section by running a dmidecode-based
 * command through the command factory. GetData passes the dmidecode path from the scan's basic
 * info to GetMemoryController. GetMemoryController executes the command against the scan's data
 * source and returns its first tuple element unchanged.
 */
using System.Threading;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.MemoryController;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class MemoryControllerDataProvider : ModernLinuxBaseDataProvider<MemoryController>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public MemoryControllerDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.SectionMemoryControllerInfo;

    public override async Task<MemoryController> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        return await GetMemoryController(scan, scan.BasicInfo.DmiDecodePath, cancellationToken).ConfigureAwait(false);
    }

    private async Task<MemoryController> GetMemoryController(UnixScan scan, string dmiDecodePath,
        CancellationToken cancellationToken)
    {
        var (memoryController, _) = await _unixCommandFactory
            .GetCommand<MemoryControllerWithDmidecodeCommand>().ExecuteCommand(
                scan.DataSource,
                scan.BasicInfo.CommandInformation, cancellationToken, dmiDecodePath).ConfigureAwait(false);

        // No empty fallback is applied here, unlike the list-based providers, so a null from the
        // command reaches the caller as-is.
        return memoryController;
    }
}
