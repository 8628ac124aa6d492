/*
 * CPUID result for one level and vendor, with the four register values held as strings rather than
 * parsed into numbers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostCpuIdInfo
{
    public int Level { get; set; }
    public string Vendor { get; set; }
    public string Eax { get; set; }
    public string Ebx { get; set; }
    public string Ecx { get; set; }
    public string Edx { get; set; }
}
