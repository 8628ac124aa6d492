/*
 * User page that checks website access, then builds its view model with WS.Useraspx.Load.
 */
using System;
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.Models.ViewModels;

public partial class user : NoViewStatePage
{
    public UserViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        ViewModel = WS.Useraspx.Load(sender, e, Page.Header);
    }
}
