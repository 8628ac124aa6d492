using System.Collections.Generic;

namespace LS.Models.ViewModels.AzureAd
{
    /// <summary>The Entra ID devices widget (Widgets/AzureAdDevices.aspx): the scanned devices, how many are enabled, and both
    /// counted per type of the asset each device is.</summary>
    public class AzureAdDevicesViewModel
    {
        public int Total { get; set; }
        public int Enabled { get; set; }
        public List<AzureAdDeviceTypeAmount> PerAssetType { get; set; } = new List<AzureAdDeviceTypeAmount>();
    }

    public class AzureAdDeviceTypeAmount
    {
        public int AssetType { get; set; }
        public string AssetTypeName { get; set; }
        public string Icon { get; set; }
        public int Enabled { get; set; }
        public int Total { get; set; }
    }
}
