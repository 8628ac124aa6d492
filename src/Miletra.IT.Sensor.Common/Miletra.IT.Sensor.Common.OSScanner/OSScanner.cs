// Missing product code (Miletra.IT.Sensor.Common.OSScanner), written from its callers in 224: the frame an OS
// scanner runs in — the basic-info provider first, then every active provider, each filling one section.
using System.Diagnostics;
using System.Net;
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Common.Logging;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Model.Scan;

namespace Miletra.IT.Sensor.Common.OSScanner;

public interface IDataProvider<TScan> where TScan : DeviceScan
{
    ScannableSection Section { get; }
    ScannableSection SectionName => Section;
    bool IsBasicInfoProvider => Section == ScannableSection.AssetBasicInfo;
    ScannableProtocols Protocol { get; }
    Task ProvideData(TScan scan, ScanSectionInfo scanSectionInfo, CancellationToken cancellationToken = default);
}

public interface IOsDataProviderFactory<TProvider, TScan>
{
    IEnumerable<TProvider> GetActiveDataProviders(TScan scan, SectionsToScan sectionsToScan);
    TProvider GetBasicInfoDataProvider(TScan scan);
}

public abstract class OsDataProviderFactory<TProvider, TScan> : IOsDataProviderFactory<TProvider, TScan>
{
    protected OsDataProviderFactory(IEnumerable<TProvider> providers) => Providers = providers;

    protected IEnumerable<TProvider> Providers { get; }

    public abstract IEnumerable<TProvider> GetActiveDataProviders(TScan scan, SectionsToScan sectionsToScan);

    public abstract TProvider GetBasicInfoDataProvider(TScan scan);
}

public interface IBaseOSScanner<TScan> where TScan : DeviceScan
{
    Task<Result<DeviceScan>> ScanRemote(IPAddress ipAddress, OptionsToScanRemote optionsToScanRemote, SectionsToScan sectionsToScan = null, CancellationToken cancellationToken = default);

    Task<Result<DeviceScan>> ScanLocal(SectionsToScan sectionsToScan = null, bool isLsAgent = false, CancellationToken cancellationToken = default);
}

public abstract class BaseOSScanner<TProvider, TScan> : IBaseOSScanner<TScan>
    where TProvider : IDataProvider<TScan>
    where TScan : DeviceScan
{
    private readonly IOsDataProviderFactory<TProvider, TScan> _factory;
    private readonly ILogger _logger;

    protected BaseOSScanner(ScannerType scannerType, IOsDataProviderFactory<TProvider, TScan> factory, ILogger logger)
    {
        ScannerType = scannerType;
        _factory = factory;
        _logger = logger;
    }

    public ScannerType ScannerType { get; }

    public virtual Task<Result<DeviceScan>> ScanRemote(IPAddress ipAddress, OptionsToScanRemote optionsToScanRemote, SectionsToScan sectionsToScan = null, CancellationToken cancellationToken = default) =>
        Task.FromResult(Result.Fail<DeviceScan>("Remote scanning is not supported by " + GetType().Name));

    public virtual Task<Result<DeviceScan>> ScanLocal(SectionsToScan sectionsToScan = null, bool isLsAgent = false, CancellationToken cancellationToken = default) =>
        Task.FromResult(Result.Fail<DeviceScan>("Local scanning is not supported by " + GetType().Name));

    /// <summary>
    /// Runs the basic-info provider, then each active provider (the basic-info one not twice), each into its own
    /// section; the scan succeeds when the scan type's mandatory sections came back.
    /// </summary>
    protected async Task PerformOsScan(TScan scan, SectionsToScan sectionsToScan, ScanCredentialSource scanCredentialSource = null, CancellationToken cancellationToken = default)
    {
        var watch = Stopwatch.StartNew();
        scan.ScanMetadata.StartTime = DateTime.UtcNow;
        if (scanCredentialSource is not null)
            scan.ScanMetadata.UsedScanCredentials.Add(scanCredentialSource);

        var basicInfoProvider = _factory.GetBasicInfoDataProvider(scan);
        await RunProvider(scan, basicInfoProvider, cancellationToken);
        foreach (var provider in _factory.GetActiveDataProviders(scan, sectionsToScan))
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (ReferenceEquals(provider, basicInfoProvider) || provider.IsBasicInfoProvider)
                continue;
            await RunProvider(scan, provider, cancellationToken);
        }

        scan.ScanMetadata.Duration = watch.Elapsed;
        scan.ScanMetadata.IsSuccess = scan.IsScanSuccess();
    }

    private async Task RunProvider(TScan scan, TProvider provider, CancellationToken cancellationToken)
    {
        var watch = Stopwatch.StartNew();
        // The Unix scanner's sections are read back under UnixShell (UnixScan's getters).
        var section = scan.GetOrAddSection(ScannerType == ScannerType.Unix ? ScannerType.UnixShell : ScannerType, provider.Section);
        _logger.LogDebug("Section {Section} by {Provider}", provider.Section, provider.GetType().FullName);
        await provider.ProvideData(scan, section, cancellationToken);
        section.Metadata.Duration = watch.Elapsed;
    }
}
