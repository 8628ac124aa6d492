/*
 * Holds the product details of a server as read from vim25 XML, one string per element.
 * HostConfigInfo and HostConfigSummary both nest it as Product.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

/// <summary>
/// XmlType places the type in the urn:vim25 namespace so XmlSerializer can match its elements.
/// Every property is a string, so version and build values arrive unparsed, and a missing element
/// leaves null.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class AboutInfo
{
    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("fullName")]
    public string FullName { get; set; }

    [XmlElement("vendor")]
    public string Vendor { get; set; }

    [XmlElement("version")]
    public string Version { get; set; }

    [XmlElement("build")]
    public string Build { get; set; }

    [XmlElement("localeVersion")]
    public string LocaleVersion { get; set; }

    [XmlElement("localeBuild")]
    public string LocaleBuild { get; set; }

    [XmlElement("osType")]
    public string OsType { get; set; }

    [XmlElement("productLineId")]
    public string ProductLineId { get; set; }

    [XmlElement("apiType")]
    public string ApiType { get; set; }

    [XmlElement("apiVersion")]
    public string ApiVersion { get; set; }

    [XmlElement("instanceUuid")]
    public string InstanceUuid { get; set; }

    [XmlElement("licenseProductName")]
    public string LicenseProductName { get; set; }

    [XmlElement("licenseProductVersion")]
    public string LicenseProductVersion { get; set; }
}
