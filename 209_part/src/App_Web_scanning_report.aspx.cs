/*
 * Page code-behind that, on each load, checks the current user against the ViewReports permission,
 * then fills a public report view model from a shared report-loading call that receives the page's
 * own load event arguments.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Web.Profile;
using System.Web.Security;
using System.Web.Caching;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using LS;
using LS.Data;
using LS.Enums;
using LSI.Core.Deployments;
using LS.Models.Input;
using LS.Models.Output;
using LS.Models.ViewModels;
using LS.Models.Entity;
using LS.Models.Bases;
using LS.ViewModels;
using LS.Js.ViewModels;
using LS.Controllers;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
/// The read-only session marker gives this page session data without taking the session write lock.
/// </summary>
public class reporttest : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState {
        
        public LS.Models.ViewModels.ReportLoadViewModel ViewModel;
        
        protected void Page_Load(object sender, System.EventArgs e) {
            // Runs first, so the report loads only after this check returns.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewReports);
            ViewModel = LS.WS.Reportaspx.Report_Load(sender, e);
        }
    }
