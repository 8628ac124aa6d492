/*
 * Registers logging and a transient Telnet client implementation in a dependency injection
 * container, then returns the same collection so calls can be chained.
 */
using System.Net.Sockets;
using Miletra.Networking;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;

namespace Miletra.Protocols.Telnet;

public static class Setup
{
    public static IServiceCollection AddTelnetClient(this IServiceCollection services)
    {
        _ = services.AddLogging();
        // TryAdd keeps any ITelnetClient registered earlier, so a caller can substitute its own
        // implementation by registering it first.
        services.TryAddTransient<ITelnetClient, TelnetClient>();

        return services;
    }
}
