/*
 * Fills a Processors message for a Unix scan from a single ProcessorWithDmidecodeCommand. The
 * result is reported under the OtherDevices section rather than Processor. This command is the
 * only one in these providers that receives scan.BasicInfo.DmiDecodePath as an extra argument
 * after the cancellation token.
 */
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Processor;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class ProcessorDataProvider(IUnixCommandFactory unixCommandFactory) : ModernLinuxBaseDataProvider<Miletra.Discovery.Model.Proto.Sensor.Unix.Processors>
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;

    public override ScannableSection Section => ScannableSection.OtherDevices;
    public override async Task<Miletra.Discovery.Model.Proto.Sensor.Unix.Processors> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var processorData = new Miletra.Discovery.Model.Proto.Sensor.Unix.Processors();
        var entries = processorData.Entries;
        entries.AddRange(await GetProcessors(scan, cancellationToken).ConfigureAwait(false));
        return processorData;
    }

    private async Task<List<Miletra.Discovery.Model.Proto.Sensor.Unix.ProcessorEntry>> GetProcessors(UnixScan scan, CancellationToken cancellationToken)
    {
        var result = await _unixCommandFactory.GetCommand<ProcessorWithDmidecodeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath);
        // There is no fallback command, so a null Item1 yields an empty entry list instead of
        // failing.
        return result.Item1 ?? [];
    }
}
