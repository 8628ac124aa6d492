/*
 * Each page load only runs the current user's website access check.
 */
using System;
using LS;

public partial class customdata_banner : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();
    }
}
