namespace Miletra.Networking.Resilience;

/// <summary>
/// The policies set for one target (connect, request, send or read), applied around an operation:
/// the first policy added is the outermost.
/// </summary>
internal sealed class PolicyChain
{
    private readonly List<IResiliencePipeline> _policies = [];

    internal void Add(IResiliencePipeline policy) => _policies.Add(policy);

    public bool HasPolicies() => _policies.Count > 0;

    public ValueTask<TResult> ExecuteAsync<TResult>(Func<CancellationToken, ValueTask<TResult>> operation, CancellationToken cancellationToken)
    {
        Func<CancellationToken, ValueTask<TResult>> wrapped = operation;

        for (int i = _policies.Count - 1; i >= 0; i--)
        {
            wrapped = _policies[i].ExecuteAsync(wrapped);
        }

        return wrapped(cancellationToken);
    }

    public async ValueTask ExecuteAsync(Func<CancellationToken, ValueTask> operation, CancellationToken cancellationToken)
        => await ExecuteAsync(async t => { await operation(t); return true; }, cancellationToken);
}
