/*
 * Host CPU counts by package, core and thread, plus clock speed in Hz, held as a long because such
 * speeds can exceed int range.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostCpuInfo
{
    public short NumCpuPackages { get; set; }
    public short NumCpuCores { get; set; }
    public short NumCpuThreads { get; set; }
    public long Hz { get; set; }
}
