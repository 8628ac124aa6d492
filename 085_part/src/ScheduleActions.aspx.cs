/*
 * Deployment schedule page: it reads the license from cache when the page is built and checks the
 * Deployment permission. Then one load call fills by reference the schedule, config, package,
 * asset, report, execution and scanning-server data the page exposes.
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


    public partial class deployment_ScheduleActions : LS.NoViewStatePage
    {
        public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.get_license);

        public DataTable Schedules;
        public DataRow CurrentSchedule;
        public DataTable Configs;
        public DataRow CurrentConfig;
        public DataTable Packages;
        public DataTable AssetGroups;

        public DataTable Reports;
        public DataTable Assets;
        public DataTable SelectedAsset;
        public Dictionary<int, List<string>> SelectedAssets;
        public DataRow Settings;
        public Dictionary<string, DateTime> Executions;
        public Dictionary<string, DateTime> Execution;
        public DataTable ScanningServers;

        public int licensedAssets;
        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Deployment);

            // Arguments follow Load's parameter order: both DataTables come before both current
            // DataRows. Executions and Execution share a type, so swapping either pair would
            // compile but fill the wrong field.
            LS.CF.DeploymentSchedules.Load(ref Schedules, ref Configs, ref CurrentSchedule, ref CurrentConfig, ref Packages, ref AssetGroups, ref Reports, ref Assets, ref SelectedAsset, ref SelectedAssets, ref Settings, ref Executions, ref Execution, ref ScanningServers, ref licensedAssets);
        }
    }
