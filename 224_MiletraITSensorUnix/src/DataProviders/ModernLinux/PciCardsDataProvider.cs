/*
 * Collects the PCI card section of a modern Linux scan. GetData creates a PciCards message and
 * appends the entries produced by GetPciCards. That method runs the same lspci-based command up to
 * twice, adding the "--paranoid" argument on the second run, which happens only if the first
 * yields nothing.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.Extensions;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.PciCard;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux
{
    public class PciCardsDataProvider(IUnixCommandFactory unixCommandFactory) : ModernLinuxBaseDataProvider<PciCards>, IUnixDataProvider
    {
        private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;

        public override ScannableSection Section => ScannableSection.PciCards;

        public override async Task<PciCards> GetData(UnixScan scan, CancellationToken cancellationToken = default(CancellationToken))
        {
            var card = new PciCards();
            var entries = card.Entries;

            entries.AddRange(await GetPciCards(scan, cancellationToken).ConfigureAwait(false));
            return card;
        }

        private async Task<List<PciCardEntry>> GetPciCards(UnixScan scan, CancellationToken token)
        {
            // The token given to GetData reaches the command here. The second element of the
            // returned tuple is ignored.
            var (source, _) = await _unixCommandFactory.GetCommand<PciCardsWithLspciVmCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token);

            // Retries with "--paranoid" only when the plain run returned null or an empty list.
            if (source.IsNullOrEmpty())
            {
                (source, _) = await _unixCommandFactory.GetCommand<PciCardsWithLspciVmCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token, "--paranoid");
            }

            // Turns a null result into an empty list, so AddRange in GetData always gets a list.
            return source ?? [];
        }
    }
}
