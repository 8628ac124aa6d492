namespace Miletra.IpTools.Range;

/// <summary>
///     Type of the numeric.
/// </summary>
public enum NumericType
{
    /// <summary>
    ///     As a numeric (no direct relation with an IP)
    /// </summary>
    Numeric,
    /// <summary>
    ///     As an IPv4 <see cref="System.Net.IPAddress" />
    /// </summary>
    IPv4,
    /// <summary>
    ///     As an IPv6 <see cref="System.Net.IPAddress" />
    /// </summary>
    IPv6
}
