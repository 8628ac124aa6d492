/*
 * Builds the add-tab form: on every load it hands its tab-name text box, global checkbox and
 * global-settings panel to LS.WS.TabActions.LoadAdd, which does all of the work.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
// using MiletraNew.Global_Bits; (stands nowhere; the page uses nothing of it)
using LS;
using LS.Structures;

public partial class AddTabs : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected System.Web.UI.HtmlControls.HtmlInputText txtTabs;
    protected System.Web.UI.WebControls.CheckBox isGlobal;
	protected System.Web.UI.WebControls.Panel globalConfig;

	protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.TabActions.LoadAdd(txtTabs, isGlobal, globalConfig);
    }
}
