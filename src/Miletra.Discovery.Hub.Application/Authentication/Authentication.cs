// Missing product code (Miletra.Discovery.Hub.Application.Authentication[.Interfaces]), written from 218's
// RecognitionApiConfiguration: the machine-to-machine token and the gRPC interceptor registered with the client.
using Grpc.Core;
using Grpc.Core.Interceptors;
using Miletra.Discovery.Hub.Application.Authentication.Interfaces;

namespace Miletra.Discovery.Hub.Application.Authentication.Interfaces
{
    public record M2MToken(string Token, DateTimeOffset ExpiresAt);

    public interface IM2MTokenManager
    {
        Task<M2MToken> GetAccessToken();
    }
}

namespace Miletra.Discovery.Hub.Application.Authentication
{
    /// <summary>Puts the machine-to-machine bearer token on every unary call that has no authorization header yet.</summary>
    public class AuthorizationHeaderInterceptor(IM2MTokenManager tokenManager) : Interceptor
    {
        public override AsyncUnaryCall<TResponse> AsyncUnaryCall<TRequest, TResponse>(TRequest request,
            ClientInterceptorContext<TRequest, TResponse> context, AsyncUnaryCallContinuation<TRequest, TResponse> continuation)
        {
            var headers = context.Options.Headers ?? new Metadata();
            if (headers.Get("authorization") is null)
                headers.Add("authorization", "bearer " + tokenManager.GetAccessToken().GetAwaiter().GetResult().Token);
            var options = context.Options.WithHeaders(headers);
            return continuation(request, new ClientInterceptorContext<TRequest, TResponse>(context.Method, context.Host, options));
        }
    }
}
