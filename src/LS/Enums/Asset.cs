namespace LS.Enums
{
    /// <summary>Asset types the asset page's type-specific sections compare the page's <c>type</c> with (tblAssets.Assettype):
    /// a VMware host is type 18 (the scanning service's upgrade reads hosts as <c>Assettype = 18</c>), a vCenter 69, a XenServer pool 71 and host 52 (the Citrix summary's other copy, 153, loads the pool for type 71 and the host for 52; the
    /// scanning service saves a pool as 71 and scans a host over the Xen Management API when its type is <c>AssetTypes.XenServer</c>), a medical (IoMT) device the passive scan found 248 (the IoMT section checks for it).</summary>
    public enum Asset
    {
        VmwareHost = 18,
        VmwareVCenter = 69,
        CitrixPool = 71,
        CitrixHost = 52,
        IomtSoftware = 248,
    }
}
