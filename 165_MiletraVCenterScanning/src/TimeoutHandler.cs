/*
 * Cancels each outgoing request after a time limit or when the caller cancels, whichever comes
 * first.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.VCenterScanning;

public class TimeoutHandler : DelegatingHandler
{
    /// <summary>
    /// The value is static, so every instance uses the value last set, including a value set by any
    /// constructor.
    /// </summary>
    public static TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

    public TimeoutHandler(TimeSpan timeout)
    {
        Timeout = timeout;
    }

    protected async override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        using var cts = new CancellationTokenSource(Timeout);
        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, cts.Token);

        return await base.SendAsync(request, linkedCts.Token).ConfigureAwait(false);
    }
}
