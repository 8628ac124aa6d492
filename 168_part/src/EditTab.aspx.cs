/*
 * On load, passes txtTabID, isGlobal, txtTabs and globalConfig to LoadEdit, which sets tabid by
 * reference.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using static LS.WS.TabActions;

public partial class EditTab : LS.NoViewStatePage
{
    public int tabid;

    protected void Page_Load(object sender, EventArgs e)
    {
        LoadEdit(txtTabID, isGlobal, txtTabs, globalConfig, ref tabid);
    }
}
