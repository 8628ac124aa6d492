/*
 * Collects interface, address, learned MAC, vlan, default gateway and ARP data from one device
 * over SNMP and merges it into InterfaceInfo and ArpTableEntry lists. GetSnmpInterfaces first
 * walks the vlan table and the forwarding tables. It then builds the interface list column by
 * column, attaches addresses, learned MACs and vlans to each interface, and adds vlan memberships
 * from two further sources. GetArpTable reads the ARP table separately, and the public and
 * internal filters prune connected-device MACs and ARP rows by interface type code. All walks go
 * through the SnmpProvider passed in, and most results are keyed by the last OID sub-identifier or
 * by an OID suffix packed into a ulong.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using SnmpSharpNet;

namespace PrineMex.SnmpScanning;

/// <summary>
/// Implements a scanner for network devices that can be accessed via SNMP.
/// </summary>
public class SnmpInterfaceScanner
{
    /// <summary>
    /// Interface type codes that mark an interface for GetVirtualInterfaceIndexes and
    /// GetVirtualInterfaceMacs; they are matched against the integer parse of InterfaceInfo.Type.
    /// </summary>
    private static readonly HashSet<int> SwitchLikeInterfaceTypes =
    [
        53,
        135,
        136
    ];

    /// <summary>
    /// Matches one or more decimal numbers separated by commas, with optional whitespace around
    /// each comma, e.g. "1, 3,5". It allows no leading or trailing blanks, so input is trimmed
    /// first, and an empty string does not match.
    /// </summary>
    private static readonly Regex SnmpBitmapPortListRegex = new Regex("^[0-9]+(\\s*,\\s*[0-9]+)*$", RegexOptions.Compiled);

    /// <summary>
    /// Returns every interface found on the device, enriched with learned MACs, vlans, addresses
    /// and gateway. The vlan table walked first is keyed by vlan index, and its value serves as the
    /// vlan name. That table is the vlan list for the MAC walks and the name lookup for both
    /// membership scans. If it comes back empty, SnmpWalkMacs inserts the entry "1" with a null
    /// name, which later lets ScanVlanMembership1 run. Exceptions from the MAC and interface walks
    /// are not caught here and reach the caller.
    /// </summary>
    [CLSCompliant(false)]
    public static List<InterfaceInfo> GetSnmpInterfaces(SnmpProvider provider)
    {
        // Per vlan, maps each packed MAC number to its bridge port; filled by SnmpWalkMacs.
        Dictionary<string, Dictionary<ulong, string>> dictionary = new Dictionary<string, Dictionary<ulong, string>>();
        Dictionary<string, string> dictionary2 = SnmpWalk(provider, "1.3.6.1.4.1.9.9.46.1.3.1.1.4");
        // Per vlan, maps each bridge port to an ifIndex.
        Dictionary<string, Dictionary<string, string>> source = new Dictionary<string, Dictionary<string, string>>();
        // Maps each packed MAC number to normalized MAC text and is shared across all vlans.
        Dictionary<ulong, string> dictionary3 = new Dictionary<ulong, string>();
        // Must run before the loop, because it fills the three dictionaries above and may add the
        // default "1" vlan to dictionary2.
        SnmpWalkMacs(provider, dictionary2, dictionary, dictionary3, source);
        List<InterfaceInfo> list = GetAllInterfaces(provider);
        List<IpAddressEntry> list2 = GetIpAddress(provider);
        foreach (InterfaceInfo item in list)
        {
            item.connectedDevices = new List<string>();
            item.vlans = new List<string>();
            // Only vlans for which MAC data was collected are visited; vlans rejected by
            // VlanAllowsMacLearning have no entry in dictionary.
            foreach (KeyValuePair<string, string> keyValuePair in from e in dictionary2
                                                                  where dictionary.ContainsKey(e.Key)
                                                                  select e)
            {
                foreach (KeyValuePair<ulong, string> item2 in dictionary[keyValuePair.Key])
                {
                    ProcessVlan(source, keyValuePair, dictionary3, item2, list, item);
                }
            }
            IEnumerable<IpAddressEntry> enumerable = from e in list2
                                                     where e.GetIndex() == item.Index
                                                     select e;
            item.IpAddress = string.Join(';', enumerable.Select((IpAddressEntry e) => e.GetIpAddress()));
            item.Mask = string.Join(';', enumerable.Select((IpAddressEntry e) => e.GetMask()));
            // Called once per interface, so the route tables it walks are fetched again for each
            // interface.
            GetNextHopAddress(provider, item);
        }
        // Both membership scans run after the per-interface loop and add to the vlan lists that
        // ProcessVlan may already have filled; each scan skips vlans already listed.
        ScanVlanMembership1(provider, dictionary2, list, source);
        ScanVlanMembershipCisco(provider, list, dictionary2);
        return list;
    }

    /// <summary>
    /// Attributes one learned MAC to curInterface when, for this vlan, the MAC's bridge port maps
    /// to the interface's ifIndex. The MAC text becomes a connected device unless some scanned
    /// interface has that exact PhysAddress or it is already listed. The vlan name is added when
    /// non-null and new. Example: vlan "10" maps port "5" to ifIndex "12", mac is (n, "5") and
    /// vlanMacsIndex[n] is "00:11:22:33:44:55". On interface "12" both the MAC and the vlan name
    /// are added; on any other interface nothing changes.
    /// </summary>
    private static void ProcessVlan(Dictionary<string, Dictionary<string, string>> vlanMacInterfaceIndices, KeyValuePair<string, string> vlan, Dictionary<ulong, string> vlanMacsIndex, KeyValuePair<ulong, string> mac, List<InterfaceInfo> allInterfaces, InterfaceInfo curInterface)
    {
        Dictionary<ulong, string> dictionary = vlanMacsIndex;
        KeyValuePair<ulong, string> keyValuePair = mac;
        // All four lookups must succeed: the vlan has a port map, the port has an ifIndex, the MAC
        // number has text, and that ifIndex is this interface's.
        if (vlanMacInterfaceIndices.ContainsKey(vlan.Key) && vlanMacInterfaceIndices[vlan.Key].ContainsKey(keyValuePair.Value) && dictionary.ContainsKey(keyValuePair.Key) && vlanMacInterfaceIndices[vlan.Key][keyValuePair.Value] == curInterface.Index)
        {
            // Checking every interface's PhysAddress keeps the device's own interface MACs out of
            // the connected device list.
            if (!allInterfaces.Exists((InterfaceInfo db) => db.PhysAddress == dictionary[keyValuePair.Key]) && !curInterface.connectedDevices.Contains(dictionary[keyValuePair.Key]))
            {
                curInterface.connectedDevices.Add(dictionary[keyValuePair.Key]);
            }
            if (vlan.Value != null && !curInterface.vlans.Contains(vlan.Value))
            {
                curInterface.vlans.Add(vlan.Value);
            }
        }
    }

    /// <summary>
    /// Sets i.DefaultGateway from the route tables whose OID roots end in 0.0.0.0. The table walked
    /// second is preferred: if it has any row, only that table is consulted, and the method returns
    /// even when no row matches. For each row whose value equals i.Index, the next-hop column is
    /// walked and its first value is stored, so several matches rewrite the same value. Any failure
    /// is logged at debug level and not rethrown.
    /// </summary>
    private static void GetNextHopAddress(SnmpProvider provider, InterfaceInfo i)
    {
        try
        {
            Dictionary<string, string> dictionary = SnmpWalk(provider, "1.3.6.1.2.1.4.24.4.1.5.0.0.0.0");
            Dictionary<string, string> dictionary2 = SnmpWalk(provider, "1.3.6.1.2.1.4.21.1.2.0.0.0.0");
            // Keys are the last sub-identifier of each row; values are compared with the
            // interface's Index.
            if (dictionary2.Count >= 1)
            {
                IEnumerable<KeyValuePair<string, string>> enumerable = from e in dictionary2
                                                                       where e.Value == i.Index
                                                                       select e;
                foreach (KeyValuePair<string, string> item in enumerable)
                {
                    Dictionary<Oid, AsnType> dictionary3 = provider.Walk("1.3.6.1.2.1.4.21.1.7.0.0.0.0", "");
                    if (dictionary3.Count > 0)
                    {
                        i.DefaultGateway = dictionary3.First().Value.ToString();
                    }
                }
                return;
            }
            // Fallback used only when the preferred table is empty; the same matching rule applies
            // to its rows.
            if (dictionary.Count >= 1)
            {
                IEnumerable<KeyValuePair<string, string>> enumerable2 = from e in dictionary
                                                                        where e.Value == i.Index
                                                                        select e;
                foreach (KeyValuePair<string, string> item2 in enumerable2)
                {
                    Dictionary<Oid, AsnType> dictionary4 = provider.Walk("1.3.6.1.2.1.4.24.4.1.4.0.0.0.0", "");
                    if (dictionary4.Count > 0)
                    {
                        i.DefaultGateway = dictionary4.First().Value.ToString();
                    }
                }
            }
            return;
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Could not scan ipRoute Next Hop");
            return;
        }
    }

    /// <summary>
    /// Adds vlan memberships from the bridge port tables, but only when no named vlans were found.
    /// That is the case when ifIndices holds exactly one entry with a null value, as
    /// SnmpWalkMacsNoVlans creates. It takes that vlan's bridge-port-to-ifIndex map and tags the
    /// interfaces behind each vlan's egress ports. It then applies each row of a second table that
    /// maps a bridge port to a vlan. Each part has its own try, so a failure in one still lets the
    /// other run.
    /// </summary>
    private static void ScanVlanMembership1(SnmpProvider provider, Dictionary<string, string> ifIndices, List<InterfaceInfo> allInterfaces, Dictionary<string, Dictionary<string, string>> dot1DBasePortIfIndex)
    {
        if (ifIndices.Count != 1 || ifIndices.Values.First() != null)
        {
            return;
        }
        // A missing map becomes empty, and GetIfIndexForBridgePort then uses bridge port numbers
        // directly as ifIndex values.
        Dictionary<string, string> dictionary = dot1DBasePortIfIndex.GetValueOrDefault(ifIndices.Keys.First()) ?? new Dictionary<string, string>();
        string value;
        try
        {
            // The parameter is replaced by the walked vlan name table, so the second block looks
            // names up there. If this walk throws, the second block still uses the original
            // one-entry dictionary.
            Dictionary<string, string> dictionary2 = ifIndices = SnmpWalk(provider, "1.3.6.1.2.1.17.7.1.4.3.1.1");
            Dictionary<string, AsnType> dictionary3 = SnmpWalkSingle(provider, "1.3.6.1.2.1.17.7.1.4.2.1.4.0");
            // Falls back to a second egress port column when the first returns no rows.
            if (dictionary3.Count == 0)
            {
                dictionary3 = SnmpWalkSingle(provider, "1.3.6.1.2.1.17.7.1.4.3.1.2");
            }
            foreach (KeyValuePair<string, AsnType> item in dictionary3)
            {
                ResolveVlanIndex(dictionary2, item, allInterfaces, dictionary);
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Could not scan vlan membership 1");
        }
        try
        {
            Dictionary<string, string> dictionary4 = SnmpWalk(provider, "1.3.6.1.2.1.17.7.1.4.5.1.1");
            foreach (KeyValuePair<string, string> item2 in dictionary4)
            {
                // A vlan index with no name gets the label "Vlan " plus the number, e.g. "Vlan
                // 20".
                if (ifIndices.ContainsKey(item2.Value))
                {
                    value = ifIndices[item2.Value];
                }
                else
                {
                    value = "Vlan " + item2.Value;
                }
                // Each row contributes one bridge port, its key, to the vlan named by its value.
                AddVlanForBridgePorts(allInterfaces, dictionary, new SingleItemList<string>(item2.Key), value);
            }
        }
        catch (Exception ex2)
        {
            Logger.DBG(ex2, "Could not scan vlan membership 2");
        }
    }

    /// <summary>
    /// Names the vlan from ifIndices by its index, or as "Vlan " plus the index when it is absent,
    /// and tags the interfaces behind each of its egress ports.
    /// </summary>
    private static void ResolveVlanIndex(Dictionary<string, string> ifIndices, KeyValuePair<string, AsnType> dot1dStaticVlan, List<InterfaceInfo> allInterfaces, Dictionary<string, string> dot1DBasePortIfIndex)
    {
        string arg;
        if (ifIndices.ContainsKey(dot1dStaticVlan.Key))
        {
            arg = ifIndices[dot1dStaticVlan.Key];
        }
        else
        {
            arg = "Vlan " + dot1dStaticVlan.Key;
        }
        AddVlanForBridgePorts(allInterfaces, dot1DBasePortIfIndex, GetEgressPorts(dot1dStaticVlan.Key, dot1dStaticVlan.Value), arg);
    }

    /// <summary>
    /// Decodes the 1-based bridge ports of a vlan's egress port list, which
    /// arrives either as raw bitmap bytes or as a plain textual port list.
    /// </summary>
    private static IEnumerable<string> GetEgressPorts(string vlanIndex, AsnType value)
    {
        // Octet strings are read as raw bytes, with a null array treated as empty; any other type
        // is read as the ASCII bytes of its text.
        byte[] array = ((value is OctetString octetString) ? (octetString.ToArray() ?? Array.Empty<byte>()) : Encoding.ASCII.GetBytes(value.ToString()));
        // Any byte outside printable ASCII 32 to 126 means a binary bitmap. An empty array passes
        // All and is read as empty text.
        if (!array.All((byte e) => e >= 32 && e < 127))
        {
            return GetEgressPortsFromBitmap(array);
        }
        string text = Encoding.ASCII.GetString(array).Trim();
        if (SnmpBitmapPortListRegex.IsMatch(text))
        {
            // Splits a textual list; e.g. "1, 3,5" gives "1", "3" and "5".
            return text.Split(',').Select((string e) => e.Trim());
        }
        // Only non-empty text that cannot be parsed is logged; an empty value yields no ports
        // without a log entry.
        if (text.Length > 0)
        {
            Logger.DBG(FormattableString.Invariant($"Could not parse egress ports of vlan {vlanIndex}: '{text}'"));
        }
        return Array.Empty<string>();
    }

    /// <summary>
    /// Yields the 1-based port number of each set bit, reading each byte from its most significant
    /// bit, so bit j from the left of byte i is port 8*i+j+1. Example: bytes {0x81, 0x40} give
    /// ports 1, 8 and 10. The sequence is lazy and is produced only when enumerated.
    /// </summary>
    private static IEnumerable<string> GetEgressPortsFromBitmap(byte[] bitmap)
    {
        for (int i = 0; i < bitmap.Length; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if ((bitmap[i] & (1 << 7 - j)) != 0)
                {
                    yield return (8 * i + j + 1).ToString() ?? "";
                }
            }
        }
    }

    /// <summary>
    /// Maps a bridge port number (1-based) to an ifIndex, returning null when
    /// dot1dBasePortIfIndex has no row for it.
    /// </summary>
    private static string GetIfIndexForBridgePort(Dictionary<string, string> dot1DBasePortIfIndex, string port)
    {
        // When the map is empty, the bridge port number itself is used as the ifIndex; null is
        // returned only when a non-empty map lacks the port.
        if (dot1DBasePortIfIndex.Count == 0)
        {
            return port;
        }
        if (!dot1DBasePortIfIndex.TryGetValue(port, out var value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Tags every interface carrying ifIndex with the given vlan, skipping
    /// duplicates.
    /// </summary>
    /// <returns>Whether any interface with the ifIndex exists.</returns>
    private static bool AddVlanToMatchingInterfaces(List<InterfaceInfo> allInterfaces, string ifIndex, string vlan)
    {
        bool found = false;
        // Several interfaces can share an Index, and each of them gets the vlan.
        foreach (InterfaceInfo allInterface in allInterfaces.Where((InterfaceInfo e) => e.Index == ifIndex))
        {
            found = true;
            if (!allInterface.vlans.Contains(vlan))
            {
                allInterface.vlans.Add(vlan);
            }
        }
        return found;
    }

    /// <summary>
    /// Maps each bridge port to an ifIndex and tags the matching interfaces with the vlan. Ports
    /// with no mapping and ifIndices with no interface are collected, so each kind is logged once
    /// per vlan as a comma-joined list rather than once per port.
    /// </summary>
    private static void AddVlanForBridgePorts(List<InterfaceInfo> allInterfaces, Dictionary<string, string> dot1DBasePortIfIndex, IEnumerable<string> bridgePorts, string vlan)
    {
        List<string> missingIfIndices = new List<string>();
        List<string> notFoundIfIndices = new List<string>();
        foreach (string bridgePort in bridgePorts)
        {
            string ifIndexForBridgePort = GetIfIndexForBridgePort(dot1DBasePortIfIndex, bridgePort);
            if (ifIndexForBridgePort == null)
            {
                missingIfIndices.Add(bridgePort);
            }
            else if (!AddVlanToMatchingInterfaces(allInterfaces, ifIndexForBridgePort, vlan))
            {
                notFoundIfIndices.Add(ifIndexForBridgePort);
            }
        }
        if (missingIfIndices.Count > 0)
        {
            Logger.DBG("No dot1dBasePortIfIndex row for bridge port " + string.Join(",", missingIfIndices) + " of vlan " + vlan);
        }
        if (notFoundIfIndices.Count > 0)
        {
            Logger.DBG("No interface with ifIndex " + string.Join(",", notFoundIfIndices) + " for vlan " + vlan);
        }
    }

    /// <summary>
    /// Adds vlans from a per-interface membership table whose row keys are ifIndex values and whose
    /// values are vlan indices. Each vlan is named from ifIndices or as "Vlan " plus the index.
    /// Every interface with that Index gets the name once. A failure is logged and ends the scan,
    /// and vlans added so far are kept.
    /// </summary>
    private static void ScanVlanMembershipCisco(SnmpProvider provider, List<InterfaceInfo> allInterfaces, Dictionary<string, string> ifIndices)
    {
        try
        {
            Dictionary<string, string> dictionary = SnmpWalk(provider, "1.3.6.1.4.1.9.9.68.1.2.2.1.2");
            foreach (KeyValuePair<string, string> item in dictionary)
            {
                string value;
                if (ifIndices.ContainsKey(item.Value))
                {
                    value = ifIndices[item.Value];
                }
                else
                {
                    value = "Vlan " + item.Value;
                }
                string key = item.Key;
                foreach (InterfaceInfo item2 in allInterfaces)
                {
                    if (item2.Index == key && !item2.vlans.Contains(value))
                    {
                        item2.vlans.Add(value);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Could not scan vlan membership 3");
        }
    }

    /// <summary>
    /// Chooses the walk by whether any vlans were listed. With none, the default tables are read
    /// once under vlan "1"; otherwise each vlan is read separately.
    /// </summary>
    private static void SnmpWalkMacs(SnmpProvider provider, Dictionary<string, string> vlanMacInterfaceIndices, Dictionary<string, Dictionary<ulong, string>> vlanMacs, Dictionary<ulong, string> macs, Dictionary<string, Dictionary<string, string>> dot1DBasePortIfIndex)
    {
        if (vlanMacInterfaceIndices.Count == 0)
        {
            SnmpWalkMacsNoVlans(provider, vlanMacInterfaceIndices, vlanMacs, macs, dot1DBasePortIfIndex);
        }
        else
        {
            SnmpWalkMacsWithVlans(provider, vlanMacInterfaceIndices, vlanMacs, macs, dot1DBasePortIfIndex);
        }
    }

    /// <summary>
    /// Handles each listed vlan that passes VlanAllowsMacLearning. It fills vlanMacs with packed
    /// MAC number to bridge port and adds MAC text for those numbers to macs. It also stores the
    /// vlan's bridge-port-to-ifIndex map in dot1DBasePortIfIndex. The vlan index is passed as the
    /// community argument of each walk. Vlans that fail the check get no entries, which is why
    /// GetSnmpInterfaces later skips them.
    /// </summary>
    private static void SnmpWalkMacsWithVlans(SnmpProvider provider, Dictionary<string, string> vlanMacInterfaceIndices, Dictionary<string, Dictionary<ulong, string>> vlanMacs, Dictionary<ulong, string> macs, Dictionary<string, Dictionary<string, string>> dot1DBasePortIfIndex)
    {
        Dictionary<ulong, string> dictionary = macs;
        for (int i = 0; i < vlanMacInterfaceIndices.Count; i++)
        {
            string key = vlanMacInterfaceIndices.ElementAt(i).Key;
            // The literal key "Null" is skipped without probing.
            if (key == "Null")
            {
                continue;
            }
            if (VlanAllowsMacLearning(provider, key))
            {
                Dictionary<ulong, string> dictionary2 = SnmpWalkIpAddress(provider, "1.3.6.1.2.1.17.4.3.1.2", key);
                // Ports from the second table are merged in only for MAC numbers the first table
                // lacks, so the first table wins on conflicts.
                foreach (KeyValuePair<ulong, string> item in from e in SnmpWalkIpAddress(provider, "1.3.6.1.2.1.17.7.1.2.2.1.2", key)
                                                             where !dictionary2.ContainsKey(e.Key)
                                                             select e)
                {
                    dictionary2.Add(item.Key, item.Value);
                }
                vlanMacs.Add(key, dictionary2);
                // MAC text from the address table is stored only for numbers not yet known, so
                // across vlans the first vlan's text is kept.
                foreach (KeyValuePair<ulong, string> item2 in SnmpWalkIpAddress(provider, "1.3.6.1.2.1.17.4.3.1.1", key))
                {
                    if (!dictionary.ContainsKey(item2.Key))
                    {
                        dictionary.Add(item2.Key, DeviceScanHelpers.NormalizeMac(item2.Value));
                    }
                }
                // Numbers that have a port but no address row get their text rebuilt from the
                // packed number itself.
                foreach (ulong item3 in from e in dictionary2.Select((KeyValuePair<ulong, string> e) => e.Key)
                                        where !dictionary.ContainsKey(e)
                                        select e)
                {
                    dictionary.Add(item3, DeviceScanHelpers.NormalizeMac(ChangeNumberToMac(item3)));
                }
                Dictionary<string, string> dictionary3 = SnmpWalk(provider, "1.3.6.1.2.1.17.1.4.1.2", key);
                dot1DBasePortIfIndex.Add(key, dictionary3);
            }
        }
    }

    /// <summary>
    /// Does the same collection as SnmpWalkMacsWithVlans for a device without listed vlans: walks
    /// use the default community, and everything is stored under vlan "1". It also inserts "1" with
    /// a null name into vlanMacInterfaceIndices. As a result, the caller's loop finds a vlan to
    /// visit, ProcessVlan adds no vlan name, and ScanVlanMembership1 later runs.
    /// </summary>
    private static void SnmpWalkMacsNoVlans(SnmpProvider provider, Dictionary<string, string> vlanMacInterfaceIndices, Dictionary<string, Dictionary<ulong, string>> vlanMacs, Dictionary<ulong, string> macs, Dictionary<string, Dictionary<string, string>> dot1DBasePortIfIndex)
    {
        Dictionary<ulong, string> dictionary = macs;
        vlanMacInterfaceIndices.Add("1", null);
        Dictionary<ulong, string> dictionary2 = SnmpWalkIpAddress(provider, "1.3.6.1.2.1.17.4.3.1.2");
        foreach (KeyValuePair<ulong, string> item in from e in SnmpWalkIpAddress(provider, "1.3.6.1.2.1.17.7.1.2.2.1.2")
                                                     where !dictionary2.ContainsKey(e.Key)
                                                     select e)
        {
            dictionary2.Add(item.Key, item.Value);
        }
        vlanMacs.Add("1", dictionary2);
        foreach (KeyValuePair<ulong, string> item2 in SnmpWalkIpAddress(provider, "1.3.6.1.2.1.17.4.3.1.1"))
        {
            if (!dictionary.ContainsKey(item2.Key))
            {
                dictionary.Add(item2.Key, DeviceScanHelpers.NormalizeMac(item2.Value));
            }
        }
        foreach (ulong item3 in from e in dictionary2.Select((KeyValuePair<ulong, string> e) => e.Key)
                                where !dictionary.ContainsKey(e)
                                select e)
        {
            dictionary.Add(item3, DeviceScanHelpers.NormalizeMac(ChangeNumberToMac(item3)));
        }
        Dictionary<string, string> value = SnmpWalk(provider, "1.3.6.1.2.1.17.1.4.1.2");
        dot1DBasePortIfIndex.Add("1", value);
    }

    /// <summary>
    /// Builds one InterfaceInfo per row of the index column, keyed by the row's last
    /// sub-identifier. It then fills the other fields column by column, passing the row count as
    /// maxBulkSize with the GetBulk fallback enabled. Rows of later columns whose key is not in the
    /// index column are ignored. Example: 24 index rows make every column scan pass 24 as
    /// maxBulkSize.
    /// </summary>
    private static List<InterfaceInfo> GetAllInterfaces(SnmpProvider provider)
    {
        Dictionary<string, InterfaceInfo> dictionary = SnmpWalk(provider, "1.3.6.1.2.1.2.2.1.1").ToDictionary((KeyValuePair<string, string> e) => e.Key, (KeyValuePair<string, string> e) => new InterfaceInfo
        {
            Index = e.Value
        });
        int count = dictionary.Count;
        // With no index rows, a single Get on the physical address column may still produce one
        // interface that has only PhysAddress set. A null, blank or "null" answer gives an empty
        // list.
        if (count <= 0)
        {
            List<InterfaceInfo> list = new List<InterfaceInfo>();
            AsnType asnType = provider.Get("1.3.6.1.2.1.2.2.1.6");
            if (asnType != null)
            {
                string text = asnType.ToString();
                if (!string.IsNullOrWhiteSpace(text) && text.Trim().ToLowerInvariant() != "null")
                {
                    list.Add(new InterfaceInfo
                    {
                        PhysAddress = text
                    });
                }
            }
            return list;
        }
        // Order matters only for PhysAddress: the fix-up loop below relies on
        // ScanInterfacePhysAddress having run.
        ScanInterfaceDescr(provider, dictionary, count);
        ScanInterfaceDisplayString(provider, dictionary, count);
        ScanInterfaceMtu(provider, dictionary, count);
        ScanInterfaceSpeed(provider, dictionary, count);
        ScanInterfacePhysAddress(provider, dictionary, count);
        ScanInterfaceAdminStatus(provider, dictionary, count);
        ScanInterfaceOperStatus(provider, dictionary, count);
        ScanInterfaceAlias(provider, dictionary, count);
        ScanInterfaceName(provider, dictionary, count);
        ScanInterfaceHighSpeed(provider, dictionary, count);
        // Interfaces whose PhysAddress equals this exact text are read again one by one, with
        // their Index appended to the column OID. The raw value then replaces the address without
        // normalization.
        foreach (InterfaceInfo item in dictionary.Values.Where((InterfaceInfo e) => e.PhysAddress == "00 01 00 00 00 00"))
        {
            AsnType asnType2 = provider.Get("1.3.6.1.2.1.2.2.1.6." + item.Index);
            item.PhysAddress = asnType2.ToString();
        }
        return dictionary.Values.ToList();
    }

    /// <summary>
    /// Each column scan walks one column, keeps the rows whose key matches a known interface and
    /// copies the text value into one field; the scans below follow the same pattern.
    /// </summary>
    private static void ScanInterfaceDescr(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        foreach (KeyValuePair<string, string> item in from e in SnmpWalk(provider, "1.3.6.1.2.1.2.2.1.2", "", ifNumber, isSwitch: true)
                                                      where allInterfaces.ContainsKey(e.Key)
                                                      select e)
        {
            allInterfaces[item.Key].Descr = item.Value;
        }
    }

    private static void ScanInterfaceDisplayString(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        foreach (KeyValuePair<string, string> item in from e in SnmpWalk(provider, "1.3.6.1.2.1.2.2.1.3", "", ifNumber, isSwitch: true)
                                                      where allInterfaces.ContainsKey(e.Key)
                                                      select e)
        {
            // This type text is later parsed as an integer by GetVirtualInterfaceIndexes and
            // GetVirtualInterfaceMacs.
            allInterfaces[item.Key].Type = item.Value;
        }
    }

    private static void ScanInterfaceMtu(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        foreach (KeyValuePair<string, string> item in from e in SnmpWalk(provider, "1.3.6.1.2.1.2.2.1.4", "", ifNumber, isSwitch: true)
                                                      where allInterfaces.ContainsKey(e.Key)
                                                      select e)
        {
            allInterfaces[item.Key].MTU = item.Value;
        }
    }

    private static void ScanInterfaceSpeed(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        foreach (KeyValuePair<string, string> item in from e in SnmpWalk(provider, "1.3.6.1.2.1.2.2.1.5", "", ifNumber, isSwitch: true)
                                                      where allInterfaces.ContainsKey(e.Key)
                                                      select e)
        {
            allInterfaces[item.Key].Speed = item.Value;
        }
    }

    private static void ScanInterfacePhysAddress(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        Dictionary<string, InterfaceInfo> dictionary = allInterfaces;
        foreach (KeyValuePair<string, string> item in SnmpWalk(provider, "1.3.6.1.2.1.2.2.1.6", "", ifNumber, isSwitch: true).Where((KeyValuePair<string, string> e) => dictionary.ContainsKey(e.Key)))
        {
            InterfaceInfo interfaceInfo = allInterfaces[item.Key];
            string rawMac = item.Value;
            // Unlike the other columns, the address passes through DeviceScanHelpers.NormalizeMac
            // before it is stored.
            interfaceInfo.PhysAddress = DeviceScanHelpers.NormalizeMac(rawMac);
        }
    }

    private static void ScanInterfaceAdminStatus(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        foreach (KeyValuePair<string, string> item in from e in SnmpWalk(provider, "1.3.6.1.2.1.2.2.1.7", "", ifNumber, isSwitch: true)
                                                      where allInterfaces.ContainsKey(e.Key)
                                                      select e)
        {
            allInterfaces[item.Key].AdminStatus = item.Value;
        }
    }

    private static void ScanInterfaceOperStatus(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        Dictionary<string, InterfaceInfo> dictionary = allInterfaces;
        foreach (KeyValuePair<string, string> item in SnmpWalk(provider, "1.3.6.1.2.1.2.2.1.8", "", ifNumber, isSwitch: true).Where((KeyValuePair<string, string> e) => dictionary.ContainsKey(e.Key)))
        {
            allInterfaces[item.Key].OperStatus = item.Value;
        }
    }

    private static void ScanInterfaceAlias(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        // This and the next two scans walk a second table, whose rows are still joined to
        // interfaces by their last sub-identifier.
        foreach (KeyValuePair<string, string> item in from e in SnmpWalk(provider, "1.3.6.1.2.1.31.1.1.1.18", "", ifNumber, isSwitch: true)
                                                      where allInterfaces.ContainsKey(e.Key)
                                                      select e)
        {
            allInterfaces[item.Key].Alias = item.Value;
        }
    }

    private static void ScanInterfaceName(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        foreach (KeyValuePair<string, string> item in from e in SnmpWalk(provider, "1.3.6.1.2.1.31.1.1.1.1", "", ifNumber, isSwitch: true)
                                                      where allInterfaces.ContainsKey(e.Key)
                                                      select e)
        {
            allInterfaces[item.Key].Name = item.Value;
        }
    }

    private static void ScanInterfaceHighSpeed(SnmpProvider provider, Dictionary<string, InterfaceInfo> allInterfaces, int ifNumber)
    {
        Dictionary<string, InterfaceInfo> dictionary = allInterfaces;
        foreach (KeyValuePair<string, string> item in SnmpWalk(provider, "1.3.6.1.2.1.31.1.1.1.15", "", ifNumber, isSwitch: true).Where((KeyValuePair<string, string> e) => dictionary.ContainsKey(e.Key)))
        {
            allInterfaces[item.Key].HighSpeed = item.Value;
        }
    }

    private static List<IpAddressEntry> GetIpAddress(SnmpProvider provider)
    {
        Dictionary<ulong, IpAddressEntry> dictionary = SnmpWalkIpAddress(provider, "1.3.6.1.2.1.4.20.1.2").ToDictionary((KeyValuePair<ulong, string> e) => e.Key, (KeyValuePair<ulong, string> e) =>
        {
            IpAddressEntry entry = new IpAddressEntry();
            entry.SetIndex(e.Value);
            return entry;
        });
        Dictionary<ulong, string> dictionary2 = SnmpWalkIpAddress(provider, "1.3.6.1.2.1.4.20.1.1", "", dictionary.Count);
        foreach (KeyValuePair<ulong, string> item in dictionary2.Where((KeyValuePair<ulong, string> e) => dictionary.ContainsKey(e.Key)))
        {
            dictionary[item.Key].SetIpAddress(item.Value);
        }
        Dictionary<ulong, string> dictionary4 = SnmpWalkIpAddress(provider, "1.3.6.1.2.1.4.20.1.3", "", dictionary.Count);
        foreach (KeyValuePair<ulong, string> item2 in dictionary4.Where((KeyValuePair<ulong, string> e) => dictionary.ContainsKey(e.Key)))
        {
            dictionary[item2.Key].SetMask(item2.Value);
        }
        return dictionary.Values.ToList();
    }

    /// <summary>
    /// Returns the device's ARP entries with MAC, IP and interface index, plus their types where
    /// known. Any failure is logged, and the entries collected up to that point are still returned.
    /// </summary>
    [CLSCompliant(false)]
    public static List<ArpTableEntry> GetArpTable(SnmpProvider provider)
    {
        List<ArpTableEntry> list = new List<ArpTableEntry>();
        try
        {
            Dictionary<Oid, AsnType> dictionary = provider.Walk("1.3.6.1.2.1.4.22.1.2");
            foreach (KeyValuePair<Oid, AsnType> item in dictionary)
            {
                TryAddArpEntry(list, item);
            }
            ScanArpEntryTypes(provider, list);
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Could not retrieve ARP table via SNMP");
        }
        return list;
    }

    /// <summary>
    /// Row OIDs shorter than 15 sub-identifiers are skipped. For the 10-element root walked by
    /// GetArpTable, a full row is the root, the ifIndex and four address parts; e.g. a suffix
    /// 3.10.0.0.7 is interface 3 and IP 10.0.0.7. Rows whose normalized MAC is ignored are not
    /// added.
    /// </summary>
    private static void TryAddArpEntry(List<ArpTableEntry> arpTable, KeyValuePair<Oid, AsnType> row)
    {
        uint[] array = row.Key.ToArray();
        if (array.Length < 15)
        {
            return;
        }
        int curInterfaceIndex = GetInterfaceIndexFromOid(array);
        string ipFromOid = GetIpFromOid(array);
        string text = DeviceScanHelpers.NormalizeMac(row.Value.ToString());
        if (!IsIgnoredMacAddress(text))
        {
            arpTable.Add(new ArpTableEntry
            {
                InterfaceIndex = curInterfaceIndex,
                IpAddress = ipFromOid,
                MacAddress = text
            });
        }
    }

    /// <summary>
    /// True for blank, all-zero or broadcast MACs and for the 01:00:5E and 33:33: multicast
    /// prefixes. The comparison ignores case but matches only the colon-separated form.
    /// </summary>
    internal static bool IsIgnoredMacAddress(string mac)
    {
        return string.IsNullOrWhiteSpace(mac) || mac.Equals("00:00:00:00:00:00", StringComparison.OrdinalIgnoreCase) || mac.Equals("FF:FF:FF:FF:FF:FF", StringComparison.OrdinalIgnoreCase) || mac.StartsWith("01:00:5E", StringComparison.OrdinalIgnoreCase) || mac.StartsWith("33:33:", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Index 10 is the first sub-identifier after the 10-element ARP column roots; its uint value
    /// is cast to int.
    /// </summary>
    private static int GetInterfaceIndexFromOid(uint[] elements)
    {
        return (int)elements[10];
    }

    /// <summary>
    /// The last four sub-identifiers are read as a dotted IPv4 address.
    /// </summary>
    private static string GetIpFromOid(uint[] elements)
    {
        return $"{elements[elements.Length - 4]}.{elements[elements.Length - 3]}.{elements[elements.Length - 2]}.{elements[elements.Length - 1]}";
    }

    /// <summary>
    /// Removes MAC addresses from an interface's connected device list when the ARP table
    /// learned them on a different interface. ARP entries on interfaces with IfType 53, 135
    /// or 136 are not taken into account.
    /// </summary>
    public static void RemoveRoutedMacsFromConnectedDevices(List<InterfaceInfo> interfaces, List<ArpTableEntry> arpTable)
    {
        if (interfaces == null || interfaces.Count == 0)
        {
            return;
        }
        if (arpTable == null || arpTable.Count == 0)
        {
            return;
        }
        HashSet<string> routedInterfaceIndices = GetVirtualInterfaceIndexes(interfaces);
        Dictionary<string, string> macToRoutedInterfaceIndex = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Only the first ARP entry per MAC is kept, matched case-insensitively, and entries on
        // switch-like interfaces never enter the map.
        foreach (ArpTableEntry arpTableEntry in arpTable)
        {
            if (string.IsNullOrWhiteSpace(arpTableEntry.MacAddress))
            {
                continue;
            }
            string key = arpTableEntry.InterfaceIndex.ToString(CultureInfo.InvariantCulture);
            if (!routedInterfaceIndices.Contains(key))
            {
                macToRoutedInterfaceIndex.TryAdd(arpTableEntry.MacAddress, key);
            }
        }
        foreach (InterfaceInfo networkInterface in interfaces)
        {
            if (networkInterface.connectedDevices == null || networkInterface.connectedDevices.Count == 0)
            {
                continue;
            }
            // A MAC stays when the ARP map does not know it, when the interface has no Index, or
            // when the ARP entry is on this same interface. Example: ARP puts AA:BB:CC:DD:EE:FF on
            // "7", so interface "3" drops it and interface "7" keeps it.
            List<string> list = networkInterface.connectedDevices.Where(delegate (string e)
            {
                if (macToRoutedInterfaceIndex.TryGetValue(e, out var value))
                {
                    if (!string.IsNullOrEmpty(networkInterface.Index))
                    {
                        return value == networkInterface.Index;
                    }
                    return true;
                }
                return true;
            }).ToList();
            // This method only sets the flag, never clears it, and it replaces the list even when
            // nothing was removed.
            if (list.Count != networkInterface.connectedDevices.Count)
            {
                networkInterface.ConnectedDevicesFiltered = true;
            }
            networkInterface.connectedDevices = list;
        }
    }

    /// <summary>
    /// Returns the Index of each interface whose Type parses as an integer in
    /// SwitchLikeInterfaceTypes. A null list yields an empty set, and the set ignores case.
    /// </summary>
    internal static HashSet<string> GetVirtualInterfaceIndexes(List<InterfaceInfo> interfaces)
    {
        HashSet<string> hashSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (interfaces == null)
        {
            return hashSet;
        }
        foreach (InterfaceInfo networkInterface in interfaces)
        {
            if (!string.IsNullOrWhiteSpace(networkInterface.Index) && int.TryParse(networkInterface.Type, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) && SwitchLikeInterfaceTypes.Contains(value))
            {
                hashSet.Add(networkInterface.Index);
            }
        }
        return hashSet;
    }

    /// <summary>
    /// Uses the same selection as GetVirtualInterfaceIndexes but collects PhysAddress values,
    /// skipping blank ones.
    /// </summary>
    internal static HashSet<string> GetVirtualInterfaceMacs(List<InterfaceInfo> interfaces)
    {
        HashSet<string> hashSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (interfaces == null)
        {
            return hashSet;
        }
        foreach (InterfaceInfo networkInterface in interfaces)
        {
            if (!string.IsNullOrWhiteSpace(networkInterface.PhysAddress) && int.TryParse(networkInterface.Type, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) && SwitchLikeInterfaceTypes.Contains(value))
            {
                hashSet.Add(networkInterface.PhysAddress);
            }
        }
        return hashSet;
    }

    /// <summary>
    /// Drops ARP entries whose MAC, compared case-insensitively, belongs to a switch-like
    /// interface. A null or empty table, or the absence of any such MAC, returns the same list
    /// instance; otherwise a new list is returned.
    /// </summary>
    internal static List<ArpTableEntry> RemoveVirtualArpEntries(List<ArpTableEntry> arpTable, List<InterfaceInfo> interfaces)
    {
        if (arpTable == null || arpTable.Count == 0)
        {
            return arpTable;
        }
        HashSet<string> routedMacAddresses = GetVirtualInterfaceMacs(interfaces);
        if (routedMacAddresses.Count == 0)
        {
            return arpTable;
        }
        return arpTable.Where((ArpTableEntry e) => !routedMacAddresses.Contains(e.MacAddress)).ToList();
    }

    /// <summary>
    /// Joins the ARP type column to existing entries by the key "ifIndex.ip", e.g. "3.10.0.0.7".
    /// Non-numeric values are skipped, and later rows with the same key overwrite earlier ones.
    /// Entries without a match keep their ArpType unchanged. A failure is logged and not rethrown.
    /// </summary>
    private static void ScanArpEntryTypes(SnmpProvider provider, List<ArpTableEntry> arpTable)
    {
        if (arpTable.Count == 0)
        {
            return;
        }
        try
        {
            Dictionary<Oid, AsnType> dictionary = provider.Walk("1.3.6.1.2.1.4.22.1.4");
            Dictionary<string, int> dictionary2 = new Dictionary<string, int>();
            foreach (KeyValuePair<Oid, AsnType> item in dictionary)
            {
                uint[] array = item.Key.ToArray();
                if (array.Length >= 15)
                {
                    int interfaceIndexFromOid = GetInterfaceIndexFromOid(array);
                    string ipFromOid = GetIpFromOid(array);
                    string text = $"{interfaceIndexFromOid}.{ipFromOid}";
                    if (int.TryParse(item.Value.ToString(), out var result))
                    {
                        dictionary2[text] = result;
                    }
                }
            }
            foreach (ArpTableEntry item2 in arpTable)
            {
                string key = $"{item2.InterfaceIndex}.{item2.IpAddress}";
                if (dictionary2.TryGetValue(key, out var value))
                {
                    item2.ArpType = value;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Could not retrieve ARP type data via SNMP");
        }
    }

    /// <summary>
    /// Same as SnmpWalkSingle, with each value converted to its text.
    /// </summary>
    private static Dictionary<string, string> SnmpWalk(SnmpProvider provider, string oidRoot, string community = "", int maxBulkSize = 20, bool isSwitch = false)
    {
        return SnmpWalkSingle(provider, oidRoot, community, maxBulkSize, isSwitch).ToDictionary((KeyValuePair<string, AsnType> e) => e.Key, (KeyValuePair<string, AsnType> e) => e.Value.ToString());
    }

    /// <summary>
    /// Walks oidRoot and keys each row by its last sub-identifier only. Rows with multi-part
    /// indices that end in the same number therefore overwrite one another, and the last one wins.
    /// When isSwitch is true and the walk returns nothing, a single GetBulk with the same size is
    /// used instead.
    /// </summary>
    private static Dictionary<string, AsnType> SnmpWalkSingle(SnmpProvider provider, string oidRoot, string community = "", int maxBulkSize = 20, bool isSwitch = false)
    {
        Dictionary<Oid, AsnType> dictionary2;
        Dictionary<string, AsnType> dictionary = new Dictionary<string, AsnType>();
        dictionary2 = provider.Walk(oidRoot, community, maxBulkSize);
        if (dictionary2.Count == 0 & isSwitch)
        {
            dictionary2 = provider.GetBulk(oidRoot, maxBulkSize);
        }
        foreach (KeyValuePair<Oid, AsnType> item in dictionary2)
        {
            uint[] array = item.Key.ToArray();
            dictionary[array[array.Length - 1].ToString(CultureInfo.InvariantCulture)] = item.Value;
        }
        return dictionary;
    }

    /// <summary>
    /// Walks oidRoot and keys each row by its index suffix, the sub-identifiers after the root,
    /// packed into a ulong. Rows whose OID has 4 or fewer elements are skipped, and only the first
    /// value per key is kept. The community and bulk size go straight to provider.Walk.
    /// </summary>
    private static Dictionary<ulong, string> SnmpWalkIpAddress(SnmpProvider provider, string oidRoot, string community = "", int maxBulkSize = 20)
    {
        Oid oid;
        Dictionary<ulong, string> dictionary;
        oid = new Oid(oidRoot);
        dictionary = new Dictionary<ulong, string>();
        foreach (KeyValuePair<Oid, AsnType> item in provider.Walk(oid, community, maxBulkSize))
        {
            uint[] array = item.Key.ToArray();
            if (array.Length > 4)
            {
                ulong key = TransfomIpOidToInt(array, oid.Length);
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, item.Value.ToString());
                }
            }
        }
        return dictionary;
    }

    private static ulong TransfomIpOidToInt(uint[] isolatedIpElements, int indexStart)
    {
        ulong num = 0uL;
        for (int i = indexStart; i < isolatedIpElements.Length; i++)
        {
            num <<= 8;
            num += isolatedIpElements[i];
        }
        return num;
    }

    /// <summary>
    /// Turns the low 48 bits into six colon-separated uppercase hex pairs, most significant byte
    /// first. It prepends each low byte in turn and pads values up to 15 with a zero. Example:
    /// 0x001A2B3C4D5E gives "00:1A:2B:3C:4D:5E"; higher bits are ignored.
    /// </summary>
    private static string ChangeNumberToMac(ulong numberMac)
    {
        string text = "";
        for (int i = 0; i < 6; i++)
        {
            int num = (int)(numberMac & 0xFF);
            text = num.ToString("X") + ":" + text;
            if (num <= 15)
            {
                text = "0" + text;
            }
            numberMac >>= 8;
        }
        // The lowest byte, prepended first, left a trailing colon that this removes.
        text = text.TrimEnd(':');
        return text;
    }

    /// <summary>
    /// Probes a vlan with one GetNext on OID "1", passing the vlan index as the second argument to
    /// provider.Get. It reports whether any variable came back, and a null result counts as false.
    /// The provider's Timeout is set to 4000 for the probe only and restored in finally, even when
    /// Get throws; such an exception is not caught here.
    /// </summary>
    private static bool VlanAllowsMacLearning(SnmpProvider provider, string vlanIndex)
    {
        int timeout = provider.Timeout;
        try
        {
            provider.Timeout = 4000;
            FixedPdu fixedPdu = new FixedPdu(PduType.GetNext);
            fixedPdu.VbList.Add("1");
            Pdu pdu = fixedPdu;
            Dictionary<Oid, AsnType> dictionary = provider.Get(pdu, vlanIndex);
            if (dictionary != null)
            {
                return dictionary.Count > 0;
            }
            return false;
        }
        finally
        {
            provider.Timeout = timeout;
        }
    }

    /// <summary>
    /// Holds one address row as text from the walks: the ifIndex it belongs to, the address and the
    /// mask. ToString returns the address.
    /// </summary>
    private sealed class IpAddressEntry
    {
        private string ipAddress;

        private string mask;

        private string index;

        public string GetIpAddress()
        {
            return ipAddress;
        }

        public void SetIpAddress(string value)
        {
            ipAddress = value;
        }

        public string GetMask()
        {
            return mask;
        }

        public void SetMask(string value)
        {
            mask = value;
        }

        public string GetIndex()
        {
            return index;
        }

        public void SetIndex(string value)
        {
            index = value;
        }

        public override string ToString()
        {
            return GetIpAddress();
        }
    }
}
