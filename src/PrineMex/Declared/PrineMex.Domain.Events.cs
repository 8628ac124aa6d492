// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Events;

public static partial class DbTableColumns
{
    // the adapter index column of tblNetwork (the column the primary IP read selects as [Index])
    public static string TableNetwork_Index { get; set; } = "Index";
}
