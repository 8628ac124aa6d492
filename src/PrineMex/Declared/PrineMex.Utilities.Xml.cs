// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Xml;

public enum XmlTags { SystemInfo, Name, Domain, UserDomain, UserName, LoggedOnUserSID, UserUpn, IpAddress, OSCaption, WindowsServicePack, Description, PartOfDomain, Bias, OSVersion, OSBuildNumber, FirstMac, Model, Manufacturer, SerialNumber, IsAzureAdJoined, AssetType, ScanVersion, ServerInfo, LspushVersion, LoggedOnDate, Uptime, ServiceScan }

public static partial class XmlUtils
{
    public static string CleanInvalidXmlChars(string scanXml) => throw new NotImplementedException();
    public static T DeserializeXml<T>(System.Xml.XmlNode node) => throw new NotImplementedException();
    public static string GetFirstAttributeValue(System.Xml.XmlNode arg0) => throw new NotImplementedException();
}
