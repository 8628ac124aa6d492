// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Logging.LogSections;

public static partial class GeneratedExtensions
{
    public static void AddPortScanner(this Microsoft.Extensions.DependencyInjection.IServiceCollection value, bool concurrent, object settings) => throw new NotImplementedException();
}
