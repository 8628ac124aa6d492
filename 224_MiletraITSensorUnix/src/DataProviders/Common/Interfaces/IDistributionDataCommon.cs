/*
 * Contract for reading the OS release text, which may be null, and building the structured
 * distribution info for a data source.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

public interface IDistributionDataCommon
{
    Task<string?> GetOsRelease(IDataSource dataSource, CancellationToken cancellationToken = default);
    Task<UnixDistributionInfo> GetDistributionInfo(IDataSource dataSource, CancellationToken cancellationToken = default);
}
