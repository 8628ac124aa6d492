// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Xml;

public enum XmlTags { SystemInfo, Name, Domain, UserDomain, UserName, LoggedOnUserSID, UserUpn, IpAddress, OSCaption, WindowsServicePack, Description, PartOfDomain, Bias, OSVersion, OSBuildNumber, FirstMac, Model, Manufacturer, SerialNumber, IsAzureAdJoined, AssetType, ScanVersion, ServerInfo, LspushVersion, LoggedOnDate, Uptime, ServiceScan }

public static partial class XmlUtils
{
    // without the characters XML 1.0 does not allow (controls other than tab/CR/LF, U+FFFE/U+FFFF)
    public static string CleanInvalidXmlChars(string scanXml) => System.Text.RegularExpressions.Regex.Replace(scanXml, "[^\x09\x0A\x0D\x20-\uFFFD]", string.Empty);
    public static string GetFirstAttributeValue(System.Xml.XmlNode arg0) => arg0?.Attributes?.Count > 0 ? arg0.Attributes[0].Value : null;
}
