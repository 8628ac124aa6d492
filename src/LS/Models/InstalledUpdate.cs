using System;

namespace LS.Models
{
    /// <summary>An update Windows reports as installed in its reliability records (tblReliabilityRecord, named by tblReliabilityRecordUni):
    /// the KB number its product name carries, the product, the record's source and user, and when it was installed.</summary>
    public class InstalledUpdate
    {
        public string Kb { get; set; }
        public string ProductName { get; set; }
        public string SourceName { get; set; }
        public string User { get; set; }
        public DateTime InstalledOn { get; set; }
    }
}
