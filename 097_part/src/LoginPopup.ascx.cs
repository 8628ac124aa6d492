/*
 * Exposes the current user's login popup, then has the user update it.
 */
using System;
using System.Web.SessionState;
using LS;
using LS.Models;
using LS.Models.Cloud.File;

public partial class MainMaster_LoginPopup : NoViewStatePage, IRequiresSessionState
{
    public LoginPopup LoginPopup { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        LoginPopup = LS.User.Current().LoginPopup;
        // Called only after the read, so LoginPopup is filled before the update runs.
        LS.User.Current().UpdateLoginPopup();
    }
}
