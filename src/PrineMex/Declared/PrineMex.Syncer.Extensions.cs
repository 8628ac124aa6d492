// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Syncer.Extensions;

public static partial class GeneratedExtensions
{
    public static void ForEach<T>(this System.Collections.Generic.IEnumerable<T> value, System.Action<T> action) { foreach (var item in value) action(item); }
    public static void RegisterSyncer(this Microsoft.Extensions.DependencyInjection.IServiceCollection value) => throw new NotImplementedException();
}
