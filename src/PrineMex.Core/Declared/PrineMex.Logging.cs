// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Logging;

public static partial class Extensions
{
    public static string GetInnermostExceptionMessage(this System.Management.ManagementException value, string arg0) => throw new NotImplementedException();
}

