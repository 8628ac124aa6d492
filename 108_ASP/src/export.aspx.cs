using System;
using System.Web;
using System.Web.UI;
// using MiletraNew.Global_Bits; (stands nowhere; the page uses nothing of it)

public partial class export : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The role check runs before the export work, so a user without tech view rights is redirected
    /// before any export runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.CF_CanViewTech);
        LS.CF.ExportActions.Load();
    }
}
