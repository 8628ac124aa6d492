using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miletra.CommandExecutor;

/// <summary>
/// Service for executing shell commands.
/// </summary>
[ExcludeFromCodeCoverage]
public class CommandExecutor : ICommandExecutor
{
    /// <summary>
    /// Executes a shell command with the specified executable and arguments.
    /// </summary>
    /// <param name="exePath">The path to the executable.</param>
    /// <param name="arguments">The arguments for the executable.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/> to observe while waiting for the command to finish.</param>
    /// <returns>A <see cref="Task{TResult}"/> representing the asynchronous operation, where TResult is the command output as a string.</returns>
    public async Task<string> ExecuteCommandAsync(string exePath, string arguments, CancellationToken cancellationToken = default)
    {
        // The process is disposed when the method returns, including when cancellation throws, so
        // it must not escape this scope.
        using var cmd = GetCommand(exePath, arguments);
        
        // Both event handlers append to this one builder, so standard output and error lines are
        // interleaved in arrival order; they run on different threads, so each append holds its lock.
        var result = new StringBuilder();

        cmd.OutputDataReceived += (_, args) =>
        {
            // Empty lines are dropped, and a null Data marks the end of the stream, so blank
            // output lines never appear in the result.
            if (string.IsNullOrEmpty(args.Data))
            {
                return;
            }

            lock (result) result.AppendLine(args.Data);
        };
        cmd.ErrorDataReceived += (_, args) =>
        {
            if (string.IsNullOrEmpty(args.Data))
            {
                return;
            }

            lock (result) result.AppendLine(args.Data);
        };

        // The handlers must be attached before Start and the reads begun after it, or early output
        // is missed.
        cmd.Start();
        cmd.BeginOutputReadLine();
        cmd.BeginErrorReadLine();

        // Waiting for exit before reading the builder lets the buffered output be collected;
        // cancellation kills the process and rethrows.
        await cmd.WaitForExitOrKillOnCancellation(cancellationToken).ConfigureAwait(false);
        return result.ToString();
    }

    /// <summary>
    /// Executes a shell command with the specified executable and arguments.
    /// </summary>
    /// <param name="exePath">The path to the executable.</param>
    /// <param name="arguments">The arguments for the executable.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/> to observe while waiting for the command to finish.</param>
    /// <returns>A <see cref="Task{TResult}"/> representing the asynchronous operation, where TResult is the exit code of the command.</returns>
    public async Task<int> GetExitCodeFromExecuteCommandAsync(string exePath, string arguments, CancellationToken cancellationToken = default)
    {
        using var cmd = GetCommand(exePath, arguments);
        
        cmd.Start();
        // Output is drained and discarded here so a full pipe cannot block the process from
        // exiting.
        cmd.BeginOutputReadLine();
        cmd.BeginErrorReadLine();
        await cmd.WaitForExitOrKillOnCancellation(cancellationToken).ConfigureAwait(false);
        return cmd.ExitCode;
    }

    private static Process GetCommand(string exePath, string arguments)
    {
        return new Process
        {
            StartInfo =
            {
                FileName = exePath, 
                RedirectStandardInput = true, 
                RedirectStandardOutput = true, 
                RedirectStandardError = true, 
                CreateNoWindow = true, 
                UseShellExecute = false, 
                Arguments = arguments,
            },
        };
    }
}
