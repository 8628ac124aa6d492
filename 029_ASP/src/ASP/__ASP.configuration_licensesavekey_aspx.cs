/*
 * Builds and renders the license key entry page: a form with CSS class frmConfigPopup that holds
 * one multi-line text box. The text box is stored in the licensekey field, which the
 * configuration_LicenseSaveKey base class passes to its loader in Page_Load. The constructor
 * records the virtual path and, the first time it runs in the application domain, the markup and
 * code-behind dependencies. FrameworkInitialize builds the tree, registers the dependencies and
 * turns request validation off for this page. Output is written only on a non-postback request: a
 * script that calls validateLicenseOnChange for #licensekey, followed by the form.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public class configuration_licensesavekey_aspx : global::configuration_LicenseSaveKey, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static and shared by all instances. It is set once the dependency object has been built,
        /// so later constructors skip rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public configuration_licensesavekey_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/configuration/LicenseSaveKey.aspx";
            if ((global::ASP.configuration_licensesavekey_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/LicenseSaveKey.aspx";
                dependencies[1] = "~/configuration/LicenseSaveKey.aspx.cs";
                global::ASP.configuration_licensesavekey_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_licensesavekey_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the license key box. ApplyStyleSheetSkin runs before the other assignments, so
        /// the values set afterwards take precedence over any theme skin. The box gets the
        /// "required" CSS class and spellcheck="false". Its 700 by 150 pixel size is set twice:
        /// once through the Width and Height properties and once as an inline style attribute.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControllicensekey() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.licensekey = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "licensekey";
            @__ctrl.CssClass = "required";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("spellcheck", "false");
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(700D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(150D, System.Web.UI.WebControls.UnitType.Pixel);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 700px; height: 150px;");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form. It has no ID and no field, so server code reaches it only as the page's
        /// Controls[0].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n       "));
            global::System.Web.UI.WebControls.TextBox @__ctrl1 = this.@__BuildControllicensekey();
            @__ctrl.Controls.Add(@__ctrl1);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n   "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Page settings come first. The form is then added as the only child, at index 0, which is
        /// the index __Render__control1 renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_licensesavekey_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControl__control2();
            @__ctrl.Controls.Add(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes nothing on a postback. On a first request it writes the validation script ahead
        /// of the form markup.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            if (!this.IsPostBack) {
                @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        validateLicenseOnChange(\"#licensekey" +
                        "\");\r\n    </script>\r\n   ");
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_licensesavekey_aspx.@__fileDependencies);
            // Sets ValidateRequestMode to Disabled, so request validation does not reject posted
            // values such as the key text for containing markup-like characters.
            this.ValidateRequestMode = System.Web.UI.ValidateRequestMode.Disabled;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant for this page type; it is not derived at run time.
            return -2040089693;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Delegates to Page.ProcessRequest, which runs the page lifecycle.
            base.ProcessRequest(context);
        }
    }
}
