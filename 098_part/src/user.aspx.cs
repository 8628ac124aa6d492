/*
 * Runs the site-wide access check, then builds ViewModel through WS.Useraspx.Load, passing it the
 * page header control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using System.Web.Security;
using UIHelpers;
using Resources;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using LS.Models.ViewModels;
using LS.Models.StaticModels;

public partial class user : NoViewStatePage
{
    public UserViewModel ViewModel;

    /// <summary>
    /// Page load event handler, first load stuff
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();

        ViewModel = WS.Useraspx.Load(sender, e, this.Page.Header);
    }
}
