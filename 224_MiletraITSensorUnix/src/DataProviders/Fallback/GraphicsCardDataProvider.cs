/*
 * Collects the graphics cards of a Unix scan target by running commands against the scan's data
 * source and copying the parsed PCI card entries into a new GraphicsCards result. GetData hands
 * the work to GetCardEntries. That method tries the lspci-based command first and runs the
 * pciconf-based command only when the first one yields null or an empty list.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.OsScanner.DataProviders;
using Miletra.Discovery.Sensor.SSH.Exceptions;
using Miletra.Discovery.Sensor.SSH.SSH.Services;
using Miletra.Discovery.Sensor.SSH.SSH.Shell;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.PciCard;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class GraphicsCardDataProvider(IUnixCommandFactory unixCommandFactory) : FallbackBaseDataProvider<GraphicsCards>, IUnixDataProvider, IDataProvider<UnixScan>
{
    public override Miletra.Discovery.Model.Scan.ScannableSection Section => Miletra.Discovery.Model.Scan.ScannableSection.GraphicsCards;

    public override async Task<GraphicsCards> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var result = new GraphicsCards();
        var entries = result.Entries;

        entries.AddRange(await GetCardEntries(scan, cancellationToken).ConfigureAwait(false));

        return result;
    }

    private async Task<List<PciCardEntry>> GetCardEntries(UnixScan scan, CancellationToken ct)
    {
        //First try with lspci -vm
        var lspciCommand = unixCommandFactory.GetCommand<GraphicsCardsWithLspciVmCommand>();
        // Both commands get the same data source and command information from the scan's basic
        // info, so the fallback queries the same host in the same way.
        var (cards, returnCode) = await lspciCommand.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct);
        //If no cards are found, we continue with the next logic
        if (cards.IsNullOrEmpty())
        {
            // The fallback overwrites the earlier results, so only one command's entries are ever
            // returned.
            var pciconfCommand = unixCommandFactory.GetCommand<GraphicsCardsWithPciconfLvCommand>();
            (cards, returnCode) = await pciconfCommand.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct);
        }

        // If the fallback also returns null, it becomes an empty list, so GetData returns a result
        // with no entries instead of failing on AddRange.
        return cards ?? [];
    }
}
