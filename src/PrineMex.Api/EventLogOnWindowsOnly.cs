using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.EventLog;

namespace PrineMex.Api;

public static class EventLogOnWindowsOnly
{
    /// <summary>
    /// The Windows event log exists on Windows only: elsewhere the EventLog logger that ConfigureMiletraApis adds is taken
    /// out again (it throws PlatformNotSupportedException on its first log line); the service's own log files remain.
    /// </summary>
    public static WebApplicationBuilder RemoveEventLogOffWindows(this WebApplicationBuilder builder)
    {
        if (!OperatingSystem.IsWindows())
            foreach (var d in builder.Services.Where(d => d.ServiceType == typeof(ILoggerProvider) && (d.ImplementationType ?? d.ImplementationInstance?.GetType()) == typeof(EventLogLoggerProvider)).ToList())
                builder.Services.Remove(d);
        return builder;
    }
}
