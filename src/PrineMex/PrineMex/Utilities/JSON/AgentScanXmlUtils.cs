using System.IO;
using System.Xml;
using PrineMex.Utilities.Xml;

namespace PrineMex.Utilities.JSON;

public static partial class AgentScanXmlUtils
{
    /// <summary>The asset's unique key of an agent's Windows scan: the SystemInfo tag's value under MILETRA, as PushScanningService reads it.</summary>
    public static string GetComputerUniqueFromXml(string decompressedData) => ReadTagValue(decompressedData, XmlTags.SystemInfo);

    // the first attribute of the tag under the MILETRA root (null when the tag is not there); external entities are not resolved
    internal static string ReadTagValue(string scanXml, XmlTags tag)
    {
        var document = new XmlDocument { XmlResolver = null };
        document.Load(XmlReader.Create(new StringReader(XmlUtils.CleanInvalidXmlChars(scanXml)), new XmlReaderSettings { CheckCharacters = false }));
        var rootNode = document.GetElementsByTagName("MILETRA")[0];
        return XmlUtils.GetFirstAttributeValue(rootNode?.SelectSingleNode(tag.ToString()))?.Trim();
    }
}
