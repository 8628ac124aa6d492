/*
 * Estimates whether SQL Server database files can take a given amount of new data. It counts
 * unused pages inside writable files first, then autogrowth limited by each volume's free space.
 * Assess groups the files by volume and builds per-volume requirements. Check turns that
 * assessment into a FluentResults outcome and adds a test against the Express/LocalDB size cap.
 * Page counts become MB by dividing by 128, and byte counts by dividing by 1024*1024.
 */
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.BL;

public static class DatabaseSpaceCalculator
{
    /// <summary>
    /// 10 * 1024 = 10240 MB, the cap Check applies to Express and LocalDB databases.
    /// </summary>
    public const ulong ExpressDatabaseLimitInMb = 10 * 1024;

    public static DatabaseSpaceAssessment Assess(IReadOnlyCollection<DatabaseFileSpace> files, ulong spaceRequiredInMb)
    {
        // Only writable files count toward free and growable space in Assess; all other files are
        // ignored.
        List<DatabaseFileSpace> dataFiles =
        [
            .. files.Where(a => a.IsWritable)
        ];

        // Each file's unused pages are clamped at zero before summing, and the total is divided by
        // 128 pages per MB, e.g. 25600 unused pages give 200 MB.
        ulong unusedSpaceInFilesInMb = dataFiles.Aggregate<DatabaseFileSpace, ulong>(0,
            (a, b) => a + SizeInMb(b.SizeInPages - b.SpaceUsedInPages)) / 128;

        // Growth covers only what unused space cannot hold: 500 MB required with 200 MB unused
        // leaves 300 MB, while 600 MB unused leaves 0.
        ulong spaceRequiredForGrowthInMb = spaceRequiredInMb > unusedSpaceInFilesInMb
            ? spaceRequiredInMb - unusedSpaceInFilesInMb
            : 0;

        ulong roomToGrowInMb = 0;
        List<DatabaseVolumeRequirement> volumeRequirements = [];

        // Files are grouped case-insensitively by volume id, falling back to the mount point when
        // the id is blank, so files on one disk share its free space.
        foreach (IGrouping<string, DatabaseFileSpace> volumeFiles in dataFiles.GroupBy(a =>
                     string.IsNullOrWhiteSpace(a.VolumeId) ? a.VolumeMountPoint : a.VolumeId,
                     StringComparer.OrdinalIgnoreCase))
        {
            // The smallest free byte count reported in the group is used.
            ulong volumeSpaceInMb = SizeInMb(volumeFiles.Min(a => a.VolumeAvailableBytes)) / (1024 * 1024);
            ulong roomForGrowthInMb = volumeFiles.Aggregate<DatabaseFileSpace, ulong>(0,
                (a, b) => a + GetAvailableFileGrowthInPages(b, volumeSpaceInMb, ulong.MaxValue));

            // Volumes where no file can grow add no room and no requirement.
            if (roomForGrowthInMb == 0)
            {
                continue;
            }

            // Files on one volume compete for the same free space, so their combined growth is
            // capped at it.
            ulong spaceRequiredForGrowthOnVolumeInMb = Math.Min(volumeSpaceInMb, roomForGrowthInMb);
            roomToGrowInMb += spaceRequiredForGrowthOnVolumeInMb;

            // A file grows in whole steps and can overshoot the need: with 100 MB needed and a
            // fixed 64 MB step it reaches 128 MB. The larger of the need and that overshoot is
            // kept, then capped below at this volume's usable room.
            ulong spaceRequiredForUpdate =
                Math.Max(spaceRequiredForGrowthInMb, volumeFiles.Max(a => GetAvailableFileGrowthInPages(a, volumeSpaceInMb, spaceRequiredForGrowthInMb)));

            volumeRequirements.Add(new DatabaseVolumeRequirement
            {
                VolumeId = volumeFiles.First().VolumeId,
                VolumeMountPoint = volumeFiles.First().VolumeMountPoint,
                VolumeFreeSpaceInMb = volumeSpaceInMb,
                SpaceRequiredInMb = Math.Min(spaceRequiredForUpdate, spaceRequiredForGrowthOnVolumeInMb)
            });
        }

        return new DatabaseSpaceAssessment
        {
            UnusedSpaceInFilesInMb = unusedSpaceInFilesInMb,
            RoomToGrowInMb = roomToGrowInMb,
            SpaceRequiredInMb = spaceRequiredInMb,
            VolumeRequirements = volumeRequirements
        };
    }

    /// <summary>
    /// Fails first when the assessment reports too little space, then, for Express or LocalDB, when
    /// the room left under the cap is below the requirement.
    /// </summary>
    public static Result Check(DatabaseSpaceSnapshot snapshot, ulong spaceRequiredInMb)
    {
        DatabaseSpaceAssessment assessment = Assess(snapshot.Files, spaceRequiredInMb);

        if (!assessment.HasEnoughSpace)
        {
            return Result.Fail($"Not enough disk space on the database server. Available: {assessment.AvailableSpaceInMb} MB, required: {spaceRequiredInMb} MB.");
        }

        if (snapshot.IsExpressOrLocalDb)
        {
            ulong remainingExpressSpaceInMb = GetRemainingExpressSpaceInMb(snapshot.Files);

            if (remainingExpressSpaceInMb < spaceRequiredInMb)
            {
                return Result.Fail($"The database is too close to the {ExpressDatabaseLimitInMb} MB size limit of SQL Server Express/LocalDB. Remaining: {remainingExpressSpaceInMb} MB, required: {spaceRequiredInMb} MB.");
            }
        }

        return Result.Ok();
    }

