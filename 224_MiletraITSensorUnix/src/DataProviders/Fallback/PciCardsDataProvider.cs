/*
 * Collects PCI card entries for a Unix scan by running a command from the injected factory and
 * copying its parsed entries into a PciCards message. GetData creates the message and appends
 * whatever GetPciCardEntries returns. That method runs PciCardsWithLspciVmCommand with no extra
 * arguments, then with "-v" if the first result list is null or empty, then once more with no
 * extra arguments if the list is still null or empty.
 */
using Google.Protobuf.Collections;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands.PciCard;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Commands;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class PciCardsDataProvider : FallbackBaseDataProvider<PciCards>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public PciCardsDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.PciCards;

    public override async Task<PciCards> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var result = new PciCards();
        var entries = result.Entries;
        
        entries.AddRange(await GetPciCardEntries(scan, cancellationToken).ConfigureAwait(false));
        
        return result;
    }

    private async Task<List<PciCardEntry>> GetPciCardEntries(UnixScan scan, CancellationToken cancellationToken)
    {
        var result = await _unixCommandFactory.GetCommand<PciCardsWithLspciVmCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        // Item1 holds the parsed entry list, and a list that is null or empty starts the next
        // attempt, so a run that parses zero cards is handled the same way as a failed one.
        if (result.Item1.IsNullOrEmpty())
        {
            result = await _unixCommandFactory.GetCommand<PciCardsWithLspciVmCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, "-v");
        }
        
        if (result.Item1.IsNullOrEmpty())
        {
            result = await _unixCommandFactory.GetCommand<PciCardsWithLspciVmCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        }

        // Substitutes an empty list for null so that GetData always appends a non-null list; if
        // every attempt yields null, the PciCards message has no entries.
        return result.Item1 ?? new List<PciCardEntry>();
    }
}
