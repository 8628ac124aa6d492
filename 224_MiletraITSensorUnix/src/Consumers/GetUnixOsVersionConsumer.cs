/*
 * Answers a GetUnixOsVersionQuery by asking the distribution helper to read distribution info
 * through the injected data source, then joining its name and version into one string. Errors are
 * logged and returned as a failed result instead of propagating to the messaging pipeline.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Proto.Sensor;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Sensor.Identity.Contracts;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

namespace Miletra.IT.Sensor.Unix.Consumers;

/// <summary>
/// Consumer for related message of getting unix operating system version.
/// </summary>
public class GetUnixOsVersionConsumer:Consumer<GetUnixOsVersionQuery, string>
{
    private readonly ILogger<GetUnixOsVersionConsumer> logger;
    private readonly IDistributionDataCommon _distributionDataCommon;
    /// <summary>
    /// Set once in the constructor, so every query this instance handles reads from the same data
    /// source.
    /// </summary>
    private readonly IDataSource dataSource;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="distributionDataCommon"></param>
    /// <param name="dataSource"></param>
    public GetUnixOsVersionConsumer(ILogger<GetUnixOsVersionConsumer> logger, IDistributionDataCommon distributionDataCommon, IDataSource dataSource)
    {
        this.logger = logger;
        _distributionDataCommon = distributionDataCommon;
        this.dataSource = dataSource;
    }

    /// <inheritdoc/>
    protected override async Task<Result<string>> Consume(GetUnixOsVersionQuery message, CancellationToken cancellationToken)
    {
        try
        {
            var distribution = await _distributionDataCommon.GetDistributionInfo(dataSource, cancellationToken);
            // A name and version are joined with a single space; a null distribution still gives a
            // successful result whose value is an empty string.
            var osVersion = distribution != null ? $"{distribution.Name} {distribution.Version}" : string.Empty;
            logger.LogTrace("Got Ssh Agent OS: {osVersion}.", osVersion);
            return Result.Ok(osVersion);
        }
        catch (Exception e)
        {
            // Any exception, including a cancellation, is caught here and turned into a failed
            // result with a fixed message.
            logger.LogWarning(e, "Exception occurred while trying to identify the operating system using unix commands.");
            return Result.Fail("Exception occurred while trying to identify the operating system using unix commands.");
        }
    }
}
