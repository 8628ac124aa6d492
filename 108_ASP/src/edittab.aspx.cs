/*
 * Builds the edit-tab form. It passes the hidden tab id, the global checkbox, the name box and the
 * global-settings panel to LS.WS.TabActions.LoadEdit, which fills them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MiletraNew.Global_Bits;
using LS;
using LS.Enums;
using LS.Structures;

public partial class EditTab : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    /// <summary>
    /// Set only by LoadEdit, through the ref parameter.
    /// </summary>
    public int tabid;
    protected System.Web.UI.HtmlControls.HtmlInputText txtTabs;
    protected System.Web.UI.HtmlControls.HtmlGenericControl errorMsg2;
    protected System.Web.UI.WebControls.HiddenField txtTabID;
    protected System.Web.UI.WebControls.CheckBox isGlobal;
	protected System.Web.UI.WebControls.Panel globalConfig;

	protected void Page_Load(object sender, EventArgs e)
    {
        // errorMsg2 is not passed to LoadEdit.
        LS.WS.TabActions.LoadEdit(txtTabID, isGlobal, txtTabs, globalConfig, ref tabid);
    }
}
