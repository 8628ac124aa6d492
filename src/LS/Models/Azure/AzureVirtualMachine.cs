using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>An Azure virtual machine as its scan stores it (tblAzureVirtualMachine), with its resource group and subnet.</summary>
    public class AzureVirtualMachine
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string VmId { get; set; }
        public string Size { get; set; }
        public string Region { get; set; }
        public int MaxDataDiskCount { get; set; }
        public int ResourceDiskSizeInMb { get; set; }
        public string Tags { get; set; }
        public Dictionary<string, string> TagsCollection => ResourceGroup.ParseTags(Tags);
        public ResourceGroup ResourceGroup { get; set; }
        public Subnet Subnet { get; set; }

        // the resource group section's machine list: its asset's name, operating system, cores and memory
        public string Name { get; set; }
        public string OsName { get; set; }
        public int? NumberOfCores { get; set; }
        public long? MemoryInMb { get; set; }

        // the overview widget's tree below the machine
        public int ResourceGroupId { get; set; }
        public List<NetworkInterface> NetworkInterfaces { get; set; } = new List<NetworkInterface>();
        public List<DataDisk> DataDisks { get; set; } = new List<DataDisk>();
        public List<VirtualMachineExtension> Extensions { get; set; } = new List<VirtualMachineExtension>();
    }
}
