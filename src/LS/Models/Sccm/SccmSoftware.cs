namespace LS.Models.Sccm
{
    /// <summary>A program SCCM reports installed on an SCCM asset (tblSccmSoftware).</summary>
    public class SccmSoftware
    {
        public string Name { get; set; }
        public string Publisher { get; set; }
        public string Version { get; set; }
    }
}
