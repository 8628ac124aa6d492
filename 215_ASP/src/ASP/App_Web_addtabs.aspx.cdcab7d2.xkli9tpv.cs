/*
 * Builds the AddTabs page's controls in code and controls how they are rendered.
 * FrameworkInitialize calls __BuildControlTree, which creates form1 through the nested builder
 * methods: a label, the txtTabs input, an error span and the hidden globalConfig panel holding
 * isGlobal. It then makes __Render__control1 the page's render method. That method marks the
 * response as uncacheable and checks website access. Only on a first, non-postback request does it
 * write the inline script and the form. The file-dependency list is static: the first instance
 * builds it and every later instance reuses it.
 */
namespace ASP {
    /// <summary>
    ///AddTabs 的派生类。
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class addtabs_aspx : global::AddTabs, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so one flag serves every instance of this page type; once true, later
        /// constructors skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built by the first constructor; FrameworkInitialize
        /// attaches it to each instance.
        /// </summary>
        private static object @__fileDependencies;

        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public addtabs_aspx() {
            string[] dependencies;
            // Set on every instance, outside the static check, because the virtual path belongs to
            // the instance rather than the type.
            this.AppRelativeVirtualPath = "~/AddTabs.aspx";
            if ((global::ASP.addtabs_aspx.@__initialized == false)) {
                // Two entries, the markup file and AddTabs.aspx.cs, so the page depends on changes
                // to either file.
                dependencies = new string[2];
                dependencies[0] = "~/AddTabs.aspx";
                dependencies[1] = "~/AddTabs.aspx.cs";
                global::ASP.addtabs_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.addtabs_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the unnamed "Tab name:" label; it is kept in no field, so it can only be reached
        /// through form1's child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControl__control2() {
            System.Web.UI.WebControls.Label @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // The skin is applied before Text is set, so the fixed text here replaces any Text a
            // skin supplies.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Text = "Tab name:";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the tab-name input and stores it in the inherited txtTabs field, which lets the
        /// code-behind read the posted value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtTabs() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtTabs = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "txtTabs";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("CssClass", "txtTabs required nospecialsigns");
            // The 255 limit matches the inline script, which shows errorMsg once the value length
            // reaches 255; change both together.
            @__ctrl.MaxLength = 255;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("required", "required");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-cy", "dashboard-addtab-tabname");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the isGlobal checkbox and stores it in the inherited field; it is called only
        /// from __BuildControlglobalConfig, so the checkbox always sits inside that panel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlisGlobal() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.CheckBox();
            }
            this.isGlobal = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "isGlobal";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "isGlobal");
            return @__ctrl;
        }
        
        /// <summary>
        /// Wraps isGlobal in literal label tags inside the globalConfig panel, so the checkbox and
        /// its "Shared Tab" text render as one label.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel @__BuildControlglobalConfig() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.globalConfig = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "globalConfig";
            // A Panel with Visible false renders nothing, including the checkbox, so the
            // shared-tab option stays hidden until code sets Visible to true.
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<label>"));
            System.Web.UI.WebControls.CheckBox @__ctrl1 = this.@__BuildControlisGlobal();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Shared Tab (Visible for all users)</label>"));
            return @__ctrl;
        }
        
        /// <summary>
        /// The order of the AddParsedSubObject calls is the rendered order: markup, label, txtTabs,
        /// the errorMsg span, globalConfig, then closing markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div>\r\n        " +
                        "    \r\n       "));
            System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                  \r" +
                        "\n       "));
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl2 = this.@__BuildControltxtTabs();
            @__parser.AddParsedSubObject(@__ctrl2);
            // errorMsg starts hidden with display none; the render script finds it by this id, so
            // the id must match in both places.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<br />\r\n       <span id=\"errorMsg\" style=\"color:" +
                        " tomato; display: none;\">Maximum length reached.</span>\r\n       <br />\r\n    " +
                        "   "));
            System.Web.UI.WebControls.Panel @__ctrl3 = this.@__BuildControlglobalConfig();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n       <br /> <br />\r\n    </div>\r\n  " +
                        "  "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Called from FrameworkInitialize. It sets page options, adds form1 as the page's parsed
        /// child and registers the render delegate, so the page has its controls before later
        /// lifecycle stages.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.addtabs_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is set up before any control is built.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlform1();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl1);
            // Once a render delegate is set, the page renders through __Render__control1. The form
            // appears only where that method calls RenderControl.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // The access check runs before anything is written to the writer.
            LS.General.CheckWebsiteAccess();
            // On a postback this method writes neither the script nor the form, so a postback
            // response carries no page markup from here.
            if ((this.IsPostBack == false)) {
                @__w.Write("\r\n\r\n<script nonce=\"");
                // The nonce is HTML-encoded into the script tag so this inline script carries the
                // same nonce as the page's content security policy.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\">\r\n    var tabName = document.getElementById(\'txtTabs\');\r\n    tabName.onkeyup " +
                        "= function () {\r\n        if (tabName.value.length >= 255) {\r\n            $(\"#e" +
                        "rrorMsg\").show();\r\n        } else {\r\n            $(\"#errorMsg\").hide();\r\n  " +
                        "      };\r\n    };\r\n    $(document).ready(function () {\r\n        $(\"#dialogOK\").a" +
                        "ttr(\"data-cy\", \"dashboard-addtab-okbutton\");\r\n    });\r\n</script>\r\n    ");
                // Controls[0] is form1, the child that __BuildControlTree adds to the page.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n\r\n    ");
            }
        }
        
        /// <summary>
        /// The order matters: the base initialization runs first, then the control tree is built,
        /// then the shared dependencies are attached.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.addtabs_aspx.@__fileDependencies);
            // Request validation is turned off for this page, so posted tab names that contain
            // markup reach the code-behind unchecked.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1019210348;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
