using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class MacAddressNetstatRnCommand : UnixCommand<List<string>>
	{
		public MacAddressNetstatRnCommand(ILogger<MacAddressNetstatRnCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		public override string Command => "netstat -rn | awk '$1 == \"0.0.0.0\" || $1 == \"default\" { print $2}'";

		public override List<string> Parse(string commandOutput)
		{
			// Split on spaces, not newlines, so multi-line output stays in a single element with
			// embedded newlines.
			return commandOutput.Trim().Split(' ').ToList();
		}
	}
}
