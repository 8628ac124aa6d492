namespace PrineMex.Domain.MsStore;

/// <summary>An installed program of a Windows asset (tblSoftware) with its name and publisher (tblSoftwareUni).</summary>
public partial class Software
{
    /// <summary>Whether the property (of type T) differs between this stored row and the scanned one.</summary>
    public bool HasPropertyChanged<T>(Software softwareFromScan, string arg1)
    {
        var property = typeof(Software).GetProperty(arg1)!;
        return !EqualityComparer<T>.Default.Equals((T)property.GetValue(this), (T)property.GetValue(softwareFromScan));
    }

    public void SetInstallDate(DateTime? installDate) => InstallDate = installDate;
}

/// <summary>The same program on an asset: the same name (in any case when asked) for the same user scope (machine or current user).</summary>
public partial class SoftwareComparer : IEqualityComparer<Software>
{
    private readonly StringComparer names;

    public SoftwareComparer(bool arg0) => names = arg0 ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;

    public bool Equals(Software x, Software y) =>
        ReferenceEquals(x, y) || (x != null && y != null && names.Equals(x.SoftwareUni?.SoftwareName ?? "", y.SoftwareUni?.SoftwareName ?? "")
                                  && (x.CurrentUser ?? false) == (y.CurrentUser ?? false));

    public int GetHashCode(Software obj) => HashCode.Combine(names.GetHashCode(obj.SoftwareUni?.SoftwareName ?? ""), obj.CurrentUser ?? false);
}

public static partial class InstallEvidence
{
    /// <summary>The file that shows a program is installed: the DisplayIcon's file (its ",index" and quotes dropped), else the program an
    /// UninstallString runs (quoted, or up to its ".exe"); null when neither names a file (e.g. an msiexec call).</summary>
    public static string ResolveProbeFile(string arg0, object arg1)
    {
        var text = (arg0 ?? arg1?.ToString())?.Trim();
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        string path;
        if (text.StartsWith('"'))
        {
            var end = text.IndexOf('"', 1);
            path = end > 0 ? text.Substring(1, end - 1) : text.Trim('"');
        }
        else if (arg0 != null)
        {
            var comma = text.LastIndexOf(',');
            path = comma > 0 && int.TryParse(text.Substring(comma + 1).Trim(), out _) ? text.Substring(0, comma) : text;
        }
        else
        {
            var exe = text.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            path = exe > 0 ? text.Substring(0, exe + 4) : text;
        }
        return path.Contains('\\') && !path.EndsWith("msiexec.exe", StringComparison.OrdinalIgnoreCase) ? path.Trim() : null;
    }
}

public static partial class SoftwareOrphanDetector
{
    /// <summary>An entry to validate that is no Windows Installer product and whose install file is known not to exist any more.</summary>
    public static bool ShouldDropAsOrphan(bool arg0, bool windowsInstaller, string installFilePath, Func<dynamic, dynamic> arg3) =>
        arg0 && !windowsInstaller && !string.IsNullOrEmpty(installFilePath) && (ExistenceState)arg3(installFilePath) == ExistenceState.NotFound;
}
