/*
 * Defines four page handlers. Two sit on top of the editreport and EditTab page classes, and two
 * are standalone pages that write a fixed notice saying a feature is not offered in lower
 * editions. Each class records its virtual path and, on its first construction only, caches its
 * file dependency list in static fields, which FrameworkInitialize then attaches to every
 * instance. FrameworkInitialize runs the base setup, builds the control tree and registers the
 * dependencies, in that order. The EditTab handler builds a form of five children that its render
 * method reads back by position, and it writes that form and its inline script only when the
 * request is not a postback.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    
    
    
    /// <summary>
    /// Handler for ~/editreport.aspx, layered over editreport; it adds only page settings and
    /// dependency tracking and builds no child controls of its own.
    /// </summary>
    public class editreport_aspx : global::editreport, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so the dependency list is built by the first instance in the application domain
        /// and reused by later ones, not rebuilt per request.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped list of the markup and code paths; it stays null until the first constructor run
        /// and is then added to each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public editreport_aspx() {
            // Every instance records the path itself; only the dependency list below is shared
            // between instances.
            this.AppRelativeVirtualPath = "~/editreport.aspx";
            if ((global::ASP.editreport_aspx.__initialized == false)) {
                string[] dependencies;
                // Two entries, the markup file and its code file, so a change to either one
                // invalidates this page.
                dependencies = new string [2];
                dependencies[0] = "~/editreport.aspx";
                dependencies[1] = "~/editreport.aspx.cs";
                global::ASP.editreport_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the list is stored, so later constructors skip this block and
                // reuse the stored list.
                global::ASP.editreport_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(editreport_aspx __ctrl) {
            // Output is UTF-8 and view state is off, so no hidden state travels between requests;
            // culture setup runs last because there are no children to build.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Order matters: base setup first, then the tree, then the dependencies cached by the
            // constructor.
            base.FrameworkInitialize();
            __BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.editreport_aspx.__fileDependencies);
            // Request validation is disabled here, matching EditTab.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a constant instead of computing a hash, so the value is the same on every
            // request and every server.
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // IHttpHandler entry point; it adds nothing and hands the request to the page life
            // cycle in the base class.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    using Newtonsoft.Json;
    using System.Web.Script.Serialization;
    
    
    
    /// <summary>
    /// Handler for ~/EditTab.aspx, layered over EditTab; it builds the tab edit form and writes it,
    /// together with its client script, only on a first request.
    /// </summary>
    public class edittab_aspx : global::EditTab, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public edittab_aspx() {
            this.AppRelativeVirtualPath = "~/EditTab.aspx";
            if ((global::ASP.edittab_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string [2];
                // Markup and code file, as for editreport_aspx.
                dependencies[0] = "~/EditTab.aspx";
                dependencies[1] = "~/EditTab.aspx.cs";
                global::ASP.edittab_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.edittab_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControl__control2() {
            System.Web.UI.WebControls.Label @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // Applied before Text is set, so the values set here take precedence over any
            // stylesheet skin.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.Text = "Tab name:";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtTabs() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtTabs = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            // The inline script finds this box by the id txtTabs, so the ID must stay in step with
            // the script.
            @__ctrl.ID = "txtTabs";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("CssClass", "txtTabs required nospecialsigns");
            // 255 matches the threshold in the inline script: at 254 characters the warning stays
            // hidden, and at 255, the most the box accepts, it is shown.
            @__ctrl.MaxLength = 255;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("required", "required");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-cy", "dashboard-edittab-tabname");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlerrorMsg2() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("span");
            this.errorMsg2 = @__ctrl;
            @__ctrl.ID = "errorMsg2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "rred");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField __BuildControltxtTabID() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.HiddenField)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.HiddenField))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.HiddenField();
            }
            this.txtTabID = @__ctrl;
            @__ctrl.ID = "txtTabID";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlisGlobal() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.CheckBox();
            }
            this.isGlobal = @__ctrl;
            // Skin applied before the ID is set, as with the other controls.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "isGlobal";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlglobalConfig() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Panel)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.globalConfig = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "globalConfig";
            // A panel with Visible false renders nothing, so the checkbox reaches the browser only
            // if page code sets Visible to true.
            @__ctrl.Visible = false;
            // The label opens here, the checkbox follows and the caption text closes it, so
            // clicking the caption toggles the box.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<label>"));
            System.Web.UI.WebControls.CheckBox __ctrl1;
            __ctrl1 = this.__BuildControlisGlobal();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" Shared Tab (Visible for all users)</label>"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            // Posting goes to the window or frame named frmwidget instead of replacing the current
            // page.
            @__ctrl.Target = "frmwidget";
            @__ctrl.Action = "post";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.WebControls.Label __ctrl1;
            __ctrl1 = this.__BuildControl__control2();
            @__parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlInputText __ctrl2;
            __ctrl2 = this.__BuildControltxtTabs();
            @__parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlerrorMsg2();
            @__parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.WebControls.HiddenField __ctrl4;
            __ctrl4 = this.__BuildControltxtTabID();
            @__parser.AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.Panel __ctrl5;
            __ctrl5 = this.__BuildControlglobalConfig();
            @__parser.AddParsedSubObject(__ctrl5);
            // The delegate replaces the default child rendering, so only what __Renderform1 writes
            // appears inside the form tag.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderform1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Interleaves fixed markup with children fetched by index; if a child is removed from
        /// __BuildControlform1, the matching index throws ArgumentOutOfRangeException while
        /// rendering.
        /// </summary>
        private void __Renderform1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div>\r\n  \r\n      ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n        ");
            parameterContainer.Controls[1].RenderControl(__w);
            // Static warning hidden by inline style and shown by the script at 255 characters; it
            // is not in the control tree, so server code cannot reach it.
            __w.Write("<br />\r\n        <span id=\"errorMsg\" class=\"rred\" style=\"display: none;\">Maximum length" +
                    " reached.</span>\r\n        ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n      ");
            parameterContainer.Controls[3].RenderControl(__w);
            // The delete link points to # and the script cancels its default action, so a click
            // calls DeleteTab instead of navigating.
            __w.Write("   \r\n      <br />\r\n      <br/>\r\n      <a href=\"#\" class=\"btn\" id=\"btnDeleteTab\" d" +
                    "ata-cy=\"dashboard-deletetab\"><img src=\"");
            // The icon path is prefixed with the value of LS.General.PathPrefix, written without
            // encoding.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete.png\" /> Delete this tab</a>\r\n      <br /> <br />\r\n      ");
            // The shared-tab panel renders last; while it is hidden it writes nothing here.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    ");
        }
        
        // Build main control
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(edittab_aspx __ctrl) {
            // Event validation is off as well, so posted values are not checked against values
            // registered during rendering.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is initialised before the form and its children are created.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl1;
            __ctrl1 = this.__BuildControlform1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The form becomes the page's only child, which __Render__control1 renders as
            // Controls[0].
            @__parser.AddParsedSubObject(__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // On a postback this writes nothing, neither the script nor the form, so a postback
            // gets no markup from this template.
            if ((this.IsPostBack != true)) {
                __w.Write("\r\n\r\n");
                __w.Write("<script nonce=\"");
                // The nonce from SecurityHeaders is HTML-encoded into the attribute, which lets
                // this inline script run under a Content-Security-Policy that lists the same
                // nonce.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // On each key-up, a length of 255 or more shows #errorMsg and anything shorter
                // hides it. On document ready the script tags #dialogOK for tests and binds the
                // delete link to DeleteTab. It depends on jQuery being loaded.
                __w.Write("\">\r\n    var tabName = document.getElementById(\'txtTabs\');\r\n    tabName.onkeyup =" +
                        " function () {\r\n        if (tabName.value.length >= 255) {\r\n            $(\"#errorM" +
                        "sg\").show();\r\n        } else {\r\n            $(\"#errorMsg\").hide();\r\n        };\r" +
                        "\n    };\r\n    $(document).ready(function () {\r\n        $(\"#dialogOK\").attr(\"data-cy" +
                        "\", \"dashboard-edittab-okbutton\");\r\n        $(\'#btnDeleteTab\').on(\'click\', functio" +
                        "n (e) {\r\n            e.preventDefault();\r\n            DeleteTab(this);\r\n        })" +
                        ";\r\n    });\r\n</script>\r\n    ");
                // The form is written after the script, inside the same first-request branch.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("\r\n\r\n    ");
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.edittab_aspx.__fileDependencies);
            // Request validation is disabled for this page, so posted values reach the page code
            // without the built-in check for markup-like input.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed constant, as in the other page classes here.
            return -279270095;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    
    
    
    /// <summary>
    /// Standalone notice page with no code file: it renders a fixed table saying the feature is not
    /// in the Free or Standard edition, with a link to the pricing page.
    /// </summary>
    public class incstandard_aspx : System.Web.UI.Page, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public incstandard_aspx() {
            this.AppRelativeVirtualPath = "~/incstandard.aspx";
            if ((global::ASP.incstandard_aspx.__initialized == false)) {
                string[] dependencies;
                // Only the markup file is listed, because this page has no code file.
                dependencies = new string [1];
                dependencies[0] = "~/incstandard.aspx";
                global::ASP.incstandard_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.incstandard_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile; a null profile passes through the cast, and a
        /// profile of another type throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// False means methods such as Page_Load are not wired up by name; this class declares
        /// none.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed access to the application object as global_asax; null passes through the cast, and
        /// another type throws.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        // Build main control
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(incstandard_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // There are no child controls, so the page output is exactly what __Render__control1
            // writes.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // One-row table with a 20×20 icon, whose path starts with LS.General.PathPrefix, and a
            // bold link to the pricing page.
            __w.Write("\r\n<table width=\"100%\" border=\"0\" cellspacing=\"8\" cellpadding=\"2\">\r\n  <tr>\r\n" +
                    "    <td><table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n      <tr>\r\n        <" +
                    "td width=\"34\" valign=\"top\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/premium.jpg\" width=\"20\" height=\"20\" /></td>\r\n        <td align=\"right\" val" +
                    "ign=\"middle\"><strong><a href=\"https://www.vendor.example/pricing\">This feature is no" +
                    "t available in the Free or Standard version of Miletra.</a></strong> </td>\r\n      </" +
                    "tr>\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.incstandard_aspx.__fileDependencies);
            // Input is checked here because, on this platform, validation runs only when
            // ValidateInput is called; the editreport and EditTab handlers make no such call.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 909526700;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    
    
    
    /// <summary>
    /// Same structure as incstandard_aspx, but the notice names the Freeware edition and adds a
    /// second row with a Learn more link.
    /// </summary>
    public class incfreeware_aspx : System.Web.UI.Page, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public incfreeware_aspx() {
            this.AppRelativeVirtualPath = "~/incfreeware.aspx";
            if ((global::ASP.incfreeware_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string [1];
                // Markup file only, as in incstandard_aspx.
                dependencies[0] = "~/incfreeware.aspx";
                global::ASP.incfreeware_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.incfreeware_aspx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// No by-name event wiring, as in incstandard_aspx.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        // Build main control
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(incfreeware_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<table width=\"100%\" border=\"0\" cellspacing=\"8\" cellpadding=\"2\">\r\n  <tr>\r\n" +
                    "    <td><table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n      <tr>\r\n        <" +
                    "td width=\"34\" valign=\"top\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            // Uses a 32×32 icon; the second row leaves its first cell empty with &nbsp; so the
            // Learn more link lines up under the message.
            __w.Write("images/premiumbig.png\" width=\"32\" height=\"32\" /></td>\r\n        <td align=\"right\" " +
                    "valign=\"middle\"><strong><a href=\"https://www.vendor.example/pricing/?s=t\">This featu" +
                    "re is NOT available in the Freeware version of Miletra.</a></strong> </td>\r\n      </" +
                    "tr>\r\n      <tr>\r\n        <td width=\"34\" valign=\"top\">&nbsp;</td>\r\n        <td alig" +
                    "n=\"right\" valign=\"middle\"><img src=\"");
            // The same prefix is applied to the second icon.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/hand.png\" align=\"absbottom\" /> <a href=\"https://www.vendor.example/pricing/?" +
                    "s=t\" ><b>Learn more.</b></a></td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n</table" +
                    ">\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.incfreeware_aspx.__fileDependencies);
            // The same explicit input check as in incstandard_aspx.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1252864441;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes straight to the base page life cycle.
            base.ProcessRequest(context);
        }
    }
}
