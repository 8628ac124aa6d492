/*
 * Serves ExportFile.aspx as a page with no markup of its own, whose only output comes from one
 * render delegate. Building the control tree sets UTF-8 response encoding, turns off view state
 * and event validation, initializes culture, and installs that delegate. At render time the
 * delegate passes the access permission to the current user's CheckRoleRedirect and then hands the
 * "type" request value to LS.General.ExportFile. Static fields hold the page's file dependency
 * list, computed by the first instance constructed, and FrameworkInitialize builds the tree before
 * registering those dependencies and enabling input validation.
 */
namespace ASP {
    #line 1 ""





using System.Data.SqlClient;



using System.Web;

using System.Web.SessionState;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.HtmlControls;

using System.Web.UI.WebControls;


using System.Xml.Xsl;


using Miletra.FeatureToggles;

using System.Xml.Serialization;




using System.Web.Configuration;


using System.Security.Cryptography;


using System.Net.Mail;

using System.Security.Principal;

using LS;

using Microsoft.AspNet.FriendlyUrls;

using Resources;

using Highsoft.Web.Mvc.Charts;

using WebGrease.Css.Extensions;

using System.Net.Http;

using System.Net.Http.Headers;

    
    #line default
    #line hidden
    
    #line 1 "C:\Program Files (x86)\Miletra\Miletra\ExportFile.aspx"
    public class exportfile_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Shared by all instances; once true, later constructors reuse the stored dependency list
        /// instead of rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public exportfile_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/ExportFile.aspx";
            if ((global::ASP.exportfile_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/ExportFile.aspx";
                global::ASP.exportfile_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.exportfile_aspx.@__initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// With false, handlers such as Page_Load are not wired by name, so only the overrides and
        /// the render delegate run.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.exportfile_aspx @__ctrl) {
            
            #line 1 "C:\Program Files (x86)\Miletra\Miletra\ExportFile.aspx"
            
            #line default
            #line hidden
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.@InitializeCulture();
            // Rendering calls this delegate instead of child controls, so the export runs during
            // the render phase.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control @parameterContainer) {
            // Runs before the export so the export is reached only after this check returns.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AllowAccessToMiletra);
            // Request["type"] looks in the query string, form, cookies and server variables, and
            // is null when absent; it is passed on unchanged.
            LS.General.ExportFile(Request["type"]);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.exportfile_aspx.@__fileDependencies);
            // Request values are validated when they are read, which covers the "type" lookup
            // during rendering.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 5381;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
