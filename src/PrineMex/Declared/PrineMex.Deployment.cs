// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Deployment;

public enum ExecutionMode { Password, System, ServiceAccount }

public partial class PackageShare
{
    public int? EncryptionHash { get; set; }
    public string Password { get; set; }
    public string Path { get; set; }
    public string Username { get; set; }
}
