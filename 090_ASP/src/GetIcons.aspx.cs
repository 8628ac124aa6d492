/*
 * Once the current user passes the website-access check, the whole request is handed to the shared
 * icon loader.
 */
using System;
using System.Drawing.Imaging;
using static LS.CF.GetIcons;

public partial class Configuration_GetIcons : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.CF.GetIcons.Load();
    }
}
