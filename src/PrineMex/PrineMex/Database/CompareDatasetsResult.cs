// [SVC-1] What a comparison of scanned rows with the stored ones found, as the firewall scan logs it.
namespace PrineMex.Database;

public partial class CompareDatasetsResult
{
    public string ToDebugString(string arg0) => $"{arg0}: {Added} added, {Updated} updated, {Deleted} deleted";
}
