using System;
using System.Net.Http;
using System.Net.Security;

namespace Miletra.Echo.Client.BL;

/// <summary>The agent's connection to the scanning server's API (HTTPS, api-version 1.1).</summary>
public class CommunicationFactory
{
    public HttpClient Create()
    {
        var client = new HttpClient(new HttpClientHandler
        {
            // the scanning server makes its own certificate (self-signed, for its host name, localhost and 127.0.0.1): its chain
            // leads to no trusted root, its name must match the address the agent was given
            ServerCertificateCustomValidationCallback = (_, _, _, errors) => (errors & ~SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.None,
        }) { Timeout = TimeSpan.FromMinutes(5) };
        client.DefaultRequestHeaders.Add("api-version", "1.1");
        return client;
    }
}
