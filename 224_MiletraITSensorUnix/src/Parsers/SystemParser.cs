/*
 * Reads total memory from an XML document. It walks the root's "ds" children and, inside them,
 * looks for a child whose text is "phys_begin". It then takes the text of the next "v" element
 * after that child. The value is divided by 1000, floored and returned with " MB". Without a match
 * the result is an empty string.
 */
using System.Xml;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using System.Globalization;

namespace Miletra.IT.Sensor.Unix.Parsers;

public class SystemParser : ISystemParser
{
    public string ParseTotalMemoryFromHostRrd(string response)
    {
        var memory = string.Empty;

        // A null XmlResolver stops LoadXml from fetching external entities or DTDs.
        var doc = new XmlDocument()
        {
            XmlResolver = null
        };

        doc.LoadXml(response);

        var index = 0;
        // childIndex is passed by ref and is not reset, so the search in a later ds node starts
        // from where the previous one stopped, not from 0.
        var childIndex = 0;
        var nodeInnerTextFound = false;
        XmlNode childNode;

        var nodeInnerTextPhysBeginFound = false;
        // The outer loop stops after the ds node in which phys_begin was seen, whether or not a v
        // element followed it there.
        for (; !nodeInnerTextPhysBeginFound && doc.DocumentElement != null && index < doc.DocumentElement.ChildNodes.Count; index++)
        {
            childNode = doc.DocumentElement.ChildNodes[index];

            if (childNode is not { Name: "ds" })
                continue;

            FindMemoryData(ref memory, ref childIndex, ref nodeInnerTextFound, ref nodeInnerTextPhysBeginFound, childNode);
        }

        if (!string.IsNullOrEmpty(memory))
        {
            // Example: "16384000" becomes "16384 MB"; Decimal.Parse uses the current culture and
            // throws on text that isn't a number.
            memory = (Decimal.Floor(Decimal.Parse(memory) / 1000)).ToString(CultureInfo.InvariantCulture) + " MB";
        }

        return memory;
    }

    private static void FindMemoryData(ref string memory, ref int index, ref bool nodeInnerTextFound, 
        ref bool nodeInnerTextPhysBeginFound,
        XmlNode node)
    {
        while (!nodeInnerTextFound && index < node.ChildNodes.Count)
        {
            XmlNode childNode2 = node.ChildNodes[index];
            if (!nodeInnerTextPhysBeginFound && childNode2 != null && childNode2.InnerText == "phys_begin")
            {
                nodeInnerTextPhysBeginFound = true;
            }
            else if (nodeInnerTextPhysBeginFound && childNode2 != null && childNode2.Name == "v")
            {
                memory = childNode2.InnerText;
                nodeInnerTextFound = true;
            }

            index++;
        }
    }
}
