// Members of 128's IpScanner that its other files call but 128 lacks.
using System.Data;
using Miletra.EF.Toolkit;
using PrineMex.Domain.Scanning;
using PrineMex.IpScanning.Protocols.Portprobe;
using PrineMex.Utilities.BaseClasses;

internal sealed partial class IpScanner
{
	private static void DoSnmpScanAndSetAssetType(ScanningAsset asset, IDbConnection connection, IDbContext dbContext, bool forceRefresh = false) =>
		throw new NotImplementedException("DoSnmpScanAndSetAssetType is not in the first commit.");

	private static void PerformDnsSdScans(ScanningAsset asset) =>
		throw new NotImplementedException("PerformDnsSdScans is not in the first commit.");

	private static bool PerformUpnpScans(ScanningAsset asset) =>
		throw new NotImplementedException("PerformUpnpScans is not in the first commit.");

	private static void PerformSimpleServiceDiscoveryProtocolScans(ScanningAsset asset) =>
		throw new NotImplementedException("PerformSimpleServiceDiscoveryProtocolScans is not in the first commit.");

	private static IEnumerable<string> GetCertificateIssuers(HttpInfo httpInfo) =>
		throw new NotImplementedException("GetCertificateIssuers is not in the first commit.");

	private static IEnumerable<string> GetWwwAuthenticate(HttpInfo httpInfo) =>
		throw new NotImplementedException("GetWwwAuthenticate is not in the first commit.");

	private static void FillArpRow(ArpTableEntry entry, DataRow row) =>
		throw new NotImplementedException("FillArpRow is not in the first commit.");

	private static void FillCiscoWirelessRow(CiscoWirelessClient client, DataRow row) =>
		throw new NotImplementedException("FillCiscoWirelessRow is not in the first commit.");
}
