/*
 * Builds the server-side control tree for the EditCredentials page and renders it as an image
 * placeholder followed by a form. The form holds a hidden credential id, a type label, name and
 * login text fields, and a password panel that starts hidden. FrameworkInitialize calls
 * __BuildControlTree, which creates each control through its own __BuildControl method, stores it
 * in the matching inherited member and appends it as a child in markup order. Rendering is taken
 * over by __Render__control1, which writes a jQuery script and then renders the two top-level
 * children by position, so their order in the tree is part of the contract. On a postback nothing
 * is written.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// configuration_editcredentials_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class configuration_editcredentials_aspx : global::Configuration_EditCredentials, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page. The first constructor sets it once it has computed
        /// the dependency list, so later constructors skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list for the markup and code-behind files, built once and
        /// handed to each instance in FrameworkInitialize. It stays null until the first
        /// constructor has run.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Auto generated initialization.
        /// </summary>
        /// <remarks>
        /// Auto-generated method. Caution: do not modify the contents of this method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_editcredentials_aspx() {
            string[] dependencies;
            // Set on every instance, outside the static check, so each page object carries its own
            // virtual path even when the dependency list is already cached.
            this.AppRelativeVirtualPath = "~/configuration/EditCredentials.aspx";
            if ((global::ASP.configuration_editcredentials_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/EditCredentials.aspx";
                dependencies[1] = "~/configuration/EditCredentials.aspx.cs";
                // Both entries are app-relative paths, as the ~ prefix shows. If the markup or
                // code-behind file moves, these two strings must move with it.
                global::ASP.configuration_editcredentials_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_editcredentials_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// CredImage control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlImage __BuildControlCredImage() {
            System.Web.UI.HtmlControls.HtmlImage @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlImage)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlImage))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlImage();
            }
            // The control is stored in the inherited CredImage member before its properties are
            // set. Base-class code therefore works on the same object that __BuildControlTree adds
            // to the page.
            this.CredImage = @__ctrl;
            @__ctrl.ID = "CredImage";
            // Src starts as "#", a same-page reference, so the image has no real source until Src
            // is changed on the server or in the browser.
            @__ctrl.Src = "#";
            return @__ctrl;
        }
        
        /// <summary>
        /// txtCredID control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden __BuildControltxtCredID() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputHidden)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputHidden))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            }
            // Storing the control in the inherited txtCredID member lets the base class read or
            // set the hidden value. The control itself is appended to the form by
            // __BuildControlfrmEditCredentials.
            this.txtCredID = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            @__ctrl.Name = "CredID";
            @__ctrl.ID = "txtCredID";
            return @__ctrl;
        }
        
        /// <summary>
        /// lblType control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblType() {
            // The tag name is passed to the constructor, so this control renders as a label
            // element. Its only child is the fixed literal "Type: " added below, unless code
            // elsewhere adds more.
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblType = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("for", "name");
            @__ctrl.ID = "lblType";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("Type: "));
            return @__ctrl;
        }
        
        /// <summary>
        /// name control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControlname() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            // The server ID name is also the client id that the static Name label's for attribute
            // points at. Renaming the ID therefore breaks that label link.
            this.name = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.Name = "name";
            @__ctrl.ID = "name";
            return @__ctrl;
        }
        
        /// <summary>
        /// login control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControllogin() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            // As with name, the ID login matches the for attribute of the static Login label
            // written in the literal before it.
            this.login = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.Name = "login";
            @__ctrl.ID = "login";
            return @__ctrl;
        }
        
        /// <summary>
        /// password2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControlpassword2() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            // password2 is stored in its inherited member like the other inputs. Its markup
            // position is inside the PnlPassword div, which starts with visibility hidden.
            this.password2 = @__ctrl;
            @__ctrl.Name = "name";
            @__ctrl.ID = "password2";
            return @__ctrl;
        }
        
        /// <summary>
        /// password1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControlpassword1() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            // password1 is the input that both the Show password link and the Change password link
            // name in their rel attributes, so its ID must stay password1 for the script to find
            // it.
            this.password1 = @__ctrl;
            @__ctrl.Name = "name";
            @__ctrl.ID = "password1";
            return @__ctrl;
        }
        
        /// <summary>
        /// frmEditCredentials control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmEditCredentials() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmEditCredentials = @__ctrl;
            #line 1 "..\..\configuration\EditCredentials.aspx"
            // Each step from here carries #line directives that map it back to
            // EditCredentials.aspx, so debugger positions and errors point into the markup file
            // rather than this one.
            @__ctrl.ID = "frmEditCredentials";
            
            #line default
            #line hidden
            
            #line 1 "..\..\configuration\EditCredentials.aspx"
            // An Action of "#" makes the browser submit the form to the current document URL.
            @__ctrl.Action = "#";
            
            #line default
            #line hidden
            
            #line 1 "..\..\configuration\EditCredentials.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Add new Action");
            
            #line default
            #line hidden
            
            #line 2 "..\..\configuration\EditCredentials.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     "));
            
            #line default
            #line hidden
            
            #line 3 "..\..\configuration\EditCredentials.aspx"
            // Children are appended in document order, interleaved with literal whitespace and
            // static markup, so the rendered HTML follows the markup file. The hidden credential
            // id comes first.
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl1 = this.__BuildControltxtCredID();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 4 "..\..\configuration\EditCredentials.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 5 "..\..\configuration\EditCredentials.aspx"
            // The type label follows the hidden id. The static line break, clearfix div and Name
            // label come after it as a single literal.
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.__BuildControllblType();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            
            #line 5 "..\..\configuration\EditCredentials.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <br />\r\n    <div class=\"ui-helper-clearfix\"></div>\r\n    <label for=\"name\">Name: </label>\r\n    "));
            
            #line default
            #line hidden
            
            #line 9 "..\..\configuration\EditCredentials.aspx"
            // The Name and Login captions are plain text inside literals, not server controls, so
            // they cannot be changed from code.
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl3 = this.__BuildControlname();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line default
            #line hidden
            
            #line 9 "..\..\configuration\EditCredentials.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <br />\r\n    <div class=\"ui-helper-clearfix\"></div>\r\n    <label for=\"login\">Login: </label>\r\n    "));
            
            #line default
            #line hidden
            
            #line 12 "..\..\configuration\EditCredentials.aspx"
            // After the login field, one literal writes the Change password link, a line break,
            // the opening of the hidden PnlPassword div and the password caption.
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl4 = this.__BuildControllogin();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl4);
            
            #line default
            #line hidden
            
            #line 12 "..\..\configuration\EditCredentials.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <br />\r\n    <div class=\"ui-helper-clearfix\"></div>\r\n    \r\n    \r\n    <a href=\"#\" class=\"ChangePassword\" rel=\"password1\" id=\"A1\">Change password</a>\r\n   \r\n     <br />\r\n\r\n     <div id=\"PnlPassword\" style=\"visibility:hidden;\">\r\n        <label for=\"name\">password: </label>\r\n        "));
            
            #line default
            #line hidden
            
            #line 24 "..\..\configuration\EditCredentials.aspx"
            // password2 is added before password1, so it renders first inside PnlPassword. The
            // Show password link written after password1 targets password1 through its rel
            // attribute.
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl5 = this.__BuildControlpassword2();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl5);
            
            #line default
            #line hidden
            
            #line 24 "..\..\configuration\EditCredentials.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            
            #line default
            #line hidden
            
            #line 25 "..\..\configuration\EditCredentials.aspx"
            // password1 is the last server control in the form. The literal after it writes the
            // toggle link, closes PnlPassword and adds the empty FrmValError div.
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl6 = this.__BuildControlpassword1();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl6);
            
            #line default
            #line hidden
            
            #line 25 "..\..\configuration\EditCredentials.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <a href=\"#\" class=\"togglePasswordMode\" rel=\"password1\" id=\"ScanSSHLink\">Show password</a>\r\n    <br />\r\n    </div>\r\n\r\n<div id=\"FrmValError\">\r\n\t\t</div>\r\n        \r\n        \r\n\r\n        \r\n"));
            
            #line default
            #line hidden
            // The returned form becomes the page's second child, which __Render__control1 reaches
            // as Controls[1].
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_editcredentials_aspx @__ctrl) {
            // The response is encoded as UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, control values are not carried between requests in a hidden
            // view state field. Anything that must survive a postback has to come from posted data
            // or be set again.
            @__ctrl.EnableViewState = false;
            // With event validation off, posted values and postback events are not checked against
            // what this page rendered.
            @__ctrl.EnableEventValidation = false;

            #line 1 "..\..\configuration\EditCredentials.aspx"
            // Culture is set up before any child control is built.
            this.InitializeCulture();
            
            #line default
            #line hidden
            // The image is added first, which makes it Controls[0] for the render method.
            System.Web.UI.HtmlControls.HtmlImage @__ctrl1 = this.__BuildControlCredImage();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControlfrmEditCredentials();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            // Installing this delegate replaces the default child rendering. Children appear only
            // where __Render__control1 explicitly renders them, in the order it chooses.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole page body by hand. parameterContainer is the page itself, and its
        /// children are reached by index: 0 is the image and 1 is the form, matching the order set
        /// in __BuildControlTree. Adding a child in front of either one shifts these indices.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\configuration\EditCredentials.aspx"
            // On a postback the whole body is skipped, so this method writes no markup for a
            // postback response.
            if (!(IsPostBack)) {
                
                #line default
                #line hidden
                // The script binds two jQuery click handlers. A togglePasswordMode link replaces
                // the input named in its rel attribute with a new input of the opposite type,
                // copying the value and flipping the link text, and calls CustomAlert when the
                // type is neither password nor text. The ChangePassword link sets PnlPassword to
                // visible and removes itself. Both handlers call preventDefault, so the "#" links
                // do not navigate.
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    //Show Hide password\r\n    $(\".togglePasswordMode\").click(function (event) {\r\n\r\n\r\n        if ($(\"#\" + event.target.rel).attr(\"type\") == \"password\") {\r\n\r\n            var text = $(\"#\" + event.target.rel).val();\r\n            $(\"#\" + event.target.rel).after(\"<input type=\'text\' id=\'\" + event.target.rel + \"\' value=\'\" + text + \"\' name=\'\" + event.target.rel + \"\'/>\");\r\n            $(\"#\" + event.target.rel).remove();\r\n            $(\"#\" + event.target.id).html(\"Hide Password\");\r\n        } else if ($(\"#\" + event.target.rel).attr(\"type\") == \"text\") {\r\n            var text = $(\"#\" + event.target.rel).val();\r\n            $(\"#\" + event.target.rel).after(\"<input type=\'password\' id=\'\" + event.target.rel + \"\' value=\'\" + text + \"\' name=\'\" + event.target.rel + \"\'/>\");\r\n            $(\"#\" + event.target.rel).remove();\r\n            $(\"#\" + event.target.id).html(\"Show Password\");\r\n        } else {\r\n            CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r\n        }\r\n\r\n        event.preventDefault();\r\n    });\r\n\r\n\r\n    $(\".ChangePassword\").click(function (event) {\r\n\r\n        $(\"#PnlPassword\").css(\"visibility\", \"visible\");\r\n\r\n        $(this).remove();\r\n        event.preventDefault();\r\n\r\n    });\r\n</script>\r\n\r\n\r\n");
                
                #line 44 "..\..\configuration\EditCredentials.aspx"
                // Renders the image before the form, as the markup lays them out.
                parameterContainer.Controls[0].RenderControl(__w);
                
                #line default
                #line hidden
                __w.Write("\r\n\r\n\r\n ");
                
                #line 48 "..\..\configuration\EditCredentials.aspx"
                // Rendering the form writes all of its children in the order they were added in
                // __BuildControlfrmEditCredentials.
                parameterContainer.Controls[1].RenderControl(__w);
                
                #line default
                #line hidden
                // Trailing whitespace closes the body; nothing else follows the form.
                __w.Write(" \r\n\r\n");
                
                #line 50 "..\..\configuration\EditCredentials.aspx"
            }
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base call runs first, then the tree is built, so the control hierarchy exists
            // before any later stage of the page lifecycle.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Adds the cached markup and code-behind paths to the response's file dependencies.
            this.AddWrappedFileDependencies(global::ASP.configuration_editcredentials_aspx.@__fileDependencies);
            // ValidateInput turns on checking of the request collections. The check runs when
            // Form, QueryString or Cookies are first read, and input that looks like markup then
            // raises HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type. It has to stay the same from one request
            // to the next.
            return -1357091920;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
