using System.Collections.Generic;

namespace LS.Models.ViewModels.AutoUpdate
{
    /// <summary>What the auto-update page (configuration/AutoUpdate/Default.aspx) shows.</summary>
    public class AutoUpdateViewModel
    {
        public Models.AutoUpdate.AutoUpdateConfig AutoUpdateConfig { get; set; }
        /// <summary>The servers running the AutoUpdate service (the primary server is one of them).</summary>
        public List<string> Servers { get; set; } = new List<string>();
        /// <summary>The database fails the auto-update's version requirement, so auto-update is off.</summary>
        public bool VersionCheckFail { get; set; }
        /// <summary>The database login may not create databases (SQL Server's dbcreator role).</summary>
        public bool ShowDbCreatorWarning { get; set; }
        /// <summary>The database login lacks SQL Server's VIEW SERVER STATE.</summary>
        public bool ShowViewServerStateWarning { get; set; }
        /// <summary>No update was found, or one is being checked for or installed.</summary>
        public bool DisableTriggerAutoUpdateButton { get; set; }
    }
}
