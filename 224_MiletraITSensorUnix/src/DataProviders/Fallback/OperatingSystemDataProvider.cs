/*
 * Gathers operating system details for a Unix scan by running commands obtained from the command
 * factory by type, each awaited one after another against the scan's data source and command
 * information. GetData fills the distribution and kernel fields from one command each. It builds
 * the release text from two more commands joined by CleanUpValue, falling back to other fields
 * when that gives null. The distribution and release are then written into the scan's device
 * summary.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.System;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Extensions;
using System.Text.RegularExpressions;
using OperatingSystem = Miletra.Discovery.Model.Proto.Sensor.Unix.OperatingSystem;
using RegexOptions = System.Text.RegularExpressions.RegexOptions;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class OperatingSystemDataProvider(IUnixCommandFactory unixCommandFactory) : FallbackBaseDataProvider<OperatingSystem>, IUnixDataProvider
{
    private readonly IUnixCommandFactory unixCommandFactory = unixCommandFactory;

    /// <summary>
    /// Any input that contains the text 404 Not Found matches through the unanchored second
    /// alternative, whether or not it has the full line shape of the first. The 100 ms timeout
    /// makes IsMatch throw RegexMatchTimeoutException if matching runs longer.
    /// </summary>
    private static readonly Regex _regex =
        new(@"^[^:]+: linux-[^:]+: 404 Not Found \[IP: [0-9a-f:.]+ \d+\]$|(404 Not Found)",
            RegexOptions.Compiled, TimeSpan.FromMilliseconds(100));

    public override ScannableSection Section { get; } = ScannableSection.OperatingSystem;

    public override async Task<OperatingSystem> GetData(
        UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var os = new OperatingSystem();
        os.Distribution = await GetDistribution(scan, cancellationToken).ConfigureAwait(false);
        os.KernelName = await GetKernelName(scan, cancellationToken).ConfigureAwait(false);
        os.KernelRelease = await GetKernelRelease(scan, cancellationToken).ConfigureAwait(false);
        os.KernelVersion = await GetKernelVersion(scan, cancellationToken).ConfigureAwait(false);
        // The ?? fallback applies only to null, so an empty release string is kept rather than
        // replaced by the distribution or kernel name.
        os.OsRelease = await GetOsRelease(scan, cancellationToken).ConfigureAwait(false) ?? os.Distribution ?? os.KernelName;

        // Runs after every field is set, so the summary receives the final release value,
        // including any fallback.
        scan.DeviceSummary.SetOsNameIfNotEmpty(os.Distribution).SetOsVersionIfNotEmpty(os.OsRelease);

        return os;
    }

    private async Task<string> GetDistribution(UnixScan scan, CancellationToken cancellationToken)
    {
        // Only the first element of the command's result tuple is used; each getter below repeats
        // this pattern.
        var (result, _) = await unixCommandFactory.GetCommand<OperatingSystemWithUnameOCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);

        return result;
    }

    private async Task<string> GetKernelName(UnixScan scan, CancellationToken cancellationToken)
    {
        var (result, _) = await unixCommandFactory.GetCommand<KernelNameWithUnameSCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);

        return result;
    }

    private async Task<string> GetKernelRelease(UnixScan scan, CancellationToken cancellationToken)
    {
        var (result, _) = await unixCommandFactory.GetCommand<KernelReleaseWithUnameRCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);

        return result;
    }

    private async Task<string> GetKernelVersion(UnixScan scan, CancellationToken cancellationToken)
    {
        var (result, _) = await unixCommandFactory.GetCommand<KernelVersionWithUnameVCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);

        return result;
    }
    
    /// <summary>
    /// Both commands run even when the first output is blank.
    /// </summary>
    public async Task<string> GetOsRelease(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var versionResult = await unixCommandFactory
            .GetCommand<VersionWithCatEtcVersionCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);
        
        var osReleaseResult = await unixCommandFactory
            .GetCommand<OsReleaseWithCatEtcReleaseCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken).ConfigureAwait(false);
        
        return CleanUpValue(osReleaseResult.Item1, versionResult.Item1);
    }
    
    /// <summary>
    /// The release output arrives as str1 and the version output as str2. They are joined with a
    /// space only when both are non-blank and str1 is not a 404 message: "A" and "B" give "A B",
    /// while "A" and "" give "A".
    /// </summary>
    private static string CleanUpValue(string str1, string str2)
    {
        if (!string.IsNullOrWhiteSpace(str2) && !string.IsNullOrWhiteSpace(str1) && !IsNotFoundString(str1))
        {
            return str1 + " " + str2;
        }

        return str1;
    }
    
    private static bool IsNotFoundString(string input)
    {
        return _regex.IsMatch(input);
    }
}
