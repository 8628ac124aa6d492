/*
 * Reads the current user's login popup for the page, and only then calls its update.
 */
using System;
using LS.Models;

public partial class MainMaster_LoginPopup : LS.NoViewStatePage
{
    public LoginPopup LoginPopup { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        LoginPopup = LS.User.Current().LoginPopup;
        LS.User.Current().UpdateLoginPopup();
    }
}
