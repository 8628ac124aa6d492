namespace LS.Models.WaitTime
{
    /// <summary>A scan item of TsysWaittime as the scanned item interval page reads it: its name and whether its changes are
    /// tracked (Trackchanges).</summary>
    public class WaitTime
    {
        public int CfgCode { get; set; }
        public string CfgName { get; set; }
        public bool TrackChangesEnabled { get; set; }
    }
}
