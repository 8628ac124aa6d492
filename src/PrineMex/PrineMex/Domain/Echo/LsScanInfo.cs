namespace PrineMex.Domain.Echo;

public partial class LsScanInfo
{
    /// <summary>The agent version of a Windows agent scan: its ScanVersion tag.</summary>
    public string GetLsAgentVersionFromXml() => PrineMex.Utilities.JSON.AgentScanXmlUtils.ReadTagValue(DecompressedData, PrineMex.Utilities.Xml.XmlTags.ScanVersion);
}
