/*
 * Builds and renders the package share page on top of deployment_PackageShareActions, whose
 * Page_Load fills PackageShare, PasswordEmpty and CurrentIPLocation before any rendering.
 * FrameworkInitialize builds a control tree with two HtmlForm children, packagesharefrm and
 * editPackageShare. Each form draws its table of share path, username and password inputs from its
 * own render delegate. The page's render delegate writes at most one of these forms, chosen by the
 * action value on a first, non-postback request, and writes the matching password show/hide script
 * before it. Static fields hold a file dependency list that the first instance computes and later
 * instances reuse.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class deployment_packageshareactions_aspx : global::deployment_PackageShareActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true once an instance has computed the dependency list. It is static, so every
        /// request's page instance shares it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list for the .aspx and code-behind files. The constructor builds it
        /// and FrameworkInitialize hands it to AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public deployment_packageshareactions_aspx() {
            string[] dependencies;
            ((global::System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/deployment/PackageShareActions.aspx";
            if ((global::ASP.deployment_packageshareactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/deployment/PackageShareActions.aspx";
                dependencies[1] = "~/deployment/PackageShareActions.aspx.cs";
                global::ASP.deployment_packageshareactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.deployment_packageshareactions_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Creates the packagesharefrm form and stores it in the inherited field of that name. It
        /// then hands the form's rendering to __Renderpackagesharefrm instead of to child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlpackagesharefrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.@packagesharefrm = @__ctrl;
            @__ctrl.ID = "packagesharefrm";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderpackagesharefrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the default share form as three table rows: share path, username and password.
        /// PackageShare must be non-null and have DefaultPackageShare and DefaultShareUsername
        /// columns, or the row indexer throws during rendering. A DBNull value renders as an empty
        /// string.
        /// </summary>
        private void @__Renderpackagesharefrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td><label>Default package share</label></td>\r\n" +
                    "                <td><input id=\"packageShareTxt\" name=\"share\" style=\"width:250px\" cl" +
                    "ass=\"smallLeftMargin stylish nospecialsigns\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlAttributeEncode(PackageShare["DefaultPackageShare"].ToString())));
            @__w.Write("\" spellcheck=\"false\" required data-cy=\"deployments-securityoptions-defaultpackageshar" +
                    "e-folder\"/></td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n            <" +
                    "tr>\r\n                <td><label>Share username</label></td>\r\n                <td>" +
                    "<input id=\"txtshareusername\" name=\"name\" style=\"width:250px\" class=\"smallLeftMargin" +
                    " stylish nospecialsigns\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlAttributeEncode(PackageShare["DefaultShareUsername"].ToString())));
            @__w.Write("\" spellcheck=\"false\" required data-cy=\"deployments-securityoptions-defaultpackageshar" +
                    "e-username\"/></td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n         " +
                    "   <tr>\r\n                <td><label>Share password</label></td>\r\n                \r\n      " +
                    "          <td><input style=\"display: none\"/><input type=\"password\" id=\"sharePasswo" +
                    "rdTxt\" name=\"password\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value=" +
                    "\"");
if (!PasswordEmpty) { Response.Write("*****"); }
            @__w.Write("\" spellcheck=\"false\" autocomplete=\"off\" required data-cy=\"deployments-securityopti" +
                    "ons-defaultpackageshare-password\"/></td>\r\n                <td class=\"frmerrorcontain" +
                    "er\">\r\n                    <input type=\"checkbox\" class=\"togglePasswordMode\" id=\"to" +
                    "glepassword\"/>\r\n                    <label for=\"togglepassword\">Show password</lab" +
                    "el>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n");
        }
        
        /// <summary>
        /// Builds the editPackageShare form the same way as __BuildControlpackagesharefrm, with its
        /// rendering handed to __RendereditPackageShare.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControleditPackageShare() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.@editPackageShare = @__ctrl;
            @__ctrl.ID = "editPackageShare";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RendereditPackageShare));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the share location form from CurrentIPLocation, whose packageShare and
        /// shareUsername columns fill the first two inputs. A null row or a missing column throws
        /// here. The password input's id, sharePassword, is the id that the editsharelocation
        /// script toggles.
        /// </summary>
        private void @__RendereditPackageShare(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td><label>Package Share</" +
                    "label></td>\r\n                <td><input id=\"sharePackage\" name=\"sharePackage\" st" +
                    "yle=\"width:250px\" class=\"smallLeftMargin stylish nospecialsigns\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlAttributeEncode(CurrentIPLocation["packageShare"].ToString())));
            @__w.Write("\" spellcheck=\"false\" required /></td>\r\n                <td>&nbsp;</td>\r\n         " +
                    "   </tr>\r\n            <tr>\r\n                <td><label>Share Username</label></t" +
                    "d>\r\n                <td><input id=\"shareUsername\" name=\"shareUsername\" style=\"width:" +
                    "250px\" class=\"smallLeftMargin stylish nospecialsigns\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlAttributeEncode(CurrentIPLocation["shareUsername"].ToString())));
            @__w.Write("\" spellcheck=\"false\" required /></td>\r\n                <td>&nbsp;</td>\r\n         " +
                    "   </tr>\r\n            <tr>\r\n                <td><label>Share Password</label></td" +
                    ">\r\n                \r\n                <td><input style=\"display: none\"/><input t" +
                    "ype=\"password\" id=\"sharePassword\" name=\"sharePassword\" style=\"width:250px\" class=" +
                    "\"smallLeftMargin stylish\" value=\"");
if (!PasswordEmpty) { Response.Write("*****"); }
            @__w.Write("\" spellcheck=\"false\" autocomplete=\"off\" required/></td>\r\n                <td cl" +
                    "ass=\"frmerrorcontainer\">\r\n                    <input type=\"checkbox\" class=\"togglePa" +
                    "sswordMode\" id=\"togglepassword\"/>\r\n                    <label for=\"togglepassword\"" +
                    ">Show password</label>\r\n                </td>\r\n            </tr>\r\n        </table" +
                    ">\r\n    ");
        }
        
        /// <summary>
        /// The order of the calls fixes the child indexes: packagesharefrm is added first and
        /// becomes Controls[0], and editPackageShare becomes Controls[1]. __Render__control1 relies
        /// on this, so swapping the two AddParsedSubObject calls would render the wrong form for
        /// each action.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(deployment_packageshareactions_aspx @__ctrl) {
            // Sets a UTF-8 response and turns off view state and event validation for this page
            // and its forms.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // The culture is initialized before any child control is created.
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlpackagesharefrm();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControleditPackageShare();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Installs the page-level render delegate, so the children are not rendered one after
            // another. Only the form picked in __Render__control1 is written.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Picks the output from the action value, and only when IsPostBack is false; a postback or
        /// any other action writes nothing. Example: action=editshare writes the packagesharefrm
        /// script and form, then returns. action=EditShareLocation is lowercased and matches the
        /// second branch. action=EditShare fails the first branch's exact, case-sensitive
        /// comparison.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
if((Request["action"]=="editshare")&&(!IsPostBack)){
            // On a change of the checkbox, this script swaps sharePasswordTxt between password and
            // text types by inserting a copy of the other type and removing the original.
            // Apostrophes become &#39; before the value goes into the new markup. The *****
            // placeholder is cleared when the password is revealed, and any other input type shows
            // an error through CustomAlert.
            @__w.Write("\r\n<script type=\"text/javascript\">\r\n    $(\"#packagesharefrm .togglePasswordMode\")." +
                    "change(function (event) {\r\n        var id = \"sharePasswordTxt\";\r\n        var te" +
                    "xt = $(\"#\" + id).val().replace(/\\\'/g, \'&#39;\');\r\n        if ($(\"#\" + id).prop(\"t" +
                    "ype\") == \"password\") {\r\n            if (text == \"*****\") text = \"\";\r\n         " +
                    "   $(\"#\" + id).after(\'<input type=\"text\"  id=\"sharePasswordTxt\" name=\"password\"" +
                    " style=\"width:250px\" class=\"smallLeftMargin stylish\" value=\"\' + text + \'\" spellchec" +
                    "k=\"false\" autocomplete=\"off\" required/>\');\r\n            $(\"#\" + id).remove();\r\n " +
                    "       } else if ($(\"#\" + id).prop(\"type\") == \"text\") {\r\n            $(\"#\" + id)." +
                    "after(\'<input type=\"password\"  id=\"sharePasswordTxt\" name=\"password\" s" +
                    "tyle=\"width:250px\" class=\"smallLeftMargin stylish\" value=\"\' + text + \'\" spellcheck=" +
                    "\"false\" autocomplete=\"off\" required/>\');\r\n            $(\"#\" + id).remove();\r\n   " +
                    "     } else {\r\n            CustomAlert(\"error showing/hiding password\", \"Error\", \"" +
                    "error\");\r\n        }\r\n    });\r\n</script>\r\n");
// Controls[0] is packagesharefrm, because __BuildControlTree adds it first.
parameterContainer.Controls[0].RenderControl(__w);
            @__w.Write("\r\n");
// The return keeps the second branch from also running. The null coalescing lets a missing action
// value compare as an empty string, so ToLowerInvariant is never called on null.
return;}if(((Request["action"] ?? string.Empty).ToLowerInvariant()=="editsharelocation")&&(!IsPostBack)){
            // The same toggle script, bound to the editPackageShare form and to the sharePassword
            // id and name.
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(\"#editPackageShare .togglePasswo" +
                    "rdMode\").change(function (event) {\r\n            var id = \"sharePassword\";\r\n      " +
                    "      var text = $(\"#\" + id).val().replace(/\\\'/g, \'&#39;\');\r\n            if ($(\"#" +
                    "\" + id).prop(\"type\") == \"password\") {\r\n                if (text == \"*****\") text =" +
                    " \"\";\r\n                $(\"#\" + id).after(\'<input type=\"text\"  id=\"sharePassword\"" +
                    " name=\"sharePassword\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value=\"\' +" +
                    " text + \'\" spellcheck=\"false\" autocomplete=\"off\" required/>\');\r\n               " +
                    " $(\"#\" + id).remove();\r\n            } else if ($(\"#\" + id).prop(\"type\") == \"text\")" +
                    " {\r\n                $(\"#\" + id).after(\'<input type=\"password\"  id=\"sharePassword\" n" +
                    "ame=\"sharePassword\" style=\"width:250px\" class=\"smallLeftMargin stylish\" value=\"\' + t" +
                    "ext + \'\" spellcheck=\"false\" autocomplete=\"off\" required/>\');\r\n                $(" +
                    "\"#\" + id).remove();\r\n            } else {\r\n                CustomAlert(\"error show" +
                    "ing/hiding password\", \"Error\", \"error\");\r\n            }\r\n        });\r\n    </scr" +
                    "ipt>\r\n\r\n    ");
// Controls[1] is editPackageShare, the second form that __BuildControlTree adds.
parameterContainer.Controls[1].RenderControl(__w);
            @__w.Write("\r\n");
}
        }
        
        /// <summary>
        /// Builds the control tree after the base initialization, then registers the dependencies
        /// that the constructor stored. The constructor has always run before this method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Request validation is turned off for this page, so share paths and passwords
            // containing markup characters reach the handler without being rejected.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, the same for every instance of this page type.
            return 2054755767;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Runs the standard Page request processing, with no extra handling.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
