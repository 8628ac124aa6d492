namespace PrineMex.Domain;

public partial class Asset
{
    /// <summary>A VESA (PNP) manufacturer id as a display's EDID gives it: three capital letters, e.g. "DEL".</summary>
    public static bool IsVesaManufacturerCode(string trimmed) => trimmed is { Length: 3 } && trimmed.All(c => c is >= 'A' and <= 'Z');

    /// <summary>The asset's key (tblAssets.AssetUnique) as the scans form it: a Windows computer's domain\name\site (its scans find it by
    /// that), else its MAC address (as the agent and Hyper-V saves key a device by it), else its IP address\site (the IP scan's).</summary>
    public string CreateAssetUnique()
    {
        var site = ServiceStart.ScanConfig.SiteId;
        if (Assettype == PrineMex.Utilities.BaseClasses.AssetTypes.Windows && !string.IsNullOrWhiteSpace(AssetName))
            return Domain + "\\" + AssetName + "\\" + site;
        if (!string.IsNullOrWhiteSpace(Mac))
            return Mac;
        if (!string.IsNullOrWhiteSpace(IPAddress))
            return IPAddress + "\\" + site;
        throw new InvalidOperationException($"Asset {Id} has no name, MAC or IP address to form its asset unique of");
    }
}

public partial class AssetMacAddress
{
    /// <summary>Whether the MAC is a switch's virtual interface (tblAssetMacAddress.IsSvi).</summary>
    public bool? IsSvi { get; set; }
}
