// DeviceScanHelpers members of the IP and SNMP scans (groups G3/G4): MAC forms, the MAC vendor (032's IEEE table),
// the device type an SNMP object ID is mapped to (tsysOidLookup), the MAC of an address over ARP (111's client, on its own registration),
// the RPC endpoint mapper probe of port 135, the computer scan's first ping and reverse DNS lookup.
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Protocols.Arp;

namespace PrineMex.Domain.Scanning;

public static partial class DeviceScanHelpers
{
    /// <summary>A MAC in any of the forms agents give ("00 1A 2B 3C 4D 5E", "00-1a-2b-3c-4d-5e", "001A.2B3C.4D5E",
    /// "0:1a:2b:3c:4d:5e") as "00:1A:2B:3C:4D:5E"; empty when the text holds no MAC.</summary>
    public static string NormalizeMac(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return string.Empty;
        var parts = value.Trim().Split([' ', ':', '-', '.'], StringSplitOptions.RemoveEmptyEntries);
        // one byte per part ("0:1a:…"), or the twelve hex digits in any grouping
        var hex = parts.Length == 6 && parts.All(p => p.Length <= 2) ? string.Concat(parts.Select(p => p.PadLeft(2, '0'))) : string.Concat(parts);
        if (hex.Length != 12 || !hex.All(Uri.IsHexDigit)) return string.Empty;
        return string.Join(":", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2).ToUpperInvariant()));
    }

    /// <summary>The vendor the IEEE registries give for the MAC, after the configured manufacturer translations; empty when unknown.</summary>
    public static string ScanMAC(object mac, PrineMex.Config.ScanConfiguration scanConfig) => GetManufacturerFromMAC(mac?.ToString(), scanConfig);

    public static string GetManufacturerFromMAC(string arg0, global::PrineMex.BL.IScanConfig arg1)
    {
        var mac = NormalizeMac(arg0);
        if (mac.Length == 0 || !global::Miletra.Lookups.MacOui.Lookup.TryGetVendor(mac, out var vendor)) return string.Empty;
        return arg1 is PrineMex.Config.ScanConfiguration config ? config.TranslateManufacturer(vendor) : vendor;
    }

    /// <summary>Gives the asset the device type tsysOidLookup holds for its SNMP object ID; other IDs leave the type as it is.</summary>
    public static void ApplySnmpObjectId(string arg0, global::PrineMex.Domain.Scanning.IScanningAsset arg1)
    {
        var lookup = string.IsNullOrWhiteSpace(arg0) ? null : ServiceStart.Repositories2.TsysOidLookup.GetData(arg0.Trim());
        if (lookup != null) arg1.AssetType = lookup.ItemType;
    }

    public static void RetrieveV2(string arg0, global::PrineMex.Domain.Scanning.ScanningAsset arg1) => ApplySnmpObjectId(arg0, arg1);

    private static readonly Lazy<IArpClient> arpClient = new(() => new ServiceCollection().AddArpScanning().BuildServiceProvider().GetRequiredService<IArpClient>());

    /// <summary>The MAC the address answers ARP with (one try), as "AA:BB:CC:DD:EE:FF"; <paramref name="arg1"/> is true when the
    /// request went out unanswered (no MAC: the device is off, or not in a subnet of this server).</summary>
    public static string GetMacFromArpTable(global::System.Net.IPAddress arg0, out bool arg1) => GetMacAddress(arg0, out arg1, 1, false);

    /// <summary>Asks again, <paramref name="arg2"/> tries (after the caller's port probes have made the device talk); the answer is not kept.</summary>
    public static void GetMacFromArpTable(global::System.Net.IPAddress arg0, out bool arg1, int arg2, bool arg3) => GetMacAddress(arg0, out arg1, arg2, arg3);

    public static string GetMacAddress(global::System.Net.IPAddress arg0, out bool arg1, int arg2, bool arg3)
    {
        var found = arpClient.Value.Lookup(new ArpLookupTarget(arg0), new ArpClientSettings((byte)Math.Clamp(arg2, 1, 255))).GetAwaiter().GetResult();
        var mac = found.Select(r => NormalizeMac(r.MacAddress?.ToString())).FirstOrDefault(m => m.Length > 0) ?? string.Empty;
        arg1 = mac.Length == 0;
        return mac;
    }

    public static string GetManufacturer(string arg0, global::PrineMex.BL.IScanConfig arg1) => GetManufacturerFromMAC(arg0, arg1);

    // DCE/RPC (connection-oriented, v5.0) bind to the endpoint mapper (e1af8308-5d1f-11c9-91a4-08002b14a0fa v3.0) in the NDR transfer syntax
    private static readonly byte[] EndpointMapperBind = BuildBind(new Guid("e1af8308-5d1f-11c9-91a4-08002b14a0fa"), 3, new Guid("8a885d04-1ceb-11c9-9fe8-08002b104860"), 2);

    private static byte[] BuildBind(Guid iface, uint ifaceVersion, Guid transfer, uint transferVersion)
    {
        var pdu = new List<byte> { 5, 0, 11, 0x03, 0x10, 0, 0, 0, 72, 0, 0, 0, 1, 0, 0, 0 };   // version, bind, first+last fragment, little-endian, length, call id 1
        pdu.AddRange(new byte[] { 0xb8, 0x10, 0xb8, 0x10, 0, 0, 0, 0 });                          // max xmit/recv fragment 4280, no association group
        pdu.AddRange(new byte[] { 1, 0, 0, 0, 0, 0, 1, 0 });                                      // one presentation context (id 0) with one transfer syntax
        pdu.AddRange(iface.ToByteArray()); pdu.AddRange(BitConverter.GetBytes(ifaceVersion));
        pdu.AddRange(transfer.ToByteArray()); pdu.AddRange(BitConverter.GetBytes(transferVersion));
        return pdu.ToArray();
    }

    /// <summary>True when the address answers a bind to the RPC endpoint mapper on port 135 with a bind acknowledgement.</summary>
    public static bool RpcProbe(string arg0)
    {
        try
        {
            using var client = new System.Net.Sockets.TcpClient { ReceiveTimeout = 3000, SendTimeout = 3000 };
            if (!client.ConnectAsync(arg0, 135).Wait(3000)) return false;
            var stream = client.GetStream();
            stream.Write(EndpointMapperBind, 0, EndpointMapperBind.Length);
            var header = new byte[16];
            int read = 0, n;
            while (read < header.Length && (n = stream.Read(header, read, header.Length - read)) > 0) read += n;
            return read == header.Length && header[0] == 5 && header[2] == 12;   // version 5, bind_ack
        }
        catch (Exception ex) when (ex is System.Net.Sockets.SocketException or System.IO.IOException or AggregateException)
        {
            return false;
        }
    }

    /// <summary>The computer scan's first ping: one echo, waiting the ping timeout (seconds), as the IP scan's PingHost sends it;
    /// <paramref name="arg2"/> is the reply's TTL (0 without a reply).</summary>
    public static bool Ping(string arg0, int arg1, out object arg2)
    {
        var answered = PingHost(arg0, arg1, out var ttl);
        arg2 = ttl;
        return answered;
    }

    /// <summary>The reverse DNS name of the address, <paramref name="arg2"/> tries; empty when none gives a name other than the address
    /// itself. <paramref name="arg1"/> is the last lookup's error.</summary>
    public static string DnsLookUp(global::System.Net.IPAddress arg0, out object arg1, int arg2, bool arg3)
    {
        arg1 = null;
        for (int i = 0; i < Math.Max(1, arg2); i++)
        {
            try
            {
                var name = global::System.Net.Dns.GetHostEntry(arg0).HostName;
                return string.Equals(name, arg0.ToString(), StringComparison.OrdinalIgnoreCase) ? string.Empty : name;
            }
            catch (global::System.Net.Sockets.SocketException ex)
            {
                arg1 = ex;
            }
        }
        return string.Empty;
    }
}

