/*
 * Fills the graphics-card section of a Unix scan from one command run through the injected
 * factory. GetData creates an empty GraphicsCards message and appends the PCI card entries from
 * the private helper. The helper runs the command against the scan's data source and command
 * information.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.PciCard;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class GraphicsCardDataProvider : ModernLinuxBaseDataProvider<GraphicsCards>
{
    private readonly IUnixCommandFactory commandFactory;

    public GraphicsCardDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        commandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.GraphicsCards;

    public override async Task<GraphicsCards> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        GraphicsCards graphicsCards = new GraphicsCards();
        graphicsCards.Entries.AddRange(await GetGraphicsCards(scan, cancellationToken).ConfigureAwait(continueOnCapturedContext: false));
        return graphicsCards;
    }

    private async Task<List<PciCardEntry>> GetGraphicsCards(UnixScan scan, CancellationToken cancellationToken)
    {
        (List<PciCardEntry>, int?) tuple = await commandFactory.GetCommand<GraphicsCardsWithLspciVmCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        // The command returns a list paired with a nullable int. The int is ignored, and a null
        // list becomes an empty one, so AddRange in GetData always receives a list.
        return tuple.Item1 ?? new List<PciCardEntry>();
    }
}
