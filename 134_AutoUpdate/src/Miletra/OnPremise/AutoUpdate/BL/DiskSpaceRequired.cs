/*
 * Collects disk space requirements per volume, merging repeated entries for the same key, and
 * reports the volumes whose free space falls short.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class DiskSpaceRequired
{
    // Volume key to drive.
    private readonly Dictionary<string, Drive> _drives = new(StringComparer.OrdinalIgnoreCase);

    private Dictionary<string, Drive> GetDives() => _drives;

    /// <summary>
    /// A repeated key keeps the smaller free space and sums the requirements: 5000 MB free needing
    /// 300, then 4800 free needing 200, becomes 4800 free needing 500. The first driveName given
    /// for a key is kept.
    /// </summary>
    public void AddSpaceRequirement(
        string volumeKey,
        string driveName,
        ulong freeSpaceInMb,
        ulong spaceRequiredInMb)
    {
        if (GetDives().TryGetValue(volumeKey, out Drive? drive))
        {
            drive.FreeSpaceInMb = Math.Min(drive.FreeSpaceInMb, freeSpaceInMb);
            drive.SpaceRequiredInMb += spaceRequiredInMb;
            return;
        }

        GetDives().Add(volumeKey, new Drive
        {
            VolumeKey = volumeKey, DriveName = driveName, FreeSpaceInMb = freeSpaceInMb,
            SpaceRequiredInMb = spaceRequiredInMb
        });
    }

    /// <summary>
    /// Outputs only the drives that are short of space and returns true when that list is empty.
    /// </summary>
    public bool HasEnoughFreeDiskSpace(out IReadOnlyCollection<Drive> drives)
    {
        drives = GetDives().Values
            .Where(a => !a.HasEnoughFreeDiskSpace())
            .ToList();

        return drives.Count == 0;
    }

    /// <summary>
    /// Applies only to drives already added; drives added later do not get the buffer.
    /// </summary>
    public void AddBufferForAllDrives(ulong buffer)
    {
        foreach (Drive drive in GetDives().Values)
        {
            drive.SpaceRequiredInMb += buffer;
        }
    }

    public class Drive
    {
        public required string VolumeKey { get; init; }

        public required string DriveName { get; init; }

        public required ulong FreeSpaceInMb { get; set; }

        public required ulong SpaceRequiredInMb { get; set; }

        public bool HasEnoughFreeDiskSpace()
        {
            // Free space equal to the requirement counts as enough.
            return FreeSpaceInMb >= SpaceRequiredInMb;
        }
    }
}
