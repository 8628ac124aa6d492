/*
 * Reads OS release text from a Unix data source through a chain of shell commands and turns that
 * text into a distribution record. GetDistributionInfo calls GetOsRelease, then derives the name,
 * distribution, family and version from the same string with separate regex and substring checks.
 * GetOsRelease always runs the version-file command first. It appends that output to the
 * release-file text only when the text has no "b<digits>" token. Each later fallback command runs
 * only while the result is still null or empty. The injected command factory is the only state.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.System;
using Miletra.IT.Sensor.Unix.Constants;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common;

public class DistributionDataCommon : IDistributionDataCommon
{
    /// <summary>
    /// Every command instance used by GetOsRelease is obtained through this factory.
    /// </summary>
    readonly IUnixCommandFactory _unixCommandFactory;

    public DistributionDataCommon(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public async Task<UnixDistributionInfo?> GetDistributionInfo(
        IDataSource dataSource,
        CancellationToken cancellationToken = default)
    {
        var osRelease = await GetOsRelease(dataSource, cancellationToken: cancellationToken).ConfigureAwait(false);

        // Only null is rejected, so an empty string goes on and yields an empty name, Unspecified
        // enums and an empty version.
        if (osRelease is null)
            return null;

        var name = FindLinuxDistribution(osRelease);

        return new UnixDistributionInfo
        {
            Name = name,
            Distribution = DetermineDistributions(name),
            Family = DetermineFamily(name),
            Version = ParseLinuxVersion(osRelease) ?? string.Empty
        };
    }

    public async Task<string?> GetOsRelease(IDataSource dataSource, CancellationToken cancellationToken = default)
    {
        // The exit state is discarded, and the output matters only as build text for
        // CombineOsReleaseAndBuildInformation.
        var (buildNo, _) =
            await (_unixCommandFactory.GetCommand<VersionWithCatEtcVersionCommand>()
                .ExecuteCommand(dataSource, cancellationToken: cancellationToken)).ConfigureAwait(false);

        var (osRelease, exitState) =
            await (_unixCommandFactory.GetCommand<OsReleaseWithCatEtcReleaseCommand>()
                .ExecuteCommand(dataSource, cancellationToken: cancellationToken)).ConfigureAwait(false);

        // Combining happens before the emptiness check, so an empty release result is returned
        // unchanged. The fallbacks then run, and their output never gets the build text.
        osRelease = CombineOsReleaseAndBuildInformation(osRelease, buildNo);

        if (string.IsNullOrEmpty(osRelease))
        {
            (osRelease, exitState) = await (_unixCommandFactory.GetCommand<OsReleaseWithHostnamectlCommand>()
                .ExecuteCommand(dataSource, cancellationToken: cancellationToken)).ConfigureAwait(false);
        }

        if (string.IsNullOrEmpty(osRelease))
        {
            (osRelease, exitState) = await (_unixCommandFactory.GetCommand<OsReleaseWithCatEtcRedhatReleaseCommand>()
                .ExecuteCommand(dataSource, cancellationToken: cancellationToken)).ConfigureAwait(false);
        }

        if (string.IsNullOrEmpty(osRelease))
        {
            (osRelease, exitState) =
                await (_unixCommandFactory.GetCommand<OsReleaseWithOslevelRCommand>().ExecuteCommand(dataSource,
                    cancellationToken: cancellationToken)).ConfigureAwait(false);
        }

        return osRelease;
    }

    /// <summary>
    /// The checks run in a fixed order and the first whole-word, case-insensitive match wins. Input
    /// matching several constants therefore gets the earliest one in this list.
    /// </summary>
    static UnixDistribution DetermineDistributions(in string input)
    {
        if (input.ContainsWholeWord(DistributionConstants.Ubuntu, RegexOptions.IgnoreCase))
        {
            return UnixDistribution.Ubuntu;
        }

        if (input.ContainsWholeWord(DistributionConstants.Debian, RegexOptions.IgnoreCase))
        {
            return UnixDistribution.Debian;
        }

        if (input.ContainsWholeWord(DistributionConstants.Rhel, RegexOptions.IgnoreCase))
        {
            return UnixDistribution.Rhel;
        }

        if (input.ContainsWholeWord(DistributionConstants.Fedora, RegexOptions.IgnoreCase))
        {
            return UnixDistribution.Fedora;
        }

        if (input.ContainsWholeWord(DistributionConstants.Solaris, RegexOptions.IgnoreCase))
        {
            return UnixDistribution.Solaris;
        }

        if (input.ContainsWholeWord(DistributionConstants.MacOS, RegexOptions.IgnoreCase))
        {
            return UnixDistribution.MacOs;
        }

        if (input.ContainsWholeWord(DistributionConstants.Aix, RegexOptions.IgnoreCase))
        {
            return UnixDistribution.Aix;
        }

        return UnixDistribution.Unspecified;
    }

    /// <summary>
    /// This uses plain substring containment rather than whole words, so a list entry found inside
    /// a longer word still counts. The Debian-based list is checked before the Red Hat-based list.
    /// </summary>
    static UnixDistributionFamily DetermineFamily(string input)
    {
        if (DistributionConstants.DebianBasedDistributions.Any(distribution =>
                input.Contains(distribution, StringComparison.InvariantCultureIgnoreCase)))
        {
            return UnixDistributionFamily.Debian;
        }

        if (DistributionConstants.RedHatBasedDistributions.Any(distribution =>
                input.Contains(distribution, StringComparison.InvariantCultureIgnoreCase)))
        {
            return UnixDistributionFamily.Rhel;
        }

        if (input.Contains(DistributionConstants.SolarisDistribution, StringComparison.InvariantCultureIgnoreCase))
        {
            return UnixDistributionFamily.Solaris;
        }

        return UnixDistributionFamily.Unspecified;
    }

    static string FindLinuxDistribution(in string input)
    {
        // The pattern is built on every call with a 3-second timeout; a slow match throws
        // RegexMatchTimeoutException. Only the first match is used, and an empty string comes back
        // if none is found.
        var regexName = new Regex(@"(?<=^|\W)\p{Lu}[\p{L}\p{N}-()]*(?=\W|$)", RegexOptions.IgnoreCase,
            TimeSpan.FromSeconds(3));

        return regexName.Match(input).Value.Trim();
    }

    static string? ParseLinuxVersion(in string input)
    {
        // The pattern matches a dotted digit run that follows whitespace, the start of input or a
        // "v", and that ends at whitespace or end of input.
        var regex = new Regex(@"(?<=\s|^|v|V)(\d+(\.\d+)*(-\d+)?)$?(?=\s|$)", RegexOptions.IgnoreCase,
            TimeSpan.FromSeconds(3));
        var version = regex.Match(input).Value.Trim();

        if (version.Length > 0)
        {
            //if there's no decimal in the version, add ".0" to thee version
            //"10" will not be parsed into a version because of this
            if (!version.Any(c => c == '.'))
            {
                version += ".0";
            }
        }

        // An empty string fails TryParse and gives null. Version normalises the components, so
        // "22.04" comes back as "22.4" because the minor value 4 loses its leading zero.
        if (!Version.TryParse(version, out var parsedVersion))
        {
            return null;
        }

        return parsedVersion.ToString();
    }

    static string? CombineOsReleaseAndBuildInformation(in string? osRelease,
        in string? buildInformation)
    {
        // Build text is appended only when both values are non-blank and the release has no build
        // token. For example, "SunOS 5.11" with "11.4" becomes "SunOS 5.11 11.4".
        if (string.IsNullOrWhiteSpace(buildInformation) || string.IsNullOrWhiteSpace(osRelease) ||
            ContainsWholeBuildRank(osRelease))
        {
            return osRelease;
        }


        return osRelease + " " + buildInformation;
    }

    static bool ContainsWholeBuildRank(string input)
    {
        // This matches a lowercase "b" followed by digits as a whole word, such as "b123". With
        // RegexOptions.None, "B123" does not match.
        var regex = new Regex(@"\b(b)\d+\b", RegexOptions.None, TimeSpan.FromSeconds(3));
        return regex.IsMatch(input);
    }
}
