namespace LS.Enums
{
    /// <summary>The software filter of a Linux asset's software tab (softlinux.aspx?filter=): none given, all kinds, or the kind of
    /// installation (tblLinuxSoftware.Type holds the kind's value).</summary>
    public enum LinuxSoftwareFilterType { NoFilter, All, Packages, Flatpak, Snap, Unbundled }
}
