/*
 * Renders one popup form containing a multiline licence key text box on the first request, and
 * nothing on a postback. __BuildControlTree creates the form through __BuildControl__control2,
 * which adds the licensekey TextBox between whitespace literals. __Render__control1 then writes a
 * validation script and renders the form as Controls[0]. The dependency list for the markup and
 * code-behind files is computed once per type and reused by every instance.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// configuration_licensesavekey_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class configuration_licensesavekey_aspx : global::configuration_LicenseSaveKey, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared across instances. The first constructor sets it after building the dependency
        /// list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list, computed once and added to each response in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Auto generated initialization.
        /// </summary>
        /// <remarks>
        /// Auto-generated method. Caution: do not modify the contents of this method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_licensesavekey_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/LicenseSaveKey.aspx";
            if ((global::ASP.configuration_licensesavekey_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/LicenseSaveKey.aspx";
                dependencies[1] = "~/configuration/LicenseSaveKey.aspx.cs";
                global::ASP.configuration_licensesavekey_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_licensesavekey_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// licensekey control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControllicensekey() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            // Storing the text box in the inherited licensekey member lets the code-behind read
            // and set its text.
            this.licensekey = @__ctrl;
            // Any skin from the page's style sheet theme is applied first, so the explicit
            // settings that follow take precedence over it.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "licensekey";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("spellcheck", "false");
            // MultiLine makes the TextBox render as a textarea, which the script's #licensekey
            // selector looks for by this ID.
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
            // The 700 by 150 pixel size is set through Width and Height and again through the raw
            // style attribute below with the same values.
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(700D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(150D, System.Web.UI.WebControls.UnitType.Pixel);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 700px; height: 150px;");
            return @__ctrl;
        }
        
        /// <summary>
        /// Popup form control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControl__control2() {
            // This form gets no ID and no member field, so code reaches it only as the page's
            // first child.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            
            #line 1 "..\..\configuration\LicenseSaveKey.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 1 "..\..\configuration\LicenseSaveKey.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n       "));
            
            #line default
            #line hidden
            
            #line 2 "..\..\configuration\LicenseSaveKey.aspx"
            System.Web.UI.WebControls.TextBox @__ctrl1 = this.__BuildControllicensekey();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 2 "..\..\configuration\LicenseSaveKey.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n   "));
            
            #line default
            #line hidden
            // The finished form holds the text box between two whitespace literals.
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_licensesavekey_aspx @__ctrl) {
            // The response is encoded as UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, the text box's value comes back only through posted form data.
            @__ctrl.EnableViewState = false;
            // Event validation is off, so posted values are not checked against what was rendered.
            @__ctrl.EnableEventValidation = false;

            #line 1 "..\..\configuration\LicenseSaveKey.aspx"
            // Culture is initialized before the form is built.
            this.InitializeCulture();
            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Replacing default rendering means the form appears only where __Render__control1
            // renders it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\configuration\LicenseSaveKey.aspx"
            // The whole body, script included, is written only outside a postback, so a postback
            // response carries no markup from here.
            if (!this.IsPostBack) {
                
                #line default
                #line hidden
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        validateLicenseOnChange(\"#licensekey\");\r\n    </script>\r\n   ");
                
                #line 5 "..\..\configuration\LicenseSaveKey.aspx"
                // Index 0 is the only child added in __BuildControlTree, the popup form.
                parameterContainer.Controls[0].RenderControl(__w);
                
                #line default
                #line hidden
                __w.Write("\r\n");
                
                #line 6 "..\..\configuration\LicenseSaveKey.aspx"
            }
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Adds the cached markup and code-behind paths to the response's file dependencies.
            this.AddWrappedFileDependencies(global::ASP.configuration_licensesavekey_aspx.@__fileDependencies);
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // A fixed value for this page type that must stay the same between requests.
            return -2040089693;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
