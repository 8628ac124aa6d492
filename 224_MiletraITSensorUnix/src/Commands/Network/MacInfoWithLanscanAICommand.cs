/*
 * Lists network adapters from lanscan -A -i output, reading each line's first column as a hex
 * hardware address and its second as the interface name.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class MacInfoWithLanscanAICommand : UnixCommand<List<NetworkAdapterEntry>>
	{
		public MacInfoWithLanscanAICommand(ILogger<MacInfoWithLanscanAICommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		private static readonly char[] separator = { ' ' };

		public override string Command => "lanscan -A -i";

		public override List<NetworkAdapterEntry> Parse(string commandOutput)
		{
			var results = new List<NetworkAdapterEntry>();

			string? mac;
			string[] parts;
			var lines = commandOutput.Split('\n');

			foreach (var line in lines)
			{
				parts = line.Trim().Split(separator, StringSplitOptions.RemoveEmptyEntries);

				if (parts.Length >= 2)
				{
					mac = parts[0].Trim().ToLowerInvariant();
					var name = parts[1];

					if (mac.StartsWith("0x"))
					{
						mac = mac.Substring(2);
					}

					// The address must parse as a positive hex long, so header lines, zero
					// addresses and values too long for a long are skipped; e.g. "0x00306E4A1B2C
					// lan0" is stored as Mac "00306e4a1b2c" and Name "lan0", keeping the lowercase
					// text rather than the parsed number.
					if (long.TryParse(mac, global::System.Globalization.NumberStyles.HexNumber, null, out var macValue) && macValue > 0)
					{
						results.Add(new NetworkAdapterEntry
						{
							Name = name,
							Mac = mac,
						});
					}
				}
			}

			return results;
		}
	}
}
