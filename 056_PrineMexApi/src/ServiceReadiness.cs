namespace PrineMex.Api;

/// <summary>
/// Records whether the agent service has finished its startup work and can
/// meaningfully serve API requests.
/// </summary>
/// <remarks>
/// Set by the agent service once startup completes, and read by
/// <see cref="ServiceReadinessMiddleware"/>.
/// </remarks>
public sealed class ServiceReadiness : IServiceReadiness
{
    /// <summary>
    /// volatile makes a flag set on the startup thread visible to request threads without locking.
    /// </summary>
    private volatile bool _isReady;

    /// <inheritdoc />
    public bool IsReady
    {
        get => _isReady;
    }

    /// <summary>
    /// Marks the service ready to serve API requests.
    /// </summary>
    public void MarkReady()
    {
        _isReady = true;
    }

    /// <summary>
    /// Marks the service not ready, rejecting further API requests until
    /// <see cref="MarkReady"/> is called again.
    /// </summary>
    public void MarkNotReady()
    {
        _isReady = false;
    }
}
