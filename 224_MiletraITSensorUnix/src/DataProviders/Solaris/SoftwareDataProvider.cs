/*
 * Builds the Software section of a Solaris scan by merging entries for installed packages with
 * file-based entries from the shared software helper. GetData creates the result message and fills
 * its entry list through GetSoftwareEntries. That method awaits the package query before the file
 * query, so package entries always come first in the result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Software;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris
{
    public class SoftwareDataProvider : SolarisBaseDataProvider<global::Miletra.Discovery.Model.Proto.Sensor.Unix.Software>, IUnixDataProvider
    {
        private readonly IUnixCommandFactory _UnixCommandFactory;
        private readonly ISoftwareDataCommon _SoftwareDataCommon;

        public SoftwareDataProvider(IUnixCommandFactory unixCommandFactory, ISoftwareDataCommon softwareDataCommon)
        {
            _UnixCommandFactory = unixCommandFactory;
            _SoftwareDataCommon = softwareDataCommon;
        }

        public override ScannableSection Section => ScannableSection.Software;

        public override async Task<global::Miletra.Discovery.Model.Proto.Sensor.Unix.Software> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var software = new global::Miletra.Discovery.Model.Proto.Sensor.Unix.Software();
            var entries = software.Entries;

            entries.AddRange(await GetSoftwareEntries(scan, cancellationToken).ConfigureAwait(false));

            return software;
        }

        /// <summary>
        /// The two sources run one after the other, not in parallel, and their results are
        /// collected into a new list on each call.
        /// </summary>
        private async Task<List<SoftwareEntry>> GetSoftwareEntries(UnixScan scan, CancellationToken cancellationToken)
        {
            var entries = new List<SoftwareEntry>();

            entries.AddRange(await GetPackageSoftware(scan, cancellationToken).ConfigureAwait(false));

            entries.AddRange(await _SoftwareDataCommon.GetFileSoftware(scan, cancellationToken).ConfigureAwait(false));

            return entries;
        }

        public async Task<List<SoftwareEntry>> GetPackageSoftware(UnixScan scan, CancellationToken cancellationToken = default)
        {
            // Gets the command from the factory and runs it against the scan's data source, using
            // the command information from the scan's basic info.
            var result2 = await _UnixCommandFactory
                .GetCommand<SoftwareWithPkgInfoIlCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // A null first item becomes an empty list, so the caller's AddRange never receives
            // null.
            return result2.Item1 ?? new List<SoftwareEntry>();
        }
    }
}
