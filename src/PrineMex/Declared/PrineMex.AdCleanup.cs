// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.AdCleanup;

public partial class AdGroup
{
    public PrineMex.AdCleanup.AdObject AdObject { get; set; }
}

public partial class AdObject
{
    public int Id { get; set; }
    public string Domain { get; set; }
    public string SamAccountName { get; set; }
}

public partial class AdUser
{
    public string Userdomain { get; set; }
    public string Username { get; set; }
}

public enum CleanupStatus { Error, Fail, Finished, Idle, Running, Success }
