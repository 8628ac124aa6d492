using System.Globalization;
using PrineMex.Logging;
using Microsoft.AspNetCore.Http;

namespace PrineMex.Api;

/// <summary>
/// Rejects API requests with <c>503 Service Unavailable</c> and a
/// <c>Retry-After</c> header while the service is still running its startup
/// work, so clients retry later.
/// </summary>
/// <remarks>
/// This middleware rejects every API request until the service is ready, which
/// it reads from <see cref="IServiceReadiness"/>.
/// </remarks>
public class ServiceReadinessMiddleware
{
    // The jitter spreads out a burst of simultaneous requests so they don't all
    // retry at the same moment.
    private const int MinRetryAfterSeconds = 30;
    private const int RetryAfterJitterSeconds = 15;

    private readonly RequestDelegate _next;
    private readonly IServiceReadiness _readiness;
    /// <summary>
    /// 1 while a not-ready warning has been logged; reset to 0 once requests are served again, so
    /// each not-ready period logs only once.
    /// </summary>
    private int _rejectionLogged;

    public ServiceReadinessMiddleware(RequestDelegate next, IServiceReadiness readiness)
    {
        _next = next;
        _readiness = readiness;
    }

    public Task InvokeAsync(HttpContext context)
    {
        if (!_readiness.IsReady)
        {
            return Reject(context);
        }

        // Reading first avoids a write on every request once the service is ready.
        if (Volatile.Read(ref _rejectionLogged) == 1)
        {
            Interlocked.Exchange(ref _rejectionLogged, 0);
        }

        return _next(context);
    }

    private Task Reject(HttpContext context)
    {
        // Avoid flooding the log if the LEC keeps retrying while the service is starting.
        if (Interlocked.Exchange(ref _rejectionLogged, 1) == 0)
        {
            Logger.Warn("Rejecting API requests with 503 while the service is not ready to serve them.");
        }

        context.Response.StatusCode = StatusCodes.Status503ServiceUnavailable;

        // Next's upper bound is exclusive, so the value is 30 to 45 seconds inclusive.
        var retryAfter = MinRetryAfterSeconds + Random.Shared.Next(RetryAfterJitterSeconds + 1);
        context.Response.Headers.RetryAfter = retryAfter.ToString(CultureInfo.InvariantCulture);

        return Task.CompletedTask;
    }
}
