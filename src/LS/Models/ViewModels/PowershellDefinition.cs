namespace LS.Models.ViewModels
{
    /// <summary>A PowerShell script the asset page offers to run on the asset.</summary>
    public class PowershellDefinition
    {
        public string Name { get; set; }
        public int CategoryId { get; set; }
        public string GetIcon { get; set; }
    }
}
