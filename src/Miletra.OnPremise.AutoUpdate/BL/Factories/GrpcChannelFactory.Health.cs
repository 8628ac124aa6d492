// Missing half of the partial GrpcChannelFactory (134): the health check its monitoring loop runs on the channel.
using Miletra.Health.GRPC;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL.Factories;

public sealed partial class GrpcChannelFactory
{
    private async Task DoConnectionHealthCheckAsync()
    {
        if (_channel == null) return;
        _healthCheckClient ??= new global::Miletra.Health.GRPC.Health.HealthClient(_channel);
        var response = await _healthCheckClient.CheckAsync(new HealthCheckRequest(), cancellationToken: _cts.Token);
        if (response.Status != HealthCheckResponse.Types.ServingStatus.Serving)
            logger.LogWarning("gRPC channel health: {Status}", response.Status);
    }
}
