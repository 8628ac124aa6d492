namespace LS.Models.Azure
{
    /// <summary>An Azure virtual network (tblAzureNetwork).</summary>
    public class Network
    {
        public int Id { get; set; }
        public string Name { get; set; }

        // the resource group section (Asset/Azure/SummarySections/AzureResourceGroup.aspx)
        public string Region { get; set; }
        public bool IsDdosProtectionEnabled { get; set; }
        public bool IsVmProtectionEnabled { get; set; }
        public string Tags { get; set; }
        public System.Collections.Generic.Dictionary<string, string> TagsCollection => ResourceGroup.ParseTags(Tags);
        public System.Collections.Generic.List<Subnet> Subnets { get; set; } = new System.Collections.Generic.List<Subnet>();
    }
}
