/*
 * Runs a command through an ICommandExecutor on Linux, either directly or, when a target is given,
 * as the arguments of another command taken from the resource strings.
 */
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Miletra.CommandExecutor;

[SupportedOSPlatform("linux")]
internal static class CommandExecutorExtensions {
    public static async Task<string> RunCommandAsync(this ICommandExecutor executor, string target, string command, string arguments, CancellationToken token) {
        // A null, empty or whitespace-only target runs the command directly, with no wrapping.
        if (string.IsNullOrWhiteSpace(target)) {
            return await executor.ExecuteCommandAsync(command, arguments, token);
        }
        // Arguments are built as prefix, target, separator, command, separator, arguments, with
        // the same separator used both times.
        string wrappedArguments = $"{ResourceStrings.GetString(-526301652)}{target}{ResourceStrings.GetString(-526301634)}{command}{ResourceStrings.GetString(-526301634)}{arguments}";
        return await executor.ExecuteCommandAsync(ResourceStrings.GetString(-526301626), wrappedArguments, token);
    }
}
