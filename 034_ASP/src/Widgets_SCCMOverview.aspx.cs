/*
 * Runs the web access role check and passes AssetCounts to LS.Widgets.SCCMOverview.Load by ref.
 * AssetCounts is created empty, so it is non-null when handed over.
 */
using LS;
using Enums = LS.Enums; // the page's App_Code imports are lost
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Widgets_SCCMOverview : NoViewStatePage
{
    public Dictionary<String, int> AssetCounts = new Dictionary<String, int>();
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.LSWebAccess);
        LS.Widgets.SCCMOverview.Load(sender, e, ref AssetCounts);
    }
}
