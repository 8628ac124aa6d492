// Stand-in for the kernel32 volume calls behind 134's VolumeIdentityResolver: a path's volume is the mount point
// (DriveInfo) with the longest prefix of the path, keyed by the mount point.
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;

namespace Miletra.Stubs.AutoUpdateWindows;

public class MountVolumeIdentityResolver : IVolumeIdentityResolver
{
    public VolumeIdentity Resolve(string path)
    {
        var full = Path.GetFullPath(path);
        var drive = DriveInfo.GetDrives().Where(d => d.IsReady && (full == d.Name || full.StartsWith(d.Name.TrimEnd('/') + "/")))
            .OrderByDescending(d => d.Name.Length).First();
        return new VolumeIdentity { Key = VolumeIdentity.NormalizeKey(drive.Name), DisplayName = drive.Name, AvailableFreeBytes = drive.AvailableFreeSpace };
    }

    public IReadOnlySet<string> GetLocalVolumeKeys() =>
        DriveInfo.GetDrives().Select(d => VolumeIdentity.NormalizeKey(d.Name)).ToHashSet(StringComparer.OrdinalIgnoreCase);
}
