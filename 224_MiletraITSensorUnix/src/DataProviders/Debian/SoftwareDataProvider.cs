/*
 * Collects the installed-software inventory of a Debian-family host for the Software scan section.
 * GetData wraps the flat list from GetAllSoftware in a Software message. GetAllSoftware puts dpkg
 * packages first, then adds the Flatpak, Snap and file entries from the shared helper, awaiting
 * each source in turn. Package listing tries dpkg-query and runs the dpkg command only when that
 * returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Software;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Debian.Base;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Google.Protobuf.Collections;

namespace Miletra.IT.Sensor.Unix.DataProviders.Debian
{
    public class SoftwareDataProvider : DebianBaseDataProvider<Software>, IUnixDataProvider

    {
        private readonly IUnixCommandFactory unixCommandFactory;
        private readonly ISoftwareDataCommon softwareDataCommon;

        public SoftwareDataProvider(IUnixCommandFactory unixCommandFactory, ISoftwareDataCommon softwareDataCommon)
        {
            this.unixCommandFactory = unixCommandFactory;
            this.softwareDataCommon = softwareDataCommon;
        }
        public override ScannableSection Section => ScannableSection.Software;

        public override async Task<Software> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var result = new Software();
            // Entries is the message's own repeated field, so adding to this reference fills the
            // result directly.
            RepeatedField<SoftwareEntry> entries  = result.Entries;

            var subentries = await this.GetAllSoftware(scan, cancellationToken).ConfigureAwait(false);
            entries.AddRange(subentries);
            return result;
        }

        private async Task<List<SoftwareEntry>> GetAllSoftware(UnixScan scan, CancellationToken cancellationToken)
        {
            var entries =  new List<SoftwareEntry>();

            // Sources run one after another, not in parallel, so the order is packages, Flatpak,
            // Snap, then file entries. Entries found by more than one source are kept every time.
            entries.AddRange(await this.GetPackageSoftware(scan, cancellationToken).ConfigureAwait(false));
            // other Package types
            entries.AddRange(await this.softwareDataCommon.GetFlatpakSoftware(scan, cancellationToken ).ConfigureAwait(false));
            entries.AddRange(await this.softwareDataCommon.GetSnapSoftware(scan, cancellationToken ).ConfigureAwait(false));
            entries.AddRange(await this.softwareDataCommon.GetFileSoftware(scan, cancellationToken ).ConfigureAwait(false));

            return entries;
        }

        public async Task<List<SoftwareEntry>> GetPackageSoftware(UnixScan scan, CancellationToken cancellationToken = default)
        {
            // Execute Core package types
            var dpkgQuery = await unixCommandFactory.GetCommand<SoftwareWithDpkgQueryCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            // Item1 of the command's result tuple holds the parsed entries; the other tuple items
            // are not used here.
            var entries = dpkgQuery.Item1;
            // A null list and an empty list both lead to the dpkg fallback, so a query that
            // returns no packages is retried with dpkg.
            if(entries.IsNullOrEmpty())
            {
                var dpkg = await unixCommandFactory.GetCommand<SoftwareWithDpkgCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
                entries = dpkg.Item1;
            }

            // Callers get a list, not null, even when both commands return null.
            return entries ?? new List<SoftwareEntry>();
        }
    }
}
