using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models.Azure
{
    /// <summary>An Azure resource group as its scan stores it (tblAzureResourceGroup; the group is an asset of its own).</summary>
    public class ResourceGroup
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string SubscriptionId { get; set; }
        public string Region { get; set; }
        /// <summary>The tags as stored: a JSON object of name and value.</summary>
        public string Tags { get; set; }
        public Dictionary<string, string> TagsCollection => ParseTags(Tags);
        // the overview widget's tree below the group
        public List<AzureVirtualMachine> VirtualMachines { get; set; } = new List<AzureVirtualMachine>();
        public List<Network> Networks { get; set; } = new List<Network>();
        public List<Disk> Disks { get; set; } = new List<Disk>();
        public List<NetworkSecurityGroup> NetworkSecurityGroups { get; set; } = new List<NetworkSecurityGroup>();

        internal static Dictionary<string, string> ParseTags(string json) =>
            string.IsNullOrWhiteSpace(json) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
    }
}
