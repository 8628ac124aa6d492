using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class DefaultGatewayWithIpRouteCommand : UnixCommand<List<string>>
	{
		public DefaultGatewayWithIpRouteCommand(ILogger<DefaultGatewayWithIpRouteCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		/// <summary>
		/// Prints every route line containing "default" ("default via GATEWAY dev INTERFACE ..."), so
		/// hosts with several default routes return several lines.
		/// </summary>
		public override string Command => "ip route | grep default";

		public override List<string> Parse(string commandOutput)
		{
			// Trimming first keeps a trailing newline from producing an empty last gateway; empty
			// output still yields a list with one empty string.
			commandOutput = commandOutput.Trim();

			return commandOutput.Split('\n').ToList();
		}
	}
}
