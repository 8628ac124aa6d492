// Missing product code (Miletra.Discovery.Common.Messaging): the request marker interfaces of the hub contracts and
// the consumer base classes, over the MassTransit 8 mediator. A consumer answers with a FluentResults Result; a
// request through IMediator.Request gets that Result back.
using MassTransit;
using MassTransit.Mediator;

namespace Miletra.Discovery.Common.Messaging;

/// <summary>A message handled by a consumer that answers with a plain Result.</summary>
public interface IRequest;

/// <summary>A message handled by a consumer that answers with a Result of <typeparamref name="TResponse"/>.</summary>
public interface IRequest<TResponse>;

/// <summary>Consumer of <typeparamref name="T"/> that answers with a Result when the sender waits for one.</summary>
public abstract class Consumer<T> : IConsumer<T> where T : class
{
    public async Task Consume(ConsumeContext<T> context)
    {
        var result = await Consume(context.Message, context.CancellationToken);
        if (context.RequestId.HasValue)
            await context.RespondAsync(result);
    }

    protected abstract Task<Result> Consume(T message, CancellationToken cancellationToken);
}

/// <summary>Consumer of <typeparamref name="T"/> that answers with a Result of <typeparamref name="TResult"/>.</summary>
public abstract class Consumer<T, TResult> : IConsumer<T> where T : class
{
    public async Task Consume(ConsumeContext<T> context)
    {
        var result = await Consume(context.Message, context.CancellationToken);
        if (context.RequestId.HasValue)
            await context.RespondAsync(result);
    }

    protected abstract Task<Result<TResult>> Consume(T message, CancellationToken cancellationToken);
}

public static class MediatorExtensions
{
    /// <summary>
    /// Sends <paramref name="request"/> and waits for its consumer's Result. A request nobody answers (no consumer,
    /// a fault, the time-out) comes back as a failed Result.
    /// </summary>
    public static async Task<Result<TResponse>> Request<TRequest, TResponse>(this IMediator mediator, TRequest request,
        RequestTimeout? timeout = null, CancellationToken cancellationToken = default)
        where TRequest : class, IRequest<TResponse>
    {
        try
        {
            var client = mediator.CreateRequestClient<TRequest>(timeout ?? RequestTimeout.Default);
            var response = await client.GetResponse<Result<TResponse>>(request, cancellationToken);
            return response.Message;
        }
        catch (RequestException e)
        {
            return Result.Fail(new ExceptionalError(e.InnerException ?? e));
        }
    }

    /// <summary>Sends a request answered with a plain Result and waits for it; failures as in the generic form.</summary>
    public static async Task<Result> Request<TRequest>(this IMediator mediator, TRequest request,
        RequestTimeout? timeout = null, CancellationToken cancellationToken = default)
        where TRequest : class, IRequest
    {
        try
        {
            var client = mediator.CreateRequestClient<TRequest>(timeout ?? RequestTimeout.Default);
            var response = await client.GetResponse<Result>(request, cancellationToken);
            return response.Message;
        }
        catch (RequestException e)
        {
            return Result.Fail(new ExceptionalError(e.InnerException ?? e));
        }
    }
}
