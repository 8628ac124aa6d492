namespace Miletra.CommandExecutor;

/// <summary>
/// Interface for executing shell commands.
/// </summary>
public interface ICommandExecutor
{
    /// <summary>
    /// Executes a shell command with the specified executable and arguments.
    /// </summary>
    /// <param name="exePath">The path to the executable.</param>
    /// <param name="arguments">The arguments for the executable.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/> to observe while waiting for the command to finish.</param>
    /// <returns>A <see cref="Task{TResult}"/> representing the asynchronous operation, where TResult is the command output as a string.</returns>
    Task<string> ExecuteCommandAsync(string exePath, string arguments, CancellationToken cancellationToken = default);
    
    /// <summary>
    /// Executes a shell command with the specified executable and arguments.
    /// </summary>
    /// <param name="exePath">The path to the executable.</param>
    /// <param name="arguments">The arguments for the executable.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/> to observe while waiting for the command to finish.</param>
    /// <returns>A <see cref="Task{TResult}"/> representing the asynchronous operation, where TResult is the exit code of the command.</returns>
    Task<int> GetExitCodeFromExecuteCommandAsync(string exePath, string arguments, CancellationToken cancellationToken = default);
}
