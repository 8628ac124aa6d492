using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>Represents the <see cref="DatabaseSpaceAssessment"/> class.</summary>
public sealed record DatabaseSpaceAssessment
{
    /// <summary>Gets unused space in file inside SQL Server in MB.</summary>
    public required ulong UnusedSpaceInFilesInMb { get; init; }

    /// <summary>Gets available space inside room to grow inside the maximum file size of the file in MB.</summary>
    public required ulong RoomToGrowInMb { get; init; }

    /// <summary>
    /// Gets the space required in MB.
    /// This takes into account:
    /// - how much space is used inside SQL Server
    /// - how much room the file has to grow inside its maximum file size
    /// - how much the volume grows.
    /// </summary>
    public required ulong SpaceRequiredInMb { get; init; }

    /// <summary>Gets the volume requirements for each volume used by the database files.</summary>
    public required IReadOnlyList<DatabaseVolumeRequirement> VolumeRequirements { get; init; }

    /// <summary>Gets the sum of <see cref="UnusedSpaceInFilesInMb"/> and <see cref="RoomToGrowInMb"/>.</summary>
    public ulong AvailableSpaceInMb => UnusedSpaceInFilesInMb + RoomToGrowInMb;

    /// <summary>
    /// Gets a value indicating whether the volume has enough space for the database files.
    /// This takes into account the space required in SQL Server, the room to grow inside the maximum file size, and the volume growth.
    /// </summary>
    public bool HasEnoughSpace => AvailableSpaceInMb >= SpaceRequiredInMb;
}
