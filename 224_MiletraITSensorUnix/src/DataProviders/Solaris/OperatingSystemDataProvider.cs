/*
 * Collects operating-system facts for a Solaris scan by running a series of remote commands
 * through an injected command factory and packing their first result values into an
 * OperatingSystem record. GetData calls the distribution, kernel name, release and version helpers
 * one after another, then builds an OS release string from two further commands, falling back to
 * earlier values when it is null. The finished distribution and release are also written onto the
 * scan's device summary, so calling GetData changes the passed scan as well as returning a result.
 */
using ByteSizeLib;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.System;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Extensions;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Helpers;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Proto.Sensor.Unix.Hardware;
using Miletra.Discovery.Model.Scan;
using System;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using OperatingSystem = Miletra.Discovery.Model.Proto.Sensor.Unix.OperatingSystem;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris
{
    public class OperatingSystemDataProvider : SolarisBaseDataProvider<OperatingSystem>, IUnixDataProvider
    {
        public override ScannableSection Section => ScannableSection.OS;
        private readonly IUnixCommandFactory _unixCommandFactory;

        /// <summary>
        /// Compiled once and shared by every instance; the 100 ms timeout makes IsMatch throw a
        /// RegexMatchTimeoutException rather than run without limit on long input.
        /// </summary>
        private static readonly Regex ReleasePattern = new Regex("PATTERN_PLACEHOLDER", RegexOptions.Compiled, TimeSpan.FromMilliseconds(100d));

        public OperatingSystemDataProvider(IUnixCommandFactory unixCommandFactory)
        {
            _unixCommandFactory = unixCommandFactory;
        }

        /// <summary>
        /// Steps are awaited in sequence rather than in parallel, so each command finishes before
        /// the next one starts on the same data source.
        /// </summary>
        public override async Task<OperatingSystem> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var os = new OperatingSystem();
            {
                os.Distribution = await GetDistribution(scan, cancellationToken).ConfigureAwait(false);
            }
            {
                os.KernelName = await GetKernelName(scan, cancellationToken).ConfigureAwait(false);
            }
            {
                os.KernelRelease = await GetKernelRelease(scan, cancellationToken).ConfigureAwait(false);
            }
            {
                os.KernelVersion = await GetKernelVersion(scan, cancellationToken).ConfigureAwait(false);
            }
            // The fallback only reacts to null: an empty or whitespace release string is kept,
            // while null falls through to Distribution and then KernelName.
            os.OsRelease = await GetOsRelease(scan, cancellationToken).ConfigureAwait(false)
                           ?? os.Distribution
                           ?? os.KernelName;
            // Only the first value of each command result is used; the name comes from the uname
            // -o style distribution and the version from the combined release, each applied only
            // if not empty.
            var network = scan.DeviceSummary;
            network.SetOsNameIfNotEmpty(os.Distribution).
            SetOsVersionIfNotEmpty(os.OsRelease);
            return os;
        }

        private async Task<string> GetKernelName(UnixScan scan, CancellationToken cancellationToken)
        {
            // Only Item1 of the command's tuple result is kept; any other items are discarded here
            // and in the sibling helpers.
            var uname = await _unixCommandFactory.GetCommand<KernelNameWithUnameSCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);
            var unameResult = uname.Item1;
            return unameResult;
        }

        private async Task<string> GetKernelRelease(UnixScan scan, CancellationToken cancellationToken)
        {
            var kernelRelease = await _unixCommandFactory.GetCommand<KernelReleaseWithUnameRCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);
            var kernelReleaseResult = kernelRelease.Item1;
            return kernelReleaseResult;
        }

        private async Task<string> GetKernelVersion(UnixScan scan, CancellationToken cancellationToken)
        {
            var kernelVersion = await _unixCommandFactory.GetCommand<KernelVersionWithUnameVCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);
            var kernelVersionResult = kernelVersion.Item1;
            return kernelVersionResult;
        }

        private async Task<string> GetDistribution(UnixScan scan, CancellationToken cancellationToken)
        {
            var osPretty = await _unixCommandFactory.GetCommand<OperatingSystemWithUnameOCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);
            var osPrettyResult = osPretty.Item1;
            return osPrettyResult;
        }

        /// <summary>
        /// Public so other callers can build the same release string; it runs two commands, the
        /// version-file one first, then the release-file one.
        /// </summary>
        public async Task<string> GetOsRelease(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var type = await _unixCommandFactory.GetCommand<VersionWithCatEtcVersionCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);
            var version = await _unixCommandFactory.GetCommand<OsReleaseWithCatEtcReleaseCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);
            // The argument order matters: the release text comes first and the type is appended
            // after it.
            var osRelease = CombineReleaseAndType(version.Item1, type.Item1);
            return osRelease;
        }

        private static string CombineReleaseAndType(string release, string type)
        {
            // For example, release "R" and type "T" give "R T" only when both are non-blank and R
            // does not match ReleasePattern; otherwise R is returned unchanged, which may be null
            // or blank.
            if (!string.IsNullOrWhiteSpace(type) && !string.IsNullOrWhiteSpace(release) && !MatchesReleasePattern(release))
            {
                // Combine type and release and return it if they are both present.
                return $"{release} {type}";
            }

            return release;
        }

        private static bool MatchesReleasePattern(string release)
        {
            return ReleasePattern.IsMatch(release);
        }
    }
}
