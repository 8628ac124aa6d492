namespace PrineMex.Domain.Mac;

/// <summary>
/// One application of a Mac: the same software name (ignoring case) at the same path. Its version, description and dates are
/// what a later scan updates (MacRepository.UpdateExistingApplicationInDb).
/// </summary>
public partial class MacApplicationComparer : System.Collections.Generic.IEqualityComparer<MacApplication>
{
    public bool Equals(MacApplication x, MacApplication y) =>
        ReferenceEquals(x, y) || x != null && y != null
        && string.Equals(x.SoftwareUni?.SoftwareName, y.SoftwareUni?.SoftwareName, StringComparison.OrdinalIgnoreCase)
        && string.Equals(x.Path ?? string.Empty, y.Path ?? string.Empty, StringComparison.OrdinalIgnoreCase);

    public int GetHashCode(MacApplication obj) =>
        HashCode.Combine(obj.SoftwareUni?.SoftwareName?.ToLowerInvariant(), (obj.Path ?? string.Empty).ToLowerInvariant());
}
