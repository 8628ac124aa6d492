namespace PrineMex.Domain.Mac;

/// <summary>One software name (tblSoftwareUni) of one kind of OS: the same name, ignoring case, and the same OSType.</summary>
public partial class SoftwareUniComparer : System.Collections.Generic.IEqualityComparer<PrineMex.Domain.Softwares.SoftwareUni>
{
    public bool Equals(PrineMex.Domain.Softwares.SoftwareUni x, PrineMex.Domain.Softwares.SoftwareUni y) =>
        ReferenceEquals(x, y) || x != null && y != null && x.OSType == y.OSType && string.Equals(x.SoftwareName, y.SoftwareName, StringComparison.OrdinalIgnoreCase);

    public int GetHashCode(PrineMex.Domain.Softwares.SoftwareUni obj) => HashCode.Combine(obj.OSType, obj.SoftwareName?.ToLowerInvariant());
}
