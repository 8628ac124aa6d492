using System;
using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>A disk attached to a virtual machine at a LUN (tblAzureDisk.AzureVirtualMachineId).</summary>
    public class DataDisk
    {
        public int? Lun { get; set; }
        public Disk Disk { get; set; }
    }
}
