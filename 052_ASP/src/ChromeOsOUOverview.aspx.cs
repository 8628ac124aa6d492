/*
 * Dashboard widget code-behind that, on load, checks DashboardAccess and reads the license from
 * the cache. Only when that license grants feature access does it fill Ous from ChromeOsController
 * and create a WidgetBuilder.
 */
using System;
using System.Collections.Generic;

public class Widgets_ChromeOsOUOverview : LS.BaseControl, System.Web.SessionState.IRequiresSessionState {
    public LS.Widgets.WidgetBuilder WidgetBuilder;
    public LS.License Licence;
    /// <summary>
    /// Starts as an empty list, so it stays empty rather than null when feature access is denied.
    /// WidgetBuilder stays null in that case.
    /// </summary>
    public List<LS.Models.WidgetBuilder.DisplayPrintItem> Ous = new List<LS.Models.WidgetBuilder.DisplayPrintItem>();

    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DashboardAccess);
        Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        if (Licence.HasAccessToFeatures()) {
            LS.Controllers.ChromeOs.ChromeOsController controller = new LS.Controllers.ChromeOs.ChromeOsController(new LS.DAL.ChromeOsRepository());
            Ous = controller.GetChromeOsOuListForWidget();
            WidgetBuilder = new LS.Widgets.WidgetBuilder();
        }
    }

    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
