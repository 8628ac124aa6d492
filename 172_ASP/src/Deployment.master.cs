/*
 * Master page for the deployment pages. On each load it runs the current user's
 * WorkstationsOrSoftware role check, then has CF.DeploymentActions.Load fill all the public data
 * fields except ShareFilledIn through ref arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

using LS;
using CF = LS.CF;
using LS.Enums;
using LS.Models;
using LS.Models.Account;
using LS.Controllers;
using LS.Reporter;
using LS.Cache;

public class deployment_Deployment : System.Web.UI.MasterPage
{
    public DataTable stepTypes;
    public DataTable steps;
    public DataTable StepConditions;
    /// <summary>
    /// CurrentPackage and CurrentStep start as null and stay null unless Load assigns them. The
    /// other reference fields have no initializer and behave the same way.
    /// </summary>
    public DataRow CurrentPackage = null;
    public DataRow CurrentStep = null;
    public DataTable ConditionTypes;
    public Dictionary<int, DataTable> ConditionNames;
    public DataTable Software;
    public DataTable ScanServers;
    public bool ShareFilledIn = false;

    /// <summary>
    /// Starts at 0 and keeps that value if Load does not change it.
    /// </summary>
    public int licensedAssets = 0;
    public List<String> oss;

    protected ContentPlaceHolder HeadContent;
    protected ContentPlaceHolder MainContent;

    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;
    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The role check runs before any data is loaded.
        LS.User.Current().CheckRoleRedirect(Permission.WorkstationsOrSoftware);
        // Passing the fields by ref lets Load replace their values directly. Note that the
        // arguments list CurrentStep before CurrentPackage, the reverse of the field order.
        CF.DeploymentActions.Load(ref stepTypes, ref steps, ref StepConditions, ref CurrentStep, ref CurrentPackage,
            ref ConditionTypes, ref ConditionNames, ref Software, ref ScanServers, ref licensedAssets, ref oss);
    }
}
