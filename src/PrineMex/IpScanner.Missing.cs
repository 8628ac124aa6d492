// Members of 128's IpScanner that its other files call but 128 lacks.
using System.Data;
using Miletra.EF.Toolkit;
using PrineMex.Domain.Scanning;
using PrineMex.IpScanning.Protocols.Portprobe;
using PrineMex.Utilities.BaseClasses;

internal sealed partial class IpScanner
{
	// The SNMP scan with the asset's SNMP credentials (128's SnmpScanner): it fills the SNMP, printer, UPS and interface data and
	// sets the type the agent's answers give. The pass after the asset is saved (forceRefresh) also reads its custom OIDs.
	private static void DoSnmpScanAndSetAssetType(ScanningAsset asset, IDbConnection connection, IDbContext dbContext, bool forceRefresh = false) =>
		ScanSnmp(asset, connection, dbContext, false, false, forceRefresh);

	// DNS-SD: the DI-registered applier (DnsSdAssetEnricher) queries the address (109's client) and fills the asset
	private static void PerformDnsSdScans(ScanningAsset asset) => networkScanHelper.ApplyScanConfig(asset, ServiceStart.ScanConfig);

	// UPnP: true when the device answered the discovery (its description is then on the asset)
	private static bool PerformUpnpScans(ScanningAsset asset)
	{
		var found = false;
		UpnpScanHelper.ScanUpnp(asset, ServiceStart.ScanConfig, ssdpDiscovery, ref found);
		return found;
	}

	// SSDP: what the SSDP discovery job heard from this address
	private static void PerformSimpleServiceDiscoveryProtocolScans(ScanningAsset asset) => ssdpDiscovery.CheckSsdp(asset);

	// what one HTTP(S) answer of the device held: its certificate issuers, its WWW-Authenticate headers (none when not read)
	private static IEnumerable<string> GetCertificateIssuers(HttpInfo httpInfo) => httpInfo.HttpsCertificateIssuers ?? [];

	private static IEnumerable<string> GetWwwAuthenticate(HttpInfo httpInfo) => httpInfo.HttpHeaderWwwAuthenticate ?? [];

	// One tblSNMPArp row per ARP entry the switch gave (keyed per asset by interface index and IP, as SaveConnectedDeviceArpTable
	// names them): the MAC, the ARP type (ipNetToMediaType), unread fields as DBNull.
	private static void FillArpRow(ArpTableEntry entry, DataRow row)
	{
		row["IfIndex"] = (object)entry.InterfaceIndex ?? DBNull.Value;
		row["IpAddress"] = (object)entry.IpAddress ?? DBNull.Value;
		row["MacAddress"] = (object)entry.MacAddress ?? DBNull.Value;
		row["ArpType"] = (object)entry.ArpType ?? DBNull.Value;
	}

	// One tblSNMPCiscoWirelessClient row per client, as SaveCiscoAccessPoints fills the access point rows: unread fields as DBNull.
	private static void FillCiscoWirelessRow(CiscoWirelessClient client, DataRow row)
	{
		row["ClientMacAddress"] = client.ClientMacAddress;
		row["Status"] = (object)client.Status ?? DBNull.Value;
		row["IpAddress"] = (object)client.IpAddress ?? DBNull.Value;
		row["Ipv6Address"] = (object)client.Ipv6Address ?? DBNull.Value;
		row["Username"] = (object)client.Username ?? DBNull.Value;
		row["Ssid"] = (object)client.Ssid ?? DBNull.Value;
		row["ApMacAddress"] = (object)client.ApMacAddress ?? DBNull.Value;
		row["ApName"] = client.ApName ?? DBNull.Value;
		row["ApLocation"] = client.ApLocation ?? DBNull.Value;
		row["RadioType"] = (object)client.RadioType ?? DBNull.Value;
		row["Channel"] = client.Channel;
		row["AuthMode"] = (object)client.AuthMode ?? DBNull.Value;
		row["Uptime"] = (object)client.Uptime ?? DBNull.Value;
	}
}
