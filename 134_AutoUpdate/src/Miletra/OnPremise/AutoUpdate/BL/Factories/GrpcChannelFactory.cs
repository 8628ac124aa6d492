/*
 * Builds and caches one gRPC channel over HTTPS and keeps a background loop running a connection
 * health check every ten minutes. The first GetChannel call creates the channel and starts the
 * loop. The channel can go through a proxy and have the local machine's root store certificates
 * attached to its handler. Dispose cancels the loop's token and disposes the channel.
 */
using System.Security.Cryptography.X509Certificates;
using Grpc.Core;
using Grpc.Net.Client;
using Miletra.Health.GRPC;
using Miletra.OnPremise.AutoUpdate.IBL.Factories;
using Miletra.Web.Proxy;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL.Factories;

public sealed partial class GrpcChannelFactory(ILogger<GrpcChannelFactory> logger) : IGrpcChannelFactory, IDisposable
{
    private GrpcChannel? _channel;
    private readonly CancellationTokenSource _cts = new();
    private Task? _channelMonitoringTask;
    private global::Miletra.Health.GRPC.Health.HealthClient? _healthCheckClient;

    /// <summary>
    /// The url, proxy and certificate arguments matter only on the first call; later calls return
    /// the cached channel unchanged.
    /// </summary>
    public GrpcChannel GetChannel(string url, ProxySettings? proxySettings, bool skipCertificates = false)
    {
        CreateChannel(url, proxySettings, skipCertificates);
        return _channel!;
    }

    private void CreateChannel(string url, ProxySettings? proxySettings, bool skipCertificates)
    {
        if (_channel == null)
        {
            HttpClientHandler httpHandler = CreateHttpClientHandler(skipCertificates);

            if (proxySettings is not null)
            {
                // A proxy is set only when settings carry a URL; UriHelper sets the protocol and
                // the port is appended.
                if (!string.IsNullOrEmpty(proxySettings.Url))
                {
                    httpHandler.Proxy = new System.Net.WebProxy
                    {
                        Address = new Uri($"{UriHelper.SetValidProtocolToUrl(proxySettings.Url)}:{proxySettings.Port}"),
                        Credentials = proxySettings.Credential
                    };
                }
            }

            GrpcChannelOptions channelOptions = new()
            {
                HttpHandler = httpHandler
            };

            StopChannelMonitoring().GetAwaiter().GetResult();

            _channel = GrpcChannel.ForAddress($"https://{url}", channelOptions);
            StartChannelMonitoring();
        }
    }

    private HttpClientHandler CreateHttpClientHandler(bool skipCertificates)
    {
        HttpClientHandler httpClientHandler = new();

        // Returns a default handler with no certificates added.
        if (skipCertificates)
        {
            return httpClientHandler;
        }

        // Every certificate in the local machine Root store is added to the handler's client
        // certificates.
        X509Store certStore = new(StoreName.Root, StoreLocation.LocalMachine);
        certStore.Open(OpenFlags.ReadOnly);

        foreach (X509Certificate2 certificate in certStore.Certificates)
        {
            httpClientHandler.ClientCertificates.Add(certificate);
        }

        return httpClientHandler;
    }

    private void StartChannelMonitoring()
    {
        // At most one monitoring loop is started per factory instance.
        if (_channelMonitoringTask != null)
        {
            return;
        }

        _channelMonitoringTask = Task.Run(MonitorChannelStateAsync);
    }

    private async Task MonitorChannelStateAsync()
    {
        TimeSpan timeout = TimeSpan.FromMinutes(10);

        // Runs until Dispose cancels the token; a failed health check is logged and tried again
        // after the delay, while cancellation ends the loop.
        while (!_cts.Token.IsCancellationRequested)
        {
            try
            {
                await DoConnectionHealthCheckAsync();
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception e)
            {
                logger.LogError("Error monitoring channel state: {Exception}", e);
            }
            finally
            {
                // Avoid repeateadly checking health (this is most likely due to the client being unable to connect to the server)
                await Task.Delay(timeout, _cts.Token);
            }
        }
    }

    public void Dispose()
    {
        // The token is cancelled before its source is disposed so the loop sees the cancellation;
        // the channel is disposed last.
        _cts.Cancel();
        _cts.Dispose();
        _channel?.Dispose();
    }

    /// <summary>
    /// Shuts down the current channel gracefully and clears the field so that a later CreateChannel
    /// builds a new one; the monitoring task is left as it is.
    /// </summary>
    private async Task StopChannelMonitoring()
    {
        if (_channel != null)
        {
            await _channel.ShutdownAsync();
            _channel = null;
        }
    }
}
