using System;
using System.Web;

namespace LS.CF
{
    /// <summary>The helpdesk setup actions (configuration/HelpdeskSetup/HelpdeskSetupActions.aspx) that are posted; its dialogs are the page's
    /// own. editsetting (field, type 2 checkbox "on"/"", 3 choice; value: JSON {field: value}) stores a helpdesk setting, as the knowledge
    /// base options page posts it (kbenabled, kbagentonly, kbsort …; see HelpdeskEmailActions.EditSetting).</summary>
    public static class HelpdeskSetupActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            if (context.Request.HttpMethod != "POST" || context.Request["action"] != "editsetting") return;
            var answer = HelpdeskEmailActions.EditSetting(context.Request);
            context.Response.Clear();
            context.Response.Write(answer);
            context.Response.End();
        }
    }
}
