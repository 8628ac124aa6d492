/*
 * Master page for deployment pages: it checks the user's Deployment permission, then makes one
 * load call that fills its public tables, rows, asset count and list by reference. The deployment
 * actions page makes the same load call.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LS.Interfaces;
using LS.Models;
using LS.Models.ViewModels;
using LS.Models.Requests;


    public partial class deployment_Deployment : System.Web.UI.MasterPage
    {
        public DataTable stepTypes;
        public DataTable steps;
        public DataTable StepConditions;
        public DataRow CurrentPackage;
        public DataRow CurrentStep;
        public DataTable ConditionTypes;
        public Dictionary<int, DataTable> ConditionNames;
        public DataTable Software;
        public DataTable ScanServers;
        public bool ShareFilledIn;
        public int licensedAssets;
        public List<string> oss;
        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Deployment);

            // Arguments follow Load's parameter order, not field order. CurrentStep and
            // CurrentPackage are both DataRow, so swapping them would still compile but fill the
            // wrong fields.
            LS.CF.DeploymentActions.Load(ref stepTypes, ref steps, ref StepConditions, ref CurrentStep, ref CurrentPackage, ref ConditionTypes, ref ConditionNames, ref Software, ref ScanServers, ref licensedAssets, ref oss);
        }
    }
