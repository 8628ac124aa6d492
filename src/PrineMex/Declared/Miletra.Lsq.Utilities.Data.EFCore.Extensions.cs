// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Lsq.Utilities.Data.EFCore.Extensions;

public static partial class GeneratedExtensions
{
    public static string GetIpAddress(this string value) => throw new NotImplementedException();
}
