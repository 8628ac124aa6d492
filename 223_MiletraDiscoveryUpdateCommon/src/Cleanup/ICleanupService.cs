/*
 * Declares an operation that cleans up old IT agent backup files and returns a Result.
 */
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.Cleanup
{
    public interface ICleanupService
    {
        Result CleanupOldItAgentBackupFiles();
    }
}
