/*
 * Lists the three kinds of change: added, modified or deleted.
 */
namespace Miletra.EF.Toolkit
{
    public enum ChangeState
    {
        Added,
        Modified,
        Deleted
    }
}
