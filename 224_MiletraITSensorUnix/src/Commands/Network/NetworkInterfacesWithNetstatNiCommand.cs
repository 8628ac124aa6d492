/*
 * Runs `netstat -ni` and turns its table into network adapter entries, one per interface name.
 * Parse walks the output line by line and skips blank lines and the header. On each other line it
 * takes the first column as the name and the fourth column as an address. Rows whose fourth column
 * is missing or does not parse as an IP address add nothing. Several rows for one interface merge
 * into one entry, and the last IPv4 and last IPv6 address seen win.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Extensions;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using System.Net.Sockets;
using System.Net;

namespace Miletra.IT.Sensor.Unix.Commands.Network;

public class NetworkInterfacesWithNetstatNiCommand : UnixCommand<List<NetworkAdapterEntry>>
{
    public NetworkInterfacesWithNetstatNiCommand(ILogger<NetworkInterfacesWithNetstatNiCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "netstat -ni";

    public override List<NetworkAdapterEntry> Parse(string commandOutput)
    {
        NetworkAdapterEntry? networkAdapter;
        List<NetworkAdapterEntry> networkAdapters = [];
        var lines = commandOutput.Split('\n');
        foreach (var line in lines)
        {
            var name = line;
            // The header check runs on the whole raw line before splitting, so a row beginning
            // with "Name", in any letter case, is dropped here.
            if (!string.IsNullOrWhiteSpace(name) && !name.StartsWith("Name", StringComparison.InvariantCultureIgnoreCase))
            {
                var parts = name.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                name = parts[0];
                if (parts.Length >= 4 && IPAddress.TryParse(parts[3], out var ipAddress))
                {
                    // A linear lookup by exact name lets an interface listed twice, e.g. once with
                    // an IPv4 and once with an IPv6 address, fill one entry instead of two.
                    networkAdapter = networkAdapters.FirstOrDefault(e => e.Name == name);
                    if (networkAdapter == null)
                    {
                        networkAdapter = new NetworkAdapterEntry { Name = name };
                        networkAdapters.Add(networkAdapter);
                    }

                    if (ipAddress.AddressFamily is AddressFamily.InterNetwork)
                    {
                        networkAdapter.Ip4 = ipAddress.ToString();
                    }
                    else if (ipAddress.AddressFamily is AddressFamily.InterNetworkV6)
                    {
                        networkAdapter.Ip6 = ipAddress.ToString();
                    }
                }
            }
        }

        return networkAdapters;
    }
}
