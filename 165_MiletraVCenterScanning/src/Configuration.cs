/*
 * Registers typed vCenter and ESXi HTTP clients and gives each the same pipeline: a 30-second
 * timeout handler, then a jittered retry policy and a circuit breaker, over a primary handler with
 * a certificate validator. The retry and breaker policies share one predicate that decides which
 * responses count as failures, and that predicate reads the static HttpPoliciesEnabled switch on
 * every call.
 */
using Microsoft.Extensions.DependencyInjection;
using Miletra.VCenterScanning.Interfaces;
using Polly;
using Polly.Contrib.WaitAndRetry;
using Miletra.VCenterScanning.Extensions;

namespace Miletra.VCenterScanning;

public static class Configuration
{
    /// <summary>
    /// When false, the shared predicate counts no response as a failure, but the retry policy still
    /// retries 404 responses.
    /// </summary>
    public static bool HttpPoliciesEnabled { get; set; } = true;

    public static IServiceCollection ConfigureVCenterClient<TIpAddressDataProvider, TArpProvider>(
        this IServiceCollection services)
        where TIpAddressDataProvider : class, IIpAddressDataProvider
        where TArpProvider : class, IArpProvider
    {
        services.AddTransient<IIpAddressDataProvider, TIpAddressDataProvider>();
        services.AddTransient<IArpProvider, TArpProvider>();

        services
            .ConfigureHttpClient<IVCenterClient, VCenterClient>()
            .ConfigureHttpClient<IEsxiClient, EsxiClient>();

        return services;
    }

    public static IServiceCollection ConfigureHttpClient<TInterface, TImplementation>(
        this IServiceCollection services)
        where TInterface : class
        where TImplementation : class, TInterface
    {
        // Handlers run in the order they are added, so the timeout handler is outermost and its
        // 30-second budget covers all retry attempts together.
        var client = services
            .AddHttpClient<TInterface, TImplementation>()
            .AddHttpMessageHandler(() => new TimeoutHandler(TimeSpan.FromSeconds(30)))
            .ConfigurePrimaryHttpMessageHandler((serviceProvider) =>
            {
                var handlerFactory = serviceProvider.GetService<HttpClientHandler>() ?? new HttpClientHandler();
                return handlerFactory.AddCertificateValidator();
            });

        client.AddPolicyHandler(GetRetryPolicy())
            .AddPolicyHandler(GetCircuitBreakerPolicy());

        return services;
    }

    /// <summary>
    /// Three retries after the first attempt, with delays jittered around a 500 ms median.
    /// </summary>
    private static IAsyncPolicy<HttpResponseMessage> GetRetryPolicy()
        => Policy.HandleResult<HttpResponseMessage>(ShouldResposeCountForPolicies)
            .OrResult(msg => msg.StatusCode == System.Net.HttpStatusCode.NotFound)
            .WaitAndRetryAsync(Backoff.DecorrelatedJitterBackoffV2(medianFirstRetryDelay: TimeSpan.FromMilliseconds(500), retryCount: 3));

    /// <summary>
    /// Opens after 10 consecutive counted failures, then rejects calls for 30 seconds.
    /// </summary>
    private static IAsyncPolicy<HttpResponseMessage> GetCircuitBreakerPolicy() =>
        Policy.HandleResult<HttpResponseMessage>(ShouldResposeCountForPolicies)
            .CircuitBreakerAsync(10, TimeSpan.FromSeconds(30));

    /// <summary>
    /// A 503 or a 408 counts as a failure. A 500 counts unless its body contains InvalidLoginFault,
    /// so login failures are neither retried nor counted toward the breaker. A 404 or a 429 does
    /// not count here.
    /// </summary>
    private static bool ShouldResposeCountForPolicies(HttpResponseMessage response)
    {
        if (!HttpPoliciesEnabled) return false;
        var statusCode = response.StatusCode;

        return statusCode switch
        {
            System.Net.HttpStatusCode.InternalServerError => !ReadHttpContent(response).Contains("InvalidLoginFault"),
            System.Net.HttpStatusCode.RequestTimeout => true,
            _ => statusCode > System.Net.HttpStatusCode.InternalServerError
        };
    }

    private static string ReadHttpContent(HttpResponseMessage request)
    {
        var data = request.Content.ReadAsByteArrayAsync().ConfigureAwait(false).GetAwaiter().GetResult();
        return System.Text.Encoding.UTF8.GetString(data);
    }

}
