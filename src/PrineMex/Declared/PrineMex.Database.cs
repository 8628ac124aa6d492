// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Database;

public partial class CompareDatasetsResult
{
    public int Added { get; set; }
    public int Deleted { get; set; }
    public int Updated { get; set; }
}
