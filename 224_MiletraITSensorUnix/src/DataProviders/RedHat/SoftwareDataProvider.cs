using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Software;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.RedHat.Base;
using Software = Miletra.Discovery.Model.Proto.Sensor.Unix.Software;

namespace Miletra.IT.Sensor.Unix.DataProviders.RedHat;

/// <summary>
/// Represents a data provider for gathering software information from a Red Hat operating system.
/// </summary>
public class SoftwareDataProvider : RedHatBaseDataProvider<Software>
{
    private readonly IUnixCommandFactory _unixCommandFactory;
    private readonly ISoftwareDataCommon _softwareDataCommon;

    /// <summary>
    /// Initializes a new instance of the <see cref="SoftwareDataProvider"/> class.
    /// </summary>
    /// <param name="unixCommandFactory">The command factory used to create Unix commands.</param>
    /// <param name="softwareDataCommon">The common software data.</param>
    public SoftwareDataProvider(IUnixCommandFactory unixCommandFactory, ISoftwareDataCommon softwareDataCommon)
    {
        _unixCommandFactory = unixCommandFactory;
        _softwareDataCommon = softwareDataCommon;
    }
    

    /// <inheritdoc />
    public override ScannableSection Section => ScannableSection.Software;

    /// <inheritdoc />
    public override async Task<Software> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var software = new Software();
        var entriesField = software.Entries;
        // Entries is a protobuf repeated field with no setter, so the gathered list is appended
        // with AddRange rather than assigned.
        var soft = await GetSoftwareEntries(scan, cancellationToken).ConfigureAwait(false);
        entriesField.AddRange(soft);
        
        return software;
    }

    /// <summary>
    /// Sources are appended in a fixed order: RPM packages, then Flatpak, Snap and file-based
    /// software. Duplicates across sources are kept, and any source that throws aborts the whole
    /// list.
    /// </summary>
    private async Task<List<SoftwareEntry>> GetSoftwareEntries(UnixScan scan, CancellationToken cancellationToken)
    {
        var packages = new List<SoftwareEntry>();

        // Each source is awaited in turn, so the remote commands run one after another on the same
        // data source.
        packages.AddRange(await GetPackageSoftware(scan, cancellationToken).ConfigureAwait(false));

        packages.AddRange(await _softwareDataCommon.GetFlatpakSoftware(scan, cancellationToken).ConfigureAwait(false));

        packages.AddRange(await _softwareDataCommon.GetSnapSoftware(scan, cancellationToken).ConfigureAwait(false));

        packages.AddRange(await _softwareDataCommon.GetFileSoftware(scan, cancellationToken).ConfigureAwait(false));
        
        return packages;
    }

    /// <summary>
    /// Retrieves the software installed through the RPM package manager.
    /// </summary>
    /// <param name="scan">The Unix scan object.</param>
    /// <param name="cancellationToken">Optional. The cancellation token to cancel the operation.</param>
    /// <returns>The software entries found, or an empty list.</returns>
    public async Task<List<SoftwareEntry>> GetPackageSoftware(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var psRawEntries = await _unixCommandFactory.GetCommand<SoftwareWithRpmCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // A missing RPM result becomes an empty list, so hosts without usable RPM output still
        // report the other sources.
        return psRawEntries.Item1 ?? new List<SoftwareEntry>();
    }

}
