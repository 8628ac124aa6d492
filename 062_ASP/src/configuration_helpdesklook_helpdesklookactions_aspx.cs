/*
 * Serves the logo-upload dialog for the helpdesk look settings: a multipart form with a file
 * picker and an Upload button, placed inside a body coloured for the current user's dark-mode
 * setting. BuildControlTree creates frmUploadLogo, which in turn creates FileLogo and then btnOK,
 * and each builder stores its control in the inherited field. The render delegates then write
 * markup around the children by their index. The page-level renderer writes the form only on a
 * non-postback request whose action parameter is "hdlogo", and writes nothing otherwise. The form
 * also shows any error query value, HTML-encoded, and a CSRF token.
 */
namespace ASP {
    using System.Diagnostics;
    using System.IO;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    /// <summary>
    /// The page class wires the upload form into the fields FileLogo, btnOK and frmUploadLogo that
    /// it inherits from configuration_HelpdeskLook_HelpdeskLookActions.
    /// </summary>
    public class configuration_helpdesklook_helpdesklookactions_aspx : global::configuration_HelpdeskLook_HelpdeskLookActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first constructor run, so the dependency list is built once per type and
        /// shared by all later instances.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdesklook_helpdesklookactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskLook/HelpdeskLookActions.aspx";
            if ((global::ASP.configuration_helpdesklook_helpdesklookactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/HelpdeskLook/HelpdeskLookActions.aspx";
                dependencies[1] = "~/configuration/HelpdeskLook/HelpdeskLookActions.aspx.cs";
                // Tracks both the .aspx and its code-behind file, so a change to either counts as
                // a change to this page.
                global::ASP.configuration_helpdesklook_helpdesklookactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_helpdesklook_helpdesklookactions_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlFileLogo() {
            System.Web.UI.WebControls.FileUpload @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.FileUpload)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.FileUpload))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.FileUpload();
            }
            // The field is assigned before the control is configured, so inherited code can reach
            // FileLogo as soon as the tree exists.
            this.FileLogo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileLogo";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("size", "35");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "FileText");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnOK() {
            System.Web.UI.WebControls.Button @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            // The Upload button is stored in btnOK so that inherited code can reach it once the
            // tree is built.
            this.btnOK = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnOK";
            @__ctrl.Text = "Upload";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmUploadLogo() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmUploadLogo = @__ctrl;
            @__ctrl.ID = "frmUploadLogo";
            @__ctrl.Method = "post";
            @__ctrl.Name = "frmUploadLogo";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // multipart/form-data is required for the browser to send the file contents. With the
            // default encoding, only the field names would be posted.
            @__ctrl.Enctype = "multipart/form-data";
            // FileLogo is added first and btnOK second. __RenderfrmUploadLogo writes them as
            // Controls[0] and Controls[1], so changing this order would swap them in the output.
            System.Web.UI.WebControls.FileUpload @__ctrl1 = this.@__BuildControlFileLogo();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.Button @__ctrl2 = this.@__BuildControlbtnOK();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderfrmUploadLogo));
            return @__ctrl;
        }
        
        private void @__RenderfrmUploadLogo(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table width=\"100%\">\r\n             <tr>\r\n                 <td>File location: </td>\r\n                 <td style=\"text-align: right\">");
            // Controls[0] is the FileLogo picker, placed in the right-hand cell next to its label.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n        <span class=\"rred\">");
            // The error value is read from any request collection, so it may come from the query
            // string or the form, and it is HTML-encoded before it is shown.
            @__w.Write(this.Server.HtmlEncode(this.Request["error"]));
            @__w.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");
            // Controls[1] is btnOK. It stays in the form so it can submit the file, but
            // visibility:hidden keeps it out of sight while still reserving its space.
            parameterContainer.Controls[1].RenderControl(@__w);
            // The loading indicator with id "loading" starts hidden, and the page itself never
            // reveals it.
            @__w.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: center; vertical-align: central\" id=\"loading\" >\r\n            <img class=\"loadingGif\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif\" width=\"24\" height=\"24\"/>\r\n            <br class=\"clear\"/>\r\n            <span>Treating File ...</span>\r\n        </div>\r\n        ");
            // The CSRF markup is written inside the form, so it is posted along with the file.
            @__w.Write(LS.General.GetCsrfHtml());
            @__w.Write("\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_helpdesklook_helpdesklookactions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlfrmUploadLogo();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // On a postback, or when action is anything other than "hdlogo", nothing is written at
            // all, not even the form.
            if (!IsPostBack && Request["action"] == "hdlogo" )  {
                // Dark mode switches the body to a dark background with white text. Otherwise the
                // body is white with black text.
                bool darkMode = LS.User.Current().DarkMode;
                @__w.Write("\r\n<body style=\"background: ");
                @__w.Write(darkMode ? "#1D2125" : "#ffffff");
                @__w.Write("; color: ");
                @__w.Write(darkMode ? "#ffffff" : "#000000");
                @__w.Write(";\">\r\n    ");
                // Controls[0] of the page is frmUploadLogo, the only child that BuildControlTree
                // adds.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n</body>\r\n");
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_helpdesklook_helpdesklookactions_aspx.@__fileDependencies);
            // Request validation is switched on after the tree is built, so it applies to the
            // reads of Request["action"] and Request["error"] during rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed per-type value that the page framework uses to match this page type.
            return -1279164827;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // The request is passed unchanged to the base page's processing pipeline.
            base.ProcessRequest(context);
        }
    }
}
