/*
 * Runs `netstat -nlp` and collects listening sockets into an OpenPorts result. Parse trims the
 * output and splits it into non-empty lines. A line starting with "proto" sets the protocol label
 * for the rows after it, and every other line goes to ParseOpenPort. That method keeps rows whose
 * seventh column is LISTEN and skips local addresses already seen. It then splits address and port
 * at the last dot. The set of seen addresses is shared by all rows of one Parse call.
 */
using Miletra.Discovery.Common;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Common;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.OpenPorts;

public class OpenPortsWithNetstatCommand : UnixCommand<Discovery.Model.Proto.Sensor.Unix.OpenPorts>
{
    public OpenPortsWithNetstatCommand(ILogger<OpenPortsWithNetstatCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override bool TryWithSudo => false;

    public override bool SudoRequired => false;

    public override string Command => "netstat -nlp";

    public override Discovery.Model.Proto.Sensor.Unix.OpenPorts Parse(string commandOutput)
    {
        string protocol;
        var result = new Discovery.Model.Proto.Sensor.Unix.OpenPorts();
        string[] lines = commandOutput.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        HashSet<string> localAddressList = [];

        // Rows before any matching header get an empty protocol. A header that contains neither
        // tcp6 nor udp6 keeps the previous label.
        protocol = string.Empty;
        foreach (var line in lines)
        {
            if (line.CaseInsensitiveStartsWith("proto"))
            {
                if (line.CaseInsensitiveContains("tcp6"))
                {
                    protocol = Constants.Protocol.Tcp;
                }
                else if (line.CaseInsensitiveContains("udp6"))
                {
                    protocol = Constants.Protocol.Udp;
                }
            }
            else
            {
                ParseOpenPort(line, localAddressList, protocol, result);
            }
        }

        return result;
    }

    private static void ParseOpenPort(string v, ISet<string> localAddressList, string protocol, Discovery.Model.Proto.Sensor.Unix.OpenPorts result)
    {
        var split = v.Split(' ', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        // Rows with fewer than seven whitespace-separated columns, or whose seventh column is not
        // LISTEN in any case, are ignored.
        if (split.Length < 7 ||
            !split[6].CaseInsensitiveEquals("LISTEN"))
        {
            return;
        }

        string localAddress = split[0];

        // Duplicates are judged on the full address with its port, so the first row for an address
        // wins, whatever its protocol.
        if (!localAddressList.Add(localAddress))
        {
            return;
        }

        int portIndex = localAddress.LastIndexOf('.');

        if (!int.TryParse(localAddress[(portIndex + 1)..], out int port))
        {
            return;
        }

        OpenPort openPort = new OpenPort()
        {
            LocalPort = port,
            LocalAddress = localAddress[..portIndex],
            Protocol = protocol
        };

        // An address containing a colon is treated as IPv6 and wrapped in brackets, e.g. "::1"
        // becomes "[::1]".
        if (openPort.LocalAddress.Contains(':'))
        {
            openPort.LocalAddress = $"[{openPort.LocalAddress}]";
        }

        result.Entries.Add(openPort);
    }
}
