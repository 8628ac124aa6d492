using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.CommandExecutor;

/// <summary>
/// Provides setup methods for configuring command executor services.
/// </summary>
public static class Setup
{
    public static IServiceCollection AddCommandExecutor(this IServiceCollection services)
    {
        // TryAdd keeps any registration already present, so calling this twice or after a custom
        // implementation changes nothing.
        services.TryAddSingleton<ICommandExecutor, CommandExecutor>();
        return services;
    }
}
