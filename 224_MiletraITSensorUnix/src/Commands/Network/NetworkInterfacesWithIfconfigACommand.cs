/*
 * Turns ifconfig output into a list of NetworkAdapterEntry objects, choosing one of two parsers by
 * whether the text contains "flags=". ParseV2 strips options lines and tab-indented fe80:: inet6
 * lines, splits the text into blocks, drops blocks that open with an indented line, and fills each
 * adapter through ParseName, ParseMac, then ParseIps or ParseIpsFixed, then ParseIpSix. ParseV1
 * reads each block by searching for fixed markers such as "inet addr:" and "Mask:". The helpers
 * are static and share no state; each writes into the adapter passed to it.
 */
using System.Text.RegularExpressions;
using Miletra.Discovery.Common.Converters;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Network
{
	public class NetworkInterfacesWithIfconfigACommand : UnixCommand<List<NetworkAdapterEntry>>
	{
		public NetworkInterfacesWithIfconfigACommand(ILogger<NetworkInterfacesWithIfconfigACommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		public override List<NetworkAdapterEntry> Parse(string commandOutput)
		{
			List<NetworkAdapterEntry> networkInterfaces;
			// Output containing "flags=", as in the sample on ParseV2, goes to ParseV2; any other
			// text goes to ParseV1.
			if (commandOutput.Contains("flags="))
			{
				networkInterfaces = ParseV2(commandOutput);
			}
			else
			{
				networkInterfaces = ParseV1(commandOutput);
			}

			return networkInterfaces;
		}

		/// <summary>
		/// Parse ifconfig -a values:
		/// 
		/// lo0: flags=8049<UP,LOOPBACK,RUNNING,MULTICAST> mtu 16384
		///		options=1203<RXCSUM,TXCSUM,TXSTATUS,SW_TIMESTAMP>
		///		inet 127.0.0.1 netmask 0xff000000 
		///		inet6 ::1 prefixlen 128 
		///		inet6 fe80::1%lo0 prefixlen 64 scopeid 0x1 
		///		nd6 options=201<PERFORMNUD,DAD>
		/// gif0: flags=8010<POINTOPOINT,MULTICAST> mtu 1280
		/// stf0: flags=0<> mtu 1280
		/// en1: flags=8963<UP,BROADCAST,SMART,RUNNING,PROMISC,SIMPLEX,MULTICAST> mtu 1500
		///		options=60<TSO4,TSO6>
		///		ether ac:87:a3:2b:9c:71 
		///		inet 192.168.1.142 netmask 0xffffff00 broadcast 192.168.1.255
		///		inet6 fe80::ae87:a3ff:fe2b:9c71%en1 prefixlen 64 scopeid 0x4 
		///	en0: flags=8963<UP,BROADCAST,SMART,RUNNING,PROMISC,SIMPLEX,MULTICAST> mtu 1500
		///		options=60<TSO4,TSO6>
		///		ether a8:5c:2c:a0:e9:e9 
		///		inet 169.254.69.165 netmask 0xffff0000 broadcast 169.254.255.255
		///		inet6 fe80::aa5c:2cff:fea0:e9e9%en0 prefixlen 64 secured scopeid 0x5 
		///		media: autoselect (100baseTX <full-duplex>)
		///		status: active
		///	utun0: flags=8051<UP,POINTOPOINT,RUNNING,MULTICAST> mtu 1500
		///		inet6 fe80::5667:fd71:a089:bb5b%utun0 prefixlen 64 scopeid 0xb
		/// </summary>
		/// <param name="ifconfigOutput"></param>
		/// <returns></returns>
		private static List<NetworkAdapterEntry> ParseV2(string ifconfigOutput)
		{
			var adapters = new List<NetworkAdapterEntry>();

			// first replace the options field
			ifconfigOutput = Regex.Replace(ifconfigOutput, @"options=.*\n", string.Empty, RegexOptions.None, TimeSpan.FromSeconds(3));
			// Like the options removal above, .* stops at the end of the line, so each tab-led
			// fe80:: inet6 line shrinks to a lone tab that the blank-line filter later drops, and
			// ParseIpSix never sees it.
			ifconfigOutput = Regex.Replace(ifconfigOutput, @"\tinet6 fe80::.*\n", "\t\n", RegexOptions.None, TimeSpan.FromSeconds(3));

			var adapterSplits = Regex.Split(ifconfigOutput, @"^(?=\s{0,})(?=\w)", RegexOptions.None, TimeSpan.FromSeconds(3)).ToList();

			// Removes empty and whitespace-only pieces, such as the empty first piece a zero-width
			// match at the input start leaves; each kept block has visible text, so after blank
			// lines are removed below, element [0] and its first character exist.
			adapterSplits.RemoveAll(string.IsNullOrWhiteSpace);

			foreach (var adapterEntry in adapterSplits)
			{
				var adapter = new NetworkAdapterEntry();

				var localalapterEntryLines = adapterEntry.Split('\n').ToList();

				localalapterEntryLines.RemoveAll(string.IsNullOrWhiteSpace);

				var firstline = localalapterEntryLines[0];

				var skipInterface = IsSkippedInterface(localalapterEntryLines);

				if (skipInterface)
				{
					continue;
				}

				// remove the : at the end of the interface name
				adapter.Name = ParseName(firstline);

				// ParseMac also sets Ip4 from an "inet addr" lookup, and that result picks the
				// branch below: blank collects every inet entry, set fills only Broadcast and
				// Mask.
				ParseMac(adapter, localalapterEntryLines);

				// parse ethernet ip address
				if (string.IsNullOrWhiteSpace(adapter.Ip4))
				{
					ParseIps(adapter, localalapterEntryLines);
				}
				else
				{
					ParseIpsFixed(adapter, localalapterEntryLines);
				}

				// ipv6
				ParseIpSix(adapter, localalapterEntryLines);

				adapters.Add(adapter);
			}

			return adapters;
		}

		/// <summary>
		/// True when the first non-blank line starts with a space or tab, i.e. the block opens with
		/// an indented line instead of a header like "en1: flags=..."; ParseV2 adds no adapter for
		/// such blocks.
		/// </summary>
		private static bool IsSkippedInterface(List<string> adapterEntryLines)
		{
			return adapterEntryLines[0][0] == ' ' || adapterEntryLines[0][0] == '\t';
		}

		private static string ParseName(string firstline)
		{
			// Takes the text before the first space or tab and trims trailing colons, e.g. "en1:
			// flags=8963<...> mtu 1500" gives "en1"; a line without whitespace is used whole.
			var index = firstline.IndexOfAny(new[] { ' ', '\t' });
			return index >= 0 ? firstline.Substring(0, index).TrimEnd(':') : firstline.TrimEnd(':');
		}

		private static void ParseIpSix(NetworkAdapterEntry adapter, List<string> adapterEntryLines)
		{
			// parse IPv6 address and scope (example is "inet6 2001:db8::1%en0 prefixlen 64 autoconf secured")
			var ip6 = ParsingUtility.FindValue(adapterEntryLines, "inet6", ' ');
			// Ip6 keeps the value up to its first space; when it holds '%', Scope is the text
			// starting seven characters after the '%', trimmed and cut at its first space, and
			// otherwise, or with no inet6 value, Scope is null.
			if (ip6 != null)
			{
				adapter.Ip6 = ip6.Contains(' ') ? ip6.Remove(ip6.IndexOf(' ')) : ip6;

				ip6 = ip6.Contains("%") ? ip6.Substring(ip6.IndexOf("%", StringComparison.InvariantCulture) + 7).Trim() : null;
			}
			adapter.Scope = ip6 != null && ip6.Contains(' ') ? ip6.Remove(ip6.IndexOf(' ')) : ip6;
		}

		private static void ParseMac(NetworkAdapterEntry adapter, List<string> adapterEntryLines)
		{
			// LinkEncap keeps only the first space-delimited token of the "media:" value, or null
			// when there is none.
			var value = ParsingUtility.FindValue(adapterEntryLines, "media:", ' ');
			adapter.LinkEncap = value != null && value.Contains(' ') ? value.Remove(value.IndexOf(' ')) : value;

			// The hardware address comes from "ether", or from "lladdr" when that is blank; only
			// its first token is passed to MacAddressConverter.
			value = ParsingUtility.FindValue(adapterEntryLines, "ether", ' ');
			if (string.IsNullOrWhiteSpace(value))
			{
				value = ParsingUtility.FindValue(adapterEntryLines, "lladdr", ' ');
			}
			value = value != null && value.Contains(' ') ? value.Remove(value.IndexOf(' ')) : value;
			adapter.Mac = MacAddressConverter.Convert(value);

			value = ParsingUtility.FindValue(adapterEntryLines, "inet addr", ':');
			adapter.Ip4 = value != null && value.Contains(' ') ? value.Remove(value.IndexOf(' ')) : value;
		}

		private static void ParseIps(NetworkAdapterEntry adapter, List<string> adapterEntryLines)
		{
			var index = 0;
			var ips = new List<string>();
			var broadcasts = new List<string>();
			var masks = new List<string>();

			var ip = ParsingUtility.FindValue(adapterEntryLines, "inet", ' ', index);
			ip = ip != null && ip.Contains(' ') ? ip.Remove(ip.IndexOf(' ')) : ip;

			// Each call appends the current ip and reloads it at the next index; the loop ends
			// when that lookup returns null or blank.
			while (!string.IsNullOrWhiteSpace(ip))
			{
				ParseIpEntry(adapterEntryLines, ref ip, ref index, ips, broadcasts, masks);
			}

			adapter.Ip4 = string.Join(", ", ips);
			adapter.Broadcast = string.Join(", ", broadcasts);
			adapter.Mask = string.Join(", ", masks);
		}

		private static void ParseIpEntry(List<string> adapterEntryLines, ref string? ip, ref int index, List<string> ips, List<string> broadcasts, List<string> masks)
		{
			ips.Add(ip!);

			var broadcast = ParsingUtility.FindValue(adapterEntryLines, "broadcast", ' ', index);
			broadcast = broadcast != null && broadcast.Contains(' ') ? broadcast.Remove(broadcast.IndexOf(' ')) : broadcast;
			if (broadcast != null)
			{
				broadcasts.Add(broadcast);
			}

			var mask = ParsingUtility.FindValue(adapterEntryLines, "netmask", ' ', index);
			mask = mask != null && mask.Contains(' ') ? mask.Remove(mask.IndexOf(' ')) : mask;
			if (mask != null && mask.ToLowerInvariant().StartsWith("0x"))
			{
				mask = ToDottedMask(mask);
			}

			var prefix = ParsingUtility.FindValue(adapterEntryLines, "prefixlen", ' ', index);
			prefix = prefix != null && prefix.Contains(' ') ? prefix.Remove(prefix.IndexOf(' ')) : prefix;
			mask = string.IsNullOrEmpty(prefix) ? mask : mask + "/" + prefix;
			if (mask != null)
			{
				masks.Add(mask);
			}

			index = index + 1;
			ip = ParsingUtility.FindValue(adapterEntryLines, "inet", ' ', index);
			ip = ip != null && ip.Contains(' ') ? ip.Remove(ip.IndexOf(' ')) : ip;
		}

		private static void ParseIpsFixed(NetworkAdapterEntry adapter, List<string> adapterEntryLines)
		{
			// Unlike ParseIpEntry, these lookups pass no index; each value is cut at its first
			// space and a hex mask is converted to dotted form.
			var value = ParsingUtility.FindValue(adapterEntryLines, "broadcast", ' ');
			adapter.Broadcast = value != null && value.Contains(' ') ? value.Remove(value.IndexOf(' ')) : value;

			value = ParsingUtility.FindValue(adapterEntryLines, "netmask", ' ');
			adapter.Mask = value != null && value.Contains(' ') ? value.Remove(value.IndexOf(' ')) : value;

			if (adapter.Mask != null && adapter.Mask.ToLowerInvariant().StartsWith("0x"))
			{
				adapter.Mask = ToDottedMask(adapter.Mask);
			}
		}

		private static string ToDottedMask(string hexMask)
		{
			return string.Format("{0}.{1}.{2}.{3}",
				int.Parse(hexMask.Substring(2, 2), global::System.Globalization.NumberStyles.HexNumber),
				int.Parse(hexMask.Substring(4, 2), global::System.Globalization.NumberStyles.HexNumber),
				int.Parse(hexMask.Substring(6, 2), global::System.Globalization.NumberStyles.HexNumber),
				int.Parse(hexMask.Substring(8, 2), global::System.Globalization.NumberStyles.HexNumber));
		}

		/// <summary>
		/// eth0: flags=4163<UP,BROADCAST,RUNNING,MULTICAST>  mtu 1500
		///		inet 192.168.1.32  netmask 255.255.255.0  broadcast 192.168.1.255
		///     inet6 fe80::265:c3f4:370:cb09  prefixlen 64  scopeid 0x20<link>
		///     Ethernet  HWaddr 00:50:C2:9C:E3:6D  txqueuelen 1000  (Ethernet)
		///	eth1: flags=4099<UP,BROADCAST,MULTICAST>  mtu 1500
		///		Ethernet  HWaddr 00:50:C2:FE:E3:6D  txqueuelen 1000  (Ethernet)
		/// eth2: flags=4099<UP,BROADCAST,MULTICAST>  mtu 1500
		///     Ethernet  HWaddr 00:50:C2:B6:E3:6D  txqueuelen 1000  (Ethernet)
		///	eth3: flags=4099<UP,BROADCAST,MULTICAST>  mtu 1500
		/// 	Ethernet  HWaddr 00:50:C2:D2:E3:6D  txqueuelen 1000  (Ethernet)
		/// 	
		/// 	
		///		inet 127.0.0.1  netmask 255.0.0.0 
		///     inet6 ::1  prefixlen 128  scopeid 0x10<host>
		///     Local Loopback  txqueuelen 0  (Local Loopback)
		/// ppp0: flags=4241<UP,POINTOPOINT,NOARP,MULTICAST>  mtu 1496
		///		Point-to-Point Protocol
		///
		/// </summary>
		/// <param name="ifconfigOutput"></param>
		/// <returns></returns>
		private static List<NetworkAdapterEntry> ParseV1(string ifconfigOutput)
		{
			var adapters = new List<NetworkAdapterEntry>();

			var adapterSplits = Regex.Split(ifconfigOutput, @"^(?=\s{0,})(?=\w)", RegexOptions.None, TimeSpan.FromSeconds(3)).ToList();

			// List.Remove deletes only the first empty piece; every remaining piece becomes an
			// adapter, with no indented-block skip or fe80:: clean-up.
			adapterSplits.Remove(string.Empty);

			foreach (var adapterEntry in adapterSplits)
			{
				var adapter = ParseAdapterInfo(adapterEntry);
				adapters.Add(adapter);
			}

			return adapters;
		}

		/// <summary>
		/// Each field comes from the first occurrence of its marker in the whole block, read from
		/// the marker's end to the next space or newline; offsets equal marker lengths ("Link
		/// encap:" is 11, "inet addr:" 10), and HWaddr and "inet6 addr:" skip one more for the
		/// following space. If no terminator follows, IndexOf returns -1 and Remove throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static NetworkAdapterEntry ParseAdapterInfo(string adapterEntry)
		{
			var completeAdapter = new NetworkAdapterEntry();
			// Name is set only when the block contains a space: the text before it, trimmed, e.g.
			// "eth0" from "eth0      Link encap:Ethernet".
			if (adapterEntry.Contains(' '))
			{
				completeAdapter.Name = adapterEntry.Substring(0, adapterEntry.IndexOf(' ', StringComparison.Ordinal)).Trim();
			}
			if (adapterEntry.Contains("Link encap:"))
			{
				var linkEncap = adapterEntry.Substring(adapterEntry.IndexOf("Link encap:", StringComparison.Ordinal) + 11);
				completeAdapter.LinkEncap = linkEncap.Remove(linkEncap.IndexOf(' '));
			}
			if (adapterEntry.Contains("HWaddr"))
			{
				var mac = adapterEntry.Substring(adapterEntry.IndexOf("HWaddr", StringComparison.Ordinal) + 7);
				// The MAC runs to the end of its line, not to the next space, and is upper-cased
				// before conversion.
				completeAdapter.Mac = MacAddressConverter.Convert(mac.Remove(mac.IndexOf('\n')).ToUpperInvariant());
			}
			if (adapterEntry.Contains("inet addr:"))
			{
				var ip4 = adapterEntry.Substring(adapterEntry.IndexOf("inet addr:", StringComparison.Ordinal) + 10);
				completeAdapter.Ip4 = ip4.Remove(ip4.IndexOf(' '));
			}
			if (adapterEntry.Contains("Bcast:"))
			{
				var broadcast = adapterEntry.Substring(adapterEntry.IndexOf("Bcast:", StringComparison.Ordinal) + 6);
				completeAdapter.Broadcast = broadcast.Remove(broadcast.IndexOf(' '));
			}
			if (adapterEntry.Contains("Mask:"))
			{
				var mask = adapterEntry.Substring(adapterEntry.IndexOf("Mask:", StringComparison.Ordinal) + 5);
				completeAdapter.Mask = mask.Remove(mask.IndexOf('\n'));
			}
			if (adapterEntry.Contains("inet6 addr:"))
			{
				var ip6 = adapterEntry.Substring(adapterEntry.IndexOf("inet6 addr:", StringComparison.Ordinal) + 12);
				completeAdapter.Ip6 = ip6.Remove(ip6.IndexOf(' '));
			}
			if (adapterEntry.Contains("Scope:"))
			{
				var scope = adapterEntry.Substring(adapterEntry.IndexOf("Scope:", StringComparison.Ordinal) + 6);
				completeAdapter.Scope = scope.Remove(scope.IndexOf('\n'));
			}
			return completeAdapter;
		}
	}
}
