// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Syncer.Extensions;

public static partial class GeneratedExtensions
{
    public static void ForEach(this System.Collections.Generic.IEnumerable<System.Type> value, System.Func<dynamic, dynamic> arg0) => throw new NotImplementedException();
    public static void RegisterSyncer(this Microsoft.Extensions.DependencyInjection.IServiceCollection value) => throw new NotImplementedException();
}
