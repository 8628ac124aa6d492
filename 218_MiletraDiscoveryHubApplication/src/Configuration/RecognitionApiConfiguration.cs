/*
 * Registers a code-first gRPC client for the recognition service, addressed by the
 * "Recognition:Api" setting with a trailing slash appended. Each call on the channel gets metadata
 * built at call time: a bearer token from the M2M token manager, a build version string, and a
 * client product name when one is available. The channel combines SSL credentials with these call
 * credentials and uses a SocketsHttpHandler as its primary handler.
 */
using System.Net;
using System.Net.Http;
using Grpc.Core;
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.HttpClient;
using Miletra.Discovery.Hub.Application.Authentication;
using Miletra.Discovery.Hub.Application.Authentication.Interfaces;
using grpc.recognition.v1;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ProtoBuf.Grpc.ClientFactory;

namespace Miletra.Discovery.Hub.Application.Configuration;

public static class RecognitionApiConfiguration
{
    public static void ConfigureRecognitionApi(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddTransient<AuthorizationHeaderInterceptor>();
        // The appended "/" makes any path in the configured address act as a base for the relative
        // gRPC routes.
        services.AddCodeFirstGrpcClient<grpc.recognition.v1.Recognition.IRecognitionApiService>(options => options.BaseAddress = new Uri(configuration["Recognition:Api"] + "/"))
            .AddInterceptor<AuthorizationHeaderInterceptor>()
            .ConfigureChannel((provider, options) =>
            {
                // This callback runs for each call, so the services are resolved and the token is
                // fetched at call time rather than once when the channel is set up.
                var callCredentials = CallCredentials.FromInterceptor(async (_, metadata) =>
                {
                    var tokenManager = provider.GetRequiredService<IM2MTokenManager>();
                    var token = await tokenManager.GetAccessToken();
                    metadata.Add("authorization", "bearer " + token.Token);

                    var userAgentHeader = provider.GetRequiredService<IUserAgentHeader>();
                    var productInfo = userAgentHeader.GetHubUserAgentHeaderAsProductInfo();

                    var versionProvider = provider.GetRequiredService<IBuildInformationProvider>();
                    var versionString = versionProvider.GetProductVersionString();

                    // The key is the enum member's name, and the value is the build version string
                    // rather than the product info read above.
                    metadata.Add(HttpRequestHeader.UserAgent.ToString(), versionString);

                    // Product info contributes only the "miletra_client" entry, and only when its
                    // Product is set.
                    if (productInfo.Product is not null)
                    {
                        metadata.Add("miletra_client", productInfo.Product.ToString());
                    }
                });

                // SecureSsl ties these call credentials to a TLS channel, so the configured
                // address is expected to use https.
                options.Credentials =
                    ChannelCredentials.Create(ChannelCredentials.SecureSsl, callCredentials);
            })
            .ConfigurePrimaryHttpMessageHandler(_ =>
            {
                return new SocketsHttpHandler();
            });
    }
}