// [SVC-4] The VMware scan's login (IpScanner.TryCredential): 165's ESXi and vCenter clients on the asset's address; a failed
// login or scan comes back as the exception, whose message the scan's error report reads.
public static partial class DeviceScanHelpers
{
    public static void DiscoverEsxi(IScanningAsset arg0, PrineMex.Utilities.Credentials.ICredential arg1, out Exception arg2) =>
        arg2 = Discover(() => DiContainer.GetInstance<Miletra.VCenterScanning.IEsxiClient>()
            .Scan(System.Net.IPAddress.Parse(arg0.IpAddress), arg1.Username, PrineMex.Utilities.Strings.MyStrings.SecureStringToString(arg1.Password)), esxi => arg0.Esxi = esxi);

    public static void DiscoverVCenter(IScanningAsset arg0, PrineMex.Utilities.Credentials.ICredential arg1, out Exception arg2) =>
        arg2 = Discover(() => DiContainer.GetInstance<Miletra.VCenterScanning.IVCenterClient>()
            .Scan(System.Net.IPAddress.Parse(arg0.IpAddress), arg1.Username, PrineMex.Utilities.Strings.MyStrings.SecureStringToString(arg1.Password)), vCenter => arg0.VCenter = vCenter);

    private static Exception Discover<T>(Func<Task<FluentResults.Result<T>>> scan, Action<T> apply)
    {
        try
        {
            var result = scan().GetAwaiter().GetResult();
            if (result.IsFailed) return new Exception(string.Join("; ", result.Errors.Select(e => e.Message)));
            apply(result.Value);
            return null;
        }
        catch (Exception ex)
        {
            return ex;
        }
    }
}

// [SVC-2] The IP scan's WMI try for a device no banner placed, the NetBIOS MAC's vendor, the Windows scan's probe of the RPC port
// after WMI errors, and the agent's Hyper-V MACs in the colon form (128's HypervScanning.FormatMacAddress).
public static partial class DeviceScanHelpers
{
    /// <summary>WMI is tried only where the RPC endpoint mapper's port is open; true when a login to WMI works (the Windows scan's
    /// own IP check, which can also fill in the domain).</summary>
    public static bool IsAssetAWindowsMachineViaWmi(ScanningAsset arg0, System.Data.IDbConnection arg1, PrineMex.BL.IScanConfig arg2, PrineMex.DL.Infrastructure.DB arg3)
    {
        if (arg0.PortScanner == null || !arg0.PortScanner.CheckOpenPortTcp(135))
            return false;
        var computerScanning = DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        return computerScanning.CheckWMIAccessIP(arg0, computerScanning.CheckWMIInitialAccessOK);
    }

    public static string SelectManufacturerNameHelper(string arg0, PrineMex.BL.IScanConfig arg1) => GetManufacturerFromMAC(arg0, arg1);

    /// <summary>Whether the target's RPC port (135) takes a TCP connection within arg1 seconds; arg2 the connect error, if any.</summary>
    public static bool gej(string arg0, int arg1, out object arg2)
    {
        arg2 = null;
        try
        {
            using var client = new System.Net.Sockets.TcpClient();
            return client.ConnectAsync(arg0, 135).Wait(Math.Max(1, arg1) * 1000) && client.Connected;
        }
        catch (Exception ex)
        {
            arg2 = ex.GetBaseException();
            return false;
        }
    }

    public static object FormatMacAddress(string arg0) => PrineMex.HyperV.HypervScanning.FormatMacAddress(arg0);
}
