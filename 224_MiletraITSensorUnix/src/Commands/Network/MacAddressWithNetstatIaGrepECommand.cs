/*
 * Runs netstat -ia filtered to lines containing Ethernet and passes that text, with space as the
 * separator, to the injected INetworkDetectionParser, whose ParseIfconfigMacAddress decides which
 * address is returned.
 */
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class MacAddressWithNetstatIaGrepECommand : UnixCommand<string>
	{
		private readonly INetworkDetectionParser _networkDetectionParser;

		public MacAddressWithNetstatIaGrepECommand(INetworkDetectionParser networkDetectionParser, ILogger<MacAddressWithNetstatIaGrepECommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
			_networkDetectionParser = networkDetectionParser;
		}

		public override string Command => $"netstat -ia | grep -e Ethernet";

		public override string Parse(string commandOutput)
		{
			return _networkDetectionParser.ParseIfconfigMacAddress(commandOutput,' ');
		}
	}
}
