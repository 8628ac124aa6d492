/*
 * Collects operating-system details for a Unix scan by running a series of shell commands resolved
 * from the command factory, each against the scan's data source and command information. GetData
 * runs the commands in turn to build the result, derives the release string with fallbacks, and
 * then writes the name and version into the scan's device summary. GetOsRelease merges the outputs
 * of two file-reading commands into one release string. The second element of every command result
 * is discarded, so only the returned text is used.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.System;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

using ModernOperatingSystem = Miletra.Discovery.Model.Proto.Sensor.Unix.OperatingSystem;

/// <summary>
/// Provides information about the operating system.
/// </summary>
public class OperatingSystemDataProvider :
    ModernLinuxBaseDataProvider<ModernOperatingSystem>, IUnixDataProvider
{
    /// <summary>
    /// Resolves a fresh command object for every query; each private getter asks it for one
    /// specific command type.
    /// </summary>
    private readonly IUnixCommandFactory _unixCommandFactory;

    /// <inheritdoc cref="IUnixDataProvider.Section" />
    public override ScannableSection Section => ScannableSection.OperatingSystem;

    /// <param name="unixCommandFactory"></param>
    public OperatingSystemDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    /// <summary>
    /// Gets the data for the operating system.
    /// </summary>
    /// <param name="scan"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public override async Task<ModernOperatingSystem> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        // Initializer members are evaluated in order and each one is awaited, so the four commands
        // run one after another, never concurrently.
        var data = new ModernOperatingSystem
        {
            Distribution = await GetOperatingSystem(scan, cancellationToken).ConfigureAwait(false),
            KernelName = await GetKernelName(scan, cancellationToken).ConfigureAwait(false),
            KernelRelease = await GetKernelRelease(scan, cancellationToken).ConfigureAwait(false),
            KernelVersion = await GetKernelVersion(scan, cancellationToken).ConfigureAwait(false)
        };

        // The null-coalescing fallback applies only to null: an empty string from GetOsRelease is
        // kept. If it is null, Distribution is used, and then KernelName.
        data.OsRelease = await GetOsRelease(scan, cancellationToken).ConfigureAwait(false)
                         ?? data.Distribution
                         ?? data.KernelName;

        // This runs after all values are settled, so the summary receives the final release
        // string, including any fallback.
        scan.DeviceSummary.SetOsNameIfNotEmpty(data.Distribution).SetOsVersionIfNotEmpty(data.OsRelease);

        return data;
    }

    /// <summary>
    /// Gets the release of the operating system.
    /// </summary>
    /// <param name="scan"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<string?> GetOsRelease(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var versionCommand = _unixCommandFactory.GetCommand<VersionWithCatEtcVersionCommand>();
        // This output is only appended to the release text as a suffix. It is never returned
        // alone.
        var (distribution, _) = await versionCommand.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        var command = _unixCommandFactory.GetCommand<OsReleaseWithCatEtcReleaseCommand>();
        var (osRelease, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        
        // If osRelease is null, the result is null even when the version output exists, so GetData
        // falls back to Distribution.
        return CreateReleaseOfScan(osRelease , distribution);
    }

    private async Task<string?> GetKernelName(UnixScan scan, CancellationToken cancellationToken)
    {
        var command = _unixCommandFactory.GetCommand<KernelNameWithUnameSCommand>();
        var (kernelName, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return kernelName;
    }

    private async Task<string?> GetKernelRelease(UnixScan scan, CancellationToken cancellationToken)
    {
        var command = _unixCommandFactory.GetCommand<KernelReleaseWithUnameRCommand>();
        var (kernelRelease, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return kernelRelease;
    }

    private async Task<string?> GetKernelVersion(UnixScan scan, CancellationToken cancellationToken)
    {
        var command = _unixCommandFactory.GetCommand<KernelVersionWithUnameVCommand>();
        var (kernelVersion, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return kernelVersion;
    }

    private async Task<string?> GetOperatingSystem(UnixScan scan, CancellationToken cancellationToken)
    {
        var command = _unixCommandFactory.GetCommand<OperatingSystemWithUnameOCommand>();
        var (operatingSystem, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return operatingSystem;
    }

    /// <summary>
    /// Appends only when both strings are non-blank and the release text does not contain the word
    /// version. For example, "Alpha 2" and "beta" give "Alpha 2 beta", while "version 2" and "beta"
    /// give "version 2".
    /// </summary>
    private static string? CreateReleaseOfScan(string? osRelease, string? distribution)
    {
        if (!string.IsNullOrWhiteSpace(distribution) && !string.IsNullOrWhiteSpace(osRelease) && !ReleaseInfoContainsPropertyOfDistribution(osRelease))
        {
            return osRelease + " " + distribution;
        }

        return osRelease;
    }

    /// <summary>
    /// The \w* parts can match nothing, so this is a case-sensitive substring test for "version",
    /// and "VERSION" does not match. A match taking longer than three seconds throws
    /// RegexMatchTimeoutException.
    /// </summary>
    private static bool ReleaseInfoContainsPropertyOfDistribution(string osRelease)
    {
        return Regex.IsMatch(osRelease, "\\w*" + "version" + "\\w*", RegexOptions.None, TimeSpan.FromSeconds(3));
    }
}
