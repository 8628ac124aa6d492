namespace LS.Enums
{
    /// <summary>How the scanning service treats one scan item (TsysWaittime.Mode): scanned every Waitdays days, or left out.</summary>
    public enum ScanItemMode
    {
        Enabled = 0,
        Ignore = 1,
        // WR-2: as the scanning service names it
        Disabled = Ignore,
        // WR-2c: as the extra data tab names it
        DontScan = Ignore,
    }
}
