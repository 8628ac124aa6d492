/*
 * Immutable value record holding counts of added, updated and deleted items.
 */
namespace PrineMex
{
    public record HandleSoftwareResult(int Added, int Updated, int Deleted);
}
