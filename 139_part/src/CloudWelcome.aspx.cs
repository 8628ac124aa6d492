/*
 * Keeps the first-run cloud welcome page open only while first run lasts, and redirects any other
 * request to the prefixed login page.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using System;
using System.Web;

public partial class Firstrun_CloudFirst_CloudWelcome : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(LS.General.PathPrefix() + "login.aspx");
        }
    }
}
