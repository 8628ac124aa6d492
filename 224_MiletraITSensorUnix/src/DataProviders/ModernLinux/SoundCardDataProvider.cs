/*
 * Collects a modern Linux host's sound cards for the SOUNDCARD scan section. GetData creates an
 * empty SoundCards message and fills its Entries with PCI card entries from a lookup that first
 * runs an lspci-based command and, only when that returns null or nothing, an lshw-based one. Both
 * commands come from the injected factory and run against the scan's data source and command
 * information.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Google.Protobuf.Collections;

using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.PciCard;
using Miletra.IT.Sensor.Unix.Commands.Sound;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class SoundCardDataProvider :
    ModernLinuxBaseDataProvider<SoundCards>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public SoundCardDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section
    {
        get { return ScannableSection.SOUNDCARD; }
    }

    public override async Task<SoundCards> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var soundCards = new SoundCards();
        var entries = soundCards.Entries;

        var foundCards = await ExecuteSoundCardLookup(scan, cancellationToken).ConfigureAwait(false);
        entries.AddRange(foundCards);

        return soundCards;
    }

    private async Task<List<PciCardEntry>> ExecuteSoundCardLookup(UnixScan scan, CancellationToken cancellationToken)
    {
        // The second tuple element is discarded; only the parsed card list is used.
        var (soundCards, _) = await _unixCommandFactory.GetCommand<SoundCardsWithLspciVmCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // The fallback result replaces the first one even when it is also empty or null.
        if (soundCards.IsNullOrEmpty())
        {
            (var alternativeSoundCards, _) = await _unixCommandFactory.GetCommand<SoundCardsWithLshwCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            soundCards = alternativeSoundCards;
        }

        // If both commands give null, an empty list is returned, so GetData's AddRange always
        // receives a list.
        return soundCards ?? new List<PciCardEntry>();
    }
}
