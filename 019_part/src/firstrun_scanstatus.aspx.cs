/*
 * Reports first-run scan progress, also admitting sessions that finished first run within the last
 * 15 minutes; others go to Assets. FirstRunScan.Load fills the three status fields by reference.
 */
using System;
using System.Web.UI;
using LS;
using LS.WS;
using LS.Controllers;
using LS.Utility;
using LS.Models.ViewModels;
using LS.DAL;

public partial class firstrun_scanstatus : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    public bool Inprogress = false;
    public int Placeinqueue = 0;
    public bool Serverdown = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ConfigController.IsFirstRun() && !JustFinishedFirstRun())
        {
            Response.Redirect(General.PathPrefix() + "Assets.aspx");
        }

        General.CheckWebsiteAccess();
        FirstRunScan.Load(sender, e, ref Inprogress, ref Placeinqueue, ref Serverdown);

    }

	/// <summary>
	/// True only when the session holds a DateTime finish time no older than 15 minutes; a missing
	/// or non-DateTime value gives false. E.g. finishing 10 minutes ago passes the cutoff.
	/// </summary>
	private bool JustFinishedFirstRun()
	{
		const int recentlyFinishedTimeLimitInMinutes = 15;
		var now = DateTime.Now;
		var recentlyFinishedBars = now.AddMinutes(-recentlyFinishedTimeLimitInMinutes);

		var firstRunFinishTimeSessionObject = Session[SessionProperties.FirstRunFinishTime];
		if (firstRunFinishTimeSessionObject is DateTime)
		{
			var firstRunFinishTime = (DateTime)firstRunFinishTimeSessionObject;
			return firstRunFinishTime >= recentlyFinishedBars;
		}
		return false;

	}
}
