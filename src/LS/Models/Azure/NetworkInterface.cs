using System;
using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>A network interface of a resource group, attached to a virtual machine or not (tblAzureNetworkInterface), with its IP configurations.</summary>
    public class NetworkInterface
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Region { get; set; }
        public string MacAddress { get; set; }
        public bool IsPrimaryNetworkInterface { get; set; }
        public bool IsAcceleratedNetworkingEnabled { get; set; }
        public bool IsIpForwardingEnabled { get; set; }
        public string AppliedDnsServers { get; set; }
        public string DnsServers { get; set; }
        public string InternalDnsNameLabel { get; set; }
        public string InternalDomainNameSuffix { get; set; }
        public string InternalFqdn { get; set; }
        public string Tags { get; set; }
        public List<IpConfiguration> IpConfigurations { get; set; } = new List<IpConfiguration>();
        public Dictionary<string, string> TagsCollection => ResourceGroup.ParseTags(Tags);
    }
}
