/*
 * Loads the auto-update configuration for the maintenance-period form and gives the page a
 * Monday-first list of days to render.
 */
using System;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models.AutoUpdate;
using LS.CF;

public class configuration_AutoUpdate_AutoUpdateActions : NoViewStatePage
{
    protected HtmlForm frmAutoUpdateMaintenancePeriod;
    /// <summary>
    /// Monday first and Sunday last, unlike the enum's own order.
    /// </summary>
    public DayOfWeek[] Days = new[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };
    public AutoUpdateConfig AutoUpdateConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        AutoUpdateActions.Load(ref AutoUpdateConfig);
    }
}
