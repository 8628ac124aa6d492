namespace LS.Models.Powershell
{
    /// <summary>One value a PowerShell script returned: the record it belongs to (RowIndex, from 1) and its property's name.</summary>
    public class PowershellResult
    {
        public int RowIndex { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
