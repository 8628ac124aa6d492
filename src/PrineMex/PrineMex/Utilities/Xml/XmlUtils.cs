namespace PrineMex.Utilities.Xml;

public static partial class XmlUtils
{
    /// <summary>The node read as a T by the XML serializer (the node, whatever its name, as the root element; its child elements as T's properties).</summary>
    public static T DeserializeXml<T>(System.Xml.XmlNode node)
    {
        using var reader = new System.Xml.XmlNodeReader(node);
        return (T)new System.Xml.Serialization.XmlSerializer(typeof(T), new System.Xml.Serialization.XmlRootAttribute(node.Name)).Deserialize(reader);
    }
}
