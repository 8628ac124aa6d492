/*
 * Runs /sbin/ifconfig -a keeping only lines containing ether, and hands that text with a space
 * separator to the injected INetworkDetectionParser's ParseIfconfigMacAddress, which picks the
 * returned address.
 */
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class MacAddressWithSbinIfconfigAGrepECommand : UnixCommand<string>
	{
		private readonly INetworkDetectionParser _networkDetectionParser;

		public MacAddressWithSbinIfconfigAGrepECommand(INetworkDetectionParser networkDetectionParser, ILogger<MacAddressWithSbinIfconfigAGrepECommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
			_networkDetectionParser = networkDetectionParser;
		}

		public override string Command => "/sbin/ifconfig -a | grep -e ether";

		public override string Parse(string commandOutput)
		{
			return _networkDetectionParser.ParseIfconfigMacAddress(commandOutput,' ');
		}
	}
}