    /// <summary>
    /// Counts used pages in every file passed in, not only writable ones; e.g. 9000 MB used leaves
    /// 1240 MB, and 10240 MB or more leaves 0.
    /// </summary>
    public static ulong GetRemainingExpressSpaceInMb(IReadOnlyCollection<DatabaseFileSpace> files)
    {
        ulong usedSpaceInMb = GetUsedSpaceInMb(files);

        return usedSpaceInMb < ExpressDatabaseLimitInMb ? ExpressDatabaseLimitInMb - usedSpaceInMb : 0;
    }

    public static ulong GetUsedSpaceInMb(IReadOnlyCollection<DatabaseFileSpace> files)
    {
        return files.Aggregate<DatabaseFileSpace, ulong>(0, (a, b) => a + SizeInMb(b.SpaceUsedInPages)) / 128;
    }

    public static ulong GetRequiredSpaceForUpdateFilesInMb(AutoUpdateVersion version)
    {
        // Adds a fixed 300 MB margin, e.g. 1200 becomes 1500, and never returns less than zero.
        return (ulong)Math.Max(0, version.SpaceRequiredInMb + 300);
    }

    /// <summary>
    /// Returns MB (pages divided by 128): how far one file can grow within the volume's free space
    /// and its max size, in whole growth steps. A growth of zero or less, a max size of 0 or a zero
    /// limit all give 0.
    /// </summary>
    private static ulong GetAvailableFileGrowthInPages(DatabaseFileSpace file, ulong volumeFreeSpaceInMb, ulong growthLimitInMb)
    {
        if (file.Growth <= 0 || file.MaxSizeInPages == 0 || growthLimitInMb == 0)
        {
            return 0;
        }

        ulong maxGrowthInPages = volumeFreeSpaceInMb * 128;
        ulong growthLimitInPages = growthLimitInMb > ulong.MaxValue / 128
            ? ulong.MaxValue
            : growthLimitInMb * 128;
        // A max size of -1 is treated as no maximum; otherwise the pages left up to the maximum,
        // clamped at zero.
        ulong growthUpToMaxSizeInPages = file.MaxSizeInPages == -1
            ? ulong.MaxValue
            : SizeInMb(file.MaxSizeInPages - file.SizeInPages);

        if (!file.IsPercentGrowth)
        {
            ulong growthIncrementInPages = (ulong)file.Growth;
            // Fixed growth, where Growth is the step in pages: room to max size is taken whole if
            // the volume holds it. Otherwise the volume room is rounded down to whole steps, e.g.
            // 12800 free pages with 8192-page steps give 8192.
            ulong growthInPages = growthUpToMaxSizeInPages <= maxGrowthInPages
                ? growthUpToMaxSizeInPages
                : maxGrowthInPages / growthIncrementInPages * growthIncrementInPages;

            // The limit is rounded up to whole steps and multiplied back with an overflow guard,
            // e.g. 12800 pages with 8192-page steps gives 2 steps, 16384 pages.
            ulong growthDownToMinimumVolumeAvailableSpace = growthLimitInPages / growthIncrementInPages +
                                                            (growthLimitInPages % growthIncrementInPages != 0 ? 1u : 0u);
            ulong safeMaxGrowth = growthDownToMinimumVolumeAvailableSpace > ulong.MaxValue / growthIncrementInPages
                ? ulong.MaxValue
                : growthDownToMinimumVolumeAvailableSpace * growthIncrementInPages;

            return Math.Min(growthInPages, safeMaxGrowth) / 128;
        }

        // Percent growth: each step is Growth percent of the current size, at least one page and
        // no more than what remains to the max size.
        ulong fileSizeInPages = SizeInMb(file.SizeInPages);
        ulong totalGrowthInPages = 0;

        // The limit is checked before each step, so the total can pass it by one step: 1000 pages
        // at 10% with a 150-page limit grows 100 then 110, ending at 210.
        while (totalGrowthInPages < growthLimitInPages)
        {
            ulong growthIncrementInPages = Math.Min(
                Math.Max(1, (ulong)((long)(fileSizeInPages + totalGrowthInPages) * file.Growth) / 100),
                growthUpToMaxSizeInPages - totalGrowthInPages);

            // A zero step means the max size is reached, and a step that would pass the volume's
            // free pages is not taken.
            if (growthIncrementInPages == 0 || totalGrowthInPages + growthIncrementInPages > maxGrowthInPages)
            {
                break;
            }

            totalGrowthInPages += growthIncrementInPages;
        }

        return totalGrowthInPages / 128;
    }

    /// <summary>
    /// Clamps non-positive values to zero and returns the rest unchanged as ulong, without scaling.
    /// </summary>
    private static ulong SizeInMb(long sizeInBytes)
    {
        return sizeInBytes <= 0 ? 0 : (ulong)sizeInBytes;
    }
}
