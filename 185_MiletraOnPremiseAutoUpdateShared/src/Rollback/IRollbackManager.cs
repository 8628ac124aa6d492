/*
 * Declares restoring a folder from a source folder, returning a Result.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.Rollback
{
    public interface IRollbackManager
    {
        Result RollbackFolder(string sourceFolder, string destinationFolder);
    }
}
