/*
 * Renders a widget listing software publishers with a total per publisher, each linked to a report
 * of that publisher's software. The constructor records the single markup file as a dependency
 * once per type. FrameworkInitialize builds a tree with no child controls and installs the render
 * delegate. That delegate performs the permission check, runs one database query and writes one
 * table row per returned row.
 */
namespace ASP
{
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    /// <summary>
    /// Implementing IReadOnlySessionState gives the request read-only session access rather than
    /// full access.
    /// </summary>
    public class widgets_publisheroverview_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Shared across instances: the first constructor call builds the dependency list and later
        /// ones reuse it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_publisheroverview_aspx()
        {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/PublisherOverview.aspx";
            if ((ASP.widgets_publisheroverview_aspx.@__initialized == false))
            {
                dependencies = new string[1];
                dependencies[0] = "~/Widgets/PublisherOverview.aspx";
                ASP.widgets_publisheroverview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_publisheroverview_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Gives typed access to the request's profile by casting it to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false means methods are not bound to page events by name, so a method such as
        /// Page_Load would not be wired up automatically.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Exposes the running application object cast to global_asax; the cast throws if the
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// No child controls are added, so all output comes from the render delegate set at the
        /// end.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.widgets_publisheroverview_aspx @__ctrl)
        {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Reporting);
            // The publisher list is fetched at render time, after the Reporting check, so each
            // request runs the web50publisheroverview query.
            DataTable dsDrillDown = LS.DB.ExecuteObject("web50publisheroverview", true);
            
            @__w.Write("\r\n<div class=\"dragbox-content\">\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspac" +
                    "ing=\"0\">\r\n        ");
            
            foreach (System.Data.DataRow row in dsDrillDown.Rows)
            {
                
                @__w.Write("\r\n            <tr>\r\n               <td width=\"16\" align=\"left\" valign=\"top\" ><img " +
                        "src=\"images/vendor.png\" width=\"16\" height=\"16\" hspace=\"2\" /></td>\r\n      " +
                        "        <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:20" +
                        "0px;\"><a style=\"white-space:normal;\" href=\"");
                   @__w.Write(LS.General.PathPrefix());
                // The publisher name is URL-encoded twice into the link, once as the @publisher
                // filter and once in the report title, so names containing & or spaces survive as
                // single values.
                @__w.Write("Report/report.aspx?det=Web50FindSoftwareByPublisher&@publisher=");
                   @__w.Write(HttpUtility.UrlEncode(row["Softwarepublisher"].ToString()));
                @__w.Write("&title=Software by publisher ");
                   @__w.Write(HttpUtility.UrlEncode(row["Softwarepublisher"].ToString()));
                @__w.Write("\">");
                 // An empty publisher name shows Unknown as the link text, though the link still
                 // passes an empty filter.
                 if (row["Softwarepublisher"].ToString() != "") { 
                       @__w.Write(HttpUtility.HtmlEncode(row["Softwarepublisher"]));
                
                } else {
                
                  @__w.Write("Unknown");
                
                }
                @__w.Write("\r\n                </a></td>\r\n                <td align=\"right\" class=\"stip" +
                        "pel\">");
                   // Total is HTML-encoded as written, with no numeric formatting applied.
                   @__w.Write(HttpUtility.HtmlEncode(row["Total"]));
                @__w.Write("</td>\r\n      </tr>\r\n        ");
            }
            @__w.Write("\r\n    </table>\r\n</div>");
        }
        
        /// <summary>
        /// Builds the empty tree and installs rendering, registers the file dependency, then
        /// enables request validation for later reads of request data.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_publisheroverview_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant type identifier, the same for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return -991234705;
        }
        
        /// <summary>
        /// Defers to the standard Page request pipeline.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
