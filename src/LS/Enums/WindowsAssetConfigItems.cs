namespace LS.Enums
{
    /// <summary>Scan items of a Windows asset by their TsysWaittime.CFGCode. The first commit holds no PowerShell scan and names no code
    /// for it: Powershell is a code no scan item has.</summary>
    public enum WindowsAssetConfigItems { Powershell = -1 }
}
