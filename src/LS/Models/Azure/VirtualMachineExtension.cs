using System;
using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>An extension installed on a virtual machine (tblAzureVirtualMachineExtension).</summary>
    public class VirtualMachineExtension
    {
        public string Name { get; set; }
        public string Publisher { get; set; }
        public string Type { get; set; }
        public string Version { get; set; }
        public string ProvisioningState { get; set; }
    }
}
