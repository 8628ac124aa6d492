namespace LS.Enums
{
    /// <summary>Asset types the asset page's type-specific sections compare the page's <c>type</c> with (tblAssets.Assettype):
    /// a VMware host is type 18 (the scanning service's upgrade reads hosts as <c>Assettype = 18</c>), a vCenter 69, a medical (IoMT) device the passive scan found 248 (the IoMT section checks for it).</summary>
    public enum Asset
    {
        VmwareHost = 18,
        VmwareVCenter = 69,
        IomtSoftware = 248,
    }
}
