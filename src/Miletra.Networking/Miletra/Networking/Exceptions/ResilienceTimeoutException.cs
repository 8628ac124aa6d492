namespace Miletra.Networking.Exceptions;

/// <summary>
/// Thrown by a timeout policy when the operation ran longer than its allowed time.
/// </summary>
public sealed class ResilienceTimeoutException(TimeSpan timeout, Exception? innerException = null)
    : TimeoutException($"The operation did not complete within {timeout}.", innerException)
{
    public TimeSpan Timeout { get; } = timeout;
}
