// Stand-in for ProtoBuf.Grpc.ClientFactory (package protobuf-net.Grpc.ClientFactory, not served here): registers a
// code-first gRPC client of a service interface with Grpc.Net.ClientFactory; the client is made by protobuf-net.Grpc
// over the call invoker the factory builds (address, interceptors, channel options as configured).
using Grpc.Net.ClientFactory;
using Microsoft.Extensions.DependencyInjection;
using ProtoBuf.Grpc.Client;

namespace ProtoBuf.Grpc.ClientFactory;

/// <summary>Where the service is reached.</summary>
public class CodeFirstGrpcClientOptions
{
    public Uri BaseAddress { get; set; }
}

public static class ServicesExtensions
{
    public static IHttpClientBuilder AddCodeFirstGrpcClient<TService>(this IServiceCollection services,
        Action<CodeFirstGrpcClientOptions> configureClient) where TService : class
        => services.AddGrpcClient<TService>(options =>
            {
                var codeFirst = new CodeFirstGrpcClientOptions();
                configureClient(codeFirst);
                options.Address = codeFirst.BaseAddress;
            })
            .ConfigureGrpcClientCreator(invoker => invoker.CreateGrpcService<TService>());
}
