/*
 * Code-behind for the deployment actions page. Page_Load runs the WorkstationsOrSoftware role
 * check and fills the step, condition, software and scan server fields through
 * CF.DeploymentActions.Load. It then sets the package paging values.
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

public class Deployment_DeploymentActions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected HtmlForm stepFrm;
    protected HtmlForm addpackagefrm;
    public DataTable stepTypes;
    public DataTable steps;
    public DataTable StepConditions;
    public DataRow CurrentPackage = null;
    public DataRow CurrentStep = null;
    public DataTable ConditionTypes;
    public Dictionary<int, DataTable> ConditionNames;
    public DataTable Software;
    public DataTable ScanServers;
    /// <summary>
    /// Read from the cache and cast when the page instance is constructed, before Page_Load runs. A
    /// cached object of another type makes the cast throw, and a null result stays null.
    /// </summary>
    public License license = (License)CacheController.GetFromCache(CacheItem.LSLicense);
    public int  licensedAssets = 0;
    public List<String> oss;

    /// <summary>
    /// Page size for the package list, set to 25 on every load.
    /// </summary>
    public int MaxPackagesPerPage;
    public int TotalPackagesCount;
    /// <summary>
    /// Nullable, so it can hold a null result from GetFirstPackageId.
    /// </summary>
    public int? FirstPackageId;

    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;
    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.WorkstationsOrSoftware);
        CF.DeploymentActions.Load(ref stepTypes, ref steps, ref StepConditions, ref CurrentStep, ref CurrentPackage,
            ref ConditionTypes, ref ConditionNames, ref Software, ref ScanServers, ref licensedAssets, ref oss);
        // Set after Load. The count and the first package id come from two separate calls.
        MaxPackagesPerPage = 25;
        TotalPackagesCount = CF.DeploymentActions.PackagesCount();
        FirstPackageId = CF.DeploymentActions.GetFirstPackageId();
    }
}
