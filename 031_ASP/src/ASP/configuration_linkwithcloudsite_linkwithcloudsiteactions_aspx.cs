/*
 * Renders the HTML fragments for the dialogs that link a local installation to a cloud site:
 * confirming an unlink, retrying the initial push, checking sync-server prerequisites, logging in
 * and choosing a site, linking with a code, and linking with an email. The constructor records the
 * page's markup and code-behind files as dependencies once for the type, and FrameworkInitialize
 * builds six forms as children in a fixed order and installs one render delegate. That delegate
 * reads the action request value and, on a non-postback request, writes a matching block of CSS
 * and jQuery followed by at most one form, chosen by child index. Because the forms are picked by
 * index, the build order and the indexes must stay in step. The scripts post back to this same
 * page with other action values and parse the JSON replies through their Error, Emsg, ReturnValue
 * and ReturnValues fields.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///LinkWithCloudSiteActions 
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx : configuration_LinkWithCloudSite_LinkWithCloudSiteActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of this page type. The constructor sets it once the
        /// dependency list has been stored, so later instances skip building that list again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static dependency object built by the constructor from the markup and code-behind
        /// virtual paths, and passed to AddWrappedFileDependencies in FrameworkInitialize. It is
        /// null until the first constructor has run, so FrameworkInitialize relies on construction
        /// having happened first.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path on every instance. Only while the static flag is false does
        /// it build the two-element dependency array, with the markup path first and the
        /// code-behind second, store its wrapped form and raise the flag. The flag is raised after
        /// the store, never before.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx() {
            string[] dependencies;
            // The path is assigned per instance and before the static block, so each page object
            // knows its own path even when the dependency work is skipped.
            this.AppRelativeVirtualPath = "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx";
            if ((configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx";
                dependencies[1] = "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx.cs";
                // Converts the two virtual paths into the framework's dependency form. A change to
                // either file then tells the runtime that the compiled page is out of date.
                configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the unlink confirmation form: a POST multipart form with the frmConfigPopup class
        /// and a fixed 435px width. The form has no parsed children, so its whole body comes from
        /// the render delegate attached below. __Render__control1 writes it as child 0 when the
        /// action is confirmunlinkinstallation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlconfirmunlinkinstallationForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // The new form is stored in the page member before it is configured, so page code can
            // reach this exact instance once the tree is built.
            this.confirmunlinkinstallationForm = @__ctrl;
            @__ctrl.ID = "confirmunlinkinstallationForm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 435px;");
            // With a render delegate set, the form writes its body through
            // __RenderconfirmunlinkinstallationForm instead of rendering child controls. The
            // delegate receives the form itself as parameterContainer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderconfirmunlinkinstallationForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes two alternative messages and a hidden keepdata input that starts at 0. Only
        /// confirmUnlinkText is visible at first. The unlink script written by __Render__control1
        /// later hides it, shows keepDataText, and sets keepdata to 1 if the user presses Keep
        /// Data. The posted keepdata is therefore 0 for delete and 1 for keep.
        /// </summary>
        private void @__RenderconfirmunlinkinstallationForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <span id=\"confirmUnlinkText\">Are you sure you want to ");
            // The wording constants from LS.Utility.Constants are HTML-encoded before they are
            // written, so characters such as & or < in them become entities instead of breaking
            // the span's markup.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteUnlinkVerbAndParticularNoun));
            @__w.Write("?</span>\r\n        <span id=\"keepDataText\" style=\"display: none;\">Do you want to keep th" +
                    "is installation\'s data in ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteAndParticularNoun));
            // The keepdata id is what the Keep Data script looks up with $('#keepdata'), and the
            // keepdata name is the field the form posts. Renaming the id on either side breaks the
            // keep-or-delete choice.
            @__w.Write(" or delete it? Whichever option you choose, your data will remain in your local" +
                    " Miletra installation.</span>\r\n        <input type=\"hidden\" id=\"keepdata\" name" +
                    "=\"keepdata\" value=\"0\"/>\r\n    ");
        }
        
        /// <summary>
        /// Same shape as the unlink form: POST multipart, the popup class, 435px wide, with its
        /// body coming from a render delegate. It is stored in confirmretryinitialpushForm and
        /// written as child 1 when the action is confirmretryinitialpush.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlconfirmretryinitialpushForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.confirmretryinitialpushForm = @__ctrl;
            @__ctrl.ID = "confirmretryinitialpushForm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 435px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderconfirmretryinitialpushForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a single question. The literal "Cloud" goes through HtmlEncode like the other
        /// text values, and has no characters that change under encoding.
        /// </summary>
        private void @__RenderconfirmretryinitialpushForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <span>Are you sure you want to retry the initial push to ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
            @__w.Write(" right now?</span>\r\n    ");
        }
        
        /// <summary>
        /// Unlike the other forms, this one sets neither a method nor an enctype, and it starts
        /// hidden through an inline display: none. The prerequisite script shows it with
        /// $('#CheckPrerequisitesForm').show() at document ready unless ViewModel.ReadyToSync is
        /// already true. In that case the script goes straight to successfulOutcome and the form
        /// stays hidden.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlCheckPrerequisitesForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.CheckPrerequisitesForm = @__ctrl;
            @__ctrl.ID = "CheckPrerequisitesForm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display: none;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderCheckPrerequisitesForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes two panels: a sync-server picker, and a prerequisite list with its progress bar
        /// and Retry and Auto resolve TLS buttons. Which panel is visible at load depends on
        /// changeserver and ScanServers.Count. The prerequisite script switches between the panels
        /// and updates rows through the ids and classes written here: prerequisite{Number},
        /// data-number, prerequisiteVerifying, prerequisiteSuccess and prerequisiteFailure.
        /// </summary>
        private void @__RenderCheckPrerequisitesForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div id=\"selectSyncServerFormPart\" ");
            // The picker is hidden only when this is not a server change and exactly one scan
            // server exists. With changeserver absent and 1 server, it is hidden. With
            // changeserver=1 and 1 server, it is shown. With 3 servers, or with 0 servers, it is
            // shown. An absent changeserver compares unequal to "1".
            if (((this.Request["changeserver"] != "1") 
                        && (this.ViewModel.ScanServers.Count == 1))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n            ");
            // With changeserver=1 the heading asks for a new sync server that takes over syncing
            // from the old one. Any other value, including an absent one, gets the text explaining
            // that a sync server must be chosen before linking.
            if ((this.Request["changeserver"] == "1")) {
                @__w.Write("\r\n                <p>Which server would you like to use as your new sync server?</p>\r\n  " +
                        "              <p>This server will be responsible for syncing your data with ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
                @__w.Write(". Your new sync server will take over the sync from the old server, from this point " +
                        "onward.</p>\r\n                <p style=\"font-weight: bold;\">Your new sync server<" +
                        "/p>\r\n            ");
            }
            else {
                @__w.Write("\r\n                <p>To ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkAndNonParticularNoun));
                @__w.Write(", you must choose a sync server. This server will be responsible for syncing all of" +
                        " your data with ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
                @__w.Write(".</p>\r\n                <p style=\"font-weight: bold;\">Your sync server</p>\r\n   " +
                        "         ");
            }
            @__w.Write("\r\n\r\n            <select id=\"scanServerSelect\" name=\"scanServerSelect\" class=\"requir" +
                    "ed\">\r\n                <option value=\"\">None selected...</option>\r\n               " +
                    " ");
            // Each server becomes one option whose value and label are both the encoded server
            // name. The options follow an empty-valued "None selected..." entry, and the change
            // handler ignores an empty value, so picking that entry starts nothing.
            foreach (LS.Models.ScanServer scanServer in this.ViewModel.ScanServers) {
                @__w.Write("\r\n                    <option value=\"");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(scanServer.ServerName));
                @__w.Write("\" ");
                // data-ready="1" marks servers listed in SuccessfulScanservers. For a server with
                // this mark, confirmServerSelection hides every prerequisite row and calls
                // successfulOutcome directly instead of posting new checks.
                if (this.ViewModel.SuccessfulScanservers.Contains(scanServer.ServerName)) {
                    @__w.Write("data-ready=\"1\"");
                }
                @__w.Write(">");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(scanServer.ServerName));
                @__w.Write("</option>\r\n                ");
            }
            @__w.Write("\r\n            </select>\r\n        </div>\r\n        <div id=\"showPrerequisitesFormPart" +
                    "\" ");
            // Hides the prerequisite panel on a server change or when more than one server exists.
            // For one server and no change, the panel shows while the picker hides. With 0 servers
            // and no change, neither hiding test holds, so both this panel and the picker are
            // visible.
            if (((this.Request["changeserver"] == "1") 
                        || (this.ViewModel.ScanServers.Count > 1))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n            <p id=\"cloudPrerequisitesTopMessage\">\r\n                ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Miletra"));
            @__w.Write(" checked the prerequisites needed to link your local installation with a ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud site"));
            @__w.Write(".\r\n            </p>\r\n            <div id=\"cloudPrerequisitesProgressBar\" data-su" +
                    "ccess=\"0\"><div></div><div></div></div>\r\n            <div id=\"cloudPrerequisitesProgres" +
                    "sMessage\"><div><b>0 out of ");
            // The initial counter reads "0 out of N", where N is PrerequisitesList.Count. The int
            // goes through HtmlEncode's object overload as its text form.
            // setPrerequisitesProgressBar later rewrites this div using the same total.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.PrerequisitesList.Count));
            @__w.Write("</b> successful prerequisite checks.</div></div>\r\n            <div id=\"prerequisite" +
                    "sDivider\"></div>\r\n            <table id=\"cloudPrerequisiteButtons\">\r\n            " +
                    "    <tr>\r\n                    <td>\r\n                        <p id=\"prerequisiteInfo\"" +
                    " style=\"font-weight: bold;\">Checking requirements validation...</p>\r\n                  " +
                    "      <p id=\"prerequisiteError\" style=\"font-weight: bold; display: none;\">One or more" +
                    " prerequisite checks failed.</p>\r\n                    </td>\r\n                    <" +
                    "td>\r\n                        <a href=\"#\" class=\"disabled cloudButton\" id=\"dialogRetr" +
                    "y\">Retry</a>\r\n                        <a href=\"#\" class=\"cloudButton\" id=\"autoResolve" +
                    "Tls\" style=\"display: none;\">Auto resolve TLS</a>\r\n                    </td>\r\n         " +
                    "       </tr>\r\n            </table>\r\n            <div id=\"prerequisitesTableDiv\">\r\n   " +
                    "             <table cellspacing=\"0\" cellpadding=\"0\" style=\"margin-left: -16px;\">\r\n       " +
                    "             <tbody>\r\n                        ");
            // Each prerequisite yields two adjacent table rows: the main row with id
            // prerequisite{Number} and data-number, then a hidden row with class
            // prerequisiteFailure. The script depends on this pairing: tableRow.next() reaches the
            // failure row, and resetPrerequisiteFields derives the passed count as hidden rows
            // divided by 2.
            foreach (LS.Models.PrerequisiteObject prerequisiteObject in this.ViewModel.PrerequisitesList) {
                @__w.Write("\r\n                            <tr id=\"prerequisite");
                // The Number value appears twice: in the row id, which checkPrerequisiteResults
                // finds with '#prerequisite' + AddedRows[i][0], and in data-number, which
                // retryPrerequisiteChecks reads to build its toretry list.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(prerequisiteObject.Number));
                @__w.Write("\" data-number=\"");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(prerequisiteObject.Number));
                @__w.Write("\">\r\n                                <td>\r\n                                    <img alt=\"" +
                        "\" width=\"16\" height=\"16\" src=\"");
                // Three status icons share the cell. Only the spinner, prerequisiteVerifying, is
                // visible at first, and setSuccess, setFailure and setDependencyFailure show or
                // hide the other two.
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("img/spinner.gif\" class=\"prerequisiteVerifying\"/>\r\n                                  " +
                        "  <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/check-circle.png\" class=\"prerequisiteSuccess\" style=\"display: none;\"/>\r\n " +
                        "                                   <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/cross-circle.png\" class=\"prerequisiteFailure\" style=\"display: none;\"/>\r\n   " +
                        "                                 &nbsp;<b>");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(prerequisiteObject.Name));
                @__w.Write("</b>\r\n                                </td>\r\n                            </tr>\r" +
                        "\n                            <tr class=\"prerequisiteFailure\" style=\"display: non" +
                        "e;\">\r\n                                <td style=\"padding: 0px 20px 10px 20px; margin" +
                        "-top: -5px;\">\r\n                                    <div class=\"prerequisiteFailure" +
                        "Description\">");
                // The failure row holds two alternative texts: the prerequisite's own message from
                // FullErrorMessage(null), and a shared dependency-failure text. setFailure shows
                // the first and may replace its contents with a message returned by the poll.
                // setDependencyFailure shows the second, in grey.
                @__w.Write(prerequisiteObject.FullErrorMessage(null));
                @__w.Write("</div>\r\n                                    <div class=\"dependencyFailureDescri" +
                        "ption\" style=\"display: none; color: #b6b6b6;\">");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Enums.Cloud.CloudPrerequisite.DependencyFailureDescription));
                @__w.Write("</div>\r\n                                </td>\r\n                            </tr>\r" +
                        "\n                        ");
            }
            @__w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </div>\r\n  " +
                    "      </div>\r\n   ");
        }
        
        /// <summary>
        /// Builds the installation-name input: required, with the nospecialsigns class, MaxLength
        /// 40, and both name and id set to displayName. The add-configuration script fills it with
        /// the machine name and enables OK only when its trimmed value and the chosen site are both
        /// non-empty.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControldisplayName() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.displayName = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.Name = "displayName";
            @__ctrl.ID = "displayName";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("required", "true");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");
            @__ctrl.MaxLength = 40;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the description input. It has the same class as displayName but is not required
        /// and allows up to 1000 characters. applySitesFound presets it to the machine name
        /// followed by " sync server".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControldescription() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.description = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.Name = "description";
            @__ctrl.ID = "description";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");
            @__ctrl.MaxLength = 1000;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds a hidden input. getSelectedDuplicateInstallationsToRemove sets its value to the
        /// comma-joined list of name[stop]installKey entries for the ticked duplicate
        /// installations, so the user's choice is posted along with the form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlselectedDuplicateSiteKeys() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputHidden)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputHidden))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            }
            this.selectedDuplicateSiteKeys = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            @__ctrl.Name = "selectedDuplicateSiteKeys";
            @__ctrl.ID = "selectedDuplicateSiteKeys";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the add-configuration form: POST multipart, 580px wide, with three parsed
        /// children added in the order displayName, description, selectedDuplicateSiteKeys.
        /// __RenderaddCloudConfigurationForm places them by Controls[0], [1] and [2], so this order
        /// must match the positions used there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControladdCloudConfigurationForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.addCloudConfigurationForm = @__ctrl;
            @__ctrl.ID = "addCloudConfigurationForm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 580px;");
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl1;
            @__ctrl1 = this.@__BuildControldisplayName();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl2;
            @__ctrl2 = this.@__BuildControldescription();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl3;
            @__ctrl3 = this.@__BuildControlselectedDuplicateSiteKeys();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderaddCloudConfigurationForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the login wait pane, the site, name and description table shown after login, and
        /// the duplicate-installation warning. ViewModel.Error decides the starting state. When it
        /// is empty, the spinner and user-code message show and the error box is hidden. When it is
        /// non-empty, both are hidden and the error box shows the encoded error.
        /// </summary>
        private void @__RenderaddCloudConfigurationForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div id=\"addCloudConfigurationData\">\r\n            <div id=\"waitForLoginP" +
                    "ane\">\r\n                <div id=\"cloudUserCodeSpinner\" style=\"margin: auto; width:" +
                    " 16px; margin-bottom: 5px;");
            // For example, with Error "" the spinner gets no display rule and the error div gets
            // display: none. With Error "timeout", the spinner and code div are hidden and the
            // error div shows "timeout". The three IsNullOrEmpty tests use the same value with
            // opposite outcomes, so they must change together.
            if (!string.IsNullOrEmpty(this.ViewModel.Error)) {
                @__w.Write("display: none;");
            }
            @__w.Write("\">\r\n                    <img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/spinner.gif\" width=\"16\" height=\"16\"/>\r\n                </div>\r\n          " +
                    "      <div id=\"cloudUserCodeDiv\" ");
            if (!string.IsNullOrEmpty(this.ViewModel.Error)) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n                    <span>Waiting for a successful login with user code <b id=\"c" +
                    "loudUserCode\">");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.UserCode));
            @__w.Write("</b> in another tab or window.</span><br/>\r\n                    <span>If a new tab" +
                    " or window didn\'t open automatically, click <a href=\"");
            // The manual link is LoginEndPoint + "/activate?user_code=" + the encoded UserCode.
            // This is the same address the add-configuration script opens automatically in a new
            // tab, and openNewCloudLoginTab later rewrites this href when a new code is issued.
            @__w.Write(this.ViewModel.LoginEndPoint);
            @__w.Write("/activate?user_code=");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.UserCode));
            @__w.Write("\" id=\"cloudUserCodeLink\" target=\"_blank\" style=\"text-decoration: underline;\">here</" +
                    "a> to open it manually.</span>\r\n                    <span>(Ensure your browser allo" +
                    "ws pop-ups from this page.)</span>\r\n                </div>\r\n                <div i" +
                    "d=\"cloudUserCodeErrorDiv\" class=\"rred\" style=\"");
            if (string.IsNullOrEmpty(this.ViewModel.Error)) {
                @__w.Write("display: none;");
            }
            @__w.Write("\">\r\n                    <center id=\"cloudUserCodeError\">");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.Error));
            @__w.Write("</center>\r\n                </div>\r\n                <br class=\"clear\"/>\r\n     " +
                    "           <center><a href=\"#\" class=\"btn\" id=\"openNewCloudLoginTab\">Retry login wi" +
                    "th a new user code</a></center>\r\n                <center><a href=\"#\" class=\"btn disabl" +
                    "ed\" id=\"openNewCloudLoginTabFake\" style=\"display: none;\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\"/>&nbsp;Requesting new login attempt...</" +
                    "a></center>\r\n            </div>\r\n            <table cellspacing=\"1\" cellpadding=\"1" +
                    "\" id=\"cloudConfigTable\">\r\n                <tbody>\r\n                    <tr class=\"l" +
                    "oginSucceededField\" style=\"display: none;\">\r\n                        <td>\r\n        " +
                    "                    <label for=\"sites\">Site*: </label>\r\n                        </td>" +
                    "\r\n                        <td>\r\n                            <select title=\"sites\" " +
                    "id=\"sites\" name=\"sites\" class=\"required\"></select>\r\n                        </td>" +
                    "\r\n                        <td>\r\n                            <img class=\"infoImageBal" +
                    "loon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This is the ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud site"));
            @__w.Write(" this installation will sync with. Your installation can sync with an empty site or " +
                    "a site that has other installations in it.\" />\r\n                        </td>\r\n      " +
                    "                  <td>\r\n                            <img id=\"refreshSiteList\" style=\"" +
                    "cursor: pointer; margin-left: 5px;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/refresh.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n              " +
                    "              <span id=\"infoSpacing\">&nbsp;</span><a id=\"createSiteLink\" href=\"");
            // The Create Site link points at LecWebsite + "/create-site" in a new tab. It starts
            // inside a hidden row, and applySitesFound hides or shows it depending on whether the
            // site list came back empty.
            @__w.Write(this.ViewModel.LecWebsite);
            // The displayName input, child 0 of this form, is rendered right after this text, so
            // the parsed control sits inside a hand-written table row between its label and its
            // help balloon.
            @__w.Write("/create-site\" target=\"_blank\" style=\"width: 95px; cursor: pointer;\">Create Site</a>\r" +
                    "\n                        </td>\r\n                    </tr>\r\n                    <t" +
                    "r class=\"loginSucceededField\" style=\"display: none;\">\r\n                        <td>" +
                    "\r\n                            <label for=\"displayName\" style=\"white-space: nowrap;" +
                    "\">Installation name*: </label>\r\n                        </td>\r\n                    " +
                    "    <td>\r\n                            ");
            ((System.Web.UI.Control)(parameterContainer.Controls[0])).RenderControl(@__w);
            @__w.Write("\r\n                        </td>\r\n                        <td>\r\n                            <" +
                    "img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This name will be used to ident" +
                    "ify this installation in ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
            // Child 1, the description input, is rendered after this text, inside the third row of
            // the same table.
            @__w.Write(".\" />\r\n                        </td>\r\n                        <td></td>\r\n          " +
                    "          </tr>\r\n                    <tr class=\"loginSucceededField\" style=\"display" +
                    ": none;\">\r\n                        <td>\r\n                            <label for=\"de" +
                    "scription\">Description: </label>\r\n                        </td>\r\n                   " +
                    "     <td>\r\n                            ");
            ((System.Web.UI.Control)(parameterContainer.Controls[1])).RenderControl(@__w);
            @__w.Write("\r\n                        </td>\r\n                        <td>\r\n                     " +
                    "       <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This description will be used to" +
                    " identify this installation in ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
            @__w.Write(".\" />\r\n                        </td>\r\n                        <td></td>\r\n       " +
                    "             </tr>\r\n                </tbody>\r\n            </table>\r\n        </div>" +
                    "\r\n        <div id=\"duplicateCloudDataWarning\" style=\"display: none;\">\r\n            " +
                    "   <p>There <span id=\"installationOrInstallationsPresentSpan\"></span> present in ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
            @__w.Write(" site <span class=\"selectedSiteSpan\"></span>\r\n                   that seems similar " +
                    "to the installation you are currently linking. Linking the same installation multiple " +
                    "times can lead to duplicate data in ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
            @__w.Write(". <br/><br/>\r\n                   Are you sure you want to link your installation wit" +
                    "h ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
            @__w.Write(" site <span class=\"selectedSiteSpan\"></span>? Optionally, you can delete the data of " +
                    "the existing duplicate <span id=\"installationOrInstallationsSpan\"></span> in ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
            // Child 2, the hidden selectedDuplicateSiteKeys input, is rendered after this text,
            // inside the duplicate warning and just above the duplicates table that
            // applyDuplicateInstallationsFound fills.
            @__w.Write(" by selecting <span id=\"itOrThemSpan\"></span> below.\r\n               </p>\r\n     " +
                    "       <br/>\r\n            ");
            ((System.Web.UI.Control)(parameterContainer.Controls[2])).RenderControl(@__w);
            @__w.Write("\r\n            <div id=\"duplicateInstallationTableContainer\" >\r\n                <" +
                    "table id=\"duplicateInstallationTable\" class=\"configtable\">\r\n                    <" +
                    "thead>\r\n                    <tr>\r\n                        <th></th>\r\n                " +
                    "        <th title=\"Installation name\">Installation name</th>\r\n                     " +
                    "   <th title=\"Description\">Description</th>\r\n                        <th title=\"Sync" +
                    " server\">Sync server</th>\r\n                        <th title=\"Status\">Status</th>" +
                    "\r\n                        <th title=\"Version\">Version</th>\r\n                        " +
                    "<th title=\"Assets\">Assets</th>\r\n                        <th title=\"Date\">Date</th>" +
                    "\r\n                    </tr>\r\n                    </thead>\r\n                    <tbod" +
                    "y></tbody>\r\n                </table>\r\n            </div>\r\n            <div id=\"c" +
                    "heckboxCheckedMessage\" style=\"display:none; color: #ff0000\">Data of <span id=\"checkbo" +
                    "xCheckedCount\"></span> installations will be deleted in Cloud.</div>\r\n        </div>" +
                    "\r\n    ");
        }
        
        /// <summary>
        /// Builds the linking-code form: POST multipart with the popup class and no fixed width.
        /// Its body comes from __RenderlinkWithCodeFrm, and it is written as child 4 for the action
        /// linkwithcode.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControllinkWithCodeFrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.linkWithCodeFrm = @__ctrl;
            @__ctrl.ID = "linkWithCodeFrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderlinkWithCodeFrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Every layout choice here keys on firstrun == "1". In first-run mode the header, the info
        /// link, Submit and Cancel are hidden. The how-to list shows at once, and the textarea is
        /// 730px instead of 446px. The progress and failure paragraphs follow the textarea instead
        /// of preceding it.
        /// </summary>
        private void @__RenderlinkWithCodeFrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div id=\"linkWithTokenHeader\" ");
            if ((this.Request["firstrun"] == "1")) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">Enter your linking code</div>\r\n        <div class=\"cloudLinkPanel\">\r\n            ");
            // The progress and failure paragraphs exist in two placements with the same ids. This
            // block writes them before the textarea outside first run, and the block further down
            // writes them after it in first run. Exactly one placement is written per request, so
            // each id appears once.
            if ((this.Request["firstrun"] != "1")) {
                @__w.Write("\r\n                <p id=\"linkingCodeProgress\" style=\"display: none;\">\r\n   " +
                        "                 <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\"/>\r\n                    Your local inst" +
                        "allation will be linked to the <b id=\"linkingCodeSite\" style=\"margin: 0px -4px;\"></" +
                        "b> site.\r\n                </p>\r\n                <p id=\"linkingCodeFailure\" style" +
                        "=\"display: none;\">\r\n                    <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/cross-circle.png\" width=\"16\" height=\"16\"/>\r\n                    <span id=\"" +
                        "linkingCodeFailureMessage\"></span>\r\n                </p>\r\n            ");
            }
            @__w.Write("\r\n            <p>Enter the linking code you got from your <a href=\"");
            // The link target comes from GetCloudLink, called with an empty path and the view
            // model's WorkingRegion, and the link opens in a new tab.
            @__w.Write(LS.General.GetCloudLink("", this.ViewModel.WorkingRegion));
            @__w.Write("\" target=\"_blank\">");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud site"));
            @__w.Write("</a>.</p>\r\n            <a href=\"#\" id=\"showLinkingCodeInfo\" ");
            if ((this.Request["firstrun"] == "1")) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">Where do I find the linking code?</a>\r\n            <div id=\"linkingCodeInfo\" ");
            // In first-run mode the how-to list is shown at once and its title is bolded.
            // Otherwise the list stays hidden until the showLinkingCodeInfo handler reveals it and
            // hides its own link.
            if ((this.Request["firstrun"] != "1")) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n                <p style=\"margin: 0px;");
            if ((this.Request["firstrun"] == "1")) {
                @__w.Write("font-weight: 600;");
            }
            @__w.Write("\">Where do I find the linking code?</p>\r\n                <ol style=\"margin: 0px; " +
                    "padding: 4px 0px 0px 16px;\">\r\n                    <li>Access the ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud site"));
            @__w.Write(" you want to link to.</li>\r\n                    <li>Go to <img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/gear.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> <b>Configuration &gt; I" +
                    "nstallation.</b></li>\r\n                    <li>Click on <b>Link Installation</b>.</l" +
                    "i>\r\n                    <li>Copy the linking code you just got.</li>\r\n              " +
                    "  </ol>\r\n            </div>\r\n            <p ");
            if ((this.Request["firstrun"] == "1")) {
                @__w.Write("style=\"margin-top: 32px;\"");
            }
            @__w.Write("><b>Linking code</b></p>\r\n            <textarea class=\"stylish\" id=\"linkingCode\" " +
                    "data-testid=\"textarea-linking-code\" style=\"width: ");
            // The ternary's int goes through HtmlEncode's object overload, which writes its text
            // form: "730" in first run and "446" otherwise.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((this.Request["firstrun"] == "1") 
                            ? 730 : 446)));
            @__w.Write("px; height: 56px; font-size: 16px;\"></textarea>\r\n\r\n            <span id=\"linkingCode" +
                    "Error\" class=\"error\"></span>\r\n            ");
            // The first-run placement of the progress and failure paragraphs. Apart from position,
            // the only difference from the other placement is that linkingCodeSite has no inline
            // margin here.
            if ((this.Request["firstrun"] == "1")) {
                @__w.Write("\r\n                <p id=\"linkingCodeProgress\" style=\"display: none;\">\r\n  " +
                        "                  <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\"/>\r\n                    Your lo" +
                        "cal installation will be linked to the <b id=\"linkingCodeSite\"></b> site.\r\n       " +
                        "         </p>\r\n                <p id=\"linkingCodeFailure\" style=\"display: none;" +
                        "\">\r\n                    <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/cross-circle.png\" width=\"16\" height=\"16\"/>\r\n                    <span" +
                        " id=\"linkingCodeFailureMessage\"></span>\r\n                </p>\r\n            ");
            }
            @__w.Write("\r\n            <p class=\"cloudLinkActions\">\r\n                <a href=\"#\" class=\"cl" +
                    "oudButton\" id=\"submitLinkingCode\" ");
            if ((this.Request["firstrun"] == "1")) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">Submit</a>\r\n                <a href=\"#\" class=\"cloudButton\" id=\"cancelLinkingCod" +
                    "e\" ");
            if ((this.Request["firstrun"] == "1")) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">Cancel</a>\r\n                <span id=\"linkingCodeMessage\"></span>\r\n            </p>" +
                    "\r\n        </div>\r\n    ");
        }
        
        /// <summary>
        /// Builds the email form with the popup class, POST multipart. It is written as child 5 for
        /// the action linkwithemail.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControllinkWithEmailFrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.linkWithEmailFrm = @__ctrl;
            @__ctrl.ID = "linkWithEmailFrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderlinkWithEmailFrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Prefills the email field from the current user's cached helpdesk client. The
        /// linkwithemail script validates the field, then opens the cloud's link-installation page
        /// with that address.
        /// </summary>
        private void @__RenderlinkWithEmailFrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div id=\"linkWithEmailHeader\">Enter email to access ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Miletra Cloud"));
            @__w.Write("</div>\r\n        <div class=\"cloudLinkPanel\">\r\n            <p>Enter the email you" +
                    " will use to access ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud site"));
            @__w.Write(".</p>\r\n            <p style=\"margin-top: 8px;\"><b>Email address</b></p>\r\n     " +
                    "       ");
            // The client is looked up by the current user's id. A null result is handled by the
            // ternary below, which writes an empty value instead of reading Email.
            LS.Models.Helpdesk.Client client = LS.Controllers.Helpdesk.ClientController.GetCachedClient(LS.User.Current().UserId);
            @__w.Write("\r\n            <input class=\"stylish email\" id=\"linkingEmail\" name=\"linkingEmail" +
                    "\" style=\"width: 460px; height: 30px; font-size: 14px;\" value=\"");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((client != null) 
                            ? client.Email : string.Empty)));
            @__w.Write("\"/>\r\n            <span id=\"linkingEmailError\" class=\"error\"></span>\r\n            <" +
                    "p class=\"cloudLinkActions\">\r\n                <a href=\"#\" class=\"cloudButton\" id=\"su" +
                    "bmitLinkingEmail\">Confirm</a>\r\n                <a href=\"#\" class=\"cloudButton\" id=\"can" +
                    "celLinkingEmail\">Cancel</a>\r\n            </p>\r\n        </div>\r\n    ");
        }
        
        /// <summary>
        /// Builds the page tree. View state is turned off and culture is set up, then six forms are
        /// added as children 0 to 5 in this order: unlink, retry push, prerequisites, add
        /// configuration, link with code, link with email. __Render__control1 renders them by these
        /// indexes, so inserting or reordering a form here shifts every index used there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx @__ctrl) {
            // View state is disabled for the page and its controls, so nothing these forms hold is
            // saved and restored across requests through view state.
            @__ctrl.EnableViewState = false;
            // InitializeCulture runs before any form is created, so culture settings apply to
            // everything built and rendered after this point.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            // Each form is created and then immediately added as the next parsed child. That
            // pairing of creation and insertion is what fixes the child index each form receives.
            @__ctrl1 = this.@__BuildControlconfirmunlinkinstallationForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlconfirmretryinitialpushForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.@__BuildControlCheckPrerequisitesForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.@__BuildControladdCloudConfigurationForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.@__BuildControllinkWithCodeFrm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6;
            @__ctrl6 = this.@__BuildControllinkWithEmailFrm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl6);
            // The page's own render delegate replaces the default rendering of its children.
            // Without it, all six forms would be written one after another on every request.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Picks at most one branch, in this order: unlink, retry push, prerequisites, add
        /// configuration, linkwithcode, linkwithemail. Each branch needs its action value and
        /// IsPostBack false. Any other action, or a postback, writes nothing. Each chosen branch
        /// writes its CSS and jQuery, then the form at its child index.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            if (((this.Request["action"] == "confirmunlinkinstallation") 
                        && (this.IsPostBack == false))) {
                // The unlink script swaps the dialog buttons. OK, relabelled Delete Data, is
                // hidden and replaced by Confirm. Clicking Confirm shows the keep-data question,
                // removes Confirm and Cancel, shows Delete Data and adds Keep Data. Keep Data sets
                // keepdata to 1 and triggers OK, so both choices submit through OK. OK's handler
                // disables both buttons against a second click. Every handler is unbound with off
                // before on, so reloading the fragment does not stack handlers.
                @__w.Write("\r\n    <style type=\"text/css\">\r\n        .ui-dialog .customDialogButton {\r\n   " +
                        "         color: #ffffff;\r\n            background: #0571A6;\r\n            border: " +
                        "solid 1px #045A8B;\r\n            color: #FFFFFF;\r\n            border-radius: 3px 3" +
                        "px 3px 3px;\r\n            font-size: 12px;\r\n            line-height: 1.35;\r\n     " +
                        "       font-weight: 700;\r\n        }\r\n        #confirmUnsyncButton {\r\n           " +
                        " width: 73px;\r\n        }\r\n        #keepButton {\r\n            width: 90px;\r\n    " +
                        "    }\r\n    </style>\r\n\r\n    <script type=\"text/javascript\">\r\n        $(document" +
                        ").ready(function () {\r\n            $(\'.ui-button #dialogOK\').hide();\r\n         " +
                        "   $(\'.ui-dialog #dialogOK > span\').text(\"Delete Data\");\r\n            $(\'.ui-dialo" +
                        "g #dialogOK\').hide();\r\n            $(\'.ui-dialog #dialogOK\').after(\'<a id=\"confirm" +
                        "UnsyncButton\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-" +
                        "text-only customDialogButton\"><span class=\"ui-button-text\">Confirm</span></a>\');\r\n" +
                        "        });\r\n\r\n        $(document).off(\'click\', \'#confirmUnsyncButton\');\r\n      " +
                        "  $(document).on(\'click\', \'#confirmUnsyncButton\', function(e) {\r\n            e.pre" +
                        "ventDefault();\r\n            $(\'#confirmUnlinkText\').hide();\r\n            $(\'#keep" +
                        "DataText\').show();\r\n            $(\'#confirmUnsyncButton\').remove();\r\n            $" +
                        "(\'.ui-dialog #dialogCancel\').remove();\r\n            $(\'.ui-dialog #dialogOK\').text(" +
                        "\"Delete Data\");\r\n            $(\'.ui-dialog #dialogOK\').show().after(\'<a id=\"keepBu" +
                        "tton\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-onl" +
                        "y customDialogButton\"><span class=\"ui-button-text\">Keep Data</span></a>\');\r\n      " +
                        "  });\r\n\r\n        $(document).off(\'click\', \'#keepButton\');\r\n        $(document).on" +
                        "(\'click\', \'#keepButton\', function (e) {\r\n            e.preventDefault();\r\n        " +
                        "    $(\'#keepdata\').val(\'1\');\r\n            $(this).attr(\'disabled\', \'disabled\').add" +
                        "Class(\'ui-state-disabled\');\r\n            $(\'.ui-dialog #dialogOK\').trigger(\'click\');" +
                        "\r\n            $(\'.ui-dialog #dialogOK\').attr(\'disabled\', \'disabled\').addClass(\'ui-" +
                        "state-disabled\');\r\n        });\r\n\r\n        $(document).off(\'click\', \'.ui-dialog #d" +
                        "ialogOK\');\r\n        $(document).on(\'click\', \'.ui-dialog #dialogOK\', function (e) {" +
                        "\r\n            $(this).attr(\'disabled\', \'disabled\').addClass(\'ui-state-disabled\');" +
                        "\r\n            $(\'#keepButton\').attr(\'disabled\', \'disabled\').addClass(\'ui-state-di" +
                        "sabled\');\r\n        });\r\n    </script>\r\n\r\n    ");
                ((System.Web.UI.Control)(parameterContainer.Controls[0])).RenderControl(@__w);
                @__w.Write("\r\n");
            }
            else {
                // Reached only when the unlink branch did not match, so an action value of
                // confirmretryinitialpush on a first request leads here.
                if (((this.Request["action"] == "confirmretryinitialpush") 
                            && (this.IsPostBack == false))) {
                    // The retry-push script binds OK so that it disables itself on the first
                    // click, which prevents a second submission, and it hides the element matched
                    // by '.ui-button #dialogOK' at load. Child 1, the retry-push form, is written
                    // after it.
                    @__w.Write("\r\n    \r\n    <script type=\"text/javascript\">\r\n        $(document).off(" +
                            "\'click\', \'.ui-dialog #dialogOK\');\r\n        $(document).on(\'click\', \'.ui-di" +
                            "alog #dialogOK\', function (e) {\r\n            $(this).attr(\'disabled\', \'disab" +
                            "led\').addClass(\'ui-state-disabled\');\r\n        });\r\n        $(\'.ui-button #dial" +
                            "ogOK\').hide();\r\n    </script>\r\n\r\n    ");
                    ((System.Web.UI.Control)(parameterContainer.Controls[1])).RenderControl(@__w);
                    @__w.Write("\r\n");
                }
                else {
                    // This branch tests IsPostBack before the action value, the reverse of its
                    // siblings, but the meaning is the same: a non-postback request with the
                    // action checkprerequisites.
                    if (((this.IsPostBack == false) 
                                && (this.Request["action"] == "checkprerequisites"))) {
                        @__w.Write("\r\n    <style type=\"text/css\">\r\n        #DialogLoader {\r\n            over" +
                                "flow-x: hidden;\r\n        }\r\n        #CheckPrerequisitesForm {\r\n       " +
                                "     width: ");
                        // Sets the form's CSS width: 760px when firstrun is "1" and 460px
                        // otherwise. The #firstrunCloudPrerequisites rules that follow widen the
                        // inner table, divider, progress bar and button row to the first-run sizes
                        // when the fragment sits inside that container.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((this.Request["firstrun"] == "1") 
                                        ? 760 : 460)));
                        @__w.Write("px;\r\n        }\r\n        #scanServerSelect{\r\n            margin-botto" +
                                "m: 20px;\r\n        }\r\n        #prerequisitesTableDiv table a {\r\n       " +
                                "     text-decoration: underline;\r\n        }\r\n\r\n        #firstrunCloudP" +
                                "re" +
                                "requisites #prerequisitesTableDiv {\r\n            height: 300px;\r\n     " +
                                "       overflow-x: hidden;\r\n            overflow-y: auto;\r\n            bo" +
                                "rder: solid 1px #ddd;\r\n            padding: 1px 5px;\r\n            box-sha" +
                                "dow: 2px 2px 8px #ccc;\r\n        }\r\n\r\n        #prerequisitesTableDiv > t" +
                                "able tr td:first-child {\r\n            padding: 12px 20px;\r\n            wi" +
                                "d" +
                                "th: 460px;\r\n\r\n        }\r\n        #firstrunCloudPrerequisites #prerequis" +
                                "itesTableDiv > table tr td:first-child {\r\n            width: 710px;\r\n   " +
                                "     }\r\n\r\n        prerequisitesTableDiv tr td {\r\n            background" +
                                "-color: #ffffff;\r\n        }\r\n\r\n        #prerequisitesTableDiv td {\r\n   " +
                                "         display: flex;\r\n            flex-direction: row;\r\n            " +
                                "alig" +
                                "n-items: center;\r\n            padding: 16px 20px;\r\n        }\r\n\r\n       " +
                                " .prerequisiteFailureDescription {\r\n            display: flex;\r\n        " +
                                "    flex-direction: column;\r\n        }\r\n\r\n        .prerequisiteFailure" +
                                "Description > * {\r\n            margin-top: 8px;\r\n            float: left" +
                                ";\r\n        }\r\n\r\n        .prerequisiteFailureDescription a {\r\n           " +
                                " padding-bottom: 8px;\r\n        }\r\n\r\n        #prerequisitesDivider {\r\n    " +
                                "        width: 470px;\r\n            height: 0px;\r\n            border: 1" +
                                "px solid #E4E4E4;\r\n            transform: rotate(-180deg);\r\n            f" +
                                "lex: none;\r\n            order: 2;\r\n            align-self: stretch;\r\n " +
                                "           flex-grow: 0;\r\n        }\r\n        #firstrunCloudPrerequisites" +
                                " #prerequisitesDivider {\r\n            width: 760px;\r\n        }\r\n\r\n      " +
                                "  #dialogRetry, #autoResolveTls, #addProxySettings {\r\n            float: r" +
                                "ight;\r\n            margin-left: 10px;\r\n        }\r\n        #prerequisit" +
                                "eError, #prerequisiteInfo {\r\n            margin: 15px 0px;\r\n        }" +
                                "\r\n" +
                                "\r\n        #cloudPrerequisitesProgressBar {\r\n            margin-bottom: " +
                                "8px;\r\n            height: 4px;\r\n            width: 470px;\r\n            p" +
                                "osition: relative;\r\n        }\r\n        #cloudPrerequisitesProgressBar d" +
                                "iv:first-child {\r\n            height: 4px;\r\n            width: 470px;\r\n " +
                                "           border-radius: 4px;\r\n            background: var(--global-ne" +
                                "utral-40);\r\n            position: absolute;\r\n            left: 0px;\r\n" +
                                "            top: 0px;\r\n        }\r\n        #firstrunCloudPrerequisites #" +
                                "cloudPrerequisitesProgressBar div:first-child {\r\n            background: #" +
                                "cccccc;\r\n            width: 760px;\r\n        }\r\n        #cloudPrerequisi" +
                                "tesProgressBar div:nth-child(2) {\r\n            height: 4px;\r\n            w" +
                                "idth: 0px;\r\n            background: #0671A9;\r\n            border-radius: 2" +
                                "px;\r\n            position: absolute;\r\n            left: 0px;\r\n           " +
                                " top: 0px;\r\n\r\n        }\r\n        #cloudPrerequisitesProgressMessage div" +
                                " {\r\n            margin: auto;\r\n            margin-bottom: 12px;\r\n       " +
                                "     width: 330px;\r\n        }\r\n        #firstrunCloudPrerequisites #clou" +
                                "dPrerequisitesProgressMessage div {\r\n            width: 415px;\r\n       " +
                                " }\r\n        #cloudPrerequisiteButtons {\r\n            width: 474px;\r\n\r" +
                                "\n        }\r\n        #firstrunCloudPrerequisites #cloudPrerequisiteButtons" +
                                " {\r\n            width: 760px;\r\n            margin: 8px 0px;\r\n        }" +
                                "\r\n    </style>\r\n\r\n    <script type=\"text/javascript\">\r\n        var chec" +
                                "kPrerequisiteResultsTimeout;\r\n        var isRetry = false;\r\n        var" +
                                " retryCount = 0;\r\n\r\n        $(document).ready(function () {\r\n\r\n        " +
                                "    ");
                        // When ReadyToSync is already true, the script selects ScanServers[0] and
                        // calls successfulOutcome at once, without showing the form or running
                        // checks. This path indexes [0], so ScanServers must hold at least one
                        // entry whenever ReadyToSync is true.
                        if (this.ViewModel.ReadyToSync) {
                            @__w.Write("\r\n                $(\'#CheckPrerequisitesForm #scanServerSelect\').val" +
                                    "(\'");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.ScanServers[0].ServerName));
                            @__w.Write("\');\r\n                successfulOutcome(\'");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.ScanServers[0].ServerName));
                            @__w.Write("\');\r\n            ");
                        }
                        else {
                            // Otherwise the hidden form and its header are shown. With exactly one
                            // server and no server change, that server is preselected and
                            // StartPrerequisiteChecks runs immediately. This matches the render
                            // method, which shows the prerequisite panel and hides the picker in
                            // the same case.
                            @__w.Write("\r\n                $(\'#CheckPrerequisitesForm\').show();\r\n     " +
                                    "           $(\'#prerequisiteChecksHeader\').show();\r\n                " +
                                    "");
                            if (((this.Request["changeserver"] != "1") 
                                        && (this.ViewModel.ScanServers.Count == 1))) {
                                @__w.Write("\r\n                    $(\'#CheckPrerequisitesForm #scanServerSe" +
                                        "lect\').val(\'");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.ScanServers[0].ServerName));
                                @__w.Write("\');\r\n                    StartPrerequisiteChecks();\r\n       " +
                                        "         ");
                            }
                        }
                        // Binds the picker's change handler, which calls confirmServerSelection
                        // for any non-empty value. confirmServerSelection copies the choice into
                        // #serverName, swaps the picker panel for the prerequisite panel, and
                        // either hides every row and calls successfulOutcome for a data-ready
                        // server or starts the checks.
                        @__w.Write("\r\n            $(\'#dialogOK\').hide();\r\n        });\r\n\r\n        $(docum" +
                                "ent).off(\'change\', \'#CheckPrerequisitesForm #scanServerSelect\');\r\n        " +
                                "$(document).on(\'change\', \'#CheckPrerequisitesForm #scanServerSelect\', funct" +
                                "ion () {\r\n            if ($(this).val() !== \'\') {\r\n                confirm" +
                                "ServerSelection();\r\n            }\r\n        });\r\n\r\n        function confi" +
                                "rmServerSelection() {\r\n            if ($(\'#scanServerSelect\').val() !== " +
                                "\'\') {\r\n                $(\'#serverName\').val($(\'#scanServerSelect\').val());" +
                                "\r\n                $(\'#selectSyncServerFormPart\').hide();\r\n                $(" +
                                "\'#showPrerequisitesFormPart\').show();\r\n                if ($(\'#scanServe" +
                                "rSelect option:selected\').attr(\'data-ready\') === \'1\') {\r\n               " +
                                "     $(\'#prerequisitesTableDiv tr\').addClass(\'hide\');\r\n                  " +
                                "  successfulOutcome($(\'#scanServerSelect\').val());\r\n                }\r\n  " +
                                "              else {\r\n                    StartPrerequisiteChecks();\r\n   " +
                                "             }\r\n            }\r\n        }\r\n\r\n        function StartPrereq" +
                                "uisiteChecks() {\r\n            resetPrerequisiteFields();\r\n            $.p" +
                                "ost(\'");
                        // StartPrerequisiteChecks resets the table, then posts the action
                        // retryprerequisitechecksifneeded with the chosen server name and
                        // firstrun. Its callback sets the dialog title, adds the proxy button in
                        // first run, and schedules the first results poll after 1 ms. The callback
                        // ignores the reply body.
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("configuration/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("Actions.aspx?action=retryprerequisitechecksifneeded\', { servername: $(\'#Check" +
                                "PrerequisitesForm #scanServerSelect\').val(), firstrun: \'");
                        // firstrun is echoed into a quoted JavaScript string. When the request
                        // lacks it, nothing is written between the quotes and the server receives
                        // an empty value.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Request["firstrun"]));
                        @__w.Write("\' }, function () {\r\n\r\n                $(\'.ui-dialog-title\').text(\'Sync servi" +
                                "ce prerequisite checks\');\r\n\r\n                ");
                        // The Add proxy settings button is only created in first-run mode.
                        // finishPrerequisiteChecks shows it when the internet-access check failed.
                        // In other modes its selector matches nothing, so that show has no effect.
                        if ((this.Request["firstrun"] == "1")) {
                            @__w.Write("\r\n                    $(\'#dialogRetry\').after(\'<a href=\"#\" class=\"" +
                                    "cloudButton\" id=\"addProxySettings\" style=\"display: none;\">Add proxy" +
                                    " settings</a>\');\r\n                ");
                        }
                        // checkPrerequisiteResults returns at once when window.classic or
                        // window.classicOption is '1', so no poll runs in that mode. Otherwise it
                        // captures the selected server name before posting, so the row updates can
                        // later be checked against the selection current at that time.
                        @__w.Write("\r\n\r\n                checkPrerequisiteResultsTimeout = setTimeout(fun" +
                                "ction () { checkPrerequisiteResults(); }, 1);\r\n            });\r\n        }" +
                                "\r\n\r\n        function checkPrerequisiteResults() {\r\n            if (windo" +
                                "w.classic === \'1\' || window.classicOption === \'1\') return;\r\n            va" +
                                "r currentServerName = $(\'#CheckPrerequisitesForm #scanServerSelect\').val();" +
                                "\r\n            $.post(\'");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("configuration/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("Actions.aspx?action=checkprerequisiteresults\', { servername: $(\'#CheckPrereq" +
                                "uisitesForm #scanServerSelect\').val(), firstrun: \'");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Request["firstrun"]));
                        // Each AddedRows entry is [number, status, optional message]. '-1' is
                        // skipped. '0' counts as a success. '-2' counts as a success but is only
                        // marked when not retrying. '2' is a dependency failure, and any other
                        // status is a failure. Each matched row adds 150 ms, so four rows fire at
                        // 150, 300, 450 and 600 ms, and finishPrerequisiteChecks runs at 600.
                        @__w.Write("\' }, function (data) {\r\n                data = JSON.parse(data);\r\n            " +
                                "    if (!data.Error) {\r\n                    var failure = 0;\r\n              " +
                                "      var success = 0;\r\n                    var startTimeout = 0;\r\n        " +
                                "            for (var i = 0; i < data.AddedRows.length; i++) {\r\n              " +
                                "          if (data.AddedRows[i][1] !== \'-1\') {\r\n                            v" +
                                "ar tableRow = $(\'#CheckPrerequisitesForm table tr#prerequisite\' + data.Added" +
                                "Rows[i][0]);\r\n                                if (tableRow.length > 0) {\r\n  " +
                                "                                  startTimeout += 150;\r\n                     " +
                                "               if (data.AddedRows[i][1] === \'0\') {\r\n                        " +
                                "                setTimeout(setSuccess, startTimeout, tableRow, currentServer" +
                                "Name);\r\n                                        success++;\r\n                " +
                                "                    }\r\n                                    else if (data.Added" +
                                "Rows[i][1] === \'-2\') {\r\n                                        if (!isRetry" +
                                ") setTimeout(setSuccess, startTimeout, tableRow, currentServerName);\r\n         " +
                                "                               success++;\r\n                                  " +
                                "  }\r\n                                    else if (data.AddedRows[i][1] ===" +
                                " \'2\') {\r\n                                        setTimeout(setDependencyFa" +
                                "ilure, startTimeout, tableRow, currentServerName);\r\n                          " +
                                "              failure++;\r\n                                    }\r\n            " +
                                "                        else {\r\n                                        setTi" +
                                "meout(setFailure, startTimeout, tableRow, currentServerName, data.AddedRows[" +
                                "i].length > 2 ? data.AddedRows[i][2] : \'\');\r\n                               " +
                                "     failure++;\r\n                                    }\r\n                " +
                                "                }\r\n                            }\r\n                        }\r\n" +
                                "\r\n\r\n                    checkPrerequisiteResultsTimeout = setTimeout(fini" +
                                "shPrerequisiteChecks, startTimeout, currentServerName, success, failure, da" +
                                "ta.ReturnValues[\"ReadyToSync\"]);\r\n                }\r\n            });\r" +
                                "\n        }\r\n\r\n        $(document).off(\'click\', \'#dialogRetry\');\r\n       " +
                                " $(document).on(\'click\', \'#dialogRetry\', function (e) {\r\n            e.pr" +
                                "eventDefault();\r\n            if (!$(this).hasClass(\'disabled\')) {\r\n      " +
                                "          retryCount++;\r\n                if (e.ctrlKey || retryCount > 2" +
                                ") fullRestart();\r\n                else retryPrerequisiteChecks();\r\n       " +
                                "     }\r\n        });\r\n\r\n        function fullRestart() {\r\n            $.p" +
                                "ost(\'");
                        // fullRestart posts the action prerequisitechecksfullrestart and, on
                        // success, reloads #prerequisiteChecksResults with the action
                        // checkprerequisites and the #serverName value. The Retry handler calls it
                        // on Ctrl-click, or when retryCount, incremented before the test, exceeds
                        // 2. Clicks one and two retry the checks, and click three onwards restarts
                        // them. Clicks while Retry has the disabled class are ignored.
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("configuration/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("Actions.aspx?action=prerequisitechecksfullrestart\', function (data) {\r\n     " +
                                "           if (data.Error) {\r\n                    CustomAlert(data.Emsg, \'Er" +
                                "ror\', \'error\');\r\n                }\r\n                else {\r\n            " +
                                "        $(\'#prerequisiteChecksResults\').load(\'");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("configuration/");
                        @__w.Write("LinkWithCloudSite");
                        @__w.Write("/");
                        @__w.Write("LinkWithCloudSite");
                        @__w.Write("Actions.aspx?action=checkprerequisites&servername=\' + $(\'#serverName\').val" +
                                "());\r\n                }\r\n            });\r\n            \r\n        }\r\n\r\n  " +
                                "      function retryPrerequisiteChecks(autoFixTls) {\r\n            isRetry =" +
                                " true;\r\n            resetPrerequisiteFields();\r\n            clearTimeout(" +
                                "checkPrerequisiteResultsTimeout);\r\n            var prerequisitesTable = $" +
                                "(\'#CheckPrerequisitesForm table\');\r\n            prerequisitesTable.find(\'.p" +
                                "rerequisiteFailure\').hide();\r\n            prerequisitesTable.find(\'.prerequ" +
                                "isiteSuccess\').hide();\r\n            prerequisitesTable.find(\'.prerequisit" +
                                "eVerifying\').show();\r\n            $(\'#CheckPrerequisitesForm #prerequisit" +
                                "eError\').hide();\r\n            $(\'#addProxySettings\').hide();\r\n            " +
                                "$(\'#autoResolveTls\').hide();\r\n            $(\'#CheckPrerequisitesForm #prere" +
                                "quisiteInfo\').show();\r\n\r\n            var toRetry = \'\';\r\n            if ($" +
                                "(\'#dialogRetry\').attr(\'data-all\') !== \'1\') {\r\n                $(\'#prerequisi" +
                                "tesTableDiv tr:not(.hide):not(.prerequisiteFailure)\').each(function (e) {\r\n" +
                                "                    if (toRetry !== \'\') toRetry += \',\';\r\n                   " +
                                " toRetry += $(this).attr(\'data-number\');\r\n                });\r\n            " +
                                "}\r\n            else {\r\n                $(\'#prerequisitesTableDiv tr:not(." +
                                "prerequisiteFailure)\').removeClass(\'hide\');\r\n                setPrerequisites" +
                                "ProgressBar(0);\r\n            }\r\n\r\n            $.post(\'");
                        // retryPrerequisiteChecks sets retry mode, cancels any pending poll and
                        // puts every row's spinner back. It builds toRetry from the data-number of
                        // the main rows still visible, so rows 3 and 7 visible gives "3,7". When
                        // #dialogRetry has data-all="1", it instead unhides all main rows, zeroes
                        // the bar and sends an empty list.
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("configuration/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("Actions.aspx?action=retryprerequisitechecks\', { servername: $(\'#CheckPrereq" +
                                "uisitesForm #scanServerSelect\').val(), switchingsyncer: \'");
                        // The changeserver value is sent as switchingsyncer and URL-encoded into
                        // the string literal. "1" comes through unchanged, and an absent value
                        // leaves the quotes empty.
                        @__w.Write(global::System.Web.HttpUtility.UrlEncode(this.Request["changeserver"]));
                        @__w.Write("\', firstrun: \'");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Request["firstrun"]));
                        // A successful retry post schedules the first poll after 1000 ms. An error
                        // shows CustomAlert and schedules no poll. Retry then stays disabled,
                        // because resetPrerequisiteFields added the disabled class earlier.
                        @__w.Write("\', autofixtls: autoFixTls ? \'1\' : \'0\', toretry: toRetry }, function (dat" +
                                "a) {\r\n                if (data.Error) {\r\n                    CustomAlert(data" +
                                ".Emsg, \'Error\', \'error\');\r\n                }\r\n                else {\r\n    " +
                                "                checkPrerequisiteResultsTimeout = setTimeout(function () { c" +
                                "heckPrerequisiteResults(); }, 1000);\r\n                }\r\n            });\r" +
                                "\n        }\r\n\r\n        function setSuccess(tableRow, serverName) {\r\n     " +
                                "       if (serverName === $(\'#CheckPrerequisitesForm #scanServerSelect\').val()" +
                                ") {\r\n                tableRow.addClass(\'hide\').next().addClass(\'hide\');\r\n   " +
                                "             setPrerequisitesProgressBar();\r\n            }\r\n        }\r\n\r" +
                                "\n        function setFailure(tableRow, serverName, errMsg) {\r\n            if" +
                                " (serverName === $(\'#CheckPrerequisitesForm #scanServerSelect\').val()) {\r\n " +
                                "               tableRow.find(\'.prerequisiteSuccess\').hide();\r\n             " +
                                "   tableRow.find(\'.prerequisiteFailure\').show();\r\n                tableRow.f" +
                                "ind(\'.prerequisiteVerifying\').hide();\r\n                tableRow.find(\'b\').c" +
                                "ss(\'color\', \'#E2201D\');\r\n                tableRow.next().find(\'.dependency" +
                                "FailureDescription\').hide();\r\n                if (errMsg !== \'\') {\r\n      " +
                                "              tableRow.next().find(\'.prerequisiteFailureDescription\').html(e" +
                                "rrMsg);\r\n                }\r\n                tableRow.next().find(\'.prerequi" +
                                "siteFailureDescription\').show();\r\n                tableRow.next().show()" +
                                ";\r\n            }\r\n        }\r\n\r\n        function setDependencyFailure(table" +
                                "Row, serverName) {\r\n            if (serverName === $(\'#CheckPrerequisitesF" +
                                "orm #scanServerSelect\').val()) {\r\n                tableRow.find(\'.prerequisi" +
                                "teSuccess\').hide();\r\n                tableRow.find(\'.prerequisiteFailure\').s" +
                                "how().css(\'filter\', \'grayscale(1)\');\r\n                tableRow.find(\'.prerequ" +
                                "isiteVerifying\').hide();\r\n                tableRow.next().find(\'.prerequisit" +
                                "eFailureDescription\').hide();\r\n                tableRow.next().find(\'.depend" +
                                "encyFailureDescription\').show();\r\n                tableRow.next().show();\r" +
                                "\n            }\r\n        }\r\n\r\n        function finishPrerequisiteChecks(serv" +
                                "erName, success, failure, readyToSync) {\r\n            if (serverName === $" +
                                "(\'#CheckPrerequisitesForm #scanServerSelect\').val()) {\r\n                var tls" +
                                "Prerequisite = $(\'#prerequisite");
                        // setSuccess, setFailure, setDependencyFailure and
                        // finishPrerequisiteChecks act only when their server name still equals
                        // the picker's current value, so updates for a server the user has since
                        // changed are dropped. The TLS row id comes from
                        // ScanningServerTls12.Number. Its visible, non-grey failure icon is a real
                        // failure, not a dependency failure, and that state reveals Auto resolve
                        // TLS.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Enums.Cloud.CloudPrerequisite.ScanningServerTls12.Number));
                        @__w.Write("\').find(\'.prerequisiteFailure\');\r\n                if (tlsPrerequisite.cs" +
                                "s(\'display\') !== \'none\' && tlsPrerequisite.css(\'filter\') !== \'grayscale(1)\'" +
                                ") {\r\n                    $(\'#autoResolveTls\').show();\r\n                }\r\n" +
                                "                var internetPrerequisite = $(\'#prerequisite");
                        // The same test on the internet-access row, identified by
                        // ScanningServerInternetAccess.Number, reveals the Add proxy settings
                        // button when that check really failed.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Enums.Cloud.CloudPrerequisite.ScanningServerInternetAccess.Number));
                        // length counts main rows. With 5 prerequisites: no visible rows and
                        // readyToSync true leads to successfulOutcome. Failure 2 and success 3
                        // make 5, which equals length, so the error shows, Retry is enabled and
                        // the bar is set to 3. Failure 1 and success 2 make 3, which is less than
                        // 5, so another poll runs in 5000 ms.
                        @__w.Write("\').find(\'.prerequisiteFailure\');\r\n                if (internetPrerequisite." +
                                "css(\'display\') !== \'none\' && internetPrerequisite.css(\'filter\') !== \'grayscal" +
                                "e(1)\') {\r\n                    $(\'#addProxySettings\').show();\r\n              " +
                                "  }\r\n\r\n                var length = $(\'#prerequisitesTableDiv tr:not(.prere" +
                                "quisiteFailure)\').length;\r\n                \r\n                if ($(\'#prerequ" +
                                "isitesTableDiv tr:not(.hide)\').length == 0 && readyToSync) {\r\n               " +
                                "     successfulOutcome(serverName);\r\n                }\r\n                else i" +
                                "f (failure > 0 && failure + success === length) {\r\n                    $(\'" +
                                "#CheckPrerequisitesForm #prerequisiteError\').show();\r\n                    $(" +
                                "\'#CheckPrerequisitesForm #prerequisiteInfo\').hide();\r\n\r\n                    col" +
                                "orPrerequisiteRows();\r\n                    $(\'#dialogRetry\').removeClass(" +
                                "\'disabled\');\r\n\r\n                    setPrerequisitesProgressBar(success);\r" +
                                "\n                }\r\n                else {\r\n                    setTimeout(fu" +
                                "nction () { checkPrerequisiteResults(); }, 5000);\r\n                }\r\n      " +
                                "      }\r\n        }\r\n\r\n        function successfulOutcome(serverName) {\r\n    " +
                                "        $(\'#CheckPrerequisitesForm #prerequisiteError\').hide();\r\n         " +
                                "   ");
                        // In first-run mode, successfulOutcome marks #nextBtn as ok, enables it
                        // and clicks it, unless the management-type overlay is visible or classic
                        // mode is on. The server name is stored on #nextBtn after the click, and
                        // the linking-code script reads it from there.
                        if ((this.Request["firstrun"] == "1")) {
                            @__w.Write("\r\n                if (($(\'#managementTypeOverlay\').length == 0 || $(\'#" +
                                    "managementTypeOverlay\').css(\'display\') === \'none\') && window.classic !== " +
                                    "\'1\' && window.classicOption !== \'1\') {\r\n                    $(\'#nextBt" +
                                    "n\').attr(\'isok\', \'1\').removeAttr(\'disabled\').trigger(\'click\');\r\n        " +
                                    "            $(\'#nextBtn\').attr(\'data-servername\', serverName);\r\n          " +
                                    "      }\r\n            ");
                        }
                        else if ((this.Request["changeserver"] == "1")) {
                            // On a server change, success shows the dialog's OK button and clicks
                            // it, so the new sync server is submitted without further input.
                            @__w.Write("\r\n                $(\'#dialogOK\').show().trigger(\'click\');\r\n     " +
                                    "       ");
                        }
                        else {
                            // In normal mode, success hides the checks and shows the success
                            // block. It stores the server name in #linktoplatform's
                            // data-servername, which the linking-code script reads outside first
                            // run, and empties #prerequisiteChecksResults.
                            @__w.Write("\r\n                $(\'#CheckPrerequisitesForm #prerequisiteInfo\').hi" +
                                    "de();\r\n                $(\'#cloudPrerequisitesTopSuccess\').css(\'display\'" +
                                    ", \'flex\').next().css(\'margin-top\', \'110px\');\r\n                $(\'#prere" +
                                    "quisiteChecksHeader\').hide();\r\n                $(\'#allPrerequisiteCheck" +
                                    "sSuccessful\').show();\r\n                $(\'#linktoplatform\').attr(\'data-serv" +
                                    "ername\', serverName);\r\n                $(\'#prerequisiteChecksResults\'" +
                                    ").hide().html(\'\');\r\n            ");
                        }
                        // colorPrerequisiteRows cycles a counter 0 to 3 over visible rows: rows at
                        // 0 and 1 get 'ne', rows at 2 and 3 lose it. Each main row and its failure
                        // row therefore share a shade, and the shading alternates between
                        // prerequisites. resetPrerequisiteFields unhides every row on the first
                        // run. On a retry it keeps passed rows hidden and counts them as hidden
                        // rows / 2, so 6 hidden rows count as 3 passed.
                        @__w.Write("\r\n        }\r\n\r\n        $(document).on(\'click\', \'#autoResolveTls\', funct" +
                                "ion (e) {\r\n            e.preventDefault();\r\n            retryPrerequisiteC" +
                                "hecks(true);\r\n        });\r\n\r\n        function colorPrerequisiteRows() {\r" +
                                "\n            var prereqNotHiddenTeller = 0;\r\n            $(\'#prerequisitesTa" +
                                "bleDiv table tr:not(.hide)\').each(function () {\r\n                if (prereqNo" +
                                "tHiddenTeller < 2) {\r\n                    $(this).addClass(\'ne\');\r\n        " +
                                "        }\r\n                else {\r\n                    $(this).removeClas" +
                                "s(\'ne\');\r\n                }\r\n                prereqNotHiddenTeller++;\r\n    " +
                                "            if (prereqNotHiddenTeller === 4) {\r\n                    prereqNot" +
                                "HiddenTeller = 0;\r\n                }\r\n            });\r\n        }\r\n\r\n     " +
                                "   function resetPrerequisiteFields() {\r\n            $(\'#prerequisitesTable" +
                                "Div b\').css(\'color\', \'#393E46\');\r\n            if (!isRetry)\r\n            " +
                                "{\r\n                $(\'#prerequisitesTableDiv tr\').removeClass(\'hide\').remove" +
                                "Class(\'ne\');\r\n                $(\'#prerequisitesTableDiv tr:not(.prerequisite" +
                                "Failure)\').show();\r\n            }\r\n            colorPrerequisiteRows();\r" +
                                "\n            $(\'#dialogRetry\').addClass(\'disabled\');\r\n            $(\'#Chec" +
                                "kPrerequisitesForm table .prerequisiteFailure\').css(\'filter\', \'none\');\r\n    " +
                                "        var successAmount = isRetry ? $(\'#prerequisitesTableDiv tr.hide\').le" +
                                "ngth / 2 : 0;\r\n            $(\'#cloudPrerequisitesProgressBar\').attr(\'data-su" +
                                "ccess\', successAmount);\r\n            setPrerequisitesProgressBar(successAmo" +
                                "unt);\r\n        }\r" +
                                "\n\r\n        function setPrerequisitesProgressBar(success) {\r\n            var" +
                                " total = parseInt(\'");
                        // The progress total is PrerequisitesList.Count. If success is not passed,
                        // it is derived as the total minus the visible main rows, and it is capped
                        // at the total. The bar width is parseInt(barWidth * success / total):
                        // with a total of 8, 3 successes and a 470px bar, 1410 / 8 = 176.25, which
                        // gives 176px. "Almost there!" is added once success exceeds 5.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.PrerequisitesList.Count));
                        @__w.Write("\');\r\n            if (success === undefined) {\r\n                var success" +
                                " = total - $(\'#prerequisitesTableDiv tr:not(.prerequisiteFailure):not(.hide)\')" +
                                ".length;\r\n            }\r\n            if (success > total) success = tota" +
                                "l;\r\n            $(\'#cloudPrerequisitesProgressBar\').attr(\'data-success\', su" +
                                "ccess);\r\n            $(\'#cloudPrerequisitesProgressBar div:nth-child(2)\').cs" +
                                "s(\'width\', parseInt(parseInt(\'");
                        // The bar's full width is 760px in first run and 470px otherwise, matching
                        // the CSS widths of the bar's background track so that a full count fills
                        // it exactly.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((this.Request["firstrun"] == "1") 
                                        ? 760 : 470)));
                        @__w.Write("\') * success / total) + \'px\');\r\n            $(\'#cloudPrerequisitesProgres" +
                                "sMessage div\').html(\'<b>\' + success + \' out of \' + total + \'</b> successful " +
                                "prerequisite checks. \' + (success > 5 ? \'Almost there!\' : \'\'));\r\n        }\r" +
                                "\n    </script>\r\n    <form></form>\r\n    ");
                        ((System.Web.UI.Control)(parameterContainer.Controls[2])).RenderControl(@__w);
                        @__w.Write("\r\n");
                    }
                    else {
                        // Add-configuration branch. It reads license and session data, then writes
                        // the CSS and the login-polling and site-selection script, and finally
                        // child 3, the form.
                        if (((this.Request["action"] == "addcloudconfiguration") 
                                    && (this.IsPostBack == false))) {
                            // License details come from the cache under LicenseInfo. The asset
                            // count comes from the current user's session objects; when the
                            // assetcount key is missing it stays null, otherwise it is taken with
                            // ToString.
                            LS.License license = ((LS.License)(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.LicenseInfo)));
                            LS.User user = LS.User.Current();
                            string assetCount = ((user.SessionObjects["assetcount"] == null) 
                                        ? null : user.SessionObjects["assetcount"].ToString());
                            string productCode;
                            // Builds a query-style string of the form
                            // pid=OrderReference&email=Orderedby&licensetype=Edition&assetlimit=Assets&assetcount=count.
                            // A null assetCount concatenates as empty, so the string then ends
                            // with "assetcount=".
                            productCode = (("pid=" 
                                        + (license.OrderReference + ("&email=" 
                                            + (license.Orderedby + ("&licensetype=" 
                                            + (license.Edition + ("&assetlimit=" 
                                            + (license.Assets + ("&assetcount=" + assetCount)))))))))); 
                            // The string is turned into UTF-8 bytes and then Base64 text, which
                            // holds only letters, digits, '+', '/' and '='.
                            productCode = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(productCode));
                            // The CSS fixes label and input widths and gives the duplicates table
                            // a 110px scroll area. getLoginVerificationTimeout holds the single
                            // poll timer, and each new poll or retry clears it first, so only one
                            // poll chain runs at a time.
                            @__w.Write("\r\n\r\n    <style type=\"text/css\">\r\n        .ui-dialog .customDialogButton {\r\n " +
                                    "           color: #ffffff;\r\n            background: #0571A6;\r\n           " +
                                    " border: solid 1px #045A8B;\r\n            color: #FFFFFF;\r\n            b" +
                                    "order-radius: 3px 3px 3px 3px;\r\n            font-size: 12px;\r\n          " +
                                    "  line-height: 1.35;\r\n            font-weight: 700;\r\n        }\r\n       " +
                                    " #addCloudConfigurationData table tr td:first-child {\r\n            width" +
                                    ": 80px;\r\n        }\r\n        #addCloudConfigurationData table input, #" +
                                    "addCloudConfigurationData tab" +
                                    "le select {\r\n            width: 250px;\r\n        }\r\n        #duplicat" +
                                    "eInstallationTable tbody tr:nth-child(2n){\r\n            background: #f0" +
                                    "f0f0 none repeat scroll 0 0;\r\n        }\r\n        #duplicateInstallati" +
                                    "onTableContainer {\r\n            overflow-x: hidden;\r\n            overf" +
                                    "low-y: auto;\r\n            height: 110px;\r\n        }\r\n        .duplica" +
                                    "teCell {\r\n            width: 62px;\r\n            overflow: hidden;\r\n " +
                                    "           white-space: nowrap;\r\n            text-overflow: ellipsis;\r" +
                                    "\n        }\r\n        #checkboxCheckedMessage {\r\n            color: var(-" +
                                    "-text-danger);\r\n            text-align: right;\r\n            display: b" +
                                    "lock;\r\n            margin-top: 10px;\r\n        }\r\n\r\n    </style>\r\n   " +
                                    " <script type=\"text/javascript\">\r\n        var getLoginVerificationTim" +
                                    "eout;\r\n\r\n        $(document).ready(function () {\r\n            $(\'.ui-" +
                                    "dialog .ui-dialog-buttonset .dialogOK\').hide();\r\n            ");
                            // Only when Error is empty does the script open the activation page in
                            // a new tab and start polling after 5000 ms. With an error, the page
                            // stays idle until the user presses Retry login with a new user code.
                            if (string.IsNullOrEmpty(this.ViewModel.Error)) {
                                @__w.Write("\r\n                window.open(\'");
                                @__w.Write(this.ViewModel.LoginEndPoint);
                                @__w.Write("/activate?user_code=");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.UserCode));
                                @__w.Write("\', \'_blank\');\r\n                getLoginVerificationTimeout = setTimeout" +
                                        "(function () { getLoginVerification(); }, 5000);\r\n            ");
                            }
                            // The password toggle swaps the input's type by inserting a
                            // replacement element with the same id and name, removing the old one
                            // and restoring the typed value. The rel attribute names the target
                            // id. The login button and the refresh icon share one handler that
                            // re-checks OK and posts the action getsites, and on success it passes
                            // the list to applySitesFound.
                            @__w.Write("\r\n        });\r\n\r\n        //Show Hide password\r\n        $(document).o" +
                                    "ff(\'click\', \'#addCloudConfigurationForm #toggleCloudPassword\');\r\n        " +
                                    "$(document).on(\'click\', \'#addCloudConfigurationForm #toggleCloudPasswor" +
                                    "d\', function (event) {\r\n            event.preventDefault();\r\n       " +
                                    "     if ($(\'#\' + event.target.rel).attr(\'type\') === \'password\') {\r\n      " +
                                    "          var text = $(\'#\' + event.target.rel).val();\r\n                $" +
                                    "(\"#\" + event.target.rel).after(\'<input type=\"text\" id=\"\' + event.target.r" +
                                    "el + \'\" value=\"\" name=\"\' + event.target.rel + \'\"/>\');\r\n                $" +
                                    "(\'#\' + event.target.rel).remove();\r\n                $(\'#\' + event.targ" +
                                    "et.rel).val(text);\r\n                $(\'#\' + event.target.id).html(\'Hide " +
                                    "Password\');\r\n            }\r\n            else if ($(\'#\' + event.target.r" +
                                    "el).attr(\'type\') === \'text\') {\r\n                var text = $(\'#\' + even" +
                                    "t.target.rel).val();\r\n                $(\'#\' + event.target.rel).after(\'<i" +
                                    "nput type=\"password\" id=\"\' + event.target.rel + \'\" value=\"\" name=\"\' + e" +
                                    "vent.target.rel + \'\" autocomplete=\"off\"/>\');\r\n                $(\'#\' + " +
                                    "event.target.rel).remove();\r\n                $(\'#\' + event.target.rel)." +
                                    "val(text);\r\n                $(\'#\' + event.target.id).html(\"Show Passwor" +
                                    "d\");\r\n            }\r\n            else {\r\n                CustomAlert(\"e" +
                                    "rror showing/hiding password\", \"Error\", \"error\");\r\n            }\r\n  " +
                                    "      });\r\n\r\n        $(document).off(\'click\', \'.ui-dialog .ui-dialog-butt" +
                                    "onset #loginButton, #addCloudConfigurationForm #refreshSiteList\');\r\n     " +
                                    "   $(document).on(\'click\', \'.ui-dialog .ui-dialog-buttonset #loginButton" +
                                    ", #addCloudConfigurationForm #refreshSiteList\', function (e) {\r\n        " +
                                    "    e.preventDefault();\r\n            enableDisableOkButton();\r\n       " +
                                    "     $.post(\'");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("configuration/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                            @__w.Write("/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                            // openNewCloudLoginTab hides itself and shows a disabled spinner
                            // placeholder while it posts the action getverification. On success it
                            // updates the code text and link, opens the new activation page and
                            // restarts polling. On an error it shows the message. Either way the
                            // real button comes back.
                            @__w.Write("Actions.aspx?action=getsites\', function (data) {\r\n                dat" +
                                    "a = JSON.parse(data);\r\n                if (data.Error) {\r\n                " +
                                    "    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                }\r\n      " +
                                    "          else {\r\n                    applySitesFound(data.ReturnValues" +
                                    ".Sites);\r\n                }\r\n            });\r\n\r\n        });\r\n\r\n   " +
                                    "     $(document).off(\'click\', \'#openNewCloudLoginTab\');\r\n        $(docum" +
                                    "ent).on(\'click\', \'#openNewCloudLoginTab\', function (e) {\r\n            e.pr" +
                                    "eventDefault();\r\n            $(this).hide();\r\n            $(\'#openNew" +
                                    "CloudLoginTabFake\').show();\r\n            $.post(\'");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("configuration/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                            @__w.Write("/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                            @__w.Write("Actions.aspx?action=getverification\', function (data) {\r\n               " +
                                    " data = JSON.parse(data);\r\n                if (data.Error) {\r\n         " +
                                    "           setLoginVerificationError(data.Emsg);\r\n                }\r\n   " +
                                    "             else {\r\n                    $(\'#cloudUserCode\').text(" +
                                    "data.ReturnValues.UserCode);\r\n                    $(\'#cloudUserCodeLin" +
                                    "k\').attr(\'href\', \'");
                            @__w.Write(this.ViewModel.LoginEndPoint);
                            @__w.Write("/activate?user_code=\' + data.ReturnValues.UserCode);\r\n                " +
                                    "    setLoginVerificationContinue();\r\n                    window.open(\'" +
                                    "");
                            @__w.Write(this.ViewModel.LoginEndPoint);
                            @__w.Write("/activate?user_code=\' + data.ReturnValues.UserCode, \'_blank\');\r\n      " +
                                    "              clearTimeout(getLoginVerificationTimeout);\r\n              " +
                                    "      getLoginVerificationTimeout = setTimeout(function () { getLoginV" +
                                    "erification(); }, 5000);\r\n                }\r\n\r\n                $(\'#op" +
                                    "enNewCloudLoginTab\').show();\r\n                $(\'#openNewCloudLoginTab" +
                                    "Fake\').hide();\r\n            });\r\n        });\r\n\r\n        $(document).of" +
                                    "f(\'click\', \'#openNewCloudLoginTabFake\');\r\n        $(document).on(\'cli" +
                                    "ck\', \'#openNewCloudLoginTabFake\', function (e) { e.preventDefault() });\r" +
                                    "\n\r\n        function getLoginVerification() {\r\n            clearTimeout(g" +
                                    "etLoginVerificationTimeout);\r\n            $.post(\'");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("configuration/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                            @__w.Write("/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                            // getloginverification repeats every 5000 ms while the reply is an
                            // error, showing the message only when Emsg is non-empty. On success
                            // it stops polling, hides the wait pane, shows the rows marked
                            // loginSucceededField, enables OK, fills the site list, and enables
                            // #nextBtn while removing its isok attribute.
                            @__w.Write("Actions.aspx?action=getloginverification\', function (data) {\r\n          " +
                                    "      data = JSON.parse(data);\r\n                if (data.Error) {\r\n   " +
                                    "                 if (data.Emsg !== \'\') {\r\n                        setLoginVe" +
                                    "rificationError(data.Emsg);\r\n                    }\r\n                   " +
                                    " getLoginVerificationTimeout = setTimeout(function () { getLoginVerificat" +
                                    "ion(); }, 5000);\r\n                }\r\n                else {\r\n       " +
                                    "             setLoginVerificationContinue();\r\n                    $(\'#" +
                                    "waitForLoginPane\').hide();\r\n                    \r\n                    //$" +
                                    "(\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').before(\'<a id=\"nextToDupl" +
                                    "icateDataWarning\" class=\"ui-button ui-widget ui-state-default ui-corner-all " +
                                    "ui-button-text-only customDialogButton\"><span class=\"ui-button-text\">Next<" +
                                    "/span></a>\');\r\n                    $(\'.loginSucceededField\').show();\r" +
                                    "\n                    \r\n                    $(\'.ui-dialog .ui-dialog-buttons" +
                                    "et .dialogOK\').show();\r\n                    $(\'.ui-dialog .ui-dialog-but" +
                                    "tonset .dialogOK\').prop(\'disabled\', false);\r\n                    app" +
                                    "lySitesFound(data.ReturnValues.Sites);\r\n                    $(\'#nextBtn\')." +
                                    "removeAttr(\'disabled\').removeAttr(\'isok\');\r\n                }\r\n         " +
                                    "   });\r\n        }\r\n\r\n        function setLoginVerificationError(verific" +
                                    "ationError) {\r\n            $(\'#cloudUserCodeError\').text(verificationErro" +
                                    "r);\r\n            $(\'#cloudUserCodeErrorDiv\').show();\r\n            $(\'#" +
                                    "cloudUserCodeSpinner\').hide();\r\n            $(\'#cloudUserCodeDiv\').hide(" +
                                    ");\r\n        }\r\n\r\n        function setLoginVerificationContinue() {\r\n " +
                                    "           $(\'#cloudUserCodeDiv\').show();\r\n            $(\'#cloudUserCo" +
                                    "deSpinner\').show();\r\n            $(\'#cloudUserCodeErrorDiv\').hide();\r\n  " +
                                    "      }\r\n\r\n        function applySitesFound(sites) {\r\n            var " +
                                    "sitesList = $(\'#addCloudConfigurationForm #sites\');\r\n            sitesLi" +
                                    "st.find(\'option\').remove();\r\n            if (sites.length > 1) {\r\n     " +
                                    "           sitesList.append(\'<option value=\"\">None selected...</option>" +
                                    "\');\r\n            }\r\n            $.each(sites, function(index, value)" +
                                    " {\r\n                sitesList.append(\'<option name=\"\' + value.Name + \'\" valu" +
                                    "e=\"\' + value.Id + \'\">\' + value.Name + \'</option>\');\r\n            });\r\n  " +
                                    "          if (sites.length === 1) {\r\n                $(\'#addCloudConfig" +
                                    "urationForm #sites option:first-child\').attr(\'selected\', \'selected\');\r\n    " +
                                    "        }\r\n\r\n            if (sites.length > 0) {\r\n                sitesL" +
                                    "ist.css(\'color\', \'inherit\');\r\n                $(\'#refreshSiteList\').hid" +
                                    "e();\r\n                $(\'#createSiteLink\').hide();\r\n            }\r\n     " +
                                    "       else {\r\n                sitesList.css(\'color\', \'#ff0000\');\r\n     " +
                                    "           sitesList.append(\'<option value=\"\">No Valid Sites Available</" +
                                    "option>\');\r\n                $(\'#refreshSiteList\').show();\r\n              " +
                                    "  $(\'#createSiteLink\').show();\r\n            }\r\n\r\n            $(\'#firstr" +
                                    "unCloudLoginMessage\').html(\'Please give a meaningful name and description" +
                                    " to your installation.\');\r\n            $(\'#displayName\').val(\'");
                            // applySitesFound adds "None selected..." when there is more than one
                            // site and preselects the only site when there is exactly one. With
                            // none, it shows a red "No Valid Sites Available" entry and reveals
                            // the refresh and Create Site links. It then fills displayName with
                            // the machine name and description with that name plus " sync server",
                            // so a machine named SRV01 gives "SRV01 sync server".
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(System.Environment.MachineName));
                            @__w.Write("\');\r\n            $(\'#description\').val(\'");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(System.Environment.MachineName));
                            // enableDisableOkButton enables both OK and the next-to-duplicates
                            // button only when the trimmed displayName and the chosen site value
                            // are both non-empty. Clicking OK disables OK and greys Cancel. The
                            // script-tag check alerts and disables OK when either text field holds
                            // both the opening and the closing script tag text. Otherwise it falls
                            // back to the normal enable test.
                            @__w.Write(" sync server\');\r\n\r\n            enableDisableOkButton();\r\n        }\r\n\r" +
                                    "\n        $(document).off(\'click\', \'.ui-dialog .ui-dialog-buttonset #nextT" +
                                    "oAutoUpdateButton\');\r\n        $(document).on(\'click\', \'.ui-dialog .ui-d" +
                                    "ialog-buttonset #nextToAutoUpdateButton\', function() {\r\n            if (" +
                                    "!$(this).hasClass(\'ui-state-disabled\')) {\r\n                nextToAutoUpda" +
                                    "teButtonEvent();\r\n                getSelectedDuplicateInstallationsTo" +
                                    "Remove();\r\n            }\r\n        });\r\n\r\n        $(document).off(\'c" +
                                    "lick\', \'.ui-dialog .ui-dialog-buttonset .dialogOK\');\r\n        $(docume" +
                                    "nt).on(\'click\', \'.ui-dialog .ui-dialog-buttonset .dialogOK\', function() " +
                                    "{\r\n            $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').addClass(\'ui" +
                                    "-state-disabled\');\r\n            $(\'.ui-dialog .ui-dialog-buttonset .dia" +
                                    "logOK\').prop(\'disabled\', true);\r\n            $(\'.ui-dialog .ui-dialog-bu" +
                                    "ttonset .dialogCancel\').addClass(\'ui-state-disabled\');\r\n            $(\'." +
                                    "ui-dialog .ui-dialog-buttonset .dialogCancel\').prop(\'disabled\', false);\r" +
                                    "\n        });\r\n\r\n        function enableDisableOkButton() {\r\n            " +
                                    "if ($(\'#addCloudConfigurationForm #displayName\').val().trim() !== \'\' && $" +
                                    "(\'#addCloudConfigurationForm #sites\').val().trim() !== \'\') {\r\n              " +
                                    "  enableOkButton();\r\n            }\r\n            else {\r\n               " +
                                    " disableOkButton();\r\n            }\r\n        }\r\n\r\n        function enab" +
                                    "leOkButton() {\r\n            $(\'.ui-dialog .ui-dialog-buttonset #nextToDu" +
                                    "plicateDataWarning\').removeClass(\'ui-state-disabled\');\r\n            $(\'.u" +
                                    "i-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\').removeAttr(\'di" +
                                    "sabled\');\r\n\r\n            $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').rem" +
                                    "oveClass(\'ui-state-disabled\');\r\n            $(\'.ui-dialog .ui-dialog-but" +
                                    "tonset .dialogOK\').removeAttr(\'disabled\');\r\n        }\r\n\r\n        functi" +
                                    "on disableOkButton() {\r\n            $(\'.ui-dialog .ui-dialog-buttonset #n" +
                                    "extToDuplicateDataWarning\').addClass(\'ui-state-disabled\');\r\n            $('" +
                                    ".ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\').attr(\'disabl" +
                                    "ed\', \'disabled\');\r\n            $(\'.ui-dialog .ui-dialog-buttonset .dia" +
                                    "logOK\').addClass(\'ui-state-disabled\');\r\n            $(\'.ui-dialog .ui-di" +
                                    "alog-buttonset .dialogOK\').attr(\'disabled\', \'disabled\');\r\n        }\r\n\r" +
                                    "\n        function verifyIfTextfieldContainsScriptElement() {\r\n\r\n         " +
                                    "   if (($(\"#addCloudConfigurationForm #displayName\").val().indexOf(\'<scri" +
                                    "pt>\') >= 0 && $(\"#addCloudConfigurationForm #displayName\").val().indexOf" +
                                    "(\'<\\/script>\') >= 0)\r\n                || ($(\"#addCloudConfigurationFor" +
                                    "m #description\").val().indexOf(\'<script>\') >= 0 && $(\"#addCloudConfigurat" +
                                    "ionForm #description\").val().indexOf(\'<\\/script>\') >= 0)) {\r\n               " +
                                    " CustomAlert(\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("The use of a SCRIPT element is not allowed."));
                            // The alert text is HTML-encoded and placed inside a double-quoted
                            // JavaScript string, and it contains no characters that change.
                            @__w.Write("\");\r\n                disableOkButton();\r\n            } else {\r\n    " +
                                    "            enableDisableOkButton();\r\n            }\r\n        }\r\n\r\n     " +
                                    "   $(document).off(\'change\', \'#addCloudConfigurationForm #displayName\');" +
                                    "\r\n        $(document).on(\'change\', \'#addCloudConfigurationForm #display" +
                                    "Name\', function () {\r\n            if ($(\'#addCloudConfigurationForm #di" +
                                    "splayName\').val().trim() !== \'\') {\r\n                verifyIfTextfieldCo" +
                                    "ntainsScriptElement();   \r\n            }\r\n            else\r\n          " +
                                    "  {\r\n                disableOkButton();\r\n            }\r\n        });\r\n\r" +
                                    "\n        $(document).off(\'change\', \'#addCloudConfigurationForm #descript" +
                                    "ion\');\r\n        $(document).on(\'change\', \'#addCloudConfigurationForm #de" +
                                    "scription\', function () {\r\n            verifyIfTextfieldContainsScriptEle" +
                                    "ment();\r\n        });\r\n\r\n        $(document).off(\'change\', \'#addCloudCon" +
                                    "figurationForm #sites\');\r\n        $(document).on(\'change\', \'#addCloudCon" +
                                    "figurationForm #sites\', function () {\r\n            verifyIfTextfieldContai" +
                                    "nsScriptElement();\r\n        });\r\n\r\n        $(document).off(\'keyup\', \'#add" +
                                    "CloudConfigurationForm #displayName\');\r\n        $(document).on(\'keyup\'," +
                                    " \'#addCloudConfigurationForm #displayName\', function () {\r\n            ver" +
                                    "ifyIfTextfieldContainsScriptElement();\r\n        });\r\n\r\n        $(document" +
                                    ").off(\'keyup\', \'#addCloudConfigurationForm #description\');\r\n        $(doc" +
                                    "ument).on(\'keyup\', \'#addCloudConfigurationForm #description\', function () " +
                                    "{\r\n            verifyIfTextfieldContainsScriptElement();\r\n        });\r\n\r\n    " +
                                    "    $(document).off(\'keyup\', \'#addCloudConfigurationForm #password\');\r" +
                                    "\n        $(document).on(\'keyup\', \'#addCloudConfigurationForm #password\', " +
                                    "function (e) {\r\n            if (e.which == 13 && $(\'.ui-dialog .ui-dial" +
                                    "og-buttonset #loginButton\').css(\'display\') !== \'none\') {\r\n               " +
                                    " $(\'.ui-dialog .ui-dialog-buttonset #loginButton\').trigger(\'click\');\r\n   " +
                                    "         }\r\n        });\r\n\r\n        $(document).off(\'click\', \'.ui-dialog" +
                                    " .ui-dialog-buttonset #nextToDuplicateDataWarning\');\r\n        $(document" +
                                    ").on(\'click\', \'.ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarni" +
                                    "ng\', function (e) {\r\n            if (!$(this).hasClass(\'ui-state-disab" +
                                    "led\')) {\r\n                getDuplicateInstallations();\r\n            }" +
                                    "\r\n        });\r\n\r\n        function getDuplicateInstallations() {\r\n    " +
                                    "        var siteId = $(\'#sites option:selected\').attr(\'value\');\r\n      " +
                                    "      var siteName = $(\'#sites option:selected\').attr(\'name\');\r\n         " +
                                    "   var duplicateCount = 0;\r\n            $.post(\'");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("configuration/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                            @__w.Write("/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                            // getDuplicateInstallations posts the selected site's id and name. For
                            // one duplicate the wording reads "is an installation", "installation"
                            // and "it", and for three or more "are installations", "installations"
                            // and "them". With none it moves straight to the auto-update step.
                            // Ticked rows become name[stop]key entries joined by commas. Each new
                            // row is inserted at index 0, so rows appear in reverse order of the
                            // reply.
                            @__w.Write("Actions.aspx?action=getduplicateinstallations\',\r\n       " +
                                    "         { siteId: encodeURIComponent(siteId), siteName: encodeURIComponent(s" +
                                    "iteName) },\r\n                function (data) {\r\n                    dat" +
                                    "a = JSON.parse(data);\r\n                    if (data.Error) {\r\n          " +
                                    "              if (data.Emsg !== \'\') {\r\n                            setDupl" +
                                    "icateInstallationError(data.Emsg);\r\n                        }\r\n             " +
                                    "       } else {\r\n                        var duplicateCount = data.Retu" +
                                    "rnValues.Duplicates.length;\r\n                        applyDuplicateInst" +
                                    "allationsFound(data.ReturnValues.Duplicates);\r\n                        if (du" +
                                    "plicateCount > 0) {\r\n                            $(\'#loginSucceededField\'" +
                                    ").hide();\r\n                            $(\'#addCloudConfigurationData\').hi" +
                                    "de();\r\n                            $(\'.ui-dialog .ui-dialog-buttonset #n" +
                                    "extToDuplicateDataWarning\').hide();\r\n                            $(\'.ui-dia" +
                                    "log .ui-dialog-titlebar .ui-dialog-title\').text(\'Similar installations in " +
                                    "Cloud site\');\r\n                            $(\'#duplicateCloudDataWarning" +
                                    "\').show();\r\n                            \r\n                            //$(\'.ui-d" +
                                    "ialog .ui-dialog-buttonset .dialogCancel\').before(\'<a id=\"nextToAutoUpdateBu" +
                                    "tton\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-" +
                                    "text-only customDialogButton\"><span class=\"ui-button-text\">Yes</span></a>\'" +
                                    ");\r\n                            $(\'.ui-dialog .ui-dialog-buttonset #nextToA" +
                                    "utoUpdateButton\').hide();\r\n                            \r\n                  " +
                                    "         - $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').show(); // was ." +
                                    "hide()\r\n                            $(\'.ui-dialog .ui-dialog-buttonset .dial" +
                                    "ogOK\').prop(\'disabled\', false);\r\n                            if (duplicat" +
                                    "eCount > 1) {\r\n                                $(\'#installationOrInstalla" +
                                    "tionsPresentSpan\').html(\"are installations \");\r\n                      " +
                                    "          $(\'#installationOrInstallationsSpan\').html(\"installations \");\r\n " +
                                    "                               $(\'#itOrThemSpan\').html(\"them \");\r\n            " +
                                    "                } else {\r\n                                $(\'#installationOr" +
                                    "InstallationsPresentSpan\').html(\"is an installation \");\r\n                " +
                                    "                $(\'#installationOrInstallationsSpan\').html(\"installation \")" +
                                    ";\r\n                                $(\'#itOrThemSpan\').html(\"it \");\r\n     " +
                                    "                       }\r\n                            $(\'.selectedSiteSpan" +
                                    "\').html(siteName);\r\n                        } else {\r\n                   " +
                                    "         nextToAutoUpdateButtonEvent();\r\n                        }\r\n     " +
                                    "               }\r\n                });\r\n        }\r\n\r\n        function ge" +
                                    "tSelectedDuplicateInstallationsToRemove() {\r\n            var selected = " +
                                    "new Array();\r\n            $(\'#duplicateInstallationTable input[type=\"chec" +
                                    "kbox\"]:checked\').each(function() {\r\n                var installationToDele" +
                                    "te = $(this).attr(\'name\') + \'[stop]\' + $(this).attr(\'value\');\r\n           " +
                                    "     selected.push(installationToDelete);\r\n            });\r\n            $" +
                                    "(\'input[name=selectedDuplicateSiteKeys]\').val(selected.toString());\r\n      " +
                                    "  }\r\n        function nextToAutoUpdateButtonEvent() {\r\n            $(\'#" +
                                    "addCloudConfigurationData\').hide();\r\n            $(\'#duplicateCloudDataW" +
                                    "arning\').hide();\r\n            $(\'#enableAutoUpdate\').show();\r\n           " +
                                    " $(\'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateButton\').hide();\r\n    " +
                                    "        $(\'.ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\').hi" +
                                    "de();\r\n            $(\'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateB" +
                                    "utton\').hide();\r\n            $(\'.ui-dialog .ui-dialog-titlebar .ui-dialog" +
                                    "-title\').text(\'Auto-update scan servers\');\r\n            $(\'.ui-dialog ." +
                                    "ui-dialog-buttonset .dialogOK\').show();\r\n            $(\'.ui-dialog .ui-di" +
                                    "alog-buttonset .dialogOK\').prop(\'disabled\', false);\r\n        }\r\n      " +
                                    "  function setDuplicateInstallationError(verificationError) {\r\n            $" +
                                    "(\'#cloudUserCodeError\').text(verificationError);\r\n            $(\'#cloudUserC" +
                                    "odeErrorDiv\').show();\r\n            $(\'#cloudUserCodeSpinner\').hide();\r\n    " +
                                    "        $(\'#cloudUserCodeDiv\').hide();\r\n        }\r\n        function apply" +
                                    "DuplicateInstallationsFound(installations) {\r\n            var table = do" +
                                    "cument.getElementById(\'duplicateInstallationTable\');\r\n            var tbo" +
                                    "dy = table.getElementsByTagName(\'tbody\')[0];\r\n            $.each(installa" +
                                    "tions, function(index, value) {\r\n                var row = tbody.insertRo" +
                                    "w(0);\r\n                var checkboxCell = row.insertCell(0);\r\n          " +
                                    "      var installationNameCell = row.insertCell(1);\r\n                var d" +
                                    "escriptionCell = row.insertCell(2);\r\n                var syncServerCell = " +
                                    "row.insertCell(3);\r\n                var statusCell = row.insertCell(4);\r\n  " +
                                    "              var versionCell = row.insertCell(5);\r\n                var ass" +
                                    "etCountCell = row.insertCell(6);\r\n                var linkDateCell = row" +
                                    ".insertCell(7);\r\n                checkboxCell.id = \'checkboxCell\';\r\n    " +
                                    "            checkboxCell.innerHTML = \'<input type=\"checkbox\" value=\"\' + valu" +
                                    "e.InstallKey + \'\" name=\"\' + value.InstallationName + \'\"/>\';\r\n            " +
                                    "    installationNameCell.innerHTML = \'<div class=\"duplicateCell\">\' + value" +
                                    ".InstallationName + \'</div>\';\r\n                installationNameCell.title " +
                                    "= value.InstallationName;\r\n                descriptionCell.innerHTML = \'<d" +
                                    "iv class=\"duplicateCell\">\' + value.Description + \'</div>\';\r\n           " +
                                    "     descriptionCell.title = value.Description;\r\n                syncServer" +
                                    "Cell.innerHTML = \'<div class=\"duplicateCell\">\' + value.SyncServer.ServerN" +
                                    "ame + \'</div>\';\r\n                syncServerCell.title = value.SyncServer" +
                                    ".ServerName;\r\n                statusCell.innerHTML = \'<div class=\"duplica" +
                                    "teCell\">\' + value.Status + \'</div>\';\r\n                statusCell.title =" +
                                    " value.Status;\r\n                versionCell.innerHTML = value.SyncServer." +
                                    "Version;\r\n                versionCell.title = value.SyncServer.Version;\r\n " +
                                    "               assetCountCell.innerHTML = value.AssetCount;\r\n            " +
                                    "    assetCountCell.title = value.AssetCount;\r\n                linkDateCell" +
                                    ".innerHTML = value.LinkDateInUserFormat;\r\n                linkDateCell.ti" +
                                    "tle = value.LinkDateInUserFormat;\r\n            });\r\n\r\n        }\r\n\r\n    " +
                                    "    function setCheckboxCheckedMessage() {\r\n            var checkboxes =" +
                                    " $(\'#duplicateInstallationTable input[type=\"checkbox\"]:checked\');\r\n      " +
                                    "      if (checkboxes.length === 0) {\r\n                $(\'#checkboxCheck" +
                                    "edMessage\').hide();\r\n            } else {\r\n                $(\'#checkbox" +
                                    "CheckedCount\').text(checkboxes.length.toString());\r\n                $(\'#ch" +
                                    "eckboxCheckedMessage\').show();\r\n            }\r\n        }\r\n\r\n        $(do" +
                                    "cument).off(\'change\', \'#duplicateInstallationTable input[type=\"checkbox" +
                                    "\"]\');\r\n        $(document).on(\'change\', \'#duplicateInstallationTable in" +
                                    "put[type=\"checkbox\"]\', function() {\r\n            var checkboxes = $(\'#" +
                                    "duplicateInstallationTable input[type=\"checkbox\"]\');\r\n            for (v" +
                                    "ar i = 0; i < checkboxes.length; i++) {\r\n                checkboxes[i].ad" +
                                    "dEventListener(\'change\', setCheckboxCheckedMessage, false);\r\n            " +
                                    "}\r\n        });\r\n    </script>\r\n    \r\n    ");
                            ((System.Web.UI.Control)(parameterContainer.Controls[3])).RenderControl(@__w);
                            @__w.Write("\r\n");
                        }
                        else {
                            // Link-with-code branch. Its CSS and script are shaped by firstrun,
                            // and child 4 is written after them.
                            if (((this.Request["action"] == "linkwithcode") 
                                        && (this.IsPostBack == false))) {
                                @__w.Write("\r\n    <style type=\"text/css\">\r\n        #linkWithCode .cloudLinkActions {" +
                                        "\r\n            margin-bottom: 16px;\r\n            display: flex;\r\n" +
                                        "            flex-direction: row;\r\n            align-items: center;" +
                                        "\r\n            gap: 12px;\r\n            margin-top: 16px;\r\n        }" +
                                        "\r\n\r\n        #linkingCode.disabled {\r\n            background: #F2F2" +
                                        "F2;\r\n            border: 1px solid #B6B6B6;\r\n            pointe" +
                                        "r-events: none;\r\n            color: #8F97A3;\r\n        }\r\n\r\n       " +
                                        " #linkingCodeProgress {\r\n            ");
                                // The progress box is bordered in first run and uses a filled info
                                // background otherwise. The failure box below follows the same
                                // pattern with danger colours.
                                if ((this.Request["firstrun"] == "1")) {
                                    @__w.Write("\r\n                border: solid 1px #0671A9;\r\n                " +
                                            "color: #404040;\r\n            ");
                                }
                                else {
                                    @__w.Write("\r\n                background: var(--surface-info-deep);\r" +
                                            "\n            ");
                                }
                                @__w.Write("\r\n        }\r\n\r\n        #linkingCodeFailure {\r\n            ");
                                if ((this.Request["firstrun"] == "1")) {
                                    @__w.Write("\r\n                border: solid 1px #E2201D;\r\n            " +
                                            "    color: #404040;\r\n            ");
                                }
                                else {
                                    @__w.Write("\r\n                background: var(--surface-danger);\r\n  " +
                                            "          ");
                                }
                                @__w.Write("\r\n        }\r\n\r\n        #linkingCodeProgress, #linkingCodeFailure " +
                                        "{\r\n            display: flex;\r\n            flex-direction: row;\r" +
                                        "\n            align-items: center;\r\n            padding: 8px 16px;\r" +
                                        "\n            gap: 8px;\r\n            border-radius: 4px;\r\n        " +
                                        "    margin-bottom: 0px;\r\n            ");
                                // Both boxes are 720px wide in first run and 430px otherwise,
                                // fitting the 730px and 446px textarea widths chosen in the form's
                                // render method.
                                if ((this.Request["firstrun"] == "1")) {
                                    @__w.Write("\r\n                width: 720px;\r\n            ");
                                }
                                else {
                                    @__w.Write("\r\n                width: 430px;\r\n            ");
                                }
                                @__w.Write("\r\n        }\r\n        ");
                                // Only in first run is linkingCodeMessage positioned absolutely
                                // near the bottom, because that mode hides the Submit and Cancel
                                // row it otherwise sits in.
                                if ((this.Request["firstrun"] == "1")) {
                                    @__w.Write("\r\n            #linkingCodeMessage {\r\n                positi" +
                                            "on: absolute;\r\n                bottom: 16px;\r\n                l" +
                                            "eft: 190px;\r\n                font-weight: 400;\r\n            }" +
                                            "\r\n        ");
                                }
                                // Submit clears earlier errors and disables #nextBtn. An empty
                                // code goes straight to finishedTestLinkingCode with "This field
                                // cannot be empty.". Otherwise it disables Submit, Cancel and the
                                // textarea, shows a waiting message and hides the info link before
                                // posting.
                                @__w.Write("\r\n        #linkingCodeProgress a, #linkingCodeFailure a {\r\n  " +
                                        "          color: var(--text-secondary);\r\n            text-decora" +
                                        "tion: underline;\r\n        }\r\n        #linkingCodeProgress a:hove" +
                                        "r, #linkingCodeFailure a:hover {\r\n            color: #FF6600;\r" +
                                        "\n        }\r\n    </style>\r\n\r\n    <script type=\"text/javascript\">" +
                                        "\r\n        $(document).off(\'click\', \'#showLinkingCodeInfo\');\r\n    " +
                                        "    $(document).on(\'click\', \'#showLinkingCodeInfo\', function (e) {\r" +
                                        "\n            e.preventDefault();\r\n            $(\'#linkingCodeInfo" +
                                        "\').show();\r\n            $(this).hide();\r\n        });\r\n\r\n        $" +
                                        "(document).off(\'click\', \'#submitLinkingCode:not(.disabled)\');\r\n  " +
                                        "      $(document).on(\'click\', \'#submitLinkingCode:not(.disabled)\', fu" +
                                        "nction (e) {\r\n            e.preventDefault();\r\n            $(\'#linkin" +
                                        "gCodeError\').html(\'\');\r\n            $(\'#linkingCode\').removeClass(\'" +
                                        "verror\');\r\n            $(\'#linkingCodeFailureMessage\').html(\'\');\r" +
                                        "\n            $(\'#linkingCodeFailure\').hide();\r\n            $(\'#nex" +
                                        "tBtn\').attr(\'isok\', \'0\').attr(\'disabled\', \'disabled\');\r\n\r\n      " +
                                        "      if ($(\'#linkingCode\').val() === \'\') {\r\n                finish" +
                                        "edTestLinkingCode(\'This field cannot be empty.\');\r\n            }\r" +
                                        "\n            else {\r\n                $(\'#submitLinkingCode\').addCl" +
                                        "ass(\'disabled\');\r\n                $(\'#cancelLinkingCode\').addClass" +
                                        "(\'disabled\');\r\n                $(\'#linkingCode\').addClass(\'disabled\'" +
                                        ");\r\n                $(\'#linkingCodeMessage\').text(\'Validating the lin" +
                                        "king code. Please wait a few seconds.\');\r\n                $(\'#showLin" +
                                        "kingCodeInfo\').addClass(\'hide\');\r\n                ");
                                // Outside first run the how-to box is hidden during validation
                                // too. finishedTestLinkingCode removes the hide class from both
                                // elements afterwards, whatever the result.
                                if ((this.Request["firstrun"] != "1")) {
                                    @__w.Write("\r\n                    $(\'#linkingCodeInfo\').addClass(\'hide" +
                                            "\');\r\n                ");
                                }
                                @__w.Write("\r\n\r\n                $.post(\'");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("configuration/");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                                @__w.Write("/");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                                // The code is first checked with the action testlinkingcode. An
                                // error goes to finishedTestLinkingCode. On success, ReturnValue
                                // is shown as the site name, and then a second request links the
                                // installation.
                                @__w.Write("Actions.aspx?action=testlinkingcode\', { code: $(\'#linkingCode\').val() " +
                                        "}, function (data) {\r\n                    data = JSON.parse(data);" +
                                        "\r\n                    if (data.Error) {\r\n                        f" +
                                        "inishedTestLinkingCode(data.Emsg);\r\n                    }\r\n        " +
                                        "            else {\r\n                        $(\'#linkingCodeProgress" +
                                        "\').show();\r\n                        $(\'#linkingCodeSite\').text(da" +
                                        "ta.ReturnValue);\r\n                        var serverName = $(\'");
                                // Reads the server name from #nextBtn in first run and from
                                // #linktoplatform otherwise. These are the elements
                                // successfulOutcome stamped with data-servername, so linking works
                                // only after a successful prerequisite run has set it.
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((this.Request["firstrun"] == "1") 
                                                ? "#nextBtn" : "#linktoplatform")));
                                @__w.Write("\').attr(\'data-servername\');\r\n                        var isFirstrun" +
                                        " = \'");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Request["firstrun"]));
                                @__w.Write("\';\r\n                        $.post(\'");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("configuration/");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                                @__w.Write("/");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                                // The action linkusinglinkingcode sends that server name and
                                // firstrun. When the error reply's ReturnValue is '1', the message
                                // goes to the failure box above the form instead of under the
                                // textarea.
                                @__w.Write("Actions.aspx?action=linkusinglinkingcode\', { server: serverName, firs" +
                                        "trun: isFirstrun }, function (data2) {\r\n                            d" +
                                        "ata2 = JSON.parse(data2);\r\n                            if (data2.Err" +
                                        "or) {\r\n                                finishedTestLinkingCode(data2" +
                                        ".Emsg, data2.ReturnValue === \'1\');\r\n                            }\r\n " +
                                        "                           else {\r\n                                ");
                                // After a successful link in first run,
                                // window.advancedScanningConfig === '1' continues the first-run
                                // flow and removes the Previous button. Any other value calls
                                // saveFirstrun.
                                if ((this.Request["firstrun"] == "1")) {
                                    @__w.Write("\r\n                                    if (window.advancedSc" +
                                            "anningConfig === \'1\') {\r\n                                       " +
                                            " firstRunNextContinue();\r\n                                      " +
                                            "  $(\'#previousBtn\').remove();\r\n                               " +
                                            "     }\r\n                                    else {\r\n           " +
                                            "                             saveFirstrun();\r\n                    " +
                                            "                }\r\n                                ");
                                }
                                else {
                                    // Outside first run, a successful link reloads the whole page,
                                    // so the page then shows the linked state freshly from the
                                    // server.
                                    @__w.Write("\r\n                                    window.location.reload" +
                                            "();\r\n                                ");
                                }
                                // finishedTestLinkingCode puts a message under the textarea with
                                // the verror class, or in the failure box when isTopError is true.
                                // Called with no arguments, as on every change or keyup of the
                                // textarea, it clears both. It always re-enables the controls,
                                // empties the waiting message, resets #nextBtn's isok and enables
                                // it.
                                @__w.Write("\r\n                            }\r\n                        });\r" +
                                        "\n                    }\r\n                });\r\n            }\r\n    " +
                                        "    });\r\n\r\n        function finishedTestLinkingCode(error, isTopErro" +
                                        "r) {\r\n            $(\'#linkingCodeProgress\').hide();\r\n\r\n            i" +
                                        "f (error !== undefined && error !== \'\' && !isTopError) {\r\n          " +
                                        "      $(\'#linkingCodeError\').html(error);\r\n                $(\'#linkin" +
                                        "gCode\').addClass(\'verror\');\r\n            }\r\n            else {\r\n" +
                                        "                $(\'#linkingCodeError\').html(\'\');\r\n                $(\'#" +
                                        "linkingCode\').removeClass(\'verror\');\r\n            }\r\n\r\n            " +
                                        "if (error !== undefined && error !== \'\' && isTopError) {\r\n          " +
                                        "      $(\'#linkingCodeFailureMessage\').html(error);\r\n                $(" +
                                        "\'#linkingCodeFailure\').show();\r\n            }\r\n            else {\r\n" +
                                        "                $(\'#linkingCodeFailureMessage\').html(\'\');\r\n          " +
                                        "      $(\'#linkingCodeFailure\').hide();\r\n            }\r\n\r\n          " +
                                        "  $(\'#submitLinkingCode\').removeClass(\'disabled\');\r\n            $(\'#c" +
                                        "ancelLinkingCode\').removeClass(\'disabled\');\r\n            $(\'#linkingC" +
                                        "ode\').removeClass(\'disabled\');\r\n            $(\'#linkingCodeMessage\'" +
                                        ").text(\'\');\r\n            $(\'#nextBtn\').attr(\'isok\', \'\').removeAttr(" +
                                        "\'disabled\');\r\n            $(\'#showLinkingCodeInfo\').removeClass(\'hi" +
                                        "de\');\r\n            $(\'#linkingCodeInfo\').removeClass(\'hide\');\r\n   " +
                                        "     }\r\n\r\n        $(document).off(\'change keyup\', \'#linkingCode\');" +
                                        "\r\n        $(document).on(\'change keyup\', \'#linkingCode\', function ()" +
                                        " {\r\n            finishedTestLinkingCode();\r\n        });\r\n    </scrip" +
                                        "t>\r\n\r\n    ");
                                ((System.Web.UI.Control)(parameterContainer.Controls[4])).RenderControl(@__w);
                                @__w.Write("\r\n");
                            }
                            else {
                                // Link-with-email branch, the last one tested. When its conditions
                                // also fail, the render delegate writes nothing at all.
                                if (((this.Request["action"] == "linkwithemail") 
                                            && (this.IsPostBack == false))) {
                                    // Submit disables both buttons, then validates the field with
                                    // checkIsEmail, passing the error span for messages. The
                                    // buttons are re-enabled at the end whether or not the address
                                    // passed.
                                    @__w.Write("\r\n    <style type=\"text/css\">\r\n        #linkWithEmail .cloudLinkActions {" +
                                            "\r\n            margin-bottom: 16px;\r\n            display: flex;" +
                                            "\r\n            flex-direction: row;\r\n            align-items: ce" +
                                            "nter;\r\n            gap: 12px;\r\n            margin-top: 16px;" +
                                            "\r\n        }\r\n\r\n        #linkingEmail.disabled {\r\n            b" +
                                            "ackground: #F2F2F2;\r\n            border: 1px solid #B6B6B6;\r\n" +
                                            "            pointer-events: none;\r\n            color: #8F97A3;" +
                                            "\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r" +
                                            "\n        $(document).off(\'click\', \'#submitLinkingEmail:not(.disab" +
                                            "led)\');\r\n        $(document).on(\'click\', \'#submitLinkingEmail:n" +
                                            "ot(.disabled)\', function (e) {\r\n            e.preventDefault();\r" +
                                            "\n            $(\'#submitLinkingEmail\').addClass(\'disabled\');\r\n    " +
                                            "        $(\'#cancelLinkingEmail\').addClass(\'disabled\');\r\n          " +
                                            "  if (checkIsEmail($(\'#linkingEmail\').val(), $(\'#linkingEmailErr" +
                                            "or\'))) {\r\n                window.open(\'");
                                    // A valid address opens the link-installation page for the
                                    // working region with the typed email and the encoded order
                                    // reference as lrf. It then hides the email panel, shows the
                                    // success block and the linking-code info link, and clicks
                                    // #linkWithCodeBtn to move on to code entry.
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetCloudLink("link-installation", this.ViewModel.WorkingRegion)));
                                    @__w.Write("?email=\' + $(\'#linkingEmail\').val() + \'&lrf=");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ViewModel.OrderReference));
                                    @__w.Write("\', \'_blank\');\r\n                $(\'#linkWithEmail\').hide();\r\n  " +
                                            "              $(\'#allPrerequisiteChecksSuccessful\').show();\r\n " +
                                            "               $(\'#cloudPrerequisitesTopSuccess\').show().next()." +
                                            "css(\'margin-top\', \'110px\');\r\n                $(\'#showLinkingCo" +
                                            "deInfo\').show();\r\n                $(\'#linkingCodeInfo\').hide();" +
                                            "\r\n                $(\'#linkWithCodeBtn\').trigger(\'click\');\r\n    " +
                                            "        }\r\n            $(\'#submitLinkingEmail\').removeClass(\'di" +
                                            "sabled\');\r\n            $(\'#cancelLinkingEmail\').removeClass(\'di" +
                                            "sabled\');\r\n        });\r\n    </script>\r\n\r\n    ");
                                    ((System.Web.UI.Control)(parameterContainer.Controls[5])).RenderControl(@__w);
                                    @__w.Write("\r\n");
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs the base initialization first, then builds the control tree, then attaches the file
        /// dependencies. The dependency object read here was stored by the constructor, which runs
        /// before this method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value, the same for every instance and request of this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1519792443;
        }
        
        /// <summary>
        /// Passes the request straight to the base page handler. That handler runs the page life
        /// cycle, including FrameworkInitialize and finally the render delegate that writes one of
        /// the fragments above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
