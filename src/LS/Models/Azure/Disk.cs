using System;
using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>A managed disk of a resource group (tblAzureDisk).</summary>
    public class Disk
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string OsType { get; set; }
        public int? DiskSizeGb { get; set; }
        public DateTime? TimeCreated { get; set; }
        public string CreationMethod { get; set; }
        public string StorageAccountType { get; set; }
        public string CreationSourceType { get; set; }
        public string Region { get; set; }
        public string Tags { get; set; }
        public Dictionary<string, string> TagsCollection => ResourceGroup.ParseTags(Tags);
    }
}
