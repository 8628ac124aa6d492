/*
 * Reads the netmask and broadcast values of one named interface from ifconfig output.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class NetworkInterfaceWithIfconfigAndInterfaceNameCommand : UnixCommand<NetworkAdapterEntry?>
	{
		public NetworkInterfaceWithIfconfigAndInterfaceNameCommand(ILogger<NetworkInterfaceWithIfconfigAndInterfaceNameCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		private static readonly char[] separator = [' ', '\t', '\n'];

		public override string CommandBuilder(params string[] parameters)
		{
			return "ifconfig " + QuoteShellArgument(parameters.First());
		}

		/// <summary>
		/// Wraps the value in single quotes and turns each embedded ' into '\'' so the shell sees
		/// one literal word, e.g. a'b becomes 'a'\''b'.
		/// </summary>
		private static string QuoteShellArgument(string? value)
		{
			return "'" + value?.Replace("'", "'\\''") + "'";
		}

		public override NetworkAdapterEntry? Parse(string commandOutput)
		{
			string? mask = null;
			string? broadcast = null;
			var split = commandOutput.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			// Stops one short of the end so split[i + 1] always exists; a keyword repeated later
			// overwrites the earlier value, and values are kept as written, with no hex-mask
			// conversion.
			for (var i = 0; i < split.Length - 1; i++)
			{
				var value = split[i];

				if (string.Equals(value, "netmask", StringComparison.InvariantCultureIgnoreCase))
				{
					mask = split[i + 1];
				}
				if (string.Equals(value, "broadcast", StringComparison.InvariantCultureIgnoreCase))
				{
					broadcast = split[i + 1];
				}
			}

			// Returns an entry when at least one of the two was found, and null only when both are
			// missing or blank.
			if (!(string.IsNullOrWhiteSpace(mask) && string.IsNullOrWhiteSpace(broadcast)))
			{
				return new NetworkAdapterEntry
				{
					Mask = mask,
					Broadcast = broadcast
				};
			}

			return null;
		}
	}
}
