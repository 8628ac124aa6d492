// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.ActiveDirectory;

public partial class BitLockerRecoveryKey
{
    public int AdObjectId { get; set; }
}

public static partial class GeneratedExtensions
{
}
