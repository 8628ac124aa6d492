/*
 * Checks website access, then builds the view model through Useraspx.Load, passing the page
 * header.
 */
using System;
using System.Web.UI;
using LS;

public partial class user : NoViewStatePage
{
    public LS.Models.ViewModels.UserViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        ViewModel = LS.WS.Useraspx.Load(sender, e, Header);
    }
}
