/*
 * Holds the product identity reported for a host or vCenter, such as its name, vendor, version,
 * build, API type and version, license and locale. Each field is a nullable string.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class VmwareProductInfo
{
    public string? Name { get; set; }

    public string? ApiType { get; set; }

    public string? ApiVersion { get; set; }

    public string? Build { get; set; }

    public string? FullName { get; set; }

    public string? InstanceUuid { get; set; }

    public string? LicenseProductName { get; set; }

    public string? LicenseProductVersion { get; set; }

    public string? LocaleBuild { get; set; }

    public string? LocaleVersion { get; set; }

    public string? OsType { get; set; }

    public string? ProductLineId { get; set; }

    public string? Vendor { get; set; }

    public string? Version { get; set; }
}
