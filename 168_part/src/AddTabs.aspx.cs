/*
 * On load, passes txtTabs, isGlobal and globalConfig to the shared LoadAdd routine.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using static LS.WS.TabActions;

public partial class AddTabs : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LoadAdd(txtTabs, isGlobal, globalConfig);
    }
}
