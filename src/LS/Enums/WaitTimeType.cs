namespace LS.Enums
{
    /// <summary>Scan items the scanned item interval page names by their TsysWaittime.CFGname (upper case): the ones it keeps
    /// without change tracking.</summary>
    public enum WaitTimeType
    {
        OPTIONALFEATURE,
        OTHER,
        SCCMCOMPUTERSYSTEM,
    }
}
