using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.BaseClasses;
using PrineMex.IpScanning;

internal static class UpnpScanHelper
{
    /// <summary>
    /// Runs UPnP discovery against the asset's IP and, when it succeeds, sets the flag and stores
    /// the discovery output and XML as UPnP debug info.
    /// </summary>
    public static void ScanUpnp(IScanningAsset waf, IScanConfig config, ISsdpDiscovery ssdpDiscovery, ref bool retry)
    {
        // Port 1900 is the standard SSDP multicast port used for UPnP discovery.
        var client = new UpnpDiscovery(waf.IpAddress, 1900);

        if (!client.Discover(waf, ssdpDiscovery))
            return;

        // The retry flag is only ever raised here, never cleared, so a failed discovery leaves the
        // caller's value untouched.
        retry = true;
        waf.DebugInfo.CustUPNPOutput = ExtraDebugInfoEx.SetDebugField(waf.DebugInfo.CustUPNPOutput,
            client.FormatHeaders(), config);

        waf.DebugInfo.CustUPNPXml = ExtraDebugInfoEx.SetDebugField(waf.DebugInfo.CustUPNPXml,
            SsdpParser.FormatXml(client.GetXmlDetail()), config);
    }
}
