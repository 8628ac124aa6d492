/*
 * Wakes one asset by sending Wake-on-LAN magic packets. WakeOnLan loads the asset, reads its MAC
 * addresses and the network rows tied to it, and logs each MAC that fails normalization.
 * BuildTargets pairs each distinct valid MAC with the IPv4 destinations derived from the matching
 * rows. Each target's MAC bytes become a magic packet, which is sent over UDP to every destination
 * on the configured port. A failed send only logs a warning, while any other failure inside the
 * try block stops the run and is logged as an error.
 */
using Miletra.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.MacAddresses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace PrineMex.Helper
{
    public static class Wol
    {
        /// <summary>
        /// The normalized form is six uppercase hex pairs joined by colons, so ParseMacBytes can
        /// rely on exactly six bytes. The 200 ms timeout bounds each match.
        /// </summary>
        private static readonly Regex NormalizedMacRegex = new Regex("^[0-9A-F]{2}(:[0-9A-F]{2}){5}$", RegexOptions.None, TimeSpan.FromMilliseconds(200));

        /// <summary>
        /// Sends a vendor-independent Wake-on-LAN magic packet to all valid MAC addresses known for an asset.
        /// </summary>
        /// <param name="scanAssetId">The scan asset id used to load the asset details.</param>
        /// <param name="scanQueueSqlCon">The scan queue database connection.</param>
        /// <param name="assetFactory">The asset factory.</param>
        public static void WakeOnLan(int scanAssetId, System.Data.IDbConnection scanQueueSqlCon, IAssetFactory assetFactory)
        {
            var asset = assetFactory.Create();
            asset.ScanMethod = ScanMethod.WakeOnLan;
            asset.ScanMethodDescription = "Wake On LAN";

            // This call sits outside the try block, so an exception here reaches the caller
            // instead of being logged.
            AssetRescanService.LoadAssetDetails(scanAssetId, asset, scanQueueSqlCon);

            try
            {
                List<string> macs;
                using (var macTable = DB.Instance.ExecuteDataset("SELECT Mac FROM tblAssetMacAddress WHERE AssetID = @assetid", DB.Instance.NewDBParameter("@assetid", asset.AssetID)))
                {
                    macs = macTable.Rows.Cast<System.Data.DataRow>().Select(e => e["Mac"].ToString()).ToList();
                }
                List<NetworkRow> networkRows;
                // The five-way UNION maps differently named columns into one shape, and the result
                // columns take the first SELECT's names. UNION also drops identical rows.
                using (var networkTable = DB.Instance.ExecuteDataset("SELECT n.MACaddress, n.IPAddress, n.IPSubnet FROM (SELECT AssetId, IPAddress, IPSubnet, MACaddress FROM tblNetwork UNION SELECT AssetId, Ipv4,Subnetmask, Mac FROM tblLinuxNetworkDetection UNION SELECT AssetId, IPAddress, Subnet, MAC FROM tblVmwareNetwork UNION SELECT AssetID, IfIPAddress, IfMask, IfMacaddress FROM tblSNMPInfo UNION SELECT AssetID, Ipv4, Ipv4Mask, Mac FROM tblMacNetwork ) n WHERE n.AssetID = @assetid", DB.Instance.NewDBParameter("@assetid", asset.AssetID)))
                {
                    networkRows = networkTable.Rows.Cast<System.Data.DataRow>().Select(e => new NetworkRow(e["MACaddress"].ToString(), e["IPAddress"].ToString(), e["IPSubnet"].ToString())).ToList();
                }
                // This loop only logs. BuildTargets repeats the normalization and drops the same
                // entries itself.
                foreach (var macToSkip in macs.Where(e => NormalizeMacAddress(e) == null))
                {
                    Logger.Warn($"Wake on LAN: skipped MAC address '{macToSkip}' of asset {asset.AssetID} because it is not valid.");
                }
                var targets = BuildTargets(macs, networkRows);

                if (targets.Count == 0)
                {
                    Logger.Warn("Wake on LAN: no packet sent for asset " + asset.AssetID + " because it has no valid MAC address.");
                }
                else
                {
                    // The port is read once and shared by every target and destination.
                    var port = ServiceStart.Repositories2.TsysConfig.Config.WolPort;
                    foreach (var target in targets)
                    {
                        // The MAC already matched NormalizedMacRegex, so it always splits into six
                        // parseable hex bytes.
                        var magicPacket = BuildMagicPacket(ParseMacBytes(target.Mac));
                        foreach (var destination in target.Destinations)
                        {
                            SendMagicPacket(magicPacket, new IPEndPoint(destination, port), asset.AssetID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any database or parsing error ends the remaining sends and is not rethrown.
                Logger.Error("Wake on LAN failed for asset " + asset.AssetID, ex);
            }
        }

        /// <summary>
        /// Network rows are grouped by normalized MAC, and rows whose MAC is invalid or not among
        /// the asset's MACs are never used. Each distinct valid asset MAC yields one target, even
        /// if no row matches it.
        /// </summary>
        internal static IReadOnlyList<Target2> BuildTargets(IEnumerable<string> macs, IEnumerable<NetworkRow> networkRows)
        {
            var destinationsByMac = networkRows.Select(e => (Mac: NormalizeMacAddress(e.Mac), Row: e)).Where(s => s.Mac != null).ToLookup(e => e.Mac, e => e.Row);
            return macs.Select(NormalizeMacAddress).Where(e => e != null).Distinct().Select(mac =>
            {
                // The limited broadcast comes first, so every target has at least one destination.
                // A MAC with no rows is sent only there.
                var destinations = new List<IPAddress> { IPAddress.Broadcast };
                foreach (var row in destinationsByMac[mac])
                {
                    AddScanningAddresses(row.IpAddress, row.Subnet, destinations);
                }
                return new Target2(mac, destinations.Distinct().ToList());
            }).ToList();
        }

        /// <summary>
        /// Returns null when the converter gives null or its output is not in the six-pair colon
        /// form.
        /// </summary>
        private static string NormalizeMacAddress(string macAddress)
        {
            var normalized = MacAddressConverter.ConvertMac(macAddress);
            return normalized != null && NormalizedMacRegex.IsMatch(normalized) ? normalized : null;
        }

        private static void AddScanningAddresses(string ipAddresses, string subnetMasks, List<IPAddress> destinations)
        {
            if (string.IsNullOrWhiteSpace(ipAddresses))
            {
                return;
            }
            var ipAddressValues = ipAddresses.Split(',', ';');
            var subnetMaskValues = (subnetMasks ?? "").Split(',', ';');
            for (int index = 0; index < ipAddressValues.Length; index++)
            {
                var singleIps = ipAddressValues[index].Split('-');
                var singleMasks = index < subnetMaskValues.Length ? subnetMaskValues[index].Split('-') : Array.Empty<string>();
                for (int singleIndex = 0; singleIndex < singleIps.Length; singleIndex++)
                {
                    var subnetMask = singleIndex < singleMasks.Length ? singleMasks[singleIndex] : "";
                    AddScanningAddress(singleIps[singleIndex].Trim().Trim('[', ']').Trim(), subnetMask.Trim().Trim('[', ']').Trim(), destinations);
                }
            }
        }

        /// <summary>
        /// Only IPv4 results are added: the computed broadcast when it is non-null, then the host
        /// address itself unless it is loopback. An entry that fits neither case adds nothing.
        /// </summary>
        private static void AddScanningAddress(string ipValue, string maskValue, List<IPAddress> destinations)
        {
            var broadcastAddress = IpTools.GetBroadcastAddress(ipValue, maskValue);
            if (broadcastAddress?.AddressFamily == AddressFamily.InterNetwork)
            {
                destinations.Add(broadcastAddress);
            }
            if (IPAddress.TryParse(ipValue, out var scanningAddress) && scanningAddress.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(scanningAddress))
            {
                destinations.Add(scanningAddress);
            }
        }

        private static byte[] ParseMacBytes(string mac)
        {
            return mac.Split(':').Select(e => byte.Parse(e, System.Globalization.NumberStyles.HexNumber)).ToArray();
        }

        private static byte[] BuildMagicPacket(byte[] macBytes)
        {
            // The packet is 102 bytes: six 0xFF sync bytes followed by sixteen copies of the
            // six-byte MAC.
            var packet = new byte[6 + 16 * 6];
            for (int index = 0; index < 6; index++)
            {
                packet[index] = 0xFF;
            }
            for (int repeat = 0; repeat < 16; repeat++)
            {
                for (int index = 0; index < 6; index++)
                {
                    // The +6 skips the sync header. For example, repeat 2 and index 0 write at
                    // offset 18.
                    packet[repeat * 6 + index + 6] = macBytes[index];
                }
            }
            return packet;
        }

        private static void SendMagicPacket(byte[] magicPacket, EndPoint endpoint, string assetId)
        {
            try
            {
                // Connect on a datagram socket only sets the default remote endpoint used by Send.
                using (var socket = new Socket(endpoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
                {
                    socket.Connect(endpoint);
                    // The same packet goes out twice per destination, first with DontFragment off
                    // and then with it on.
                    socket.DontFragment = false;
                    socket.Send(magicPacket, 0, magicPacket.Length, SocketFlags.None);
                    socket.DontFragment = true;
                    socket.Send(magicPacket, 0, magicPacket.Length, SocketFlags.None);
                }
            }
            catch (SocketException ex)
            {
                Logger.Warn($"Wake on LAN: could not send the magic packet for asset {assetId} to {endpoint}: {ex.SocketErrorCode} {ex.Message}");
            }
            catch (Exception ex)
            {
                Logger.Warn($"Wake on LAN: could not send the magic packet for asset {assetId} to {endpoint}: {ex.GetType().Name} {ex.Message}");
            }
        }

        /// <summary>
        /// Holds one normalized MAC and its distinct destinations in insertion order, with the
        /// limited broadcast first.
        /// </summary>
        internal sealed record Target2(string Mac, IReadOnlyList<IPAddress> Destinations);

        /// <summary>
        /// Holds the raw query strings. IpAddress and Subnet may contain several delimited values,
        /// which AddScanningAddresses splits.
        /// </summary>
        internal sealed record NetworkRow(string Mac, string IpAddress, string Subnet);
    }
}
