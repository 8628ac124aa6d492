/*
 * Reads Cisco access point and wireless client tables from a device over SNMP and stores them on
 * the asset. Access points are walked first and keyed by a MAC built from each row's OID index; if
 * none are found, the client list is set empty and no client table is walked. Client rows are
 * created from one column, filled from further column walks matched on the same MAC index, linked
 * to their access point, and then given IP addresses decoded from a separate table's OID index.
 * Each stage catches its own exceptions, so a failing walk leaves earlier results in place.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using PrineMex.BL.SNMP;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using SnmpSharpNet;

internal static class CiscoWirelessScanner
{
  /// <summary>
  /// Lower bound on the row count passed to each column walk. maxRows is the number of known rows
  /// but never below 20, so 3 APs give 20 and 150 APs give 150.
  /// </summary>
  private const int CiscoWirelessClientMaxRowsFloor = 20;
  private const int CiscoWirelessClientUsernameMaxLength = 255;
  /// <summary>
  /// Zero-based position just past the 14 sub-ids of each walked column OID. Sub-ids 14 to 19
  /// therefore hold the six MAC octets that index a row.
  /// </summary>
  private const int ClientMacIndexFirst = 14;
  private const int MacSubIdCount = 6;
  /// <summary>
  /// Largest sub-id accepted as a MAC octet; any larger value makes FormatMacFromOid reject the
  /// whole index.
  /// </summary>
  private const uint MaxUInt8Sub = 255;
  /// <summary>
  /// Values of the sub-id that follows the MAC in the by-IP table OID; they select IPv4 or IPv6
  /// decoding.
  /// </summary>
  private const uint waveClientIpAddressTypeIpv4 = 1;
  private const uint waveClientIpAddressTypeIpv6 = 2;

  /// <summary>
  /// Numeric radio type codes that MapRadioType turns into text. Codes 4 and 5 have no entry and
  /// pass through as digits, and 9 and 13 give the same text.
  /// </summary>
  private const int WlanModeEnumDot11A = 1;
  private const int WlanModeEnumDot11B = 2;
  private const int WlanModeEnumDot11G = 3;
  private const int WlanModeEnumDot11N24Ghz = 6;
  private const int WlanModeEnumDot11N5Ghz = 7;
  private const int WlanModeEnumDot11Ac = 8;
  private const int WlanModeEnumDot11Ax24Ghz = 9;
  private const int WlanModeEnumDot11Ac5Ghz = 10;
  private const int WlanModeEnumDot11Ax5Ghz = 11;
  private const int WlanModeEnumDot11Ax6Ghz = 12;
  private const int WlanModeEnumDot11Ax24GhzAlt = 13;
  private const int WlanModeEnumDot11Be = 14;

  /// <summary>
  /// Client state codes that MapClientStatus turns into text; any other number passes through
  /// unchanged.
  /// </summary>
  private const int ClientStateIdle = 1;
  private const int ClientStateAaaPending = 2;
  private const int ClientStateAssociated = 3;
  private const int ClientStatePowerSave = 4;
  private const int ClientStateDisassociated = 5;
  private const int ClientStateToBeDeleted = 6;
  private const int ClientStateProbing = 7;

  private const int AuthModeOpen = 1;
  private const int AuthModeWep = 2;
  private const int AuthModeWpa = 3;
  private const int AuthModeWpa2 = 4;

  /// <summary>
  /// Seconds per day, hour and minute, which FormatUptime uses to split a second count.
  /// </summary>
  private const long UptimeDaySeconds = 86400;
  private const long UptimeHourSeconds = 3600;
  private const long UptimeMinuteSeconds = 60;

  /// <summary>
  /// Fills asset.CiscoAccessPoints and asset.CiscoWirelessClients and leaves both as non-null
  /// lists. The steps must stay in this order: client linking needs the AP lookup, and IP
  /// enrichment needs the client rows.
  /// </summary>
  [CLSCompliant(false)]
  public static void ScanWirelessTables(ScanningAsset asset, SnmpProvider snmp)
  {
    Logger.LogSection(LogSection.Start, LogLevel.Performance4, asset, "Scanning Cisco wireless tables");

    List<CiscoAccessPoint> accessPoints = ScanAccessPoints(asset, snmp);
    asset.CiscoAccessPoints = accessPoints;

    if (accessPoints.Count == 0)
    {
      asset.CiscoWirelessClients = new List<CiscoWirelessClient>();
      return;
    }

    var accessPointsByMac = BuildAccessPointLookup(accessPoints);
    var clientsByMac = ScanWirelessClients(asset, snmp, accessPointsByMac);
    EnrichClientsWithIpAddressesFromByIpTable(asset, snmp, clientsByMac);
    asset.CiscoWirelessClients = clientsByMac.Values.ToList();

    Logger.LogSection(LogSection.Start, LogLevel.Performance4, asset,
      $"Cisco wireless scan complete: {asset.CiscoAccessPoints?.Count ?? 0} APs, {asset.CiscoWirelessClients?.Count ?? 0} clients");
  }

  /// <summary>
  /// Indexes APs by MAC without regard to hex letter case. Null input gives an empty map, blank
  /// MACs are skipped, and a repeated MAC keeps the later AP.
  /// </summary>
  private static Dictionary<string, CiscoAccessPoint> BuildAccessPointLookup(List<CiscoAccessPoint> accessPoints)
  {
    var lookup = new Dictionary<string, CiscoAccessPoint>(StringComparer.OrdinalIgnoreCase);
    if (accessPoints == null)
    {
      return lookup;
    }
    foreach (var accessPoint in accessPoints)
    {
      if (!string.IsNullOrWhiteSpace(accessPoint.ApMacAddress))
      {
        lookup[accessPoint.ApMacAddress] = accessPoint;
      }
    }
    return lookup;
  }

  /// <summary>
  /// Creates one AP per row of the name column, then fills location, Ethernet MAC and client count
  /// from three more columns matched on the same MAC index. If anything throws, the error is logged
  /// and the APs gathered so far are still returned, so the list may be partial but is never null.
  /// </summary>
  private static List<CiscoAccessPoint> ScanAccessPoints(ScanningAsset asset, SnmpProvider snmp)
  {
    var accessPointsByMac = new Dictionary<string, CiscoAccessPoint>(StringComparer.OrdinalIgnoreCase);

    try
    {
      var walkResult = snmp.Walk("1.3.6.1.4.1.9.9.513.1.1.1.1.5");
      foreach (var item in walkResult)
      {
        string apMac = FormatMacFromOid(item.Key, ClientMacIndexFirst, MacSubIdCount);
        if (string.IsNullOrWhiteSpace(apMac))
        {
          continue;
        }
        // A repeated MAC index replaces the earlier entry.
        accessPointsByMac[apMac] = new CiscoAccessPoint
        {
          ApMacAddress = apMac,
          ApName = item.Value.GetSnmpString()
        };
      }

      if (accessPointsByMac.Count == 0)
      {
        return new List<CiscoAccessPoint>();
      }

      int maxRows = Math.Max(accessPointsByMac.Count, CiscoWirelessClientMaxRowsFloor);

      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.513.1.1.1.1.32",
        accessPointsByMac,
        (accessPoint, value) => accessPoint.ApLocation = value.GetSnmpString(),
        maxRows);
      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.513.1.1.1.1.2",
        accessPointsByMac,
        static (accessPoint, value) =>
        {
          // Only a value that GetSnmpMacAddress can read overwrites EthernetMac; a null result
          // leaves the field as it was.
          string ethernetMac = value.GetSnmpMacAddress();
          if (ethernetMac != null)
          {
            accessPoint.EthernetMac = ethernetMac;
          }
        },
        maxRows);
      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.513.1.1.1.1.54",
        accessPointsByMac,
        static (accessPoint, value) =>
        {
          string raw = value.GetSnmpString();
          // ClientCount is set only when the text parses as an int; otherwise the property keeps
          // its prior value.
          if (int.TryParse(raw, out var wirelessClientCount))
          {
            accessPoint.ClientCount = wirelessClientCount;
          }
        },
        maxRows);
      Logger.LogSection(LogSection.Start, LogLevel.Performance4, asset, $"Found {accessPointsByMac.Count} Cisco access points");
    }
    catch (Exception ex)
    {
      Logger.DBG(asset, ex, "Could not retrieve Cisco AP table via SNMP");
    }

    return accessPointsByMac.Values.ToList();
  }

  /// <summary>
  /// Walks one column and applies each value to the existing row whose MAC index matches. Unknown
  /// indexes and indexes that are not six valid octets are ignored, so a walk never adds rows.
  /// Errors are logged and swallowed, so the caller's remaining columns still run. Both the AP and
  /// the client tables use this method, because both put a row's MAC at sub-id 14.
  /// </summary>
  private static void TryWalkAndMapByApIndex<T>(
    SnmpProvider snmp,
    string oidPrefix,
    Dictionary<string, T> byApMac,
    Action<T, AsnType> apply,
    int maxRows)
  {
    try
    {
      const int apDot11MacIndexFirst = 14;

      var walk = snmp.Walk(oidPrefix, "", maxRows);
      foreach (var pair in walk)
      {
        string indexKey = FormatMacFromOid(pair.Key, apDot11MacIndexFirst, MacSubIdCount);
        if (indexKey != null && byApMac.TryGetValue(indexKey, out var row))
        {
          apply(row, pair.Value);
        }
      }
    }
    catch (Exception ex)
    {
      Logger.DBG(ex, "Could not retrieve SNMP OID " + oidPrefix);
    }
  }

  /// <summary>
  /// Creates one client per row of the first column, with Status mapped from that column's value;
  /// later columns only fill fields on those rows. Order matters: the .28 column supplies an SSID
  /// only where the .3 column left it empty, and AP linking runs last.
  /// </summary>
  private static Dictionary<string, CiscoWirelessClient> ScanWirelessClients(
    ScanningAsset asset,
    SnmpProvider snmp,
    Dictionary<string, CiscoAccessPoint> accessPointsByMac)
  {
    var clientsByMac = new Dictionary<string, CiscoWirelessClient>(StringComparer.OrdinalIgnoreCase);

    try
    {
      var userNameOidWalk = snmp.Walk("1.3.6.1.4.1.9.9.599.1.3.1.1.2");
      if (userNameOidWalk.Count == 0)
      {
        return clientsByMac;
      }

      foreach (var pair in userNameOidWalk)
      {
        string mac = FormatMacFromOid(pair.Key, ClientMacIndexFirst, MacSubIdCount);
        // Example: index sub-ids 1.0.94.0.0.1 give 01:00:5E:00:00:01. Its first octet is odd, so
        // the row is treated as multicast and skipped.
        if (string.IsNullOrWhiteSpace(mac) || IsMulticastMac(mac))
        {
          continue;
        }

        clientsByMac[mac] = new CiscoWirelessClient
        {
          ClientMacAddress = mac,
          Status = MapClientStatus(SnmpMethods.GetSnmpString(pair.Value))
        };
      }

      if (clientsByMac.Count == 0)
      {
        return clientsByMac;
      }

      int maxRows = Math.Max(clientsByMac.Count, CiscoWirelessClientMaxRowsFloor);

      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.599.1.3.1.1.3",
        clientsByMac,
        (row, value) => row.Ssid = value.GetSnmpString(),
        maxRows);
      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.599.1.3.1.1.6",
        clientsByMac,
        (row, value) => row.RadioType = MapRadioType(value.GetSnmpString()),
        maxRows);
      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.599.1.3.1.1.7",
        clientsByMac,
        (row, value) => row.AuthMode = MapAuthMode(value.GetSnmpString()),
        maxRows);
      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.599.1.3.1.1.15",
        clientsByMac,
        (row, value) => row.Uptime = FormatUptime(value.GetSnmpString()),
        maxRows);
      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.599.1.3.1.1.27",
        clientsByMac,
        static (row, value) =>
        {
          string text = value.GetSnmpString();
          // A username longer than 255 characters is cut to its first 255; null stays null.
          row.Username = text?.Length > CiscoWirelessClientUsernameMaxLength ? text.Substring(0, CiscoWirelessClientUsernameMaxLength) : text;
        },
        maxRows);
      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.599.1.3.1.1.52",
        clientsByMac,
        static (row, value) =>
        {
          string raw = value.GetSnmpString();
          if (int.TryParse(raw, out var channel))
          {
            row.Channel = channel;
          }
        },
        maxRows);
      TryWalkAndMapByApIndex(
        snmp,
        "1.3.6.1.4.1.9.9.599.1.3.1.1.28",
        clientsByMac,
        static (row, value) => {
          // Because this walk runs after the .3 column, it only fills rows whose SSID that column
          // left empty.
          if (string.IsNullOrEmpty(row.Ssid))
          {
            row.Ssid = value.GetSnmpString();
          }
        },
        maxRows);
      // Runs after all client rows exist. It copies AP names and locations that ScanAccessPoints
      // has already filled.
      TryEnrichClientApMacFromDot11Ap(snmp, clientsByMac, accessPointsByMac);
      Logger.LogSection(LogSection.Start, LogLevel.Performance4, asset, $"Found {clientsByMac.Count} Cisco wireless clients");
    }
    catch (Exception ex)
    {
      Logger.DBG(asset, ex, "Could not retrieve Cisco wireless client table via SNMP");
    }

    return clientsByMac;
  }

  /// <summary>
  /// Sets each known client's AP MAC from the column value. When that MAC is also a known AP, the
  /// AP's name and location are copied onto the client. Clients with an unknown index, or with an
  /// unreadable value, are left as they were.
  /// </summary>
  private static void TryEnrichClientApMacFromDot11Ap(
    SnmpProvider snmp,
    Dictionary<string, CiscoWirelessClient> clientsByMac,
    Dictionary<string, CiscoAccessPoint> accessPointLookup)
  {
    try
    {
      const int apDot11MacIndexFirst = 14;
      var walk = snmp.Walk("1.3.6.1.4.1.9.9.599.1.3.1.1.8");
      foreach (var pair in walk)
      {
        string sub = FormatMacFromOid(pair.Key, apDot11MacIndexFirst, MacSubIdCount);
        if (sub == null || !clientsByMac.TryGetValue(sub, out var row))
        {
          continue;
        }
        string apMac = pair.Value.GetSnmpMacAddress();
        if (apMac != null)
        {
          row.ApMacAddress = apMac;
          if (accessPointLookup.TryGetValue(apMac, out var accessPoint))
          {
            row.ApName = accessPoint.ApName;
            row.ApLocation = accessPoint.ApLocation;
          }
        }
      }
    }
    catch (Exception ex)
    {
      Logger.DBG(ex, "Could not enrich clients with AP MAC from SNMP OID 1.3.6.1.4.1.9.9.599.1.3.1.1.8");
    }
  }

  /// <summary>
  /// Decodes client addresses from the OID index rather than from the value. After the six MAC
  /// sub-ids come the address type, one skipped sub-id, and then the address octets. Only the first
  /// IPv4 and the first IPv6 address seen for each client are kept.
  /// </summary>
  private static void EnrichClientsWithIpAddressesFromByIpTable(
    ScanningAsset asset,
    SnmpProvider snmp,
    Dictionary<string, CiscoWirelessClient> clientsByMac)
  {
    if (clientsByMac.Count == 0)
    {
      return;
    }

    try
    {
      var walk = snmp.Walk("1.3.6.1.4.1.9.9.599.1.3.2.1.4");
      foreach (var pair in walk)
      {
        var oid = pair.Key;
        // 26 sub-ids is the shortest index that can hold an IPv4 address: 14 prefix, 6 MAC, the
        // type, 1 skipped, and 4 octets.
        if (oid.Length < 26)
        {
          continue;
        }

        string clientMac = FormatMacFromOid(oid, ClientMacIndexFirst, MacSubIdCount);
        if (clientMac == null || !clientsByMac.TryGetValue(clientMac, out var row))
        {
          continue;
        }

        int typePos = ClientMacIndexFirst + MacSubIdCount;

        uint addressType = oid[typePos];
        int dataStart = typePos + 2;
        if (addressType == waveClientIpAddressTypeIpv4 && oid.Length >= dataStart + 4 && string.IsNullOrEmpty(row.IpAddress))
        {
          // Example: an OID ending in .0.17.34.51.68.85.1.4.10.0.0.5 gives MAC 00:11:22:33:44:55,
          // type 1 and address 10.0.0.5.
          row.IpAddress = $"{oid[dataStart]}.{oid[dataStart + 1]}.{oid[dataStart + 2]}.{oid[dataStart + 3]}";
          continue;
        }

        if (addressType == waveClientIpAddressTypeIpv6 && oid.Length >= dataStart + 16 && string.IsNullOrEmpty(row.Ipv6Address))
        {
          // Sixteen octets are written as eight groups of four lowercase hex digits with no zero
          // compression, such as fe80:0000:0000:..., which makes 39 characters.
          var parts = new StringBuilder(39);
          for (int i = 0; i < 16; i += 2)
          {
            if (i > 0)
            {
              _ = parts.Append(':');
            }
            _ = parts.Append(oid[dataStart + i].ToString("x2"));
            _ = parts.Append(oid[dataStart + i + 1].ToString("x2"));
          }
          row.Ipv6Address = parts.ToString();
        }
      }
    }
    catch (Exception ex)
    {
      Logger.DBG(asset, ex, "Could not enrich Cisco wireless clients with IP from by-IP table");
    }
  }

  /// <summary>
  /// Turns subIdCount sub-ids, starting at firstSubIdIndex, into uppercase colon-separated hex, so
  /// 0.26.43.60.77.94 becomes 00:1A:2B:3C:4D:5E. Returns null when the OID is too short or any
  /// sub-id exceeds 255.
  /// </summary>
  internal static string FormatMacFromOid(Oid oid, int firstSubIdIndex, int subIdCount)
  {
    if (oid.Length < firstSubIdIndex + subIdCount)
    {
      return null;
    }

    var segments = new StringBuilder(subIdCount * 3 - 1);
    int position;
    for (position = firstSubIdIndex; position < firstSubIdIndex + subIdCount; position++)
    {
      uint segment = oid[position];
      if (segment > MaxUInt8Sub) return null;
      if (position > firstSubIdIndex)
      {
        _ = segments.Append(':');
      }
      _ = segments.Append(segment.ToString("X2"));
    }

    return segments.ToString();
  }

  /// <summary>
  /// Tests the low bit of the first octet, which is the group bit: 01:00:5E:... is multicast and
  /// 00:1A:... is not. A string shorter than two characters, or one whose first octet is not hex,
  /// counts as not multicast.
  /// </summary>
  internal static bool IsMulticastMac(string macColonSeparatedUpper)
  {
    if (macColonSeparatedUpper.Length < 2)
    {
      return false;
    }

    string firstOctet = macColonSeparatedUpper.AsSpan(0, 2).ToString();
    return int.TryParse(firstOctet, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int value) && (value & 1) == 1;
  }

  /// <summary>
  /// Non-numeric input and unlisted codes are returned exactly as given, so unknown values still
  /// show their raw text.
  /// </summary>
  internal static string MapRadioType(string raw)
  {
    if (!int.TryParse(raw, out var value))
    {
      return raw;
    }

    return value switch
    {
      WlanModeEnumDot11A => "802.11a",
      WlanModeEnumDot11B => "802.11b",
      WlanModeEnumDot11G => "802.11g",
      WlanModeEnumDot11N24Ghz => "802.11n 2.4G",
      WlanModeEnumDot11N5Ghz => "802.11n 5G",
      WlanModeEnumDot11Ac => "802.11ac",
      WlanModeEnumDot11Ax24Ghz => "802.11ax 2.4G",
      WlanModeEnumDot11Ac5Ghz => "802.11ac 5G",
      WlanModeEnumDot11Ax5Ghz => "802.11ax 5G",
      WlanModeEnumDot11Ax6Ghz => "802.11ax 6G",
      WlanModeEnumDot11Ax24GhzAlt => "802.11ax 2.4G",
      WlanModeEnumDot11Be => "802.11be",
      _ => raw
    };
  }

  /// <summary>
  /// Same pass-through rule as MapRadioType for text that does not parse and for codes without an
  /// entry.
  /// </summary>
  internal static string MapClientStatus(string raw)
  {
    if (!int.TryParse(raw, out var value))
    {
      return raw;
    }

    return value switch
    {
      ClientStateIdle => "Idle",
      ClientStateAaaPending => "AAA Pending",
      ClientStateAssociated => "Associated",
      ClientStatePowerSave => "Power Save",
      ClientStateDisassociated => "Disassociated",
      ClientStateToBeDeleted => "To Be Deleted",
      ClientStateProbing => "Probing",
      _ => raw
    };
  }

  /// <summary>
  /// Same pass-through rule; only codes 1 to 4 get names.
  /// </summary>
  internal static string MapAuthMode(string raw)
  {
    if (!int.TryParse(raw, out var value))
    {
      return raw;
    }

    return value switch
    {
      AuthModeOpen => "Open",
      AuthModeWep => "WEP",
      AuthModeWpa => "WPA",
      AuthModeWpa2 => "WPA2",
      _ => raw
    };
  }

  /// <summary>
  /// Formats a positive second count as days, hours and minutes, dropping leading zero units and
  /// leftover seconds. For example, 90061 gives 1d 1h 1m, 3700 gives 1h 1m, and 59 gives 0m.
  /// Non-numeric, zero or negative input gives an empty string.
  /// </summary>
  internal static string FormatUptime(string raw)
  {
    if (!long.TryParse(raw, out var seconds) || seconds <= 0)
    {
      return string.Empty;
    }

    long days = seconds / UptimeDaySeconds;
    long hours = seconds % UptimeDaySeconds / UptimeHourSeconds;
    // Taking seconds modulo 3600 directly gives the remainder within the current hour, because
    // 3600 divides 86400 evenly.
    long minutes = seconds % UptimeHourSeconds / UptimeMinuteSeconds;

    if (days > 0)
    {
      return $"{days}d {hours}h {minutes}m";
    }

    return hours > 0 ? $"{hours}h {minutes}m" : $"{minutes}m";
  }
}
