using System.Collections.Generic;

namespace LS.Models.Powershell
{
    /// <summary>A PowerShell script the asset page offers as extra data (Extradata.aspx): its category (menu entry and icon), its own icon
    /// and the values its last run on the asset returned.</summary>
    public class PowershellDefinition
    {
        public int PowershellDefinitionId { get; set; }
        public string Name { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryIcon { get; set; }
        public string GetIcon { get; set; }
        public List<PowershellResult> PowershellResults { get; set; } = new List<PowershellResult>();
    }
}
