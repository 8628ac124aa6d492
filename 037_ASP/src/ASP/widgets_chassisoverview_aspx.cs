/*
 * Renders an HTML widget that summarizes computers by chassis type, one floated entry per row,
 * each with an icon, a link to a filtered report and a count. The first instance records the
 * page's file dependency in static fields. FrameworkInitialize then builds the control tree, which
 * sets response options and registers the render delegate. Rendering disables caching, checks the
 * Reports permission, runs the "web50chassis" query and writes markup from its rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;

namespace ASP
{
    public class widgets_chassisoverview_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Only the first instance computes the dependency list; later instances reuse the shared
        /// array in __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        private static object @__fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode]
        public widgets_chassisoverview_aspx()
        {
            AppRelativeVirtualPath = "~/Widgets/ChassisOverview.aspx";
            if ((ASP.widgets_chassisoverview_aspx.@__initialized == false))
            {
                string[] @fileDependencies = new string[1];
                @fileDependencies[0] = "~/Widgets/ChassisOverview.aspx";
                ASP.widgets_chassisoverview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(@fileDependencies);
                ASP.widgets_chassisoverview_aspx.@__initialized = true;
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Returning false stops page event methods from being bound by name, so all output comes
        /// from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.widgets_chassisoverview_aspx @__ctrl)
        {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are turned off because the widget's output has no
            // form to post back.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // These three settings work together so browsers and proxies don't reuse a stale
            // summary; Expires of -1 marks the response as already expired.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            // The role check comes before the query, so the summary data is fetched only after it.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Reports);

            // The rows are read for their image, chassis, chassistype and Total columns.
            System.Data.DataTable chassisSummary = LS.DB.ExecuteObject("web50chassis", true);

__w.Write("\r\n<div class=\"dragbox-content\">\r\n    ");
// With no rows, only the empty dragbox-content div is written.
if ((chassisSummary.Rows.Count > 0))
{
    foreach (System.Data.DataRow chassisRow in chassisSummary.Rows)
    {
__w.Write("\r\n            <div style=\"float: left;padding-left:2px;padding-right:4px;\">\r\n                <img src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/");
__w.Write(HttpUtility.HtmlEncode(chassisRow["image"]));
__w.Write("\" width=\"10\" height=\"10\" />\r\n                ");
        // ToLowerInvariant makes the match case-insensitive, so "Not Scanned" also matches. That
        // row links with @chassis=0 and a fixed title instead of the row's values.
        if ((chassisRow["chassis"].ToString().ToLowerInvariant() == "not scanned"))
        {
__w.Write("<a href=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("Report/report.aspx?det=Web50GetChassis&amp;@chassis=0&amp;title=Computers with chassis not scanned\">Not scanned</a>");
        }
        else
        {
__w.Write("<a href=\"");
__w.Write(LS.General.PathPrefix());
// Each &amp; in the attribute value becomes a plain & in the URL the browser follows.
__w.Write("Report/report.aspx?det=Web50GetChassis&amp;@chassis=");
__w.Write(HttpUtility.HtmlEncode(chassisRow["chassistype"]));
__w.Write("&amp;title=Computers with chassis ");
// The chassis name is URL-encoded in the title parameter, so "Mini Tower" becomes "Mini+Tower".
// The link text uses HTML encoding instead.
__w.Write(HttpUtility.UrlEncode(chassisRow["chassis"].ToString()));
__w.Write("\">");
__w.Write(HttpUtility.HtmlEncode(chassisRow["chassis"]));
__w.Write("</a>\r\n                ");
        }
__w.Write(": <b>");
__w.Write(HttpUtility.HtmlEncode(chassisRow["Total"]));
__w.Write("</b>\r\n            </div>\r\n        ");
    }
}
__w.Write("\r\n</div>");
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_chassisoverview_aspx.@__fileDependencies);
            // ValidateInput turns on request validation, so dangerous-looking form, query or
            // cookie values raise an exception when they are read later.
            this.Request.ValidateInput();
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return -1225848638;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
