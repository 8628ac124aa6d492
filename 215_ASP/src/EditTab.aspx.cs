/*
 * Page that, on each load, passes its tab-editing controls to LS.WS.TabActions.LoadEdit; the ref
 * argument lets that call write tabid back onto the page.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

public partial class EditTab : LS.NoViewStatePage
{
    protected HtmlInputText txtTabs;
    protected HtmlGenericControl errorMsg2;
    protected HiddenField txtTabID;
    protected CheckBox isGlobal;
    protected Panel globalConfig;
    protected HtmlForm form1;
    public int tabid;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.TabActions.LoadEdit(txtTabID, isGlobal, txtTabs, globalConfig, ref tabid);
    }
}
