/*
 * Builds the installed-software inventory of a Unix host during a scan by running commands from a
 * command factory and merging their entries into one Software message. GetData calls
 * GetAllSoftware, which gathers entries one source at a time in a fixed order: native packages,
 * then Flatpak, then Snap, then file-based software from the shared helper. The native package
 * step tries a chain of package-manager commands and stops at the first one that yields entries,
 * so at most one of them contributes. Every command gets the scan's data source and command
 * information, and the awaits run in sequence, never in parallel.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Software;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback
{
    public class SoftwareDataProvider : FallbackBaseDataProvider<Software>, IUnixDataProvider, IDataProvider<UnixScan>
    {
        private readonly IUnixCommandFactory _commandFactory;
        private readonly ISoftwareDataCommon _softwareDataCommon;

        public SoftwareDataProvider(IUnixCommandFactory unixCommandFactory, ISoftwareDataCommon softwareDataCommon)
        {
            _commandFactory = unixCommandFactory;
            _softwareDataCommon = softwareDataCommon;
        }

        /// <summary>
        /// Ties this provider's output to the Software section of the scan.
        /// </summary>
        public override ScannableSection Section => ScannableSection.Software;

        public override async Task<Software> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var software = new Software();
            // The generated repeated field has no setter, so the collected entries are appended to
            // it instead of assigned.
            var repeatedField = software.Entries;
            var allSoftware = await GetAllSoftware(scan, cancellationToken).ConfigureAwait(false);
            repeatedField.AddRange(allSoftware);

            return software;
        }

        /// <summary>
        /// Entries keep source order: native packages first and file-based software last.
        /// Duplicates found by more than one source are not merged.
        /// </summary>
        private async Task<List<SoftwareEntry>> GetAllSoftware(UnixScan scan, CancellationToken cancellationToken)
        {
            var allSoftware = new List<SoftwareEntry>();
            var pkg = await GetPackageSoftware(scan, cancellationToken).ConfigureAwait(false);
            allSoftware.AddRange(pkg);

            var flatPak = await GetFlatpakSoftware(scan, cancellationToken).ConfigureAwait(false);
            allSoftware.AddRange(flatPak);

            var snapSoftware = await GetSnapSoftware(scan, cancellationToken).ConfigureAwait(false);
            allSoftware.AddRange(snapSoftware);

            // This is the only source that is not run through the command factory here. It is
            // delegated to the injected shared helper.
            var fileSoftware = await _softwareDataCommon.GetFileSoftware(scan, cancellationToken).ConfigureAwait(false);
            allSoftware.AddRange(fileSoftware);

            return allSoftware;
        }

        /// <summary>
        /// Each command runs only if every earlier one returned null or an empty list. For example,
        /// if dpkg-query and dpkg give nothing but rpm returns 300 entries, those 300 are returned
        /// and the later commands never run.
        /// </summary>
        public async Task<IList<SoftwareEntry>> GetPackageSoftware(UnixScan scan, CancellationToken cancellationToken = default)
        {
            // The second element of the returned tuple is discarded, so only the entry list
            // decides whether the chain continues.
            var (dpkgQuerySoftware, _) = await _commandFactory.GetCommand<SoftwareWithDpkgQueryCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!dpkgQuerySoftware.IsNullOrEmpty())
            {
                return dpkgQuerySoftware;
            }

            var (dpkgSoftware, _) = await _commandFactory.GetCommand<SoftwareWithDpkgCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!dpkgSoftware.IsNullOrEmpty())
            {
                return dpkgSoftware;
            }

            var (rpmSoftware, _) = await _commandFactory.GetCommand<SoftwareWithRpmCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!rpmSoftware.IsNullOrEmpty())
            {
                return rpmSoftware;
            }

            var (pkgSpaceInfo, _) = await _commandFactory.GetCommand<SoftwareWithPkgSpaceInfoCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!pkgSpaceInfo.IsNullOrEmpty())
            {
                return pkgSpaceInfo;
            }

            var (pkgUnderScoreInfo, _) = await _commandFactory.GetCommand<SoftwareWithPkgUnderscoreInfoCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!pkgUnderScoreInfo.IsNullOrEmpty())
            {
                return pkgUnderScoreInfo;
            }

            var (equerySoftware, _) = await _commandFactory.GetCommand<SoftwareWithEqueryCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!equerySoftware.IsNullOrEmpty())
            {
                return equerySoftware;
            }

            var (lslppSoftware, _) = await _commandFactory.GetCommand<SoftwareWithLslppCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!lslppSoftware.IsNullOrEmpty())
            {
                return lslppSoftware;
            }

            var (swlistSoftware, _) = await _commandFactory.GetCommand<SoftwareWithSwlistCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!swlistSoftware.IsNullOrEmpty())
            {
                return swlistSoftware;
            }

            var (pacmanSoftware, _) = await _commandFactory.GetCommand<SoftwareWithPacmanCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            if (!pacmanSoftware.IsNullOrEmpty())
            {
                return pacmanSoftware;
            }

            // This is the last resort, so it has no emptiness check. Whatever it returns ends the
            // chain.
            var (pkgInfoSoftware, _) = await _commandFactory.GetCommand<SoftwareWithPkgInfoIlCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // Turning null into an empty list keeps the AddRange call in GetAllSoftware from
            // receiving null when no package manager answered.
            return pkgInfoSoftware ?? new List<SoftwareEntry>();
        }

        public async Task<IEnumerable<SoftwareEntry>> GetSnapSoftware(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var (snapSoftware, _) = await _commandFactory.GetCommand<SoftwareWithSnapCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // A null result becomes an empty list, so a host without Snap adds nothing instead of
            // failing the merge.
            return snapSoftware ?? new List<SoftwareEntry>();
        }

        public async Task<List<SoftwareEntry>> GetFlatpakSoftware(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var (flatpakSoftware, _) = await _commandFactory.GetCommand<SoftwareWithFlatpakCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // The same null guard as for Snap applies to hosts where the Flatpak command yields
            // nothing.
            return flatpakSoftware ?? new List<SoftwareEntry>();
        }
    }
}
