namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>Represents the <see cref="DatabaseFileSpace"/> class.</summary>
public sealed record DatabaseFileSpace
{
    /// <summary>Initializes a new instance of the <see cref="DatabaseFileSpace"/> class.</summary>
    public DatabaseFileSpace()
        => IsWritable = true;

    /// <summary>Gets the volume id of the volume this <see cref="DatabaseFileSpace"/> is on.</summary>
    public required string VolumeId { get; init; }

    /// <summary>Gets the mount point of the volume this <see cref="DatabaseFileSpace"/> is on.</summary>
    public required string VolumeMountPoint { get; init; }

    /// <summary>Gets the current size of the file in pages.</summary>
    public required long SizeInPages { get; init; }

    /// <summary>Gets the amount of space used in the file in pages.</summary>
    public required long SpaceUsedInPages { get; init; }

    /// <summary>Gets the maximumm number of pages that the file can grow to in pages.
    /// Value of 0 means the file can't grow.
    /// Value of -1 means there is no maximum size set.
    /// Other values are the maximum size of the file in pages.</summary>
    public required int MaxSizeInPages { get; init; }

    /// <summary>Growth amount of the file. By default in pages (8kb units), unless <see cref="IsPercentGrowth"/> is true, then in percentage</summary>
    public required int Growth { get; init; }

    /// <summary>Gets a value indicating whether <see cref="Growth"/> is in percentage.</summary>
    public required bool IsPercentGrowth { get; init; }

    /// <summary>Gets a value indicating whether the database file is writable.
    /// This is not really part of this class, but it is relevant for the calculation of the space requirements.</summary>
    public bool IsWritable { get; init; } = true;

    /// <summary>Gets the available free space in bytes on the volume that this <see cref="DatabaseFileSpace"/> is on.
    /// This is just a snaphot in time, as free space may change over time, but good enough for our purposes.
    /// </summary>
    public required long VolumeAvailableBytes { get; init; }
}
