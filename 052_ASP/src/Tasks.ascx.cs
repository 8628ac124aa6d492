/*
 * Page_Load checks agent access and exposes the current user's helpdesk cache only to users who
 * may work on tasks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;

public partial class Widgets_Tasks : LS.BaseControl
    {
        public LS.WS.Exclude.JsHelpdeskCache hdcache;

        protected void Page_Load(object sender, EventArgs e)
        {
            User.Current().CheckAgentRedirect();

            // Without the WorkOnTasks permission hdcache stays null.
            if (User.Current().IsInRole(LS.Enums.Permission.WorkOnTasks))
            {
                hdcache = User.Current().Cache;
            }
        }
    }
