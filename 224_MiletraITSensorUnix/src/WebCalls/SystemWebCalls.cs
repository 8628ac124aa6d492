/*
 * Reads total memory from an HTTP JSON endpoint on port 19999 of the target host, authenticating
 * with the given credentials, and passes the body to ISystemParser. Each call creates and disposes
 * its own handler and client. Any failure, including cancellation, is logged as a warning and
 * turned into a null result, so callers see only a value or null.
 */
using System.Net;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.WebCalls;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.WebCalls;

public class SystemWebCalls : ISystemWebCalls
{
    private readonly ISystemParser _systemParser;
    private readonly ILogger<SystemWebCalls> _failureLogger;
    public SystemWebCalls(ISystemParser systemParser, ILogger<SystemWebCalls> logger)
    {
        _systemParser = systemParser;
        _failureLogger = logger;
    }

    public async Task<string?> GetTotalMemoryWithHostRrd(string ipAddress, ICredentials credential, CancellationToken cancellationToken = new ())
    {
        try
        {
            using var handler = new HttpClientHandler()
            {
                Credentials = credential
            };
            using var client = new HttpClient(handler);
            // Uses plain HTTP on a fixed port and path, with the IP address inserted as given.
            var response = await client.GetStringAsync("http://" + ipAddress + ":19999/host/m/sys_c/proc_meminfo_MemTotal/sum.json", cancellationToken);

            // An empty body skips parsing and returns null.
            if (!string.IsNullOrEmpty(response))
            {
                return _systemParser.ParseTotalMemoryFromHostRrd(response);
            }
        }
        catch (Exception e)
        {
            // The exception is swallowed after logging, which is why the method never throws.
            _failureLogger.LogWarning(e, "Unable to connect with netdata");
        }

        return null;
    }
}
