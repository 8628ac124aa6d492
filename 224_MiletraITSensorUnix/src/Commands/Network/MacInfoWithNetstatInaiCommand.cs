/*
 * Runs netstat -inai, keeps the first column of the last line matching the given pattern, and
 * normalizes that text into a MAC address.
 */
using Miletra.Discovery.Common.Converters;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class MacInfoWithNetstatInaiCommand : UnixCommand<string>
	{
		private static readonly char[] separator = { '.', ':' };
		public MacInfoWithNetstatInaiCommand(ILogger<MacInfoWithNetstatInaiCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		public override string CommandBuilder(params string[] parameters)
		{
			return "netstat -inai | awk '/" + EscapeAwkPattern(parameters.First()) + "/ { print $1}' | tail -n 1";
		}

		/// <summary>
		/// Backslashes are doubled first so the escapes added next are not doubled again; '/' is
		/// escaped because it delimits the awk pattern, and ' is closed, escaped and reopened for
		/// the shell.
		/// </summary>
		private static string? EscapeAwkPattern(string? value)
		{
			return value?.Replace("\\", "\\\\").Replace("/", "\\/").Replace("'", "'\\''");
		}

		public override string? Parse(string commandOutput)
		{
			string? physicalAddress;
			foreach (var mac in commandOutput.Split('\n'))
			{
				var macParts = mac.Trim().Split(separator, StringSplitOptions.RemoveEmptyEntries);
				// Single-character parts get a leading zero, e.g. "0.1c.42.a.b.c" becomes
				// "00:1c:42:0a:0b:0c" before conversion; the first line that converts to a
				// non-blank value is returned.
				for (var j = 0; j < macParts.Length; j++)
				{
					if (macParts[j].Length == 1)
					{
						macParts[j] = '0' + macParts[j];
					}
				}
				physicalAddress = MacAddressConverter.Convert(string.Join(':', macParts));
				if (!string.IsNullOrWhiteSpace(physicalAddress))
				{
					return physicalAddress;
				}

			}
			return null;
		}
	}
}
