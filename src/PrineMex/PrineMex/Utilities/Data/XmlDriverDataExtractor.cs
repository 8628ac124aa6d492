using System.Xml;
using PrineMex.BL.DriverScanning;
using PrineMex.Domain;
using PrineMex.Domain.DriverScanning;

namespace PrineMex.Utilities.Data;

/// <summary>
/// The drivers of an agent or push scan's XML. Their layout is the one PushScanningService reads for the other sections (the agent,
/// EchoClient, writes it so): under /MILETRA/Details an element named by the section (Constants.SystemDriversSection,
/// PnpSignedDriversSection, PrinterDriversSection) holding one element per driver, whose children are the WMI properties of the
/// service's own WMI driver scan (DriverScanningManager's queries of Win32_SystemDriver, Win32_PnPSignedDriver, Win32_PrinterDriver),
/// each with its text in the attribute "value". A section excluded by the scan configuration, or absent from the XML, is left null.
/// </summary>
public static partial class XmlDriverDataExtractor
{
    public static WindowsDriverData ExtractDriverDataFromXml(object myScanningAsset, XmlDocument document, Dictionary<string, bool> sectionsExcludedDict)
    {
        List<T> Read<T>(string section, Func<Func<string, string>, T> driver) =>
            sectionsExcludedDict.GetValueOrDefault(section) ? null : Items(document, section)?.Select(driver).ToList();
        return new WindowsDriverData
        {
            SystemDrivers = Read(Constants.SystemDriversSection, DriverScanningManager.ToSystemDriver),
            PnpSignedDrivers = Read(Constants.PnpSignedDriversSection, DriverScanningManager.ToPnpSignedDriver),
            PrinterDrivers = Read(Constants.PrinterDriversSection, DriverScanningManager.ToPrinterDriver),
        };
    }

    /// <summary>The items of a section under Details, each as its property's value by name (any case); null when the XML has no such section.</summary>
    internal static IEnumerable<Func<string, string>> Items(XmlDocument document, string section)
    {
        var sectionNode = (document.GetElementsByTagName("Details").Cast<XmlElement>().FirstOrDefault())?[section];
        return sectionNode?.ChildNodes.OfType<XmlElement>().Select(item =>
        {
            var values = item.ChildNodes.OfType<XmlElement>().GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(p => p.Key, p => p.First().GetAttribute("value"), StringComparer.OrdinalIgnoreCase);
            return (Func<string, string>)(name => values.GetValueOrDefault(name));
        }).ToList();
    }
}
