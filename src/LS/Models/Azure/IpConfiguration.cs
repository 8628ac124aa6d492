using System;
using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>An IP configuration of a network interface (tblAzureIpConfiguration).</summary>
    public class IpConfiguration
    {
        public string Name { get; set; }
        public bool IsPrimary { get; set; }
        public string PrivateIpAddress { get; set; }
        public string PrivateIpAddressVersion { get; set; }
        public string PrivateIpAllocationMethod { get; set; }
        public string PublicIpAddress { get; set; }
        public string PublicIpAddressVersion { get; set; }
        public string PublicIpAllocationMethod { get; set; }
        public string Fqdn { get; set; }
        public string ReverseFqdn { get; set; }
        public string LeafDomainLabel { get; set; }
        public int? IdleTimeoutInMinutes { get; set; }
        public bool HasAssignedLoadBalancer { get; set; }
    }
}
