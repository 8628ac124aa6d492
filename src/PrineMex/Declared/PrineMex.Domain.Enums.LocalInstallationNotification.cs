// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Enums.LocalInstallationNotification;

public static partial class Category
{
    public static object Cloud { get; set; }
    public static object General { get; set; }
}

public static partial class Criticality
{
    public static object Information { get; set; }
    public static object Warning { get; set; }
}
