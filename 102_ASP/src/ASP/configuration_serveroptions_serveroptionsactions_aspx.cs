/*
 * Serves two dialog fragments for the server options page, chosen by the "action" request value on
 * a non-postback request. For "checkwarrantyprerequisites" it writes a script that asks the user
 * to confirm moving warranty tracking to ServerName when another server already tracks it. It then
 * posts back to this same page to start a connectivity check and polls every 5 seconds until the
 * result is 0 or 1. For "editwarrantykeys" it writes a form prefilled from the warranty API key
 * whose id is in the request, together with its scan schedule. The render method reaches each form
 * by its position in the control tree, so the order in which the forms are built matters.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Miletra.Core.Properties;
    using Miletra.Extensions;
    using Miletra.FeatureToggles;
    using LS;
    using LS.Controllers;
    using LS.Controllers.Credentials;
    using LS.Controllers.Warranty;
    using LS.Design;
    using LS.Discovery.Fingerprints;
    using LS.Models;
    using LS.Models.Scanners;
    using LS.Models.Scanners.Windows;
    using LS.Models.Scanners.WindowsVsphere;
    using LS.Models.ServerOptions.Links;
    using LS.Models.Setup;
    using LS.Models.SupportInfo;
    using LS.Resources;
    using LS.Scanners;
    using LS.Virtualization;
    using LS.Virtualization.Azure;
    using LS.Virtualization.AzureCloudScans;
    using LS.Virtualization.Hyperv;
    using LS.Virtualization.Nutanix;
    using LS.Virtualization.VMware;
    using LS.WebControls;
    using LS.WebControls.Premium;


    /// <summary>
    /// Page class that is also the HTTP handler for its own path. ServerName, ServiceDown,
    /// WarrantyTracker and the two form fields it assigns are not declared here, so they come from
    /// the base class. The markup and scripts it writes are fixed except for those values, the
    /// request's id and action, and the path prefix.
    /// </summary>
    public class configuration_serveroptions_serveroptionsactions_aspx : configuration_ServerOptions_ServerOptionsActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the first instance has built the shared file dependency object, so later
        /// instances skip that work. Because it is static, it holds across all requests in the
        /// application domain.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared dependency object for the markup and code-behind files. It is built once in the
        /// constructor and added to every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path on every instance. On the first construction only, it wraps
        /// the two file paths into the static dependency object that FrameworkInitialize adds
        /// later.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_serveroptions_serveroptionsactions_aspx() {
            string[] dependencies;
            // Set per instance, since each request gets its own page object.
            this.AppRelativeVirtualPath = "~/configuration/ServerOptions/ServerOptionsActions.aspx";
            if ((configuration_serveroptions_serveroptionsactions_aspx.@__initialized == false)) {
                // Both the .aspx markup and its .aspx.cs code-behind are listed, so a change to
                // either file counts as a change to the page.
                dependencies = new string[2];
                dependencies[0] = "~/configuration/ServerOptions/ServerOptionsActions.aspx";
                dependencies[1] = "~/configuration/ServerOptions/ServerOptionsActions.aspx.cs";
                configuration_serveroptions_serveroptionsactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                configuration_serveroptions_serveroptionsactions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the form for the warranty prerequisite dialog and stores it in
        /// checkWarrantyPrerequisitesForm. It gives the form the popup class and a 470px width, and
        /// hands its body to __RendercheckWarrantyPrerequisitesForm instead of to child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlcheckWarrantyPrerequisitesForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.checkWarrantyPrerequisitesForm = @__ctrl;
            // This ID becomes the element id that the polling script selects with
            // #checkWarrantyPrerequisitesForm. If it is renamed, the result updates stop appearing
            // and polling never continues past the first response.
            @__ctrl.ID = "checkWarrantyPrerequisitesForm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 470px;");
            // With a render delegate set, the form writes its content only through the delegate,
            // so the markup written there is the form's entire body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RendercheckWarrantyPrerequisitesForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the body of the prerequisite form. When WarrantyTracker is set, it first writes a
        /// confirmation pane naming the new and the current tracking servers, and it hides the
        /// prerequisites pane. When WarrantyTracker is null, no confirmation pane is written and
        /// the prerequisites pane is visible at once. The messages and the three status icons start
        /// hidden or shown so the client script only has to toggle them.
        /// </summary>
        private void @__RendercheckWarrantyPrerequisitesForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            ");
            
            #line 21 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // Only a server that already tracks warranty gets the confirmation question, because
            // the question compares that server with ServerName.
            if ((WarrantyTracker != null)) {

            
            #line default
            #line hidden
            @__w.Write("\r\n                <div id=\"warrantyServerConfirmPane\">\r\n                    Are you sur" +
                    "e you want to change the scanserver tracking warranty to <b>");
            
            #line 23 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ServerName));
            
            #line default
            #line hidden
            @__w.Write("</b> (currently done by <b>");
            
            #line 23 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // WarrantyTracker is non-null inside this block, so reading its ServerName here does
            // not meet a null tracker.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(WarrantyTracker.ServerName));
            
            #line default
            #line hidden
            @__w.Write("</b>)? This requires <b>");
            
            #line 23 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ServerName));
            
            #line default
            #line hidden
            @__w.Write("</b> to have an Internet connection to the manufacturer warranty source locatio" +
                    "ns.\r\n                </div>\r\n            ");
            
            #line 25 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }

            
            #line default
            #line hidden
            @__w.Write("\r\n            <div id=\"warrantyPrerequisitesPane\" ");
            
            #line 26 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // Same test as above. With a current tracker, the pane stays hidden until the Yes
            // button's click handler shows it.
            if ((WarrantyTracker != null)) {

            
            #line default
            #line hidden
            @__w.Write("style=\"display: none;\"");
            
            #line 26 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }

            
            #line default
            #line hidden
            // The error block starts hidden, and the polling script shows it when the check result
            // is the string 1.
            @__w.Write(">\r\n                <div id=\"warrantyPrerequisiteError\" class=\"rred\" style=\"font-w" +
                    "eight: bold; display: none;\">\r\n                    <p>\r\n                       " +
                    " Scanserver <b>");
            
            #line 29 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ServerName));
            
            #line default
            #line hidden
            @__w.Write("</b> has no internet connection for warranty scanning.\r\n                    </p>\r\n  " +
                    "                  ");
            
            #line 31 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // The line about keeping the current server only applies when such a server exists, so
            // it is written under the same tracker test.
            if ((WarrantyTracker != null)) {

            
            #line default
            #line hidden
            @__w.Write("\r\n                        <p>\r\n                            Keeping the current <b>");
            
            #line 33 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(WarrantyTracker.ServerName));
            
            #line default
            #line hidden
            @__w.Write("</b> as the scanning server to track warranty.\r\n                        </p>\r\n       " +
                    "             ");
            
            #line 35 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }

            
            #line default
            #line hidden
            // This success line starts hidden, and the polling script shows it when the check
            // result is the string 0.
            @__w.Write("\r\n                </div>\r\n                <p id=\"warrantyPrerequisiteSuccess\" style=\"co" +
                    "lor: #43A047; font-weight: bold; display: none;\">\r\n                    Scanserver" +
                    " <b>");
            
            #line 38 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ServerName));
            
            #line default
            #line hidden
            @__w.Write("</b> can connect to the online manufacturer warranty source.\r\n                </p>\r" +
                    "\n                <table cellspacing=\"0\" cellpadding=\"0\" style=\"margin-left: -19" +
                    "px; width: 500px;\">\r\n                    <tbody>\r\n                        <tr clas" +
                    "s=\"ne\">\r\n                            <td style=\"padding: 10px 20px; width: 100%" +
                    ";\">\r\n                                <b>Checking Internet connection</b>\r\n          " +
                    "                  </td>\r\n                            <td style=\"padding: 10px;" +
                    "\">\r\n                                <img alt=\"\" width=\"16\" height=\"16\" src=\"");
            
            #line 48 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // PathPrefix is put before each image source, as it is before the script's post URLs.
            // The spinner is visible first and the success and failure icons are hidden. The
            // script swaps them by the prerequisiteVerifying, prerequisiteSuccess and
            // prerequisiteFailure classes, so those class names must stay in step with the script.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("img/spinner.gif\" class=\"prerequisiteVerifying\"/>\r\n                              " +
                    "  <img alt=\"\" width=\"16\" height=\"16\" src=\"");
            
            #line 49 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/check-circle.png\" class=\"prerequisiteSuccess\" style=\"display: none;\"/>" +
                    "\r\n                                <img alt=\"\" width=\"16\" height=\"16\" src" +
                    "=\"");
            
            #line 50 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/cross-circle.png\" class=\"prerequisiteFailure\" style=\"display: none;\"/>\r\n " +
                    "                           </td>\r\n                        </tr>\r\n               " +
                    "     </tbody>\r\n                </table>\r\n            </div>\r\n        ");
        }
        
        /// <summary>
        /// Creates the warranty API key edit form and stores it in editWarrantyKeyForm. It sets the
        /// popup class and a 360px width, and renders the form's body through
        /// __RendereditWarrantyKeyForm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControleditWarrantyKeyForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.editWarrantyKeyForm = @__ctrl;
            // The recurring-checkbox script does not use this id. It finds the schedule table by
            // walking up from the checkbox instead.
            @__ctrl.ID = "editWarrantyKeyForm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 360px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RendereditWarrantyKeyForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the key fields and the weekly schedule for one warranty API key. The data is
        /// loaded inside this render method, so a bad id surfaces as an exception while the page is
        /// rendering.
        /// </summary>
        private void @__RendereditWarrantyKeyForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        ");
            
            #line 159 "configuration\ServerOptions\ServerOptionsActions.aspx"

            // int.Parse throws when id is missing or is not a whole number. First throws
            // InvalidOperationException when GetAll returns no keys. So the request must carry the
            // id of an existing key, and if several keys come back only the first is shown.
            LS.Models.Warranty.WarrantyApiKey apiKey = LS.Controllers.Warranty.WarrantyApiKeyController.GetAll(int.Parse(Request["id"])).First();
            // A key with no schedule gets an unsaved default that recurs every 24 hours. With
            // Recurring true, every day checkbox below is written disabled, the recurring checkbox
            // is checked and the hours box shows 24.
            LS.Models.ScanSchedule schedule = apiKey.ScheduleId == null ? new LS.Models.ScanSchedule { Recurring = true, Waittime = 24} : LS.Controllers.ScanScheduleController.GetScanSchedule(apiKey.ScheduleId.Value);


            
            #line default
            #line hidden
            @__w.Write("\r\n        <table cellspacing=\"0\" cellpadding=\"2\">\r\n            <tr>\r\n                <td col" +
                    "span=\"2\">Editing warranty API key for <b>");
            
            #line 161 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(apiKey.Type));
            
            #line default
            #line hidden
            @__w.Write("</b></td>\r\n            </tr>\r\n            <tr><td colspan=\"2\"></td></tr>\r\n          " +
                    "  <tr>\r\n                <td><label for=\"Key\">Key:</label></td>\r\n              " +
                    "  <td><input type=\"password\" id=\"Key\" name=\"Key\" value=\"");
            
            #line 164 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(apiKey.Key));
            
            #line default
            #line hidden
            @__w.Write("\" style=\"width: 260px;\"/></td>\r\n            </tr>\r\n            <tr>\r\n            " +
                    "    <td><label for=\"Secret\">Secret:</label></td>\r\n                <td><input " +
                    "type=\"password\" id=\"Secret\" name=\"Secret\" value=\"");
            
            #line 167 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(apiKey.Secret));
            
            #line default
            #line hidden
            @__w.Write("\" style=\"width: 260px;\"/></td>\r\n            </tr>\r\n            <tr>\r\n            " +
                    "    <td><label for=\"ScanInterval\">Scan interval:</label></td>\r\n                " +
                    "<td><input type=\"number\" id=\"ScanInterval\" name=\"ScanInterval\" min=\"1\" value" +
                    " =\"");
            
            #line 170 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // ScanInterval is shown in days. The min attribute of 1 is only a browser hint, and
            // this method does not check the stored value.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(apiKey.ScanInterval));
            
            #line default
            #line hidden
            @__w.Write("\" style=\"width: 50px;\"/>&nbsp;days</td>\r\n            </tr>\r\n        </table>" +
                    "\r\n        <br class=\"clear\"/>\r\n        <table border=\"0\" cellspacing=\"0\" cel" +
                    "lpadding=\"0\" class=\"Schedule\" style=\"width: 160px;\">\r\n            <tr><td colspa" +
                    "n=\"3\">Schedule:</td></tr>\r\n            <tr>\r\n                <td class=\"schedul" +
                    "eDay\" width=\"100\"><input id=\"chMon\" type=\"checkbox\" ");
            
            #line 176 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // Each of the seven days follows the same pattern, with Day1 as Monday through Day7 as
            // Sunday. The checkbox is disabled when the schedule recurs, checked when its Day flag
            // is true, and paired with a time box. Browsers do not submit disabled checkboxes, so
            // a recurring schedule posts no day selections.
            if (schedule.Recurring) {
            
            #line default
            #line hidden
            @__w.Write("disabled=\"disabled\"");
            
            #line 176 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(" name=\"chMon\" ");
            
            #line 176 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // Comparing with true means only an explicit true checks the box. False, and null if
            // the flag is nullable, leave it unchecked.
            if ((schedule.Day1 == true)) {
            
            #line default
            #line hidden
            @__w.Write(" checked=\"checked\"");
            
            #line 176 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("/></td>\r\n                <td class=\"scheduleDay\" width=\"100\"><label for=\"chMon\"" +
                    ">Monday</label> </td>\r\n                <td><input type=\"text\" style=\"width: 60" +
                    "px;\" id=\"txtMon\" name=\"txtMon\" class=\"time\" value=\"");
            
            #line 177 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // The HH:mm format uses a 24-hour clock, so a time of 14:05 shows as 14:05 and not as
            // 02:05.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(schedule.Day1Time.ToString("HH:mm")));
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"sched" +
                    "uleDay\" width=\"100\"><input id=\"chTue\" type=\"checkbox\" ");
            
            #line 180 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if (schedule.Recurring) {
            
            #line default
            #line hidden
            @__w.Write("disabled=\"disabled\"");
            
            #line 180 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(" name=\"chTue\" ");
            
            #line 180 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if ((schedule.Day2 == true)) {
            
            #line default
            #line hidden
            @__w.Write(" checked=\"checked\"");
            
            #line 180 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("/></td>\r\n                <td class=\"scheduleDay\" width=\"100\"><label for=\"chTue" +
                    "\">Tuesday</label></td>\r\n                <td><input type=\"text\" style=\"width: " +
                    "60px;\" id=\"txtTue\" name=\"txtTue\" class=\"time\" value=\"");
            
            #line 181 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(schedule.Day2Time.ToString("HH:mm")));
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"sched" +
                    "uleDay\" width=\"100\"><input id=\"chWed\" type=\"checkbox\" ");
            
            #line 184 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if (schedule.Recurring) {
            
            #line default
            #line hidden
            @__w.Write("disabled=\"disabled\"");
            
            #line 184 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(" name=\"chWed\" ");
            
            #line 184 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if ((schedule.Day3 == true)) {
            
            #line default
            #line hidden
            @__w.Write(" checked=\"checked\"");
            
            #line 184 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("/></td>\r\n                <td class=\"scheduleDay\" width=\"100\"><label for=\"chWe" +
                    "d\">Wednesday</label></td>\r\n                <td><input type=\"text\" style=\"width" +
                    ": 60px;\" id=\"txtWed\" name=\"txtWed\" class=\"time\" value=\"");
            
            #line 185 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(schedule.Day3Time.ToString("HH:mm")));
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"sched" +
                    "uleDay\" width=\"100\"><input id=\"chThu\" type=\"checkbox\" ");
            
            #line 188 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if (schedule.Recurring) {
            
            #line default
            #line hidden
            @__w.Write("disabled=\"disabled\"");
            
            #line 188 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(" name=\"chThu\" ");
            
            #line 188 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if ((schedule.Day4 == true)) {
            
            #line default
            #line hidden
            @__w.Write(" checked=\"checked\"");
            
            #line 188 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("/></td>\r\n                <td class=\"scheduleDay\" width=\"100\"><label for=\"chTh" +
                    "u\">Thursday</label></td>\r\n                <td><input type=\"text\" style=\"width:" +
                    " 60px;\" id=\"txtThu\" name=\"txtThu\" class=\"time\" value=\"");
            
            #line 189 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(schedule.Day4Time.ToString("HH:mm")));
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"sched" +
                    "uleDay\" width=\"100\"><input id=\"chFri\" type=\"checkbox\" ");
            
            #line 192 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if (schedule.Recurring) {
            
            #line default
            #line hidden
            @__w.Write("disabled=\"disabled\"");
            
            #line 192 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(" name=\"chFri\" ");
            
            #line 192 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if ((schedule.Day5 == true)) {
            
            #line default
            #line hidden
            @__w.Write(" checked=\"checked\"");
            
            #line 192 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("/></td>\r\n                <td class=\"scheduleDay\" width=\"100\"><label for=\"chFr" +
                    "i\">Friday</label></td>\r\n                <td><input type=\"text\" style=\"width:" +
                    " 60px;\" id=\"txtFri\" name=\"txtFri\" class=\"time\" value=\"");
            
            #line 193 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(schedule.Day5Time.ToString("HH:mm")));
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"sched" +
                    "uleDay\" width=\"100\"><input id=\"chSat\" type=\"checkbox\" ");
            
            #line 196 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if (schedule.Recurring) {
            
            #line default
            #line hidden
            @__w.Write("disabled=\"disabled\"");
            
            #line 196 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(" name=\"chSat\" ");
            
            #line 196 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if ((schedule.Day6 == true)) {
            
            #line default
            #line hidden
            @__w.Write(" checked=\"checked\"");
            
            #line 196 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("/></td>\r\n                <td class=\"scheduleDay\" width=\"100\"><label for=\"chSa" +
                    "t\">Saturday</label></td>\r\n                <td><input type=\"text\" style=\"width" +
                    ": 60px;\" id=\"txtSat\" name=\"txtSat\" class=\"time\" value=\"");
            
            #line 197 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(schedule.Day6Time.ToString("HH:mm")));
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"sched" +
                    "uleDay\" width=\"100\"><input id=\"chSun\" type=\"checkbox\" ");
            
            #line 200 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if (schedule.Recurring) {
            
            #line default
            #line hidden
            @__w.Write("disabled=\"disabled\"");
            
            #line 200 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(" name=\"chSun\" ");
            
            #line 200 "configuration\ServerOptions\ServerOptionsActions.aspx"
            if ((schedule.Day7 == true)) {
            
            #line default
            #line hidden
            @__w.Write(" checked=\"checked\"");
            
            #line 200 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("/></td>\r\n                <td class=\"scheduleDay\" width=\"100\"><label for=\"chSu" +
                    "n\">Sunday</label></td>\r\n                <td><input type=\"text\" style=\"width:" +
                    " 60px;\" id=\"txtSun\" name=\"txtSun\" class=\"time\" value=\"");
            
            #line 201 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(schedule.Day7Time.ToString("HH:mm")));
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n\r\n        <table style=\" m" +
                    "argin-top: 5px;\" class=\"Recurring\">\r\n            <tr>\r\n                <td><i" +
                    "nput type=\"checkbox\" id=\"chRecurring\" name=\"chRecurring\" style=\"margin-left: " +
                    "1px;\"  ");
            
            #line 207 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // The recurring checkbox reflects schedule.Recurring. The script written before this
            // form toggles the day checkboxes whenever the recurring checkbox is clicked.
            if (schedule.Recurring) {
            
            #line default
            #line hidden
            @__w.Write(" checked=\"checked\" ");
            
            #line 207 "configuration\ServerOptions\ServerOptionsActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("/></td>\r\n                <td><label for=\"chRecurring\">Recurring every</label><" +
                    "/td>\r\n                <td><input type=\"text\" name=\"txtRecurr\" class=\"number" +
                    "\" min=\"1\" value=\"");
            
            #line 208 "configuration\ServerOptions\ServerOptionsActions.aspx"
            // Waittime is shown as hours, which matches the Hours label and the hidden minhourip
            // field whose value is Hour.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(schedule.Waittime));
            
            #line default
            #line hidden
            @__w.Write("\" style=\"float:left;margin-left: 10px; width: 35px;\" autocomplete=\"off\"/></td>" +
                    "\r\n                <td>\r\n                    &nbsp;Hours\r\n                    <i" +
                    "nput type=\"hidden\" name=\"minhourip\" id=\"minhourip\" value=\"Hour\"/>\r\n           " +
                    "     </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
        
        /// <summary>
        /// Builds the page's control tree. It sets UTF-8 output, turns off view state and event
        /// validation, and initializes the culture. It then adds the prerequisite form first and
        /// the key form second, and finally installs the page's own render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(configuration_serveroptions_serveroptionsactions_aspx @__ctrl) {
            this.ResponseEncoding = "utf-8";
            // With view state off, the forms carry only their own visible and hidden inputs, and
            // no state from an earlier response is round-tripped.
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            // The order of these two AddParsedSubObject calls fixes the indices the render method
            // uses: Controls[0] is the prerequisite form and Controls[1] is the key form. Swapping
            // them would render the wrong form for each action.
            @__ctrl1 = this.@__BuildControlcheckWarrantyPrerequisitesForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControleditWarrantyKeyForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            // Once this delegate is set, the page renders only through __Render__control1. Neither
            // form appears unless that method renders it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Renders the page according to the action value. Each branch writes its script and then
        /// one form taken from parameterContainer, which is this page. Any other action, a missing
        /// action or a postback writes nothing.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "configuration\ServerOptions\ServerOptionsActions.aspx"
 // The Request indexer looks in the query string, form, cookies and server variables, so action
 // may arrive either in the URL or in posted form data.
 if (Request["action"] == "checkwarrantyprerequisites" && !IsPostBack) { 

            
            #line default
            #line hidden
            
            #line 3 "configuration\ServerOptions\ServerOptionsActions.aspx"
 // When the scan server is down, the page writes only a script that shows a warning and clicks the
 // dialog's Cancel button. It then returns before the polling script or the form is written.
 if (ServiceDown) { 

            
            #line default
            #line hidden
            @__w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(functio" +
                    "n () {\r\n                CustomAlert(\'Scanserver ");
            
            #line 7 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ServerName));
            
            #line default
            #line hidden
            @__w.Write(" is down.\', \'Warning\', \'warning\');\r\n                $(\'.ui-dialog .ui-dialog-" +
                    "buttonset #dialogCancel\').trigger(\'click\');\r\n            });\r\n        </script" +
                    ">\r\n    ");
            
            #line 12 "configuration\ServerOptions\ServerOptionsActions.aspx"

    return;
}

            
            #line default
            #line hidden
            // The OK button starts disabled and is enabled only when a check result of 0 comes
            // back, so the user cannot accept a server that has not passed the check.
            @__w.Write("\r\n        <script type=\"text/javascript\">\r\n            var checkWarrantyPrerequis" +
                    "iteResultsTimeout;\r\n\r\n            $(document).ready(function () {\r\n               " +
                    " $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').addClass(\'ui-state-disabled\').att" +
                    "r(\'disabled\', \'disabled\');\r\n                ");
            
            #line 21 "configuration\ServerOptions\ServerOptionsActions.aspx"
 // With a current tracker, the script hides OK, adds a Yes button and renames Cancel to No, so
 // checks start only after the user confirms. Without a current tracker, checks start as soon as
 // the document is ready.
 if (WarrantyTracker != null) { 

            
            #line default
            #line hidden
            @__w.Write("\r\n                    $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').hide();\r\n    " +
                    "                $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').after(\'<button" +
                    " id=\"confirmButton\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-" +
                    "button-text-only\" role=\"button\">Yes</button>\');\r\n                    $(\'.ui-di" +
                    "alog .ui-dialog-buttonset #dialogCancel span\').text(\'No\');\r\n                ");
            
            #line 25 "configuration\ServerOptions\ServerOptionsActions.aspx"
} else { 

            
            #line default
            #line hidden
            @__w.Write("\r\n                    startWarrantyPrerequisiteChecks();\r\n                ");
            
            #line 27 "configuration\ServerOptions\ServerOptionsActions.aspx"
 } 

            
            #line default
            #line hidden
            // Removing any earlier delegated handler before adding a new one keeps a single
            // handler on document when this dialog content is loaded more than once. Without this,
            // one click would start the checks once per load.
            @__w.Write("\r\n            });\r\n\r\n            $(document).off(\'click\', \'.ui-dialog .ui-dialog" +
                    "-buttonset #confirmButton\');\r\n            $(document).on(\'click\', \'.ui-dialog .ui-d" +
                    "ialog-buttonset #confirmButton\', function (e) {\r\n                e.preventDefaul" +
                    "t();\r\n                $(\'#warrantyServerConfirmPane\').hide();\r\n                $" +
                    "(\'#warrantyPrerequisitesPane\').show();\r\n                $(\'.ui-dialog .ui-dialog-b" +
                    "uttonset #dialogCancel span\').text(\'Cancel\');\r\n                $(this).hide();\r\n" +
                    "                $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').show();\r\n         " +
                    "       startWarrantyPrerequisiteChecks();\r\n            });\r\n\r\n            func" +
                    "tion startWarrantyPrerequisiteChecks() {\r\n                $.post(\'");
            
            #line 44 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Both posts go back to this same page, each with its own action value and with the
            // server name as form data.
            @__w.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=startwarrantyprereq" +
                    "uisitechecks\', { servername: \'");
            
            #line 44 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ServerName));
            
            #line default
            #line hidden
            // If the start succeeds, the first poll is scheduled 5000 ms later. If it fails, Emsg
            // is shown and no poll is scheduled.
            @__w.Write("\' }, function (data) {\r\n                    if (data.Error) {\r\n                 " +
                    "       CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n      " +
                    "              else {\r\n                        checkWarrantyPrerequisiteResultsT" +
                    "imeout = setTimeout(function () { checkWarrantyPrerequisiteResults(); }, 5000);\r\n" +
                    "                    }\r\n                });\r\n            }\r\n\r\n            fun" +
                    "ction checkWarrantyPrerequisiteResults() {\r\n                $.post(\'");
            
            #line 55 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=checkwarrantyprerequ" +
                    "isiteresults\', { servername: \'");
            
            #line 55 "configuration\ServerOptions\ServerOptionsActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ServerName));
            
            #line default
            #line hidden
            // Any ReturnValue other than the strings 0 and 1 schedules another poll. For example,
            // results of 2 and then 0 mean one repoll after 5 s, after which the icons switch to
            // success and OK is enabled. Because the comparison is strict, a numeric 0 would keep
            // polling. Polling stops once the form is no longer in the document.
            @__w.Write("\' }, function (data) {\r\n                    data = JSON.parse(data);\r\n          " +
                    "          if (!data.Error) {\r\n                        if ($(\'#checkWarrantyPrereq" +
                    "uisitesForm\').length > 0) {\r\n                            if (data.ReturnValue =" +
                    "== \'0\') {\r\n                                $(\'#checkWarrantyPrerequisitesForm .p" +
                    "rerequisiteVerifying\').hide();\r\n                                $(\'#checkWarrant" +
                    "yPrerequisitesForm .prerequisiteSuccess\').show();\r\n                              " +
                    "  $(\'#checkWarrantyPrerequisitesForm #warrantyPrerequisiteSuccess\').show();\r\n    " +
                    "                            $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').remove" +
                    "Class(\'ui-state-disabled\').removeAttr(\'disabled\');\r\n                            }" +
                    "\r\n                            else if (data.ReturnValue === \'1\') {\r\n           " +
                    "                     $(\'#checkWarrantyPrerequisitesForm .prerequisiteVerifying\')" +
                    ".hide();\r\n                                $(\'#checkWarrantyPrerequisitesForm .prer" +
                    "equisiteFailure\').show();\r\n                                $(\'#checkWarrantyPre" +
                    "requisitesForm #warrantyPrerequisiteError\').show();\r\n                            }" +
                    "\r\n                            else {\r\n                                checkWarranty" +
                    "PrerequisiteResultsTimeout = setTimeout(function () { checkWarrantyPrerequisiteRe" +
                    "sults(); }, 5000);\r\n                            }\r\n                        }\r\n   " +
                    "                 }\r\n                    else {\r\n                        Custom" +
                    "Alert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                });" +
                    "\r\n            }\r\n        </script>\r\n        ");
            
            #line 84 "configuration\ServerOptions\ServerOptionsActions.aspx"
        // Controls[0] is the prerequisite form added first in __BuildControlTree, and it is
        // written after its script.
        parameterContainer.Controls[0].RenderControl(__w); 

            
            #line default
            #line hidden
            @__w.Write("\r\n    ");
            
            #line 86 "configuration\ServerOptions\ServerOptionsActions.aspx"
 // Returning here ends the page output for this action.
 return; } 

            
            #line default
            #line hidden
            
            #line 87 "configuration\ServerOptions\ServerOptionsActions.aspx"
 // Second action: writes the recurring-checkbox script and then the key edit form.
 if (Request["action"] == "editwarrantykeys" && !IsPostBack) { 

            
            #line default
            #line hidden
            // Checking Recurring clears and disables every day checkbox, while unchecking only
            // re-enables them and leaves them unchecked. The four parent() calls climb from the
            // input through td, tr and the tbody that browsers add, up to the Recurring table.
            // prev() then lands on the Schedule table, so changing the nesting or the order of
            // these tables breaks the toggle. Label cells also carry the scheduleDay class, so
            // their labels receive the same properties.
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).on(\'click\', \'#chRecurring\'" +
                    ", function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(t" +
                    "his).parent().parent().parent().parent().prev().find(\'.scheduleDay\').each(functi" +
                    "on () {\r\n                    $(this).children().first().prop(\'checked\', false);" +
                    "\r\n                    $(this).children().first().prop(\'disabled\', true);\r\n     " +
                    "           });\r\n            }\r\n            else {\r\n                $(this).paren" +
                    "t().parent().parent().parent().prev().find(\'.scheduleDay\').each(function () {\r\n  " +
                    "                  $(this).children().first().prop(\'disabled\', false);\r\n         " +
                    "       });\r\n            }\r\n        });\r\n</script>\r\n\r\n    ");
            
            #line 108 "configuration\ServerOptions\ServerOptionsActions.aspx"
        // Controls[1] is the key form added second in __BuildControlTree.
        parameterContainer.Controls[1].RenderControl(__w); 

            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 110 "configuration\ServerOptions\ServerOptionsActions.aspx"
}

            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Runs the base setup first, then builds the control tree, then adds the dependency
        /// object. The constructor must already have filled that object.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(configuration_serveroptions_serveroptionsactions_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed constant, so every instance of this page type reports the same hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -539055519;
        }
        
        /// <summary>
        /// Implements IHttpHandler by passing the context to the base page pipeline, which runs
        /// FrameworkInitialize and then rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
