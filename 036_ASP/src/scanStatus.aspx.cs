/*
 * Reports first-run scan state: after the website access check, LS.WS.FirstRunScan.Load fills
 * Inprogress, Placeinqueue and Serverdown through ref; after first run it redirects to
 * Assets.aspx, not login.
 */
using System;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;
using LS.Models;

public partial class firstrun_scanstatus : NoViewStatePage {
    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;

    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            Response.Redirect(General.PathPrefix() + "Assets.aspx");
        }
        General.CheckWebsiteAccess();
        LS.WS.FirstRunScan.Load(sender, e, ref Inprogress, ref Placeinqueue, ref Serverdown);
    }

}
