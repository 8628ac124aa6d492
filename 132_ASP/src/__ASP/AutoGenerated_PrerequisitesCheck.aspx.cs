/*
 * Renders a jQuery dialog body that leads the user through up to three stages before its OK button
 * is enabled: an optional confirmation of a scanserver change, an optional consent pane, and a
 * list of prerequisite checks whose results are polled from the server. The factory creates the
 * page, and FrameworkInitialize builds one HtmlForm and wires two render delegates. The page
 * delegate writes a script block and then the form, but only on a non-postback request whose
 * action is checkprerequisites. Every branch reads the ViewModel field, so it must be loaded
 * before rendering. The script posts action=start once and then polls action=checkresults every
 * five seconds.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_ofd53uax class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    internal class FastObjectFactory_app_web_ofd53uax {
        
        /// <summary>
        /// The private constructor means no instance of this class is made; the class only groups
        /// the static creation method below.
        /// </summary>
        private FastObjectFactory_app_web_ofd53uax() {
        }
        
        /// <summary>
        /// Creates an instance of the ASP.prerequisites_prerequisitescheck_aspx class.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        private static object Create_ASP_prerequisites_prerequisitescheck_aspx() {
            // WebObjectActivator is null unless the application has registered a service provider,
            // so the branch below chooses between a page built by that provider and one
            // constructed directly.
            System.IServiceProvider service = System.Web.HttpRuntime.WebObjectActivator;
            if ((service != null)) {
                // With a provider present the page type is resolved through it, which lets a
                // container build the instance; GetService's result is returned as is, with no
                // fallback to direct construction if it yields null.
                return service.GetService(typeof(ASP.prerequisites_prerequisitescheck_aspx));
            }
            else {
                // Without a provider the parameterless constructor runs, and that constructor also
                // performs the one-time dependency setup further down.
                return new ASP.prerequisites_prerequisitescheck_aspx();
            }
        }
    }
}

namespace ASP {
    
                #pragma warning disable 1591
    
    
    /// <summary>
    /// prerequisites_prerequisitescheck_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class prerequisites_prerequisitescheck_aspx : global::Prerequisites_PrerequisitesCheck, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page type; it becomes true once the
        /// first instance has built the dependency list, and nothing sets it back to false.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the two dependency paths, the page markup and its code-behind
        /// file; FrameworkInitialize attaches this same object to each instance.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Initializes a new instance of the prerequisites_prerequisitescheck_aspx class.
        /// </summary>
        /// <remarks>
        /// Auto-generated constructor.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public prerequisites_prerequisitescheck_aspx() {
            // Runs on every construction, unlike the guarded block below, so each instance records
            // its app-relative location even when the dependency list is already cached.
            this.AppRelativeVirtualPath = "~/Prerequisites/PrerequisitesCheck.aspx";
            // Only the first construction builds the dependency array. Example: the first request
            // finds the flag false, builds the list and sets the flag to true; the second request
            // sees true and skips straight to the end of the constructor.
            if ((global::ASP.prerequisites_prerequisitescheck_aspx.@__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "~/Prerequisites/PrerequisitesCheck.aspx";
                dependencies[1] = "~/Prerequisites/PrerequisitesCheck.aspx.cs";
                // Converts the two virtual paths into the object that AddWrappedFileDependencies
                // accepts and keeps it in the static field, so later instances reuse it rather
                // than rebuild it.
                global::ASP.prerequisites_prerequisitescheck_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.prerequisites_prerequisitescheck_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the control tree for the checkPrerequisitesForm control.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlcheckPrerequisitesForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // The same instance goes into the protected field, so code-behind can reach the form
            // by name, and is also returned to __BuildControlTree, which adds it to the page.
            this.checkPrerequisitesForm = @__ctrl;
            #line 9 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // The ID must stay checkPrerequisitesForm: the rendered script scopes its selectors
            // for panes, icons, messages and rows under '#checkPrerequisitesForm', and
            // checkPrerequisiteResults applies a poll result only while an element with that ID
            // exists. The class and inline style set next give the dialog its width and block text
            // selection.
            @__ctrl.ID = "checkPrerequisitesForm";
            
            #line default
            #line hidden
            
            #line 10 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 11 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 480px; user-select: none;");
            
            #line default
            #line hidden
            // Replaces the form's default child rendering with the method below, so all inner HTML
            // comes from that method's writes; HtmlForm still writes its own opening and closing
            // tags and attributes around that output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RendercheckPrerequisitesForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// RenderControl helper for the checkPrerequisitesForm control.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        private void @__RendercheckPrerequisitesForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 12 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // Everything inside the form is plain string output with server values inserted
            // between writes; the whitespace literals only shape the emitted markup.
            __w.Write("\r\n        ");
            
            #line default
            #line hidden
            
            #line 13 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // The confirmation pane is emitted only for a non-empty CurrentServer; with null or an
            // empty string there is no pane, and the script also skips the Yes/No stage because it
            // tests the same value.
            if (!string.IsNullOrEmpty(ViewModel.CurrentServer)) {
                
                #line default
                #line hidden
                
                #line 13 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // serverConfirmPane is the ID the Yes handler in the script hides once the user
                // confirms the change.
                __w.Write("\r\n            <div id=\"serverConfirmPane\">\r\n                ");
                
                #line default
                #line hidden
                
                #line 15 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Wording follows Type; a Type other than the two handled cases leaves the pane
                // empty but still present, and the script still replaces OK with Yes and No.
                switch (ViewModel.Type) {
                case LS.Enums.PrerequisitesType.ScanningPrereqs:
                    
                    #line default
                    #line hidden
                    
                    #line 17 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("\r\n                        Are you sure you want to change the scanserver for ");
                    
                    #line default
                    #line hidden
                    
                    #line 18 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // The feature name is a fixed literal run through HtmlEncode; the same literal
                    // recurs in the progress line, the kept-server note and the consent dialog
                    // title.
                    __w.Write(System.Web.HttpUtility.HtmlEncode("Credential-free Device Recognition"));
                    
                    #line default
                    #line hidden
                    
                    #line 18 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(" to <b>");
                    
                    #line default
                    #line hidden
                    
                    #line 18 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // ServerName and CurrentServer are HTML-encoded wherever they appear in
                    // markup, so characters such as < or & in a server name show as text instead
                    // of becoming tags.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                    
                    #line default
                    #line hidden
                    
                    #line 18 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("</b> (currently done by <b>");
                    
                    #line default
                    #line hidden
                    
                    #line 18 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // This value is the one that decided the pane exists, so it is never empty at
                    // this point.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.CurrentServer));
                    
                    #line default
                    #line hidden
                    
                    #line 18 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // ServerName appears twice in this sentence, once as the new server and once
                    // as the machine that needs the connection.
                    __w.Write("</b>)? This requires <b>");
                    
                    #line default
                    #line hidden
                    
                    #line 18 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                    
                    #line default
                    #line hidden
                    
                    #line 18 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("</b> to have an Internet connection and be able to contact Miletra\'s" +
                            " API.\r\n                        ");
                    
                    #line default
                    #line hidden
                    
                    #line 19 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    break;
                case LS.Enums.PrerequisitesType.DeviceWarranty:
                    
                    #line default
                    #line hidden
                    
                    #line 21 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // The warranty question names only the two servers, with no feature name, and
                    // speaks of manufacturer warranty sources rather than the API.
                    __w.Write("\r\n                        Are you sure you want to change the scanserver tracking warranty to <b>");
                    
                    #line default
                    #line hidden
                    
                    #line 22 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                    
                    #line default
                    #line hidden
                    
                    #line 22 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("</b> (currently done by <b>");
                    
                    #line default
                    #line hidden
                    
                    #line 22 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.CurrentServer));
                    
                    #line default
                    #line hidden
                    
                    #line 22 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("</b>)? This requires <b>");
                    
                    #line default
                    #line hidden
                    
                    #line 22 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                    
                    #line default
                    #line hidden
                    
                    #line 22 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("</b> to have an Internet connection to the manufacturer warranty source" +
                            " locations.\r\n                        ");
                    
                    #line default
                    #line hidden
                    
                    #line 23 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    break;
                }
                
                #line default
                #line hidden
                
                #line 24 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The pane closes inside the if, so no stray closing div is written when
                // CurrentServer is empty.
                __w.Write("\r\n            </div>\r\n        ");
                
                #line default
                #line hidden
                
                #line 26 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            }
            
            #line default
            #line hidden
            
            #line 27 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // The consent pane exists only when HasPreCheck is true; the script's showPreCheck
            // reveals it, either on load or after the Yes click.
            if (ViewModel.HasPreCheck) {
                
                #line default
                #line hidden
                
                #line 27 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The opening tag is left open here so the optional hidden style can be appended
                // before the bracket closes it.
                __w.Write("\r\n            <div id=\"preCheckPane\" ");
                
                #line default
                #line hidden
                
                #line 28 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // When a server change must be confirmed first the consent pane starts hidden, so
                // only one question shows at a time. Example: a non-empty CurrentServer with
                // HasPreCheck true renders the pane with display:none; the Yes handler then calls
                // showPreCheck, which shows it.
                if (!string.IsNullOrEmpty(ViewModel.CurrentServer)) {
                    
                    #line default
                    #line hidden
                    
                    #line 28 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("style=\"display: none;\"");
                    
                    #line default
                    #line hidden
                    
                    #line 28 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 28 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(">\r\n                ");
                
                #line default
                #line hidden
                
                #line 29 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Only ScanningPrereqs fills the pane with consent text and the checkbox; the
                // change handler bound to prerequisitesPreCheckCheckbox is what enables the OK
                // button that showPreCheck inserts.
                if (ViewModel.Type == LS.Enums.PrerequisitesType.ScanningPrereqs) {
                    
                    #line default
                    #line hidden
                    
                    #line 29 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // The label's for attribute points at the checkbox ID, so clicking the consent
                    // text toggles the box and fires the same change handler as clicking the box
                    // itself.
                    __w.Write("\r\n                        <table style=\"margin-left: -7px;\">\r\n                            <body" +
                            ">\r\n                                <tr>\r\n                                    <td style=" +
                            "\"vertical-align: top;\">\r\n                                        <input type=\"ch" +
                            "eckbox\" id=\"prerequisitesPreCheckCheckbox\" />\r\n                                    <" +
                            "/td>\r\n                                    <td>\r\n                                        " +
                            "<label for=\"prerequisitesPreCheckCheckbox\">\r\n                                       " +
                            "         I hereby agree on behalf of the legal entity that I represent, which i" +
                            "s the Licensee of the Miletra Product, to enable the transmission of Device" +
                            " Fingerprints to Miletra and its affiliates.\r\n                                " +
                            "        </label>\r\n                                    </td>\r\n                   " +
                            "             </tr>\r\n                            </body>\r\n                    " +
                            "    </table>\r\n                        <br class=\"clear\"/>\r\n                       " +
                            " <div>\r\n                            By checking the box above, Licensee indicates " +
                            "that it has read, understood, and agrees to the following:\r\n                        " +
                            "</div>\r\n                        <ul>\r\n                            <li>\r\n             " +
                            "                   Device Fingerprints (meaning a set of information elements obtai" +
                            "ned through network protocols used to identify Assets) are transmitted to Lansw" +
                            "eeper.\r\n                            </li>\r\n                            <li>\r\n      " +
                            "                          Licensee hereby grants Miletra a non-exclusive, royalty-f" +
                            "ree, worldwide, sublicensable, transferable, license to (i) use Licensee’s Device" +
                            " Fingerprints to provide and improve certain Product features and functionalities" +
                            " (including without limitation, to provide credential-free device recognition  f" +
                            "unctionality) and (ii) aggregate Device Fingerprints into Aggregate Data for whic" +
                            "h Licensee grants Miletra a non-exclusive, royalty-free, perpetual, worldwide," +
                            " sublicensable, transferable, license to use said Aggregate Data at Miletra’s " +
                            "discretion.\r\n                            </li>\r\n                            <li>\r\n " +
                            "                               Licensee is free not to provide consent in which cas" +
                            "e certain Product features and functionalities may be limited.\r\n                 " +
                            "           </li>\r\n                            <li>\r\n                            " +
                            "    Licensee may withdraw its consent for the future, by updating its Product setti" +
                            "ngs. \r\n                            </li>\r\n                        </ul>\r\n          " +
                            "              <div>\r\n                            You acknowledge that you have the " +
                            "authority to validly bind the legal entity that you represent (i.e. the Licensee) " +
                            "to the above obligations, and that these obligations are in addition to the Lansw" +
                            "eeper Terms of Use that Licensee has accepted (accessible via <a href=\"https://ww" +
                            "w.vendor.example/terms-of-use/\" target=\"_blank\">https://www.vendor.example/terms" +
                            "-of-use/</a>), or any specific agreement between Licensee and Miletra.\r\n       " +
                            "                 </div>\r\n                        <br class=\"clear\"/>\r\n          " +
                            "              ");
                    
                    #line default
                    #line hidden
                    
                    #line 73 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 74 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Closes preCheckPane inside the HasPreCheck branch, so the div is either complete
                // or absent.
                __w.Write("\r\n            </div>\r\n        ");
                
                #line default
                #line hidden
                
                #line 76 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            }
            
            #line default
            #line hidden
            
            #line 77 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // prerequisitesPane holds the progress line, the error and success messages and the
            // check table, and it is the pane startPrerequisiteChecks shows.
            __w.Write("\r\n\r\n        <div id=\"prerequisitesPane\" ");
            
            #line default
            #line hidden
            
            #line 79 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // Starts hidden whenever an earlier stage applies, and startPrerequisiteChecks shows
            // it later. Example: an empty CurrentServer with HasPreCheck false leaves it visible
            // from the start, which matches the script calling startPrerequisiteChecks directly on
            // load.
            if (!string.IsNullOrEmpty(ViewModel.CurrentServer) || ViewModel.HasPreCheck) {
                
                #line default
                #line hidden
                
                #line 79 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("style=\"display: none;\"");
                
                #line default
                #line hidden
                
                #line 79 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            }
            
            #line default
            #line hidden
            
            #line 79 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // prerequisiteInfo is the wait message; finishPrerequisiteChecks hides it once every
            // returned row has settled, whether all passed or some failed.
            __w.Write(@">
            <p id=""prerequisiteInfo"">Checks are being run to determine if your Miletra installation can perform ");
            
            #line default
            #line hidden
            
            #line 80 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode("Credential-free Device Recognition"));
            
            #line default
            #line hidden
            
            #line 80 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // prerequisitesError starts hidden; the script shows it when the overall ReturnValue
            // is '1' or when finishPrerequisiteChecks finds every row settled with at least one
            // failure.
            __w.Write(". Please wait. This may take a few moments.</p>\r\n            <div id=\"prerequisites" +
                    "Error\" class=\"rred\" style=\"font-weight: bold; display: none;\">\r\n                ");
            
            #line default
            #line hidden
            
            #line 81 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // The error text follows Type the same way as the confirmation text; any other Type
            // leaves the error div empty.
            switch (ViewModel.Type) {
            case LS.Enums.PrerequisitesType.ScanningPrereqs:
                
                #line default
                #line hidden
                
                #line 83 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\r\n                        <p>\r\n                            Scanserver <b>");
                
                #line default
                #line hidden
                
                #line 84 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 84 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("</b> cannot connect to the Miletra API.\r\n                        </p>\r\n         " +
                        "               ");
                
                #line default
                #line hidden
                
                #line 86 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // A second paragraph naming CurrentServer as the server being kept is added only
                // when a current server exists; without one the error holds just the first
                // paragraph.
                if (!string.IsNullOrEmpty(ViewModel.CurrentServer)) {
                    
                    #line default
                    #line hidden
                    
                    #line 86 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("\r\n                            <p>\r\n                                Keeping <b>");
                    
                    #line default
                    #line hidden
                    
                    #line 88 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.CurrentServer));
                    
                    #line default
                    #line hidden
                    
                    #line 88 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("</b> as the scanserver for ");
                    
                    #line default
                    #line hidden
                    
                    #line 88 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode("Credential-free Device Recognition"));
                    
                    #line default
                    #line hidden
                    
                    #line 88 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(".\r\n                            </p>\r\n                        ");
                    
                    #line default
                    #line hidden
                    
                    #line 90 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 91 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                break;
            // The warranty case mirrors the scanning case, with its own wording and the same
            // CurrentServer-dependent second paragraph.
            case LS.Enums.PrerequisitesType.DeviceWarranty:
                
                #line default
                #line hidden
                
                #line 93 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\r\n                        <p>\r\n                            Scanserver <b>");
                
                #line default
                #line hidden
                
                #line 94 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 94 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("</b> has no internet connection for warranty scanning.\r\n                        " +
                        "</p>\r\n                        ");
                
                #line default
                #line hidden
                
                #line 96 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                if (!string.IsNullOrEmpty(ViewModel.CurrentServer)) {
                    
                    #line default
                    #line hidden
                    
                    #line 96 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("\r\n                            <p>\r\n                                Keeping the current <b>" +
                            "");
                    
                    #line default
                    #line hidden
                    
                    #line 98 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.CurrentServer));
                    
                    #line default
                    #line hidden
                    
                    #line 98 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("</b> as the scanning server to track warranty.\r\n                            </p>\r" +
                            "\n                        ");
                    
                    #line default
                    #line hidden
                    
                    #line 100 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 101 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                break;
            }
            
            #line default
            #line hidden
            
            #line 102 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // prerequisitesSuccess starts hidden; the script shows it when ReturnValue is '0' or
            // when every returned row counts as a success.
            __w.Write("\r\n            </div>\r\n            <p id=\"prerequisitesSuccess\" style=\"color: #43A" +
                    "047; font-weight: bold; display: none;\">\r\n                ");
            
            #line default
            #line hidden
            
            #line 103 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // This is the third switch on Type; as in the other two, any other Type value produces
            // an empty message.
            switch (ViewModel.Type) {
            case LS.Enums.PrerequisitesType.ScanningPrereqs:
                
                #line default
                #line hidden
                
                #line 105 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\r\n                        Scanserver <b>");
                
                #line default
                #line hidden
                
                #line 106 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 106 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("</b> can connect to the Miletra API.\r\n                        ");
                
                #line default
                #line hidden
                
                #line 107 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                break;
            case LS.Enums.PrerequisitesType.DeviceWarranty:
                
                #line default
                #line hidden
                
                #line 109 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\r\n                        Scanserver <b>");
                
                #line default
                #line hidden
                
                #line 110 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 110 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("</b> can connect to the online manufacturer warranty source.\r\n                  " +
                        "      ");
                
                #line default
                #line hidden
                
                #line 111 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                break;
            }
            
            #line default
            #line hidden
            
            #line 112 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // The table opens here and its rows come from the loop below; the negative margin and
            // fixed width only adjust its placement inside the dialog.
            __w.Write("\r\n                \r\n            </p>\r\n            <table cellspacing=\"0\" cellpad" +
                    "ding=\"0\" style=\"margin-left: -19px; width: 515px;\">\r\n                <tbody>\r\n         " +
                    "           ");
            
            #line default
            #line hidden
            
            #line 118 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // The counter lives outside the loop, so the value set while writing a main row is
            // still in place when its failure row is written.
            int i = 1;
            
            #line default
            #line hidden
            
            #line 119 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // Each prerequisite produces two rows in list order, a visible main row and a hidden
            // failure row right after it; an empty list leaves the table body empty, and a null
            // list throws as the foreach starts.
            foreach (LS.Models.PrerequisiteObject prereq in ViewModel.PrerequisitesList) {
                
                #line default
                #line hidden
                
                #line 119 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The main row's opening tag is built in pieces: the ID, then the optional stripe
                // class, then the closing bracket.
                __w.Write("\r\n                        <tr id=\"prerequisite");
                
                #line default
                #line hidden
                
                #line 120 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The row ID is 'prerequisite' plus Number, and the polling script finds rows by
                // 'tr#prerequisite' plus the first field of each AddedRows entry, so Number must
                // equal the number the server reports for that check.
                __w.Write(System.Web.HttpUtility.HtmlEncode(prereq.Number));
                
                #line default
                #line hidden
                
                #line 120 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\" ");
                
                #line default
                #line hidden
                
                #line 120 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The pre-increment means the first test already sees 2. Example: the first
                // prerequisite makes i 2 and gets class ne, the second makes i 3 and gets none,
                // the third makes i 4 and gets ne, so the first, third and fifth main rows are
                // striped.
                if (++i % 2 == 0) {
                    
                    #line default
                    #line hidden
                    
                    #line 120 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("class=\"ne\"");
                    
                    #line default
                    #line hidden
                    
                    #line 120 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 120 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(">\r\n                            <td style=\"padding: 10px 20px; width: 400px;\">" +
                        "\r\n                                <b>");
                
                #line default
                #line hidden
                
                #line 122 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(prereq.Name));
                
                #line default
                #line hidden
                
                #line 122 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("</b>\r\n                            </td>\r\n                            <td s" +
                        "tyle=\"padding: 10px;\">\r\n                                <img alt=\"\" width=\"16\" " +
                        "height=\"16\" src=\"");
                
                #line default
                #line hidden
                
                #line 124 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Each image URL is PathPrefix() followed by a relative path. The spinner is
                // visible while checking and the success and failure icons start hidden; the
                // script switches them by the class names prerequisiteVerifying,
                // prerequisiteSuccess and prerequisiteFailure, so those names must match the
                // script.
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 124 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("img/spinner.gif\" class=\"prerequisiteVerifying\"/>\r\n                            " +
                        "    <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                
                #line default
                #line hidden
                
                #line 125 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 125 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("images/check-circle.png\" class=\"prerequisiteSuccess\" style=\"display: none;" +
                        "\"/>\r\n                                <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                
                #line default
                #line hidden
                
                #line 126 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 126 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("images/cross-circle.png\" class=\"prerequisiteFailure\" style=\"display: none;\"" +
                        "/>\r\n                            </td>\r\n                            <td styl" +
                        "e=\"padding: 10px 20px 10px 10px;\">\r\n                                <img class=\"" +
                        "infoType popup\" style=\"cursor: help;\" src=\"");
                
                #line default
                #line hidden
                
                #line 128 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 128 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The info icon's rel holds 'prereq', the integer Type and Number, joined by '||'.
                // Example: a Type whose integer value is 2 with Number 5 gives 'prereq||2||5'.
                __w.Write("images/unknown16.png\" rel=\"prereq||");
                
                #line default
                #line hidden
                
                #line 128 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(((int)(ViewModel.Type))));
                
                #line default
                #line hidden
                
                #line 128 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("||");
                
                #line default
                #line hidden
                
                #line 128 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(prereq.Number));
                
                #line default
                #line hidden
                
                #line 128 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The failure row shares the prerequisiteFailure class with the cross icons, so
                // when ReturnValue is '1' the script's blanket show on that class reveals every
                // failure row along with every cross icon.
                __w.Write("\" width=\"16\" height=\"16\">\r\n                            </td>\r\n               " +
                        "         </tr>\r\n                        <tr class=\"prerequisiteFailure");
                
                #line default
                #line hidden
                
                #line 131 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // i is read here without incrementing, so the failure row gets the same ne class
                // as the main row above it; an extra increment here would put the two rows of a
                // pair on different stripes.
                if (i % 2 == 0) {
                    
                    #line default
                    #line hidden
                    
                    #line 131 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(" ne");
                    
                    #line default
                    #line hidden
                    
                    #line 131 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 131 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The failure row spans all three columns, so its message sits beneath the name,
                // icon and info cells of the row above.
                __w.Write("\" style=\"display: none;\">\r\n                            <td colspan=\"3\" class=\"" +
                        "rred\" style=\"padding: 0px 20px 10px 20px; margin-top: -5px;\">\r\n                   " +
                        "             <div class=\"prerequisiteFailureDescription\">");
                
                #line default
                #line hidden
                
                #line 132 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(prereq.ErrorMessage);
                
                #line default
                #line hidden
                
                #line 132 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("</div>\r\n                                ");
                
                #line default
                #line hidden
                
                #line 133 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // An alternate message is written only when it is non-empty, hidden and with the
                // ServiceDown class. When a result reports ServerRunning '0', the script shows
                // each of these and hides the element just before it via prev(), so this div must
                // directly follow the prerequisiteFailureDescription div; rows without one are
                // untouched.
                if (!string.IsNullOrEmpty(prereq.AlternateErrorMessage)) {
                    
                    #line default
                    #line hidden
                    
                    #line 133 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("\r\n                                    <div class=\"");
                    
                    #line default
                    #line hidden
                    
                    #line 134 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // The class name is kept in a local and encoded like any other value; it must
                    // match the prerequisiteFailureDescriptionServiceDown selector the script
                    // uses.
                    string prereqAlternateErrorMessageCssClass = "prerequisiteFailureDescriptionServiceDown";
                    
                    #line default
                    #line hidden
                    
                    #line 134 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(prereqAlternateErrorMessageCssClass));
                    
                    #line default
                    #line hidden
                    
                    #line 134 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("\" style=\"display: none;\">");
                    
                    #line default
                    #line hidden
                    
                    #line 134 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write(prereq.AlternateErrorMessage);
                    
                    #line default
                    #line hidden
                    
                    #line 134 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("</div>\r\n                                ");
                    
                    #line default
                    #line hidden
                    
                    #line 135 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 136 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Closes the failure row; the next iteration starts a new main row, which keeps
                // the main-row and failure-row pairing that setFailure's next() depends on.
                __w.Write("\r\n                            </td>\r\n                        </tr>\r\n            " +
                        "        ");
                
                #line default
                #line hidden
                
                #line 139 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            }
            
            #line default
            #line hidden
            
            #line 140 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // Closes the table and prerequisitesPane; the form's closing tag is written by
            // HtmlForm after this method returns.
            __w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    ");
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Builds the control tree for this page.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.prerequisites_prerequisitescheck_aspx @__ctrl) {
            // View state is turned off for the whole page, so nothing rendered here round-trips in
            // a hidden field.
            @__ctrl.EnableViewState = false;
            
            #line 2 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // Culture is initialized before the form is created, so it is already set when
            // anything in the tree is built.
            this.InitializeCulture();
            
            #line default
            #line hidden
            // The form becomes the page's first and only parsed child; __Render__control1 renders
            // parameterContainer.Controls[0] and relies on this, so adding another control before
            // it would render the wrong one.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlcheckPrerequisitesForm();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // With this delegate the page's children are no longer rendered automatically;
            // __Render__control1 decides whether anything, the form included, is written.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Render helper for this page.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 4 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            // Output is produced only for a non-postback request whose action value is exactly
            // checkprerequisites; Request["action"] looks in the query string, form, cookies and
            // server variables in turn. The action=start and action=checkresults posts the script
            // sends back to this page fail this test, so this method writes nothing for them.
            if (Page.IsPostBack == false && Request["action"] == "checkprerequisites") {
                
                #line default
                #line hidden
                
                #line 4 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The ready handler first disables OK, so the dialog cannot be confirmed until a
                // later stage enables it. The dialog buttons are found under '.ui-dialog
                // .ui-dialog-buttonset' by the IDs dialogOK and dialogCancel, which the hosting
                // dialog has to provide.
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        var checkPrerequisiteResult" +
                        "sTimeout;\r\n        var originalPrerequisitesTitle = \'\';\r\n\r\n        $(document).r" +
                        "eady(function () {\r\n            $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').add" +
                        "Class(\'ui-state-disabled\').attr(\'disabled\', \'disabled\');\r\n            ");
                
                #line default
                #line hidden
                
                #line 11 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Picks the first stage on load: a non-empty CurrentServer wins and shows the
                // Yes/No question, otherwise HasPreCheck shows the consent pane, otherwise the
                // checks start at once. Example: CurrentServer set and HasPreCheck true lead to
                // Yes/No, then consent, then the checks.
                if (!string.IsNullOrEmpty(ViewModel.CurrentServer)) {
                    
                    #line default
                    #line hidden
                    
                    #line 11 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // OK is hidden rather than removed and a Yes button is inserted after it,
                    // while Cancel's label becomes No; the Yes handler later restores the Cancel
                    // label and hides Yes.
                    __w.Write("\r\n                $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').hide();\r\n       " +
                            "         $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').after(\'<button id=\"confirm" +
                            "Button\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text" +
                            "-only\" role=\"button\">Yes</button>\');\r\n                $(\'.ui-dialog .ui-dialo" +
                            "g-buttonset #dialogCancel span\').text(\'No\');\r\n            ");
                    
                    #line default
                    #line hidden
                    
                    #line 16 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                else if (ViewModel.HasPreCheck) {
                    
                    #line default
                    #line hidden
                    
                    #line 17 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // With consent required and no server question, the consent pane comes first
                    // and the checks wait for its OK button.
                    __w.Write("\r\n                    showPreCheck();\r\n                ");
                    
                    #line default
                    #line hidden
                    
                    #line 19 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 21 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    // With neither earlier stage the checks start as soon as the document is
                    // ready.
                    __w.Write("\r\n                    startPrerequisiteChecks();\r\n                ");
                    
                    #line default
                    #line hidden
                    
                    #line 23 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 24 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Each handler is bound on document after off() for the same event and selector,
                // so loading this dialog again replaces the handler instead of stacking a second
                // one that would run the next stage twice.
                __w.Write("\r\n        });\r\n\r\n        $(document).off(\'click\', \'.ui-dialog .ui-dialog-butt" +
                        "onset #confirmButton\');\r\n        $(document).on(\'click\', \'.ui-dialog .ui-dialog-bu" +
                        "ttonset #confirmButton\', function (e) {\r\n            e.preventDefault();\r\n     " +
                        "       $(\'#serverConfirmPane\').hide();\r\n            $(\'.ui-dialog .ui-dialog-butto" +
                        "nset #dialogCancel span\').text(\'Cancel\');\r\n            $(this).hide();\r\n         " +
                        "   ");
                
                #line default
                #line hidden
                
                #line 35 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The stage after Yes is fixed at render time: the consent pane if HasPreCheck is
                // true, else the checks.
                if (ViewModel.HasPreCheck) {
                    
                    #line default
                    #line hidden
                    
                    #line 35 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("\r\n                showPreCheck();\r\n            ");
                    
                    #line default
                    #line hidden
                    
                    #line 37 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 39 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                    __w.Write("\r\n                startPrerequisiteChecks();\r\n            ");
                    
                    #line default
                    #line hidden
                    
                    #line 41 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                }
                
                #line default
                #line hidden
                
                #line 42 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The consent OK handler hides the pane and its own button, restores the title
                // that showPreCheck saved, and starts the checks; the checkbox handler enables
                // that button only while the box is ticked and disables it again when cleared.
                __w.Write("\r\n        });\r\n\r\n        $(document).off(\'click\', \'.ui-dialog .ui-dialog-bu" +
                        "ttonset #preCheckConfirmButton\');\r\n        $(document).on(\'click\', \'.ui-dialog .u" +
                        "i-dialog-buttonset #preCheckConfirmButton\', function (e) {\r\n            $(\'#preC" +
                        "heckPane\').hide();\r\n            $(this).hide();\r\n            $(\'.ui-dialog .ui-di" +
                        "alog-titlebar .ui-dialog-title\').text(originalPrerequisitesTitle);\r\n            st" +
                        "artPrerequisiteChecks();\r\n        });\r\n\r\n        $(document).off(\'change\', \'#pr" +
                        "erequisitesPreCheckCheckbox\');\r\n        $(document).on(\'change\', \'#prerequisitesP" +
                        "reCheckCheckbox\', function () {\r\n            if ($(this).prop(\'checked\')) $(\'.ui-d" +
                        "ialog .ui-dialog-buttonset #preCheckConfirmButton\').removeClass(\'ui-state-disabled" +
                        "\').removeAttr(\'disabled\');\r\n            else $(\'.ui-dialog .ui-dialog-buttonset #p" +
                        "reCheckConfirmButton\').addClass(\'ui-state-disabled\').attr(\'disabled\', \'disabled\');" +
                        "\r\n        });\r\n\r\n        function showPreCheck() {\r\n            originalPrereq" +
                        "uisitesTitle = $(\'.ui-dialog .ui-dialog-titlebar .ui-dialog-title\').text();\r\n      " +
                        "      $(\'.ui-dialog .ui-dialog-titlebar .ui-dialog-title\').text(\'");
                
                #line default
                #line hidden
                
                #line 56 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // showPreCheck saves the current dialog title in originalPrerequisitesTitle before
                // replacing it with the opt-in title built from this literal, then hides OK, shows
                // the pane and inserts its own OK button in a disabled state.
                __w.Write(System.Web.HttpUtility.HtmlEncode("Credential-free Device Recognition"));
                
                #line default
                #line hidden
                
                #line 56 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(" opt-in disclaimer\');\r\n            $(\'.ui-dialog .ui-dialog-buttonset #dialogOK" +
                        "\').hide();\r\n            $(\'#preCheckPane\').show();\r\n            $(\'.ui-dialog " +
                        ".ui-dialog-buttonset #dialogOK\').after(\'<button id=\"preCheckConfirmButton\" class=\"" +
                        "ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only ui-state-dis" +
                        "abled\" role=\"button\" disabled=\"disabled\"><span class=\"ui-button-text\">OK</span></but" +
                        "ton>\');\r\n        }\r\n\r\n        function startPrerequisiteChecks() {\r\n            " +
                        "$(\'#prerequisitesPane\').show();\r\n            $(\'.ui-dialog .ui-dialog-buttonset #di" +
                        "alogOK\').show();\r\n            $.post(\'");
                
                #line default
                #line hidden
                
                #line 64 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // startPrerequisiteChecks shows the check pane and the OK button, which is still
                // disabled, then posts action=start; both posts target this same page URL with
                // PathPrefix() prepended.
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 64 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("Prerequisites/PrerequisitesCheck.aspx?action=start\', { servername: \'");
                
                #line default
                #line hidden
                
                #line 64 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // servername and type carry the values of this render, so every post from this
                // dialog refers to the server and Type the page was opened with.
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 64 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\', type: \'");
                
                #line default
                #line hidden
                
                #line 64 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(((int)(ViewModel.Type))));
                
                #line default
                #line hidden
                
                #line 64 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // A start reply with Error set shows Emsg through CustomAlert and no polling
                // begins; otherwise the first results poll runs after 5000 ms. The start reply is
                // used as an object, while the checkresults reply further on goes through
                // JSON.parse, so that one must arrive as a JSON string.
                __w.Write(@"' }, function (data) {
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                }
                else {
                    checkPrerequisiteResultsTimeout = setTimeout(function () { checkPrerequisiteResults(); }, 5000);
                }
            });
        }
        function checkPrerequisiteResults() {
            if (window.classic === '1' || window.classicOption === '1') return;
            clearTimeout(checkPrerequisiteResultsTimeout);
            $.post('");
                
                #line default
                #line hidden
                
                #line 73 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // checkPrerequisiteResults stops polling altogether when window.classic or
                // window.classicOption is the string '1', and clears the pending timer before
                // posting so that a second poll is not left queued.
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 73 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Each poll sends the same servername and type as the start post, through the
                // checkresults action.
                __w.Write("Prerequisites/PrerequisitesCheck.aspx?action=checkresults\', { servername: \'");
                
                #line default
                #line hidden
                
                #line 73 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 73 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\', type: \'");
                
                #line default
                #line hidden
                
                #line 73 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(((int)(ViewModel.Type))));
                
                #line default
                #line hidden
                
                #line 73 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // When ServerRunning is present and not empty, '0' swaps each failure description
                // that has an alternative for its service-down text and any other value swaps
                // back. Each AddedRows entry is [number, status]: '-1' is skipped and counted as
                // neither, '0' and '1' mark the found row after a delay that grows by 800 ms per
                // found row, and an entry whose row is missing counts as a success.
                __w.Write(@"' }, function (data) {
                data = JSON.parse(data);
                if (!data.Error) {
                    if ($('#checkPrerequisitesForm').length > 0) {

                        if (data.ReturnValues.ServerRunning !== undefined && data.ReturnValues.ServerRunning !== '') {
                            if (data.ReturnValues.ServerRunning === '0') {
                                $('#checkPrerequisitesForm .prerequisiteFailureDescriptionServiceDown').prev().hide();
                                $('#checkPrerequisitesForm .prerequisiteFailureDescriptionServiceDown').show();
                            }
                            else {
                                $('#checkPrerequisitesForm .prerequisiteFailureDescriptionServiceDown').prev().show();
                                $('#checkPrerequisitesForm .prerequisiteFailureDescriptionServiceDown').hide();
                            }
                        }

                        var success = 0;
                        var failure = 0;
                        var startTimeout = 0;
                        for (var i = 0; i < data.AddedRows.length; i++) {
                            if (data.AddedRows[i][1] !== '-1') {
                                var tableRow = $('#checkPrerequisitesForm table tr#prerequisite' + data.AddedRows[i][0]);
                                if (tableRow.length > 0) {
                                    startTimeout += 800;
                                    if (data.AddedRows[i][1] === '0') {
                                        setTimeout(setSuccess, startTimeout, tableRow, '");
                
                #line default
                #line hidden
                
                #line 97 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Example: statuses '0', '1', '-1' schedule marks at 800 and 1600 ms and end with
                // success 1, failure 1, length 3; finishPrerequisiteChecks then runs at 1600 ms,
                // sees only 2 of 3 settled and polls again after 5000 ms.
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 97 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\');\r\n                                        success++;\r\n                         " +
                        "           }\r\n                                    else if (data.AddedRows[i][1] === " +
                        "\'1\') {\r\n                                        setTimeout(setFailure, startTimeout" +
                        ", tableRow, \'");
                
                #line default
                #line hidden
                
                #line 100 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Failures are counted separately so finishPrerequisiteChecks can tell a finished
                // run with failures from one still waiting on rows.
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 100 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\');\r\n                                        failure++;\r\n                      " +
                        "              }\r\n                                }\r\n                                else" +
                        " {\r\n                                    success++;\r\n                                }" +
                        "\r\n                            }\r\n                        }\r\n\r\n                " +
                        "        checkPrerequisiteResultsTimeout = setTimeout(finishPrerequisiteChecks, sta" +
                        "rtTimeout, success, failure, data.AddedRows.length, \'");
                
                #line default
                #line hidden
                
                #line 111 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // The finish timer uses the final startTimeout, so it fires right after the last
                // row mark; with no found rows it fires at 0 ms. The server name is handed to each
                // callback as its last argument.
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ServerName));
                
                #line default
                #line hidden
                
                #line 111 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // ReturnValue is an overall verdict applied to every row at once: '0' shows all
                // success icons and the success message and enables OK, '1' shows all failure
                // icons and rows and the error message, any other value polls again after 5000 ms.
                // setFailure also shows tableRow.next(), the failure row. finishPrerequisiteChecks
                // enables OK only when every entry counted as success, so an empty AddedRows
                // counts as all passed; when all settled with some failures it shows the error;
                // otherwise it polls again.
                __w.Write(@"');


                        if (data.ReturnValue === '0') {
                            $('#checkPrerequisitesForm .prerequisiteVerifying').hide();
                            $('#checkPrerequisitesForm .prerequisiteSuccess').show();
                            $('#checkPrerequisitesForm #prerequisitesSuccess').show();
                            $('.ui-dialog .ui-dialog-buttonset #dialogOK').removeClass('ui-state-disabled').removeAttr('disabled');
                        }
                        else if (data.ReturnValue === '1') {
                            $('#checkPrerequisitesForm .prerequisiteVerifying').hide();
                            $('#checkPrerequisitesForm .prerequisiteFailure').show();
                            $('#checkPrerequisitesForm #prerequisitesError').show();
                        }
                        else {
                            checkPrerequisiteResultsTimeout = setTimeout(function () { checkPrerequisiteResults(); }, 5000);
                        }
                    }
                }
                else {
                    CustomAlert(data.Emsg, 'Error', 'error');
                }
            });
        }

        function setSuccess(tableRow, serverName) {
            tableRow.find('.prerequisiteSuccess').show();
            tableRow.find('.prerequisiteFailure').hide();
            tableRow.find('.prerequisiteVerifying').hide();
        }

        function setFailure(tableRow, serverName) {
            tableRow.find('.prerequisiteSuccess').hide();
            tableRow.find('.prerequisiteFailure').show();
            tableRow.find('.prerequisiteVerifying').hide();
            tableRow.next().show();
        }

        function finishPrerequisiteChecks(success, failure, length, serverName) {
            if (success === length) {
                $('#checkPrerequisitesForm #prerequisitesError').hide();
                $('#checkPrerequisitesForm #prerequisitesSuccess').show();
                $('.ui-dialog .ui-dialog-buttonset #dialogOK').removeClass('ui-state-disabled');
                $('.ui-dialog .ui-dialog-buttonset #dialogOK').prop('disabled', false);
                $('#checkPrerequisitesForm #prerequisiteInfo').hide();
            }
            else if (failure + success === length) {
                $('#checkPrerequisitesForm #prerequisitesSuccess').hide();
                $('#checkPrerequisitesForm #prerequisitesError').show();
                $('#checkPrerequisitesForm #prerequisiteInfo').hide();
            }
            else {
                setTimeout(function () { checkPrerequisiteResults(); }, 5000);
            }
        }
    </script>
    ");
                
                #line default
                #line hidden
                
                #line 169 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                // Controls[0] is the form added in __BuildControlTree; it is rendered after the
                // script and only inside this branch, so on any other request the form is not
                // written either.
                parameterContainer.Controls[0].RenderControl(__w);
                
                #line default
                #line hidden
                
                #line 169 "..\..\Prerequisites\PrerequisitesCheck.aspx"
                __w.Write("\r\n");
                
                #line default
                #line hidden
                
                #line 170 "..\..\Prerequisites\PrerequisitesCheck.aspx"
            }
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base call comes first, then the tree is built, which also runs
            // InitializeCulture, and only then are the cached dependencies attached.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            // Every instance is made through the constructor that fills this static list, so the
            // list is already set by the time this runs.
            this.AddWrappedFileDependencies(global::ASP.prerequisites_prerequisitescheck_aspx.@__fileDependencies);
            // Request validation applies to values read after this call, including
            // Request["action"] during rendering; a value that fails validation raises an
            // exception when it is read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// GetTypeHashCode method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -319777740;
        }
        
        /// <summary>
        /// ProcessRequest method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Delegates to the base page pipeline, which runs FrameworkInitialize, then Page_Load,
            // where the code-behind fills ViewModel, and then rendering, so ViewModel is loaded
            // before any render method reads it.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
