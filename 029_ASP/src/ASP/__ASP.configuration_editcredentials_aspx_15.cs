/*
 * Builds and renders the credential-editing page. The constructor records the page's virtual path
 * and, the first time it runs in the application domain, the two files the page depends on.
 * FrameworkInitialize then builds the control tree, registers those dependencies and validates
 * request input. The tree holds an image and a form containing a hidden id, a type label, name and
 * login inputs and two password inputs. Each of these comes from its own builder method, which
 * also assigns it to a protected field of the Configuration_EditCredentials base class, where
 * Page_Load fills it. Rendering goes through a delegate that writes a client script and the two
 * top-level controls, and only on a non-postback request.
 */
namespace ASP {
    using System;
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
    
    
    /// <summary>
    /// Derives from the code-behind class that owns the control fields and Page_Load. Implementing
    /// IHttpHandler lets the runtime pass requests to ProcessRequest directly.
    /// </summary>
    public class configuration_editcredentials_aspx : global::Configuration_EditCredentials, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page. It is set after the first
        /// constructor builds the dependency object, so later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Opaque object from GetWrappedFileDependencies. It is built once in the constructor and
        /// added to each instance's dependencies in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public configuration_editcredentials_aspx() {
            string[] dependencies;
            // Runs for every instance, outside the static check, because each page object needs
            // its own path set.
            base.AppRelativeVirtualPath = "~/configuration/EditCredentials.aspx";
            if ((global::ASP.configuration_editcredentials_aspx.@__initialized == false)) {
                // Two app-relative paths: the markup file and its .cs code-behind file.
                dependencies = new string[2];
                dependencies[0] = "~/configuration/EditCredentials.aspx";
                dependencies[1] = "~/configuration/EditCredentials.aspx.cs";
                global::ASP.configuration_editcredentials_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_editcredentials_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the image through HttpRuntime.WebObjectActivator when one is registered, so a
        /// service provider can supply the instance, and otherwise with the plain constructor. The
        /// same choice is made by most builders below. The control is stored in CredImage before
        /// returning, so Page_Load can reach it later. Its Src starts as "#", and its real source
        /// is set elsewhere or not at all.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlImage @__BuildControlCredImage() {
            global::System.Web.UI.HtmlControls.HtmlImage @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlImage)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlImage))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlImage();
            }
            this.CredImage = @__ctrl;
            @__ctrl.ID = "CredImage";
            @__ctrl.Src = "#";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the hidden input meant to carry the credential id. It sets the type attribute
        /// explicitly and stores the control in txtCredID for Page_Load.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControltxtCredID() {
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputHidden)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputHidden))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputHidden();
            }
            this.txtCredID = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            @__ctrl.Name = "CredID";
            @__ctrl.ID = "txtCredID";
            return @__ctrl;
        }
        
        /// <summary>
        /// Unlike the other builders, this one always uses new and skips the activator, since
        /// HtmlGenericControl takes its tag name, "label", in its constructor. It starts with a
        /// single text child "Type: " and a for attribute pointing at the name input.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblType() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblType = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("for", "name");
            @__ctrl.ID = "lblType";
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("Type: "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the name text input. The type attribute is set raw, and the field assignment lets
        /// Page_Load write its value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlInputText @__BuildControlname() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.name = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.Name = "name";
            @__ctrl.ID = "name";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the login text input in the same way as the name input, with ID "login".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlInputText @__BuildControllogin() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.login = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.Name = "login";
            @__ctrl.ID = "login";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds password2, the first of the two inputs inside the hidden password panel. No type
        /// attribute is set here, so it renders with HtmlInputText's default type, text.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlInputText @__BuildControlpassword2() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.password2 = @__ctrl;
            @__ctrl.Name = "name";
            @__ctrl.ID = "password2";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds password1. The Show password link's rel attribute names this id, so the client
        /// script swaps this element between text and password types.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlInputText @__BuildControlpassword1() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.password1 = @__ctrl;
            @__ctrl.Name = "name";
            @__ctrl.ID = "password1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Assembles the form by interleaving literal markup with the built controls in display
        /// order: hidden id, type label, name, login, then both password inputs. The password
        /// inputs sit inside the PnlPassword div, which starts with visibility:hidden. The Change
        /// password and Show password anchors are plain markup rather than server controls; only
        /// the script written in __Render__control1 gives them behaviour. The form's Action is "#".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmEditCredentials() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmEditCredentials = @__ctrl;
            @__ctrl.ID = "frmEditCredentials";
            @__ctrl.Action = "#";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Add new Action");
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n     "));
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl1 = this.@__BuildControltxtCredID();
            @__ctrl.Controls.Add(@__ctrl1);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControllblType();
            @__ctrl.Controls.Add(@__ctrl2);
            // Markup between server controls is added as LiteralControl children. The
            // concatenation only splits a long string and does not change its text.
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    <br />\r\n    <div class=\"ui-helper-clearfix\"></div>\r\n    <label for=\"n" +
                        "ame\">Name: </label>\r\n    "));
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl3 = this.@__BuildControlname();
            @__ctrl.Controls.Add(@__ctrl3);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    <br />\r\n    <div class=\"ui-helper-clearfix\"></div>\r\n    <label for=\"l" +
                        "ogin\">Login: </label>\r\n    "));
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl4 = this.@__BuildControllogin();
            @__ctrl.Controls.Add(@__ctrl4);
            // Adds the Change password link, with class ChangePassword, and opens the hidden
            // PnlPassword div that holds both password inputs.
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    <br />\r\n    <div class=\"ui-helper-clearfix\"></div>\r\n    \r\n    \r\n    <a href=\"" +
                        "#\" class=\"ChangePassword\" rel=\"password1\" id=\"A1\">Change password</a>\r\n   " +
                        "\r\n     <br />\r\n\r\n     <div id=\"PnlPassword\" style=\"visibility:hidden;\">\r\n     " +
                        "   <label for=\"name\">password: </label>\r\n        "));
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl5 = this.@__BuildControlpassword2();
            @__ctrl.Controls.Add(@__ctrl5);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        "));
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl6 = this.@__BuildControlpassword1();
            @__ctrl.Controls.Add(@__ctrl6);
            // Adds the Show password link (class togglePasswordMode, rel password1), closes the
            // password panel and adds the empty FrmValError div.
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        <a href=\"#\" class=\"togglePasswordMode\" rel=\"password1\" id=\"ScanSSHLi" +
                        "nk\">Show password</a>\r\n    <br />\r\n    </div>\r\n\r\n<div id=\"FrmValError\">\r\n\t" +
                        "\t</div>\r\n        \r\n        \r\n\r\n        \r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Applies page settings before any child exists: a UTF-8 response, no view state, no event
        /// validation, and then InitializeCulture. It adds the image as child 0 and the form as
        /// child 1. __Render__control1 renders them by those indexes, so reordering these Add calls
        /// changes what appears where.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_editcredentials_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlImage @__ctrl7 = this.@__BuildControlCredImage();
            @__ctrl.Controls.Add(@__ctrl7);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlfrmEditCredentials();
            @__ctrl.Controls.Add(@__ctrl1);
            // Replaces default child rendering, so the page output is exactly what
            // __Render__control1 writes.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes nothing when IsPostBack is true. On a first request it writes a jQuery script,
        /// then the controls. The togglePasswordMode click handler reads the link's rel, for
        /// example "password1". It then inserts a new input of the other type with the same id,
        /// name and current value, removes the old input and relabels the link. Any other type
        /// shows a CustomAlert error. The ChangePassword handler makes PnlPassword visible and
        /// removes its own link. Both handlers call preventDefault so the "#" links do not
        /// navigate.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            if (!this.IsPostBack) {
                @__w.Write("\r\n<script type=\"text/javascript\">\r\n    //Show Hide password\r\n    $(\".togglePassw" +
                        "ordMode\").click(function (event) {\r\n\r\n\r\n        if ($(\"#\" + event.target.rel).a" +
                        "ttr(\"type\") == \"password\") {\r\n\r\n            var text = $(\"#\" + event.target.re" +
                        "l).val();\r\n            $(\"#\" + event.target.rel).after(\"<input type=\'text\' id=\'" +
                        "\" + event.target.rel + \"\' value=\'\" + text + \"\' name=\'\" + event.target.rel + \"\'" +
                        "/>\");\r\n            $(\"#\" + event.target.rel).remove();\r\n            $(\"#\" " +
                        "+ event.target.id).html(\"Hide Password\");\r\n        } else if ($(\"#\" + event.ta" +
                        "rget.rel).attr(\"type\") == \"text\") {\r\n            var text = $(\"#\" + event.targe" +
                        "t.rel).val();\r\n            $(\"#\" + event.target.rel).after(\"<input type=\'passwor" +
                        "d\' id=\'\" + event.target.rel + \"\' value=\'\" + text + \"\' name=\'\" + event.target." +
                        "rel + \"\'/>\");\r\n            $(\"#\" + event.target.rel).remove();\r\n            " +
                        "$(\"#\" + event.target.id).html(\"Show Password\");\r\n        } else {\r\n            " +
                        "CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r\n        }\r\n" +
                        "\r\n        event.preventDefault();\r\n    });\r\n\r\n\r\n    $(\".ChangePassword\").click(f" +
                        "unction (event) {\r\n\r\n        $(\"#PnlPassword\").css(\"visibility\", \"visible\");\r\n" +
                        "\r\n        $(this).remove();\r\n        event.preventDefault();\r\n\r\n    });\r\n</scrip" +
                        "t>\r\n\r\n\r\n");
                // Child 0 is the CredImage and child 1 is the form, in the order
                // __BuildControlTree added them.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n\r\n\r\n ");
                parameterContainer.Controls[1].RenderControl(@__w);
                @__w.Write(" \r\n\r\n");
            }
        }
        
        /// <summary>
        /// Runs once per page instance before the page lifecycle. Base setup comes first. The
        /// control tree is built next, so every field exists before Page_Load. Then the shared file
        /// dependencies are added. Request.ValidateInput comes last, so later reads of request
        /// collections are checked for dangerous input.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_editcredentials_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant for this page type; the value is not computed at run time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1357091920;
        }
        
        /// <summary>
        /// Delegates to the Page implementation, which runs the full page lifecycle for this
        /// request.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
