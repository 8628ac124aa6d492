// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.AdCleanup;

public partial class AdUser
{
    public dynamic Userdomain { get; set; }
    public object Username { get; set; }
}

public static partial class CleanupStatus
{
    public static object Error { get; set; }
    public static object Fail { get; set; }
    public static object Finished { get; set; }
    public static object Idle { get; set; }
    public static object Running { get; set; }
    public static object Success { get; set; }
}
