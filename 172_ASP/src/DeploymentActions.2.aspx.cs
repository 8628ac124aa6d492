/*
 * Prepares data for a deployment page according to the "action" request value, which selects one
 * branch of Page_Load. Package listing counts all packages and records the alphabetically first
 * one. Step add or edit, and step listing, fill the protected tables from DeploymentBLL for the
 * markup to render. Adding a package only reveals its form on the first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using LS.BLL;
using LS.CF;

public partial class Deployment_DeploymentActions : LS.CF.Page
{
    public int TotalPackagesCount { get; set; } = 0;
    /// <summary>
    /// Read-only page size; only exposed here, not used by the query logic.
    /// </summary>
    public int MaxPackagesPerPage { get; } = 25;
    public int? FirstPackageId { get; set; } = null;

    protected DataTable steps;
    protected DataTable StepConditions;
    protected DataTable[] ConditionNames;
    protected DataTable ConditionTypes;
    protected DataTable stepTypes;
    protected DataRow CurrentStep;
    protected DataRow CurrentPackage;
    protected string[] oss = new string[0];

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["action"] == "loadPackages")
        {
            var cmd = new DBCommand("SELECT COUNT(PackageID) AS PackageCount FROM DeploymentPackages	", DatabaseBLL.GetConn());
            DataTable dt = cmd.Execute().Tables[0];
            // COUNT returns an int, so the direct cast holds; with no packages it is 0.
            TotalPackagesCount = (int)dt.Rows[0]["PackageCount"];

            cmd = new DBCommand("SELECT TOP 1 PackageId FROM DeploymentPackages ORDER BY PackageName ASC", DatabaseBLL.GetConn());
            dt = cmd.Execute().Tables[0];

            // With an empty table FirstPackageId stays null.
            if (dt.Rows.Count > 0)
            {
                FirstPackageId = int.Parse(dt.Rows[0]["PackageId"].ToString());
            }
        }

        if (Request["action"] == "addStep" || Request["action"] == "editStep")
        {
            // Tables are filled only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                steps = DeploymentBLL.GetSteps(Request["id"]);

                if (Request["action"] == "editStep")
                {
                    // Rows.Find searches by the table's primary key and gives null when no step
                    // matches stepId.
                    CurrentStep = steps.Rows.Find(Request["stepId"]);
                    StepConditions = DeploymentBLL.GetConditionsPackageStep(Request["stepId"]) ;
                }
                else
                {
                    CurrentStep = null;
                    StepConditions = null;
                }
                stepTypes = DeploymentBLL.GetStepTypes(Request["id"]);
                // Five slots so condition kinds 1 to 4 can be indexed directly; slot 0 stays null.
                ConditionNames = new DataTable[5];
                ConditionNames[1] = DeploymentBLL.GetConditionNames(1);
                ConditionNames[2] = DeploymentBLL.GetConditionNames(2);
                ConditionNames[3] = DeploymentBLL.GetConditionNames(3);
                ConditionNames[4] = DeploymentBLL.GetConditionNames(4);
                ConditionTypes = DeploymentBLL.GetConditionTypes();
            }
        }
        else if (Request["action"] == "addPackage" && !IsPostBack)
        {
            addpackagefrm.Visible = true;
        }
        else if (Request["action"] == "getSteps" && Request["id"] != "")
        {
            // The package lookup gates the steps; an unknown id leaves steps and CurrentPackage
            // null.
            if (DeploymentBLL.GetPackageDetails(Request["id"]) != null)
            {
                steps = DeploymentBLL.GetSteps(Request["id"]);
                CurrentPackage = DeploymentBLL.GetPackageDetails(Request["id"]);
            }
            else
            {
                steps = null;
                CurrentPackage = null;
            }

            // Step types and condition lists load whether or not the package exists.
            stepTypes = DeploymentBLL.GetStepTypes(Request["id"]);
            ConditionNames = new DataTable[5];
            ConditionNames[1] = DeploymentBLL.GetConditionNames(1);
            ConditionNames[2] = DeploymentBLL.GetConditionNames(2);
            ConditionNames[3] = DeploymentBLL.GetConditionNames(3);
            ConditionNames[4] = DeploymentBLL.GetConditionNames(4);
            ConditionTypes = DeploymentBLL.GetConditionTypes();
        }
    }
}
