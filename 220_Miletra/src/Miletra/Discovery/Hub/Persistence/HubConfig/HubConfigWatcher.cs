/*
 * Signals configuration changes through change tokens: Watch issues a token backed by a new
 * cancellation source, and InvokeChange cancels the most recent one.
 */
namespace Miletra.Discovery.Hub.Persistence.HubConfig;

using Microsoft.Extensions.Primitives;

public sealed class HubConfigWatcher : IDisposable, IHubConfigWatcher
{
    private CancellationTokenSource? _tokenSource;

    public HubConfigWatcher()
    {
    }

    public void InvokeChange()
    {
        // Does nothing until Watch has run.
        _tokenSource?.Cancel();
    }

    public IChangeToken Watch()
    {
        _tokenSource = new();

        return new CancellationChangeToken(_tokenSource.Token);
    }

    public void Dispose()
    {
        _tokenSource?.Dispose();
    }
}
