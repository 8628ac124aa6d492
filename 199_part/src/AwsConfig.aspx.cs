/*
 * Page whose load step checks the current user against the Monitor permission.
 */
using System;
using System.Web.UI;
using LS;
using LS.Enums;

public partial class Asset_AwsConfig : NoViewStatePage 
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Monitor);
    }
}
