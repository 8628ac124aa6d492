using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces
{
    /// <summary>
    /// Represents a service that encapsulates the client logic for communicating with a gRPC API endpoint.
    /// </summary>
    /// <typeparam name="TRequest">
    /// The type of the request message expected by the gRPC method.
    /// </typeparam>
    /// <typeparam name="TReply">
    /// The type of the reply message returned by the gRPC method.
    /// </typeparam>
    /// <typeparam name="TResult">
    /// The type of the result produced by mapping the reply message of type <typeparamref name="TReply"/>.
    /// This is used to cast the reply to a result that can be easily used in the application.
    /// </typeparam>
    /// <remarks>
    /// This interface is designed to facilitate reusable, strongly typed gRPC client operations
    /// with consistent error handling and result mapping.
    ///
    /// When using this interface, its caller is responsible to provide a gRPC call and optionally a REST method.
    /// The service will attempt to execute the gRPC call first and will fall back to the REST method if the gRPC call fails and a REST method is provided.
    /// </remarks>
    public interface IConfigApiClientService<TRequest, TReply, TResult>
    {
        /// <summary>
        /// Returns TResult as nullable because resultMapper may yield null. The gRPC call takes
        /// only the request, while the REST fallback also receives the cancellation token. The
        /// operation description labels the call for error reporting. The REST delegate is always
        /// required here, so the fallback runs whenever the gRPC call fails.
        /// </summary>
        Task<Result<TResult?>> ExecuteWithFallbackAsync(
            TRequest request,
            Func<TReply, TResult?> resultMapper,
            Func<TRequest, Task<Result<TReply>>> grpcCall,
            Func<TRequest, CancellationToken, Task<Result<TReply>>> restCall,
            string operationDescription,
            CancellationToken cancellationToken
        );
    }
}
