/*
 * Waits for a process to exit; if the wait is cancelled, it kills the process when still running,
 * then rethrows the cancellation.
 */
using System.Diagnostics;

namespace Miletra.CommandExecutor;

internal static class ProcessExtensions
{
    public static async Task WaitForExitOrKillOnCancellation(this Process process, CancellationToken cancellationToken)
    {
        try
        {
            await process.WaitForExitAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            if (!process.HasExited)
            {
                process.Kill();
            }

            // Rethrowing makes callers see the cancellation instead of a normal return.
            throw;
        }
    }
}
