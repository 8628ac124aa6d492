// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Linux.Parsers.Common;

public static partial class ParsersHelper
{
    // uname -s on AIX
    public static bool IsAixKernelName(string kernel) => string.Equals(kernel?.Trim(), "AIX", System.StringComparison.OrdinalIgnoreCase);
}
