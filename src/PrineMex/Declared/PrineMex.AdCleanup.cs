// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.AdCleanup;

public partial class AdUser
{
    public dynamic Userdomain { get; set; }
    public object Username { get; set; }
}

public enum CleanupStatus { Error, Fail, Finished, Idle, Running, Success }
