/*
 * Gathers memory module entries for the Memory section of a Unix scan by running a dmidecode-based
 * command obtained from the command factory. GetData creates the MemoryModules container and
 * appends whatever list the helper returns.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.MemoryModule;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;
using ProtoSensorMemoryModuleEntry = Miletra.Discovery.Model.Proto.Sensor.Unix.MemoryModuleEntry;


namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;
public class MemoryModuleDataProvider(IUnixCommandFactory unixCommandFactory) : ModernLinuxBaseDataProvider<MemoryModules>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;

    public override ScannableSection Section => ScannableSection.Memory;

    public override async Task<MemoryModules> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var memoryModules = new MemoryModules();
        var entries = memoryModules.Entries;
        // The dmidecode path is read from the scan's basic info, so that info must already be set
        // on the scan.
        entries.AddRange(await GetMemoryModuleInfoFromDmiDecode(scan, scan.BasicInfo.DmiDecodePath, cancellationToken).ConfigureAwait(false));
        return memoryModules;
    }

    private async Task<List<ProtoSensorMemoryModuleEntry>> GetMemoryModuleInfoFromDmiDecode(UnixScan scan, string dmiDecodePath, CancellationToken cancellationToken)
    {
        var (entries, _) = await _unixCommandFactory.GetCommand<MemoryModuleWithDmidecodeCommand>().ExecuteCommand(
            scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, dmiDecodePath
        );
        // The command's second result is ignored, and a null list becomes empty, so GetData then
        // returns a MemoryModules with no entries.
        return entries ?? [];
    }
}
