/*
 * Contract for three software sources per scan: plain files, snap and flatpak packages.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

public interface ISoftwareDataCommon
{
    Task<IEnumerable<SoftwareEntry>> GetFileSoftware(UnixScan scan, CancellationToken cancellationToken = default);
    Task<IEnumerable<SoftwareEntry>> GetSnapSoftware(UnixScan scan, CancellationToken cancellationToken = default);
    /// <summary>
    /// Unlike the other two methods, this one returns a concrete List rather than an IEnumerable.
    /// </summary>
    Task<List<SoftwareEntry>> GetFlatpakSoftware(UnixScan scan, CancellationToken cancellationToken = default);
}
