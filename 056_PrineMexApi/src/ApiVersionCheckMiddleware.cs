/*
 * Lets a request continue only when its api-version header is missing, cannot be parsed as a
 * semantic version, or lies within the inclusive minimum and maximum given at construction, which
 * Configuration sets to 1.0 and 1.1; any other version gets 426 Upgrade Required.
 */
using System.Management.Automation;

namespace PrineMex.Api;

public class ApiVersionCheckMiddleware
{
    private readonly RequestDelegate _next;
    private readonly SemanticVersion _minVersion;
    private readonly SemanticVersion _maxVersion;

    public ApiVersionCheckMiddleware(RequestDelegate next, SemanticVersion minVersion, SemanticVersion maxVersion)
    {
        _next = next;
        _minVersion = minVersion;
        _maxVersion = maxVersion;
    }

    public async Task InvokeAsync(HttpContext context)
    {
        if (context.Request.Headers.ContainsKey("api-version") && SemanticVersion.TryParse(context.Request.Headers["api-version"], out var version))
        {
            if (version <= _maxVersion && version >= _minVersion)
            {
                await _next.Invoke(context);
            }
            else
            {
                // The next delegate is skipped here, so the reply carries only this status and no
                // body.
                context.Response.StatusCode = StatusCodes.Status426UpgradeRequired;
            }
        }
        else
        {
            await _next.Invoke(context);
        }
    }
}
