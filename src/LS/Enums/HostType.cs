namespace LS.Enums
{
    /// <summary>Platform that hosts or manages an asset (tblAssets.HostTypeId).</summary>
    public enum HostType { VMware = 1, Intune = 2, IntuneDevice = Intune }
}
