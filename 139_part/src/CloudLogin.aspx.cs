/*
 * Restricts the first-run cloud login page to first run by sending any later request to login.
 * During first run it exposes one stored cloud configuration's client name as SiteName for the
 * page to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models.Cloud;

public partial class Firstrun_CloudFirst_CloudLogin : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());
    public string SiteName;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(LS.General.PathPrefix() + "login.aspx");
        }

        List<CloudConfiguration> cloudConfigs = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfigurations("");
        // With no configurations SiteName stays null. With several, only the first one's client
        // name is used.
        SiteName = cloudConfigs.Count > 0 ? cloudConfigs.First().ClientName : null;
    }
}
