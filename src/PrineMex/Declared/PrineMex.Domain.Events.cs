// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Events;

public static partial class DbTableColumns
{
    public static string TableNetwork_Index { get; set; }
}
