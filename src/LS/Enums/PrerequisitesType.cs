namespace LS.Enums
{
    /// <summary>What Prerequisites/PrerequisitesCheck.aspx checks a scanning server for (type=, its number): credential-free device
    /// recognition (the check page names it ScanningPrereqs, the server options page AssetRadar) and warranty tracking.</summary>
    public enum PrerequisitesType
    {
        ScanningPrereqs,
        AssetRadar = ScanningPrereqs,
        DeviceWarranty,
    }
}
