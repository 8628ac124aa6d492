/*
 * Code-behind for the deployment schedule page. Page_Load runs the WorkstationsOrSoftware role
 * check, then hands fifteen fields to CF.DeploymentSchedules.Load by ref. These cover schedules,
 * configs, packages, asset groups, reports, assets, settings, execution times, scanning servers
 * and the licensed asset count. Form1 and license are not passed to Load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

using LS;
using CF = LS.CF;
using LS.Enums;
using LS.Controllers;
using LS.Models;
using LS.Cache;
using LS.Reporter;
using LS.Cache.Products;
using LS.Cache.Products.Assets;
using LS.Cache.Products.Filters;
using LS.Cache.Products.Inventory;
using LS.Cache.Products.Shared;
using LS.Cache.Products.Reports;
using LS.Cache.Products.Alerts;

public class deployment_ScheduleActions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected HtmlForm Form1;
    public DataTable Schedules;
    public DataRow CurrentSchedule;
    public DataTable Configs;
    public DataRow CurrentConfig;
    public DataTable Packages;
    public DataTable AssetGroups;
    public DataTable Reports;
    public DataTable Assets;
    public DataTable SelectedAsset;
    /// <summary>
    /// Maps integer keys to lists of strings, filled by Load.
    /// </summary>
    public Dictionary<int, List<string>> SelectedAssets;
    public DataRow Settings;
    /// <summary>
    /// Executions and Execution both map string keys to DateTime values, and Load fills each one
    /// separately.
    /// </summary>
    public Dictionary<string, DateTime> Executions;
    public Dictionary<string, DateTime> Execution;
    public DataTable ScanningServers;
    /// <summary>
    /// Read from the cache and cast when the page is constructed, not through Load, so it holds its
    /// value before Page_Load runs. A cached object of another type makes the cast throw.
    /// </summary>
    public License license = (License)CacheController.GetFromCache(CacheItem.LSLicense);
    /// <summary>
    /// Starts at 0 and keeps that value if Load does not change it.
    /// </summary>
    public int licensedAssets = 0;

    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;
    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.WorkstationsOrSoftware);
        // The argument order differs from the field order: Configs comes before CurrentSchedule,
        // and CurrentConfig follows CurrentSchedule.
        CF.DeploymentSchedules.Load(ref Schedules, ref Configs, ref CurrentSchedule, ref CurrentConfig, ref Packages,
            ref AssetGroups, ref Reports, ref Assets, ref SelectedAsset, ref SelectedAssets, ref Settings, ref Executions, 
            ref Execution, ref ScanningServers, ref licensedAssets);
    }
}
