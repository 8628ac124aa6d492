/*
 * Unix flavour of the scan data provider, which also exposes the per-distribution configurations.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Dto;

namespace Miletra.IT.Sensor.Unix.DataProviders;

public interface IUnixDataProvider : IDataProvider<UnixScan>
{
    List<UnixDistributionConfiguration> DistributionConfigurations { get; }
}
