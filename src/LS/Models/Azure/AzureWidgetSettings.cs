// The Azure overview widget's settings (Widgets/AzureOverview.aspx), kept in the widget's state: which levels of the tree show,
// whether it starts expanded, and its height in pixels (0: auto). Without a saved state everything shows, expanded.
namespace LS.Models.Azure
{
    public class AzureWidgetSettings
    {
        public bool DefaultExpanded { get; set; } = true;
        public int Height { get; set; }
        public bool ShowExtension { get; set; } = true;
        public bool ShowNetwork { get; set; } = true;
        public bool ShowNetworkInterface { get; set; } = true;
        public bool ShowResourceGroup { get; set; } = true;
        public bool ShowResourceGroupDisk { get; set; } = true;
        public bool ShowSecurityGroup { get; set; } = true;
        public bool ShowSubscription { get; set; } = true;
        public bool ShowVirtualMachine { get; set; } = true;
        public bool ShowVirtualMachineDisk { get; set; } = true;
        public bool ShowSecurityRule { get; set; } = true;
        public bool ShowSubnet { get; set; } = true;
    }
}
