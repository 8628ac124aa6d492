/*
 * Builds adapters from netstat -ie output by reading lines whose fourth column parses as an IP
 * address and grouping them under the first column as the adapter name.
 */
using Miletra.Discovery.Common.Converters;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using System.Net;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class NetworkInterfacesWithNetstatIeCommand : UnixCommand<List<NetworkAdapterEntry>>
	{
		public NetworkInterfacesWithNetstatIeCommand(ILogger<NetworkInterfacesWithNetstatIeCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		private static readonly char[] separator = new[] { ' ' };

		public override string Command => "netstat -ie";

		public override List<NetworkAdapterEntry> Parse(string commandOutput)
		{
			var networkAdapterEntries = new List<NetworkAdapterEntry>();

			var lines = commandOutput.Split('\n');


			foreach (var lineString in lines)
			{
				var line = lineString.Trim();

				// Blank lines and lines starting with "IPV6:" in any case are skipped; a trimmed
				// non-blank line yields at least one token, so lineParts[0] below exists.
				if (string.IsNullOrWhiteSpace(line) || line.StartsWith("IPV6:", StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}

				var lineParts = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
				var name = lineParts[0];

				// Lines with fewer than four tokens, or whose fourth token is not an address, such
				// as header rows, are skipped.
				if (lineParts.Length < 4 || !IPAddress.TryParse(lineParts[3], out var ipAddress))
				{
					continue;
				}

				// Lines for a name already seen update the same entry, so a later address of the
				// same family replaces the earlier one; addresses of other families are ignored.
				var localAdapter = networkAdapterEntries.FirstOrDefault(p => p.Name == name);

				if (localAdapter == null)
				{
					localAdapter = new NetworkAdapterEntry { Name = name };
					networkAdapterEntries.Add(localAdapter);
				}

				if (ipAddress.AddressFamily == global::System.Net.Sockets.AddressFamily.InterNetwork)
				{
					localAdapter.Ip4 = ipAddress.ToString();
				}
				else if (ipAddress.AddressFamily == global::System.Net.Sockets.AddressFamily.InterNetworkV6)
				{
					localAdapter.Ip6 = ipAddress.ToString();
				}
			}

			return networkAdapterEntries;
		}
	}
}
