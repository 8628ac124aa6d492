/*
 * Runs a command through the supplied executor, either directly or, when a host is given, as the
 * argument string of another resolved program, with the host, command and arguments joined by
 * resolved separator strings.
 */
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Miletra.CommandExecutor;

namespace Miletra.Protocols.Ndp;

[SupportedOSPlatform("linux")]
internal static class CommandExecutorExtensions
{
	public static async Task<string> RunCommandAsync(this ICommandExecutor executor, string host, string command, string arguments, CancellationToken cancellationToken)
	{
		// A null, empty or whitespace-only host runs the command locally, unchanged.
		if (!string.IsNullOrWhiteSpace(host))
		{
			string hostArguments = $"{StringResolver.GetString(-1190612338)}{host}{StringResolver.GetString(-1190612324)}{command}{StringResolver.GetString(-1190612324)}{arguments}";
			return await executor.ExecuteCommandAsync(StringResolver.GetString(-1190612332), hostArguments, cancellationToken);
		}
		return await executor.ExecuteCommandAsync(command, arguments, cancellationToken);
	}
}
