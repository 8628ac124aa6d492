namespace LS.Enums
{
    /// <summary>What Prerequisites/PrerequisitesCheck.aspx checks a scanning server for (type=, its number): scanning in general,
    /// Asset Radar (credential-free device recognition), warranty tracking.</summary>
    public enum PrerequisitesType
    {
        ScanningPrereqs,
        AssetRadar,
        DeviceWarranty,
    }
}
