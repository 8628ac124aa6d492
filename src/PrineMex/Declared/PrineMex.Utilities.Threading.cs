// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Threading;

public partial class ThreadExceptionHandler
{
}

public static partial class WindowsService
{
    public static void RestartService(object serviceName) => throw new NotImplementedException();
}
