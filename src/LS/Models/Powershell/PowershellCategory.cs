namespace LS.Models.Powershell
{
    /// <summary>A category of PowerShell extra data: a menu entry of the extra data tab.</summary>
    public class PowershellCategory
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
