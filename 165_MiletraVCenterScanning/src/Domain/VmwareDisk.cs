/*
 * Holds a disk's name, URL, total space and free space, which default to 0.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class VmwareDisk
{
    public VmwareDisk()
    {
    }

    /// <summary>
    /// Copies all four fields. Datastore's copy constructor uses it to copy each disk.
    /// </summary>
    public VmwareDisk(VmwareDisk vmwareDisk)
    {
        Name = vmwareDisk.Name;
        Url = vmwareDisk.Url;
        TotalSpace = vmwareDisk.TotalSpace;
        FreeSpace = vmwareDisk.FreeSpace;
    }

    public string? Name { get; set; }

    public string? Url { get; set; }

    public long TotalSpace { get; set; }

    public long FreeSpace { get; set; }
}
