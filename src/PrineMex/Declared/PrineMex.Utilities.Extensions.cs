// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Extensions;

public static partial class GeneratedExtensions
{
}
