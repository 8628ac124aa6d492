// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Syncer.Extensions;

public static partial class GeneratedExtensions
{
    public static void ForEach<T>(this System.Collections.Generic.IEnumerable<T> value, System.Action<T> action) { foreach (var item in value) action(item); }
    // registers the cloud syncer's services (UpgradeManager resolves IResyncService)
    public static void RegisterSyncer(this Microsoft.Extensions.DependencyInjection.IServiceCollection value) =>
        Microsoft.Extensions.DependencyInjection.ServiceCollectionServiceExtensions.AddSingleton<PrineMex.Syncer.Resync.IResyncService, PrineMex.Syncer.Resync.ResyncService>(value);
}
