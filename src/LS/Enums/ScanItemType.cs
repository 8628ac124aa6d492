namespace LS.Enums
{
    /// <summary>Scan items by their code (TsysWaittime.CFGCode, tsysLastscan.CFGcode) as the scanning service numbers them.</summary>
    public enum ScanItemType
    {
        Exchange = 82,
    }
}
