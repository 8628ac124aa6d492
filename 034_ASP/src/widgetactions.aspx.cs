using LS;
using Enums = LS.Enums; // the LS namespace the code names by its last part
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Widgets_widgetactions : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Every action in this page requires the web access permission, which is checked before
        // any work is done.
        User.Current().CheckRoleRedirect(Enums.Permission.LSWebAccess);
        LS.Widgets.WidgetActions.Load();
    }
}
