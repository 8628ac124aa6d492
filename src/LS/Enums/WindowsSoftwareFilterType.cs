namespace LS.Enums
{
    /// <summary>The software filter of a Windows asset's software tab (softcomp.aspx?filter=): all programs, the desktop programs only,
    /// or the Microsoft Store apps only (tblSoftware.MsStore).</summary>
    public enum WindowsSoftwareFilterType { All, DesktopApps, StoreApps }
}
