/*
 * Runs LS.WS.CompileCheck.Load on each request.
 */
using System;
using System.Web;
using System.Web.UI;

public partial class Compilecheck : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.CompileCheck.Load();
    }
}
