using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class DefaultGatewayWithNetstatRnCommand : UnixCommand<string>
	{
		public DefaultGatewayWithNetstatRnCommand(ILogger<DefaultGatewayWithNetstatRnCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		public override string Command => "netstat -rn | awk '$1 == \"0.0.0.0\" || $1 == \"default\" { print $2}'";

		public override string Parse(string commandOutput)
		{
			// Several matching routes come back as one newline-separated string, not split here.
			return commandOutput.Trim();
		}
	}
}
