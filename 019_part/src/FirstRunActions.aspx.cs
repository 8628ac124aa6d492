/*
 * Runs the first-run actions handler for this request, but only while first run is still active;
 * otherwise it redirects to login.
 */
using System;
using LS;
using LS.Controllers;
using LS.CF;
using LS.DAL;

public partial class FirstRun_FirstRunActions : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(General.PathPrefix() + "login.aspx");
        }


        FirstRunActions.Load(sender, null);

    }

}
