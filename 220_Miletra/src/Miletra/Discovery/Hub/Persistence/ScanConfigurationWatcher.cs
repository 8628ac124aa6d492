using Microsoft.Extensions.Primitives;

namespace Miletra.Discovery.Hub.Persistence;

public sealed class ScanConfigurationWatcher : IDisposable, IScanConfigurationWatcher
{
    private CancellationTokenSource? _cancellationTokenSource;

    public void InvokeChange()
    {
        _cancellationTokenSource?.Cancel();
    }

    public IChangeToken Watch()
    {
        _cancellationTokenSource = new CancellationTokenSource();
        return new CancellationChangeToken(_cancellationTokenSource.Token);
    }

    public void Dispose()
    {
        _cancellationTokenSource?.Dispose();
    }
}
