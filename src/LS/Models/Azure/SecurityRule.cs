using System;
using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>A rule of a network security group (tblAzureSecurityRule).</summary>
    public class SecurityRule
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Access { get; set; }
        public string Direction { get; set; }
        public int Priority { get; set; }
        public string Protocol { get; set; }
        public string RuleType { get; set; }
        public string SourceAddressPrefix { get; set; }
        public string SourcePortRange { get; set; }
        public string DestinationAddressPrefix { get; set; }
        public string DestinationPortRange { get; set; }
    }
}
