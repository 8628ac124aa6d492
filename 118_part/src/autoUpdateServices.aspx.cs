/*
 * Loads the auto-update services for the page to render, after a role check and a redirect to the
 * default page when auto-update is not shown.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Enums;
using LS.Models.AutoUpdate;
using LS.Controllers.AutoUpdate;

public class configuration_AutoUpdate_autoUpdateServices : NoViewStatePage
{
    public List<AutoUpdateService> Services = new List<AutoUpdateService>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);

        if (!General.ShowAutoUpdate())
        {
            // The one-argument Redirect ends the response, so the service list below is not
            // loaded.
            System.Web.HttpContext.Current.Response.Redirect(General.PathPrefix() + "Default.aspx");
        }

        Services = AutoUpdateServiceController.GetServices();
    }
}
