/*
 * Serves four small popup forms for licence and API key settings, picking one by the action
 * request value on a first, non-postback request. __BuildControlTree builds Form1 to Form4 in that
 * order. Form1 and Form3 hold only static markup, while Form2 and Form4 install render delegates
 * that fill in values when the form is drawn. __Render__control1 renders Controls[0] to
 * Controls[3] for addagentlicense, editagentlicense, addapikey and editapikey. Form2 shows
 * agentKey and Form4 loads a row from tsysApiKeys by the id request value, and every dynamic value
 * is HTML-encoded on output.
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
    /// configuration_helpdesklicensesactions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class configuration_helpdesklicensesactions_aspx : global::hdconfig_HelpdeskLicenses_HelpdeskLicensesActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance. It is set after the first constructor computes the dependency
        /// list, so later instances skip that step.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list, computed once and added to each instance's response
        /// in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Auto generated initialization.
        /// </summary>
        /// <remarks>
        /// Auto-generated method. Caution: do not modify the contents of this method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_helpdesklicensesactions_aspx() {
            string[] dependencies;
            // Set on every instance, before the one-time static initialization.
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskLicensesActions.aspx";
            if ((global::ASP.configuration_helpdesklicensesactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/HelpdeskLicensesActions.aspx";
                dependencies[1] = "~/configuration/HelpdeskLicensesActions.aspx.cs";
                global::ASP.configuration_helpdesklicensesactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_helpdesklicensesactions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Form1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // The form is kept in the inherited Form1 member, so the base class can reach it
            // directly as well as through the page's Controls[0].
            this.Form1 = @__ctrl;
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            @__ctrl.ID = "Form1";
            
            #line default
            #line hidden
            
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 2 "..\..\configuration\HelpdeskLicensesActions.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <td valign=\"top\"><label>Key: </label></td>\r\n                <td><textarea id=\"licensekey\" name=\"licensekey\" spellcheck=\"false\" cols=\"70\" rows=\"10\" class=\"required\"></textarea></td>\r\n            </tr>\r\n        </table>\r\n   "));
            
            #line default
            #line hidden
            // Form1's content is one fixed literal, so its licensekey textarea is always empty. It
            // is a plain HTML element, not a server control.
            return @__ctrl;
        }
        
        /// <summary>
        /// Form2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // Form2 gets no parsed children. Its content comes entirely from the render delegate
            // installed below.
            this.Form2 = @__ctrl;
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            @__ctrl.ID = "Form2";
            
            #line default
            #line hidden
            
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            // A render delegate is used because the textarea must contain the current agentKey
            // value, which is only known at render time rather than when the tree is built.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Runs only when Form2 is rendered, that is for editagentlicense outside a postback, so
        /// agentKey must hold its value before rendering starts.
        /// </summary>
        private void __RenderForm2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <table>\r\n            <tr>\r\n                <td valign=\"top\"><label>Key: </label></td>\r\n                <td><textarea id=\"licensekey\" name=\"licensekey\" cols=\"70\" rows=\"10\" class=\"required\" spellcheck=\"false\">");
            
            #line 11 "..\..\configuration\HelpdeskLicensesActions.aspx"
            // HtmlEncode escapes characters such as < and &, so a key containing markup cannot
            // close the textarea early.
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.agentKey));
            
            #line default
            #line hidden
            __w.Write("</textarea></td>\r\n            </tr>\r\n        </table>\r\n   ");
        }
        
        /// <summary>
        /// Form3 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm3() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // Form3 is kept in the inherited Form3 member and sits at index 2 in the page's
            // children.
            this.Form3 = @__ctrl;
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            @__ctrl.ID = "Form3";
            
            #line default
            #line hidden
            
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 2 "..\..\configuration\HelpdeskLicensesActions.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <td><label>Description: </label></td>\r\n                <td><input type=\"text\" id=\"description\" name=\"description\" style=\"width: 360px;\" class=\"required\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>Key: </label></td>\r\n                <td><input type=\"password\" id=\"apikey\" name=\"apikey\" class=\"required\" spellcheck=\"false\" autocomplete=\"off\"/></td>\r\n            </tr>\r\n        </table>\r\n   "));
            
            #line default
            #line hidden
            // Form3 is fixed markup for a new key. The apikey input is a password field with
            // autocomplete off, so typed text is masked and not offered by the browser.
            return @__ctrl;
        }
        
        /// <summary>
        /// Form4 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm4() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // Like Form2, Form4 has no parsed children; __RenderForm4 writes all of its content.
            this.Form4 = @__ctrl;
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            @__ctrl.ID = "Form4";
            
            #line default
            #line hidden
            
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            // The delegate defers the database read in __RenderForm4 until the form is actually
            // rendered.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm4));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes Form4's content and runs its query only for editapikey outside a postback.
        /// </summary>
        private void __RenderForm4(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            
            #line 15 "..\..\configuration\HelpdeskLicensesActions.aspx"
            // The id request value is passed as parameter @p1 rather than placed in the SQL text.
            // Rows[0] takes the first matching row; when no row has that keyid, indexing the empty
            // row collection throws.
            System.Data.DataRow d = LS.DB.ExecuteDataset("SELECT * FROM tsysApiKeys WHERE [keyid] = @p1", LS.DB.NewDBParameter("@p1", Request["id"])).Rows[0];
            
            #line default
            #line hidden
            __w.Write("\r\n        <table>\r\n            <tr>\r\n                <td><label>Description: </label></td>\r\n                <td><input type=\"text\" id=\"description\" name=\"description\" style=\"width: 360px;\" class=\"required\" value=\"");
            
            #line 18 "..\..\configuration\HelpdeskLicensesActions.aspx"
            // The value is written inside a double-quoted attribute. HtmlEncode escapes the double
            // quote, so a description containing one stays inside value.
            __w.Write(System.Web.HttpUtility.HtmlEncode(d["description"]));
            
            #line default
            #line hidden
            __w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>Key: </label></td>\r\n                <td><input type=\"password\" id=\"apikey\" name=\"apikey\" class=\"required\" spellcheck=\"false\" autocomplete=\"off\" value=\"");
            
            #line 21 "..\..\configuration\HelpdeskLicensesActions.aspx"
            // The stored key is sent to the browser in the value attribute, where the password
            // input type masks it on screen.
            __w.Write(System.Web.HttpUtility.HtmlEncode(d["key"]));
            
            #line default
            #line hidden
            __w.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n   ");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_helpdesklicensesactions_aspx @__ctrl) {
            // The response is encoded as UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, the forms' contents are not restored from view state on a
            // postback. That matches the render method, which writes nothing on postbacks.
            @__ctrl.EnableViewState = false;
            // Event validation is off, so posted values are not checked against what was rendered.
            @__ctrl.EnableEventValidation = false;

            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            // Culture is initialized before the forms are built.
            this.InitializeCulture();
            
            #line default
            #line hidden
            // The order here fixes the indices the render method uses: Form1 is Controls[0], Form2
            // is [1], Form3 is [2] and Form4 is [3].
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.__BuildControlForm1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControlForm2();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3 = this.__BuildControlForm3();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4 = this.__BuildControlForm4();
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl4);
            // The delegate replaces default child rendering, so none of the four forms appears
            // unless __Render__control1 renders it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Each branch compares Request["action"] with a different literal using case-sensitive
        /// string equality, so at most one form is rendered. A missing, unknown or differently
        /// cased action, or any postback, gives an empty body. For example, action=editapikey
        /// renders Form4 and runs its query, while action=EditApiKey renders nothing.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\configuration\HelpdeskLicensesActions.aspx"
            // Request["action"] is looked up in the query string, form, cookies and server
            // variables in that order, so the value can arrive by any of them.
            if ((Request["action"] == "addagentlicense") && (!(this.IsPostBack))) {
                
                #line default
                #line hidden
                // The script is written just before Form1 and passes the #licensekey selector to
                // validateLicenseOnChange, aiming at the textarea that follows it.
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        validateLicenseOnChange(\"#licensekey\");\r\n    </script>\r\n    ");
                
                #line 5 "..\..\configuration\HelpdeskLicensesActions.aspx"
                parameterContainer.Controls[0].RenderControl(__w);
                
                #line default
                #line hidden
                __w.Write("    \r\n");
                
                #line 6 "..\..\configuration\HelpdeskLicensesActions.aspx"
            }
            
            #line default
            #line hidden
            
            #line 7 "..\..\configuration\HelpdeskLicensesActions.aspx"
            if ((Request["action"] == "editagentlicense") && (!(this.IsPostBack))) {
                
                #line default
                #line hidden
                
                #line 8 "..\..\configuration\HelpdeskLicensesActions.aspx"
                // Renders Form2, which also runs __RenderForm2 and so reads agentKey.
                parameterContainer.Controls[1].RenderControl(__w);
                
                #line default
                #line hidden
                __w.Write("    \r\n");
                
                #line 9 "..\..\configuration\HelpdeskLicensesActions.aspx"
            }
            
            #line default
            #line hidden
            
            #line 10 "..\..\configuration\HelpdeskLicensesActions.aspx"
            // The add API key branch writes no script and renders Form3's fixed markup.
            if ((Request["action"] == "addapikey") && (!(this.IsPostBack))) {
                
                #line default
                #line hidden
                
                #line 11 "..\..\configuration\HelpdeskLicensesActions.aspx"
                parameterContainer.Controls[2].RenderControl(__w);
                
                #line default
                #line hidden
                __w.Write("    \r\n");
                
                #line 12 "..\..\configuration\HelpdeskLicensesActions.aspx"
            }
            
            #line default
            #line hidden
            
            #line 13 "..\..\configuration\HelpdeskLicensesActions.aspx"
            if ((Request["action"] == "editapikey") && (!(this.IsPostBack))) {
                
                #line default
                #line hidden
                
                #line 14 "..\..\configuration\HelpdeskLicensesActions.aspx"
                // Renders Form4, which triggers the tsysApiKeys lookup in __RenderForm4.
                parameterContainer.Controls[3].RenderControl(__w);
                
                #line default
                #line hidden
                __w.Write("    \r\n");
                
                #line 15 "..\..\configuration\HelpdeskLicensesActions.aspx"
            }
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built after the base initialization and before the file dependencies are
            // added.
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_helpdesklicensesactions_aspx.@__fileDependencies);
            // Turns on request validation. Reading Request["action"] and Request["id"] later goes
            // through that check, and input that looks like markup raises
            // HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // A fixed value for this page type that must not change between requests.
            return 1652923420;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
