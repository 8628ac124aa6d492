// Missing product code (Miletra.Discovery.Common.Plist): the launchd property list of a macOS service, read and
// written as the XML plist it is (<dict><key>K</key><string>V</string>…).
using System.Xml.Linq;

namespace Miletra.Discovery.Common.Plist;

public interface IPlistHelper
{
    /// <summary>The plist file of a service name (a path or a name ending in .plist stays as it is).</summary>
    string FormatPlist(string plist);

    /// <summary>false when the file can't be read or written.</summary>
    bool SetStringValueForKey(string plist, string key, string value);

    string GetStringValueForKey(string plist, string key);
}

public class PlistHelper : IPlistHelper
{
    public string FormatPlist(string plist) =>
        plist.Contains('/') || plist.EndsWith(".plist", StringComparison.OrdinalIgnoreCase) ? plist : $"/Library/LaunchDaemons/{plist}.plist";

    public bool SetStringValueForKey(string plist, string key, string value)
    {
        try
        {
            var document = XDocument.Load(plist);
            var dict = document.Root!.Element("dict")!;
            var keyElement = dict.Elements("key").FirstOrDefault(k => k.Value == key);
            if (keyElement == null)
                dict.Add(new XElement("key", key), new XElement("string", value));
            else if (keyElement.ElementsAfterSelf().FirstOrDefault() is { } next)
                next.ReplaceWith(new XElement("string", value));
            document.Save(plist);
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or System.Xml.XmlException or NullReferenceException)
        {
            return false;
        }
    }

    public string GetStringValueForKey(string plist, string key)
    {
        try
        {
            return XDocument.Load(FormatPlist(plist)).Root?.Element("dict")?.Elements("key")
                .FirstOrDefault(k => k.Value == key)?.ElementsAfterSelf().FirstOrDefault()?.Value;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or System.Xml.XmlException)
        {
            return null;
        }
    }
}
