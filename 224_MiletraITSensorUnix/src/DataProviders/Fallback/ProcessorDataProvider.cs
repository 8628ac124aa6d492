/*
 * Gathers processor entries for a Unix scan by running a dmidecode-based processor command and,
 * when that yields no entries, an SMBIOS-based one. The commands come from the injected command
 * factory and run against the scan's data source and command settings. GetData wraps whichever
 * list results in a new Processors message.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.Collections;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Processor;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class ProcessorDataProvider
    : FallbackBaseDataProvider<Discovery.Model.Proto.Sensor.Unix.Processors>
    , IUnixDataProvider
    , IDataProvider<UnixScan>
{
    /// <summary>
    /// Supplies both processor commands; it is set once in the constructor and used by every
    /// GetData call.
    /// </summary>
    private readonly IUnixCommandFactory m_unixCommandFactory;

    public ProcessorDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        m_unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.Unix_Processor;

    /// <summary>
    /// Each call builds a new Processors message, so its Entries holds only this scan's processors,
    /// or none.
    /// </summary>
    public override async Task<Discovery.Model.Proto.Sensor.Unix.Processors> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var processors = new Discovery.Model.Proto.Sensor.Unix.Processors();
        RepeatedField<ProcessorEntry> entries = processors.Entries;
        var processorData = await GetProcessorData(scan, cancellationToken).ConfigureAwait(false);
        entries.AddRange(processorData);
        return processors;
    }

    private async Task<List<ProcessorEntry>> GetProcessorData(UnixScan scan, CancellationToken cancellationToken)
    {
        // Good standard way to get processor information
        var processors = await m_unixCommandFactory
            .GetCommand<ProcessorWithDmidecodeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath);
        // Item1 of the command result holds the entry list; the SMBIOS command runs only when
        // IsNullOrEmpty flags the first list, and its result replaces the first one.
        if (processors.Item1.IsNullOrEmpty())
        {
            // Fallback way for Unix operating systems that do not have dmidecode
            processors = await m_unixCommandFactory
                .GetCommand<ProcessorWithSmbiosCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath);
        }

        // Item1 may still be null after the fallback, so an empty list keeps AddRange in GetData
        // from being handed null.
        return processors.Item1 ?? new List<ProcessorEntry>();
    }
}
