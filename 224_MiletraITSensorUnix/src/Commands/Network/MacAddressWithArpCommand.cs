/*
 * Runs arp for one host argument and returns the first space-separated token of its output that
 * MacAddressConverter turns into a non-blank address, or null if none does.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Common.Converters;
using Miletra.IT.Sensor.Unix.Utility;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class MacAddressWithArpCommand : UnixCommand<string>
	{
		public MacAddressWithArpCommand(ILogger<MacAddressWithArpCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		public override string CommandBuilder(params string[] parameters)
		{
			return "arp " + QuoteShellArgument(parameters.First());
		}

		/// <summary>
		/// Single-quotes the argument and rewrites each embedded ' as '\'' so the shell passes it
		/// as one literal word; a null value becomes ''.
		/// </summary>
		private static string QuoteShellArgument(string? value)
		{
			return "'" + value?.Replace("'", "'\\''") + "'";
		}

		public override string Parse(string commandOutput)
		{
			foreach (var macPart in commandOutput.Split(' '))
			{
				if (!string.IsNullOrWhiteSpace(macPart))
				{
					var macAddress = MacAddressConverter.Convert(macPart);

					if (!string.IsNullOrWhiteSpace(macAddress))
					{
						return macAddress;
					}
				}
			}

			return null;
		}
	}
}
