/*
 * Fluent helpers that set an HttpClient timeout and make a handler accept a server certificate
 * only when TLS validation reported no policy errors.
 */
using System.Net.Security;

namespace Miletra.VCenterScanning.Extensions;

public static class HttpClientExtensions {
    public static HttpClient SetTimeOut(this HttpClient client, TimeSpan span) {
        client.Timeout = span;
        return client;
    }

    public static HttpClientHandler AddCertificateValidator(this HttpClientHandler handler) {
        handler.ServerCertificateCustomValidationCallback = (c, f, h, t) => t == SslPolicyErrors.None;
        return handler;
    }
}
