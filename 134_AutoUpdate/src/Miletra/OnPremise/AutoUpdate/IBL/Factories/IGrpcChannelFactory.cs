/*
 * Declares creation of a gRPC channel for a URL with proxy settings; skipCertificates defaults to
 * false.
 */
using Grpc.Net.Client;
using Miletra.Web.Proxy;

namespace Miletra.OnPremise.AutoUpdate.IBL.Factories;

public interface IGrpcChannelFactory
{
    GrpcChannel GetChannel(string url, ProxySettings proxySettings, bool skipCertificates = false);
}
