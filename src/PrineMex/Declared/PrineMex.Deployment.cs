// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Deployment;

// TsysPackageSchedule.RunMode as the console's schedule page sets it: 1 system account, 2 scanning credentials, 3 the logged-on user
public enum ExecutionMode { Password = 2, System = 1, ServiceAccount = 3 }

public partial class PackageShare
{
    public int? EncryptionHash { get; set; }
    public string Password { get; set; }
    public string Path { get; set; }
    public string Username { get; set; }
}
