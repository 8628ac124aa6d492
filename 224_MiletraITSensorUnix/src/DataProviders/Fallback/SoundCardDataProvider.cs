/*
 * Collects a Unix host's sound cards for the audio output card section by running command objects
 * from the factory, in order of preference. An lspci-based command runs first, and an lshw-based
 * command runs only if that yields nothing. If both yield nothing and the scan reports HAL as
 * available, HAL queries build the entries one device at a time. The first non-empty list is used,
 * and a null result becomes an empty list before it is added to a new SoundCards.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.PciCard;
using Miletra.IT.Sensor.Unix.Commands.Sound;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class SoundCardDataProvider(IUnixCommandFactory unixCommandFactory)
    : FallbackBaseDataProvider<SoundCards>, IUnixDataProvider
{
    public override ScannableSection Section => ScannableSection.AUDIOOUTPUTCARD;

    public override async Task<SoundCards> GetData(
        UnixScan scan,
        CancellationToken cancellationToken = default
    )
    {
        var result = new SoundCards();
        result.Entries.AddRange(
            await DetectSoundCardsWithLspci(scan, cancellationToken).ConfigureAwait(false)
        );
        return result;
    }

    private async Task<List<PciCardEntry>> DetectSoundCardsWithLspci(
        UnixScan scan,
        CancellationToken ct
    )
    {
        var (entries, _) = await unixCommandFactory
            .GetCommand<SoundCardsWithLspciVmCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct);

        // A null list and an empty list both count as no result here, so either one leads to the
        // lshw fallback.
        if (entries.IsNullOrEmpty())
        {
            var (entryFromBetaCommand, _) = await unixCommandFactory
                .GetCommand<SoundCardsWithLshwCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct);

            entries = entryFromBetaCommand;
        }

        // HAL is the last resort, tried only when the basic host info marks it available.
        if (entries.IsNullOrEmpty() && scan.BasicInfo.IsHalAvailable)
        {
            entries = await DetectSoundCardsWithHal(scan, ct);
        }

        // Turns a null from every source into an empty list, so AddRange in GetData gets a list.
        return entries ?? [];
    }

    /// <summary>
    /// Builds one entry per HAL device identifier: the identifier's parent property becomes the key
    /// used to look up that card's name and vendor.
    /// </summary>
    private async Task<List<PciCardEntry>> DetectSoundCardsWithHal(UnixScan scan, CancellationToken ct)
    {
        var (rawUdis, _) = await unixCommandFactory
            .GetCommand<SoundCardNamesWithHalFindByPropertyCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct);

        var entries = new List<PciCardEntry>();

        if (rawUdis != null)
        {
            foreach (var udi in rawUdis)
            {
                var entry = new PciCardEntry();
                var (rawCardParentLines, _) = await unixCommandFactory
                    .GetCommand<SoundCardParentWithHalGetPropertyCommand>()
                    .ExecuteCommand(
                        scan.DataSource,
                        scan.BasicInfo.CommandInformation,
                        ct,
                        udi
                    );

                // The parent is kept apart because the tuple variable is reused for the next two
                // results, and both later lookups are keyed by this parent, not by the identifier.
                var cardName = rawCardParentLines;

                entry.Parent = cardName;

                (rawCardParentLines, _) = await unixCommandFactory
                    .GetCommand<SoundCardCardWithHalGetPropertyCommand>()
                    .ExecuteCommand(
                        scan.DataSource,
                        scan.BasicInfo.CommandInformation,
                        ct,
                        cardName
                    );

                entry.Name = rawCardParentLines;

                (rawCardParentLines, _) = await unixCommandFactory
                    .GetCommand<SoundCardVendorWithHalGetPropertyCommand>()
                    .ExecuteCommand(
                        scan.DataSource,
                        scan.BasicInfo.CommandInformation,
                        ct,
                        cardName
                    );

                entry.Manufacturer = rawCardParentLines;

                // Entries are added even when some of the three properties came back null or
                // empty, since nothing here checks them.
                entries.Add(entry);
            }
        }

        return entries;
    }
}
