using System.Collections.Generic;
using System.Linq;

namespace LS.Models.ViewModels.AutoUpdate
{
    /// <summary>The auto-update history: versions, newest first, and the servers that took part.</summary>
    public class AutoUpdateHistoryViewModel
    {
        public List<Models.AutoUpdate.AutoUpdateHistoryVersion> Versions { get; set; } = new List<Models.AutoUpdate.AutoUpdateHistoryVersion>();
        public List<string> Servers { get; set; } = new List<string>();
        public bool Any => Versions.Any();
    }
}
