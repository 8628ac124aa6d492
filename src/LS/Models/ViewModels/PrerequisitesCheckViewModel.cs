using System.Collections.Generic;
using LS.Enums;

namespace LS.Models.ViewModels
{
    /// <summary>The prerequisites dialog (Prerequisites/PrerequisitesCheck.aspx): the server asked to take a job over, the server that
    /// does it now (empty when none), whether the opt-in disclaimer comes first, and the checks listed.</summary>
    public class PrerequisitesCheckViewModel
    {
        public string ServerName { get; set; }
        public string CurrentServer { get; set; }
        public PrerequisitesType Type { get; set; }
        public bool HasPreCheck { get; set; }
        public List<PrerequisiteObject> PrerequisitesList { get; set; } = new List<PrerequisiteObject>();
    }
}
