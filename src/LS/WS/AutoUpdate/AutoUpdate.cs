using System;
using System.Data;
using System.Linq;
using LS.Controllers.AutoUpdate;

namespace LS.WS.AutoUpdate
{
    /// <summary>The auto-update page (configuration/AutoUpdate/Default.aspx): the settings, the AutoUpdate servers, whether an update can be started.</summary>
    public static class AutoUpdate
    {
        public static Models.ViewModels.AutoUpdate.AutoUpdateViewModel Load()
        {
            User.Current().CheckRoleRedirect(Enums.Permission.AutoUpdateActions);
            var config = AutoUpdateConfigController.Get();
            var found = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAutoUpdateVersion")) > 0;
            return new Models.ViewModels.AutoUpdate.AutoUpdateViewModel
            {
                AutoUpdateConfig = config,
                Servers = DB.ExecuteDataset("SELECT ServerName FROM tsysAutoUpdateService ORDER BY ServerName").Rows.Cast<DataRow>().Select(r => (string)r["ServerName"]).ToList(),
                DisableTriggerAutoUpdateButton = !found || config.DisableTriggerCheckUpdatesButton,
            };
        }
    }
}
