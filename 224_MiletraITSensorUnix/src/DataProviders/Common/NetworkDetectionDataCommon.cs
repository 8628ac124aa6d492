/*
 * Fills the gateway fields of network adapter entries from text command output and orders their
 * MAC addresses. Both gateway methods split each line on single spaces and match a token against
 * adapter names. They change the passed adapter objects in place and return the same list. The MAC
 * method puts adapters that carry the scanned IP address ahead of the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common;

/// <inheritdoc />
public class NetworkDetectionDataCommon : INetworkDetectionDataCommon
{
    /// <inheritdoc />
    public (IList<NetworkAdapterEntry> NetworkAdapters, bool GatewayAssigned) MapGatewaysToNetworkAdapters(IList<string> gateways, IList<NetworkAdapterEntry> networkAdapters)
    {
        var gatewayAssigned = false;

        foreach (var line in gateways)
        {
            // Splitting on a single space keeps empty tokens, so repeated spaces shift the
            // positions read below.
            var outputResult = line.Split(' ');
            if (outputResult.Length >= 5)
            {
                var ip = outputResult[2];
                foreach (var networkAdapter in networkAdapters)
                {
                    if (networkAdapter.Name == outputResult[4])
                    {
                        networkAdapter.Gateway = ip;
                        // The flag reports whether any line matched any adapter at all.
                        gatewayAssigned = true;
                    }
                }
            }
        }
        return (networkAdapters, gatewayAssigned);
    }

    /// <inheritdoc />
    public IList<NetworkAdapterEntry> MapDefaultGatewayToNetworkAdapters(string defaultGateway, IList<NetworkAdapterEntry> networkAdapters)
    {
        var outputResult = defaultGateway.Split(' ').ToList();
        if (outputResult.Count >= 2)
        {
            foreach (var networkAdapter in networkAdapters)
            {
                if (networkAdapter.Name == outputResult[1])
                {
                    networkAdapter.Gateway = outputResult[0];
                    break;
                }
            }
        }
        // With three or more tokens, the first adapter named by token 2 also gets the token-0
        // gateway, so one line can set two adapters.
        if (outputResult.Count >= 3)
        {
            foreach (var networkAdapter in networkAdapters)
            {
                if (networkAdapter.Name == outputResult[2])
                {
                    networkAdapter.Gateway = outputResult[0];
                    break;
                }
            }
        }

        return networkAdapters;
    }

    /// <inheritdoc />
    public LinkedList<string> GetMacAddressesFromNetworkAdapters(IList<NetworkAdapterEntry> networkAdapters, IPAddress? ipAddress)
    {
        // Matches go in with AddFirst, so several matching adapters end up in reverse input order
        // while the rest keep input order; adapters with a blank MAC are left out.
        var macs = new LinkedList<string>();
        foreach (var networkAdapter in networkAdapters.Where(networkAdapter => !string.IsNullOrWhiteSpace(networkAdapter.Mac)))
        {
            // An adapter whose Ip4 holds the scanned address (first, or after whitespace in a list)
            // is put at the front; with a null address every adapter matches. The match gives up
            // after three seconds.
            if (!string.IsNullOrWhiteSpace(networkAdapter.Ip4) &&
                Regex.IsMatch(networkAdapter.Ip4, @"(^|\s)" + ipAddress, RegexOptions.None,
                    TimeSpan.FromSeconds(3)))
            {
                macs.AddFirst(networkAdapter.Mac!);
            }
            else
            {
                macs.AddLast(networkAdapter.Mac!);
            }
        }
        return macs;
    }
}
