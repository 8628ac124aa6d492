using System;
using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>A network security group of a resource group (tblAzureNetworkSecurityGroup) with its rules.</summary>
    public class NetworkSecurityGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Region { get; set; }
        public string Tags { get; set; }
        public List<SecurityRule> SecurityRules { get; set; } = new List<SecurityRule>();
        public Dictionary<string, string> TagsCollection => ResourceGroup.ParseTags(Tags);
    }
}
