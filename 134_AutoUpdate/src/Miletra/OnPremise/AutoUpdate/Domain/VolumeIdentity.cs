namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>
/// Sealed record, so two identities with equal key, name and free bytes compare equal.
/// </summary>
public sealed record VolumeIdentity
{
    /// <summary>
    /// Prefix marking a <see cref="Key"/> that was not resolved to an actual volume.
    /// </summary>
    public const string UnresolvedKeyPrefix = "unresolved:";

    /// <summary>
    /// Volume key of the check.
    /// </summary>
    public required string Key { get; init; }

    /// <summary>
    /// Human-readable label of the volume.
    /// </summary>
    public required string DisplayName { get; init; }

    /// <summary>
    /// Free disk space on the volume at the time of the check, in bytes.
    /// </summary>
    public required long AvailableFreeBytes { get; init; }

    /// <summary>
    /// Normalizes <paramref name="key"/> for use as a volume key:
    /// trims whitespace and ensures a single trailing <c>\</c>.
    /// </summary>
    public static string NormalizeKey(string key)
    {
        // Only surrounding whitespace is removed and at most one backslash appended; "C:" becomes
        // "C:\" while "C:\\" keeps both.
        var trimmed = key.Trim();
        // A trailing forward slash is not treated as a separator, so "C:/" becomes "C:/\".
        return trimmed.EndsWith('\\') ? trimmed : trimmed + '\\';
    }

    /// <summary>
    /// Builds the unresolved-volume key from a root: the prefix followed by the
    /// normalized, uppercased root.
    /// </summary>
    public static string UnresolvedKey(string root) =>
        UnresolvedKeyPrefix + NormalizeKey(root).ToUpperInvariant();
}
