/*
 * Serves the add-antivirus form as a bare fragment. The page holds one form with a label and a
 * required "name" text box, but its render delegate writes that form only when the request is not
 * a postback and carries action=frmaddantivirus; otherwise it sends only no-cache headers. The
 * constructor computes the file dependency list once per type in static fields.
 * FrameworkInitialize builds the control tree, attaches those dependencies and then turns on
 * request validation.
 */
namespace ASP {
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.CF;
    using LS.WS;
    
    public class software_antivirus_antivirusactions_aspx : global::Configuration_Antivirus_AntivirusActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first instance fills __fileDependencies, so later constructions reuse the
        /// shared list.
        /// </summary>
        private static bool @__initialized;

        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public software_antivirus_antivirusactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Software/Antivirus/AntivirusActions.aspx";
            if ((software_antivirus_antivirusactions_aspx.@__initialized == false)) {
                // These are the markup and code-behind files; once FrameworkInitialize attaches
                // them, a change to either invalidates the compiled page.
                dependencies = new string[2];
                dependencies[0] = "~/Software/Antivirus/AntivirusActions.aspx";
                dependencies[1] = "~/Software/Antivirus/AntivirusActions.aspx.cs";
                software_antivirus_antivirusactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                software_antivirus_antivirusactions_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Creates the text box and stores it in the inherited name field before styling it. The
        /// skin is applied first, so the CssClass, ID and inline width set afterwards take
        /// precedence over it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlname() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.name = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required";
            @__ctrl.ID = "name";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:200px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n       <label>Anti-Virus Software:</label>&nbsp;\r\n       "));
            System.Web.UI.WebControls.TextBox @__ctrl3 = this.@__BuildControlname();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n   "));
            return @__ctrl;
        }

        /// <summary>
        /// View state and event validation are off, and InitializeCulture runs before any control
        /// is created. The form becomes the page's first child, which the render delegate reaches
        /// as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(software_antivirus_antivirusactions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControl__control2();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            // Once a render delegate is set, child controls are not rendered automatically; only
            // what __Render__control1 writes reaches the response.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // Request["action"] searches the query string, form, cookies and server variables. A
            // first request with ?action=frmaddantivirus gets the form; a postback or any other
            // action value gets an empty body.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "frmaddantivirus"))) {
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n");
            }
        }

        /// <summary>
        /// The tree must exist before the dependencies are attached. ValidateInput only marks
        /// request collections for validation when they are later read, such as Request["action"]
        /// during rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(software_antivirus_antivirusactions_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -753035732;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
