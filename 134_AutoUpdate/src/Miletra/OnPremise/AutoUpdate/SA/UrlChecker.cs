/*
 * Checks connectivity in two ways: IsUrlReachable sends a plain HTTP GET, and
 * CheckSyncEndpointAccess runs a gRPC health check over a channel built with the current proxy
 * settings. Both methods return false instead of throwing. Each logs its outcome at information
 * level, tagged with the name the caller supplies.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Miletra.OnPremise.AutoUpdate.IBL.Factories;
using Miletra.OnPremise.AutoUpdate.ISA;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Miletra.OnPremise.AutoUpdate.Utilities.Exceptions;
using Miletra.Health.GRPC;
using static Miletra.Health.GRPC.Health;
using Miletra.Web.Proxy.Interfaces;
using Grpc.Core;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.SA;

public class UrlChecker : IUrlChecker
{
    private readonly HttpClient _httpClient;
    private readonly ILogger<UrlChecker> _logger;
    private readonly IGrpcChannelFactory _grpcChannelFactory;
    private readonly IProxySettingsProvider _proxySettingsProvider;

    public UrlChecker(HttpClient httpClient, ILogger<UrlChecker> logger, IGrpcChannelFactory grpcChannelFactory, IProxySettingsProvider proxySettingsProvider)
    {
        _httpClient = httpClient;
        _logger = logger;
        _grpcChannelFactory = grpcChannelFactory;
        _proxySettingsProvider = proxySettingsProvider;
    }

    public async Task<bool> IsUrlReachable(string url, string callingClass)
    {
        try
        {
            using var request = new HttpRequestMessage();
            request.Method = HttpMethod.Get;
            // A malformed or relative url string makes the Uri constructor throw, which ends in
            // the catch block and yields false.
            request.RequestUri = new Uri(url);
            // The status code is not checked, so any HTTP response counts as reachable, including
            // error codes; only an exception during the send yields false.
            using var res = await _httpClient.SendAsync(request);

            if (res != null)
            {
                _logger.LogInformation("{CallingClass}: internet connection check successful for {Url}",
                    callingClass, url);
                return true;
            }

            _logger.LogInformation("{CallingClass}: internet connection check yielded an empty response for {Url}",
                callingClass, url);
            return false;
        }
        catch (Exception ex)
        {
            // Only the innermost exception's message is logged here, not the full exception.
            _logger.LogInformation(
                "{CallingClass}: an error occurred: {Exception}",
                callingClass, ex.GetInnermostExceptionMessage(""));
            return false;
        }
    }
    
    public async Task<bool> CheckSyncEndpointAccess(string grpcUrl, string callingClass)
    {
        // Use entire connection pipeline
        try
        {
            // Proxy settings are fetched on every call before the channel is obtained, so each
            // check uses whatever proxy configuration is current.
            var proxySettings = await _proxySettingsProvider.GetProxySettings();
            var channel = _grpcChannelFactory.GetChannel(grpcUrl, proxySettings, false);
            
            var client = new HealthClient(channel);
            
            var healthCheckRequest = new HealthCheckRequest();
            // The request body is empty, and the target is named only by this service-name
            // metadata header.
            var healthCheckRequestHeaders = new Metadata { { "service-name", "lec-syncer-api" } };
            // The returned status is not inspected: finishing within GrpcHelper.Deadline counts as
            // success. A deadline overrun, an RPC error or a proxy failure throws and yields
            // false.
            await client.CheckAsync(healthCheckRequest, headers: healthCheckRequestHeaders, deadline: GrpcHelper.Deadline);
        }
        catch (Exception ex)
        {
            _logger.LogInformation("{MigrationIssuePrefix} {GrpcUrl} is not reachable using gRPC ({Exception})!", callingClass, grpcUrl, ex);
            return false;
        }

        _logger.LogInformation("{MigrationIssuePrefix} internet connection check using gRPC successful for {GrpcUrl}.", callingClass, grpcUrl);
        return true;
    }
}
