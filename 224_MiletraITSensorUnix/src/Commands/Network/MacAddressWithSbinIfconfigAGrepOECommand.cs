/*
 * Runs /sbin/ifconfig -a through grep -Eo, which prints only text matching six colon-joined groups
 * of two word characters, one match per line; Parse therefore passes '\n' as the separator to the
 * injected parser's ParseIfconfigMacAddress.
 */
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class MacAddressWithSbinIfconfigAGrepOECommand : UnixCommand<string>
	{
		private readonly INetworkDetectionParser _networkDetectionParser;

		public MacAddressWithSbinIfconfigAGrepOECommand(INetworkDetectionParser networkDetectionParser, ILogger<MacAddressWithSbinIfconfigAGrepOECommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
			_networkDetectionParser = networkDetectionParser;
		}

		public override string Command => "/sbin/ifconfig -a | grep -Eo '\\w{2}:\\w{2}:\\w{2}:\\w{2}:\\w{2}:\\w{2}'";

		public override string Parse(string commandOutput)
		{
			return _networkDetectionParser.ParseIfconfigMacAddress(commandOutput, '\n');
		}
	}
}
