namespace Miletra.IpTools;

/// <summary>
/// Extension methods for working with nullable NetAddress and the None sentinel.
/// </summary>
public static class NetAddressExtensions
{
    /// <summary>
    /// Determines whether the address is valid (not None).
    /// </summary>
    /// <returns>True if the address is valid; otherwise, false.</returns>
    public static bool IsSome(this NetAddress address) => address.IsValid;

    /// <summary>
    /// Determines whether the address is invalid (None).
    /// </summary>
    /// <returns>True if the address is None; otherwise, false.</returns>
    public static bool IsNone(this NetAddress address) => !address.IsValid;

    /// <summary>
    /// Returns the current address if valid, otherwise returns the fallback.
    /// </summary>
    /// <param name="primary">The primary address to check.</param>
    /// <param name="fallback">The fallback nullable address.</param>
    /// <returns>The primary if valid, otherwise the fallback.</returns>
    public static NetAddress? Or(this NetAddress primary, NetAddress? fallback)
    {
        // A valid primary wins; the fallback is returned as given, even when it is null or itself
        // invalid.
        return primary.IsValid ? primary : fallback;
    }

    /// <summary>
    /// Returns the current nullable address if valid, otherwise returns the fallback.
    /// </summary>
    /// <param name="primary">The primary nullable address to check.</param>
    /// <param name="fallback">The fallback nullable address.</param>
    /// <returns>The primary if it has a valid value, otherwise the fallback.</returns>
    public static NetAddress? Or(this NetAddress? primary, NetAddress? fallback)
    {
        // Null and invalid primaries both fall through; the fallback is not checked for validity.
        return primary.HasValue && primary.Value.IsValid ? primary : fallback;
    }

    /// <summary>
    /// Converts an invalid NetAddress to None sentinel, otherwise returns the address unchanged.
    /// </summary>
    /// <param name="primary">The address to convert.</param>
    /// <returns>None if the address is invalid; otherwise, the original address.</returns>
    public static NetAddress OrNone(this NetAddress primary)
    {
        // Collapses every invalid value to the single None sentinel so later equality checks
        // against None hold.
        return primary.IsValid ? primary : NetAddress.None;
    }

    /// <summary>
    /// Converts a nullable NetAddress to None sentinel if null or invalid.
    /// </summary>
    /// <param name="primary">The nullable address to convert.</param>
    /// <returns>None if the address is null or invalid; otherwise, the address value.</returns>
    public static NetAddress OrNone(this NetAddress? primary)
    {
        // Null maps to None as well, so callers get one non-nullable "absent" value.
        return primary.HasValue ? primary.Value.OrNone() : NetAddress.None;
    }

    /// <summary>
    /// Returns the first valid address from the current address and the provided fallbacks.
    /// </summary>
    /// <param name="primary">The primary address to check.</param>
    /// <param name="fallbacks">The fallback nullable addresses.</param>
    /// <returns>The first valid address found, or null if none are valid.</returns>
    public static NetAddress? Coalesce(this NetAddress primary, params NetAddress?[] fallbacks)
    {
        // The primary is checked before any fallback, so order of arguments sets priority.
        if (primary.IsValid)
            return primary;

        foreach (var fallback in fallbacks)
        {
            // Null entries and invalid addresses in the fallbacks are both skipped; an empty array
            // goes straight to null.
            if (fallback.HasValue && fallback.Value.IsValid)
                return fallback;
        }

        // Null rather than None, so callers can tell "nothing found" with HasValue.
        return null;
    }

    /// <summary>
    /// Returns the first valid nullable address from the current address and the provided fallbacks.
    /// </summary>
    /// <param name="primary">The primary nullable address to check.</param>
    /// <param name="fallbacks">The fallback nullable addresses.</param>
    /// <returns>The first valid address found, or null if none are valid.</returns>
    public static NetAddress? Coalesce(this NetAddress? primary, params NetAddress?[] fallbacks)
    {
        // Same priority rule as the non-nullable overload: a null primary is treated like an
        // invalid one.
        if (primary.HasValue && primary.Value.IsValid)
            return primary;

        foreach (var fallback in fallbacks)
        {
            if (fallback.HasValue && fallback.Value.IsValid)
                return fallback;
        }

        return null;
    }

    /// <summary>
    /// Returns the first valid address or None sentinel if none found.
    /// </summary>
    /// <param name="primary">The primary address to check.</param>
    /// <param name="fallbacks">The fallback nullable addresses.</param>
    /// <returns>The first valid address found, or NetAddress.None if none are valid.</returns>
    public static NetAddress CoalesceNone(this NetAddress primary, params NetAddress?[] fallbacks)
    {
        // Unlike Coalesce, this never returns null; the absent case is the None sentinel.
        if (primary.IsValid)
            return primary;

        foreach (var fallback in fallbacks)
        {
            if (fallback.HasValue && fallback.Value.IsValid)
                return fallback.Value;
        }

        // Reached when the primary is invalid and every fallback is null or invalid, including an
        // empty list.
        return NetAddress.None;
    }

    /// <summary>
    /// Returns the first valid nullable address or None sentinel if none found.
    /// </summary>
    /// <param name="primary">The primary nullable address to check.</param>
    /// <param name="fallbacks">The fallback nullable addresses.</param>
    /// <returns>The first valid address found, or NetAddress.None if none are valid.</returns>
    public static NetAddress CoalesceNone(this NetAddress? primary, params NetAddress?[] fallbacks)
    {
        // The nullable primary is unwrapped here, so the result is never null.
        if (primary.HasValue && primary.Value.IsValid)
            return primary.Value;

        foreach (var fallback in fallbacks)
        {
            if (fallback.HasValue && fallback.Value.IsValid)
                return fallback.Value;
        }

        return NetAddress.None;
    }
}
