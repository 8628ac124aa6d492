/*
 * Runs `ss -lpn` and collects listening sockets into an OpenPorts result. Parse passes only the
 * lines that start with LISTEN to ParseOpenPort. That method reads the fourth column as
 * address:port and drops addresses already seen in this call. It then picks the protocol label
 * from the form of the address.
 */
using Miletra.Discovery.Common;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Common;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.OpenPorts;

public class OpenPortsWithSsCommand : UnixCommand<Discovery.Model.Proto.Sensor.Unix.OpenPorts>
{
    public OpenPortsWithSsCommand(ILogger<OpenPortsWithSsCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override bool TryWithSudo => false;

    public override bool SudoRequired => false;

    public override string Command => "ss -lpn";

    public override Discovery.Model.Proto.Sensor.Unix.OpenPorts Parse(string commandOutput)
    {
        string[] lines = commandOutput.Split('\n');
        var result = new Discovery.Model.Proto.Sensor.Unix.OpenPorts();

        HashSet<string> localAddressList = [];

        foreach (var line in lines)
        {
            if (!line.CaseInsensitiveStartsWith("LISTEN"))
            {
                continue;
            }

            ParseOpenPort(line, localAddressList, result);
        }

        return result;
    }

    private static void ParseOpenPort(string v, ISet<string> localAddressList, Discovery.Model.Proto.Sensor.Unix.OpenPorts result)
    {
        var split = v.Split(' ', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);

        // Rows need at least five columns, and the sixth is stored as ProcessName when present.
        if (split.Length < 5)
        {
            return;
        }

        string localAddress = split[3];

        if (!localAddressList.Add(localAddress))
        {
            return;
        }

        // Splitting at the last colon keeps IPv6 colons in the address, so "[::]:80" gives "[::]"
        // and 80.
        var localAddressPortIndex = localAddress.LastIndexOf(':');

        if (!int.TryParse(localAddress[(localAddressPortIndex + 1)..], out int localAddressPort))
        {
            return;
        }

        OpenPort openPort = new OpenPort()
        {
            LocalAddress = localAddress[..localAddressPortIndex],
            LocalPort = localAddressPort,
            ProcessName = split.Length > 5 ? split[5] : string.Empty
        };

        if (openPort.LocalAddress.StartsWith('[') || openPort.LocalAddress == "*")
        {
            openPort.Protocol = Constants.Protocol.Udp;
        }
        else
        {
            openPort.Protocol = Constants.Protocol.Tcp;
            openPort.LocalAddress = openPort.LocalAddress.Replace(':', '.');
        }

        result.Entries.Add(openPort);
    }
}
