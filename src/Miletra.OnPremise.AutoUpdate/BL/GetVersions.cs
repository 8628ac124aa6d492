// Missing product helpers (134), called by PrimaryVersionRegistration: the running build and a version string as a Version.
using System.Reflection;

namespace Miletra.OnPremise.AutoUpdate.BL;

public static class GetVersions
{
    /// <summary>The version of this running auto-update build.</summary>
    public static Version GetCurrentBuildNumber() => Assembly.GetExecutingAssembly().GetName().Version ?? new Version(0, 0);

    /// <summary>The version a string names; an unreadable string counts as 0.0.</summary>
    public static Version GetVersion(this string version) => Version.TryParse(version, out var v) ? v : new Version(0, 0);
}
