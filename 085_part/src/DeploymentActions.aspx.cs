/*
 * Deployment actions page: after the Deployment permission check it loads the same step,
 * condition, software and server data as the deployment master page. It then sets paging values
 * for the package list: a fixed page size, the total package count and the first package id.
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


    public partial class Deployment_DeploymentActions : LS.NoViewStatePage
    {
        /// <summary>
        /// This is a field initializer, so the license is read from cache when the page object is
        /// built, before Page_Load and its permission check run.
        /// </summary>
        public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.get_license);

        public DataTable stepTypes;
        public DataTable steps;
        public DataTable StepConditions;
        public DataRow CurrentPackage;
        public DataRow CurrentStep;
        public DataTable ConditionTypes;
        public Dictionary<int, DataTable> ConditionNames;
        public DataTable Software;
        public DataTable ScanServers;

        public int licensedAssets;
        public List<string> oss;
        public int MaxPackagesPerPage;
        public int TotalPackagesCount;
        /// <summary>
        /// Nullable, so a lookup that finds no first package can be held as null.
        /// </summary>
        public int? FirstPackageId;
        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Deployment);

            LS.CF.DeploymentActions.Load(ref stepTypes, ref steps, ref StepConditions, ref CurrentStep, ref CurrentPackage, ref ConditionTypes, ref ConditionNames, ref Software, ref ScanServers, ref licensedAssets, ref oss);

            MaxPackagesPerPage = 25;
            TotalPackagesCount = LS.CF.DeploymentActions.PackagesCount();
            FirstPackageId = LS.CF.DeploymentActions.GetFirstPackageId();
        }

    }
