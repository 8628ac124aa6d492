/*
 * Gathers processor entries for a Solaris scan by running an SMBIOS-based processor command
 * through the injected command factory. The scan's DmiDecodePath is passed to that command as an
 * extra argument. GetData copies the returned entries into a new Processors object.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Processor;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class ProcessorDataProvider : SolarisBaseDataProvider<Processors>, IUnixDataProvider, IDataProvider<UnixScan>
{
    private readonly IUnixCommandFactory unixCommandFactory;

    public ProcessorDataProvider(IUnixCommandFactory unixCommandFactory) => this.unixCommandFactory = unixCommandFactory;

    public override ScannableSection Section => ScannableSection.Processors;

    public override async Task<Processors> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        Processors processors = new Processors();
        processors.Entries.AddRange(await GetProcessorEntries(scan, cancellationToken).ConfigureAwait(false));
        return processors;
    }

    private async Task<List<ProcessorEntry>> GetProcessorEntries(UnixScan scan, CancellationToken cancellationToken)
    {
        // Only the first element of the returned tuple, the parsed entry list, is read.
        List<ProcessorEntry>? processorEntries = (await unixCommandFactory.GetCommand<ProcessorWithSmbiosCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath)).Item1;
        // A null command result becomes an empty list, so GetData's AddRange always receives a
        // list, and a run with no parsed output yields a Processors with no entries.
        return processorEntries ?? new List<ProcessorEntry>();
    }
}
