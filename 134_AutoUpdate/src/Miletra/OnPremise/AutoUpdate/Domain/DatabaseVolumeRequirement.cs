namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>Represents the <see cref="DatabaseVolumeRequirement"/> class.</summary>
public sealed record DatabaseVolumeRequirement
{
    /// <summary>Gets the id of the volume.</summary>
    public required string VolumeId { get; init; }

    /// <summary>Gets the mount point of the volume.</summary>
    public required string VolumeMountPoint { get; init; }

    /// <summary>Gets the available free space in MB on the volume.</summary>
    public required ulong VolumeFreeSpaceInMb { get; init; }

    /// <summary>Gets the space required in MB on the volume.</summary>
    public required ulong SpaceRequiredInMb { get; init; }
}
