/*
 * Serves the popup for the auto-update maintenance window: weekday checkboxes, a start time, and a
 * live "next occurrence" preview. FrameworkInitialize builds a single form control and registers
 * two render delegates. The page delegate writes a style block, a script and then that form, but
 * only on a first request whose "action" parameter is "changemaintenanceperiod". The form delegate
 * writes the checkboxes and time input from AutoUpdateConfig. The script posts the chosen days and
 * time back to this same page with action "getnextoccurrence" and shows the returned text.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ASP {
    /// <summary>
    /// Extends the configuration_AutoUpdate_AutoUpdateActions base class, which supplies Days,
    /// AutoUpdateConfig and the frmAutoUpdateMaintenancePeriod field used below.
    /// </summary>
    public class configuration_autoupdate_autoupdateactions_aspx : global::configuration_AutoUpdate_AutoUpdateActions, System.Web.IHttpHandler {
        /// <summary>
        /// Process-wide flag, so the dependency list is built by the first instance and reused by
        /// later ones.
        /// </summary>
        private static bool @__initialized;
        /// <summary>
        /// Shared by every instance and handed to AddWrappedFileDependencies during
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_autoupdate_autoupdateactions_aspx() {
            AppRelativeVirtualPath = "~/configuration/AutoUpdate/AutoUpdateActions.aspx";
            if ((global::ASP.configuration_autoupdate_autoupdateactions_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/configuration/AutoUpdate/AutoUpdateActions.aspx";
                dependencies[1] = "~/configuration/AutoUpdate/AutoUpdateActions.aspx.cs";
                // The markup file and its code-behind are the two paths tracked as dependencies.
                global::ASP.configuration_autoupdate_autoupdateactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_autoupdate_autoupdateactions_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmAutoUpdateMaintenancePeriod() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // Stores the form in the inherited field before configuring it, so base-class code can
            // reach it by that field.
            this.frmAutoUpdateMaintenancePeriod = @__ctrl;
            @__ctrl.ID = "frmAutoUpdateMaintenancePeriod";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            // The form's inner markup comes from this delegate, not from child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmconfiguration_autoupdate_autoupdateactions_aspx));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form body; each checkbox id and the stored Days character share one index,
        /// which keeps it in step with the script's getDays.
        /// </summary>
        private void @__Renderfrmconfiguration_autoupdate_autoupdateactions_aspx(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <p>\r\n            You can configure the maintenance window here.<br/>\r\n            The maint" +
                    "enance window will be used for automatically updating the software.<br/>\r\n      " +
                    "  </p>\r\n        <span>Trigger every</span>\r\n        <table>\r\n            <tr" +
                    ">\r\n                ");
 foreach(System.DayOfWeek day in Days) { 
            @__w.Write("\r\n                    <td>\r\n                        ");
            // The checkbox id is "day" plus the DayOfWeek number (Sunday 0 through Saturday 6). It
            // is checked when AutoUpdateConfig.Days holds '1' at that index, so "0100010" checks
            // Monday and Friday.
            @__w.Write(new LS.CustomControls.LsCheckBox("day"+ ((int) day).ToString(), AutoUpdateConfig.Days[(int)day].Equals('1'), LS.Strings.Left(day.ToString(), 3), true));
            
            #line 18 "/configuration/AutoUpdate/AutoUpdateActions.aspx"
                     
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                    <td>&nbsp;</td><td>&nb" +
                    "sp;</td>\r\n                ");
 } 
            
            #line 21 "/configuration/AutoUpdate/AutoUpdateActions.aspx"
                   
            
            #line default
            #line hidden
            @__w.Write("\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <input " +
                    "type=\"text\" style=\"position: fixed; left: -9999px;\"/>\r\n        <span>At" +
                    "</span>\r\n        <table>\r\n            <tr>\r\n                <td><inpu" +
                    "t type=\"text\" class=\"timepicker stylish\" style=\"width: 50px;\" id=\"autoUpdateT" +
                    "ime\" name=\"autoUpdateTime\" data-testid=\"input-au-update-time\" value=\"");
            
            #line 28 "/configuration/AutoUpdate/AutoUpdateActions.aspx"
                                                                                                                                                                        // The window start is written in 24-hour "HH:mm"
                                                                                                                                                                        // form, so 2:30 PM becomes "14:30". It is
                                                                                                                                                                        // HTML-encoded before it goes into the value
                                                                                                                                                                        // attribute.
                                                                                                                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(AutoUpdateConfig.AvailableUpdateInstallationTimeFrameStart.ToString("HH:mm")));
            
            #line default
            #line hidden
            // The empty nextOccurrence span is filled only by the script's getNextOccurrence
            // response.
            @__w.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <span" +
                    ">Next occurrence</span>\r\n        <br/>\r\n        <div style=\"margin-top: 10" +
                    "px;\">\r\n            <span id=\"nextOccurrence\" data-testid=\"text-au-next-occ" +
                    "urrence\"></span>\r\n        </div>\r\n    ");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(configuration_autoupdate_autoupdateactions_aspx @__ctrl) {
            // With view state off, the page keeps no control state between posts.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlfrmAutoUpdateMaintenancePeriod();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The form is the only parsed child added to the page, which is why the page renderer
            // can reach it as Controls[0].
            @__parser.AddParsedSubObject(@__ctrl1);
            // Page output goes through this delegate, so nothing renders unless its condition
            // holds.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Rendercontrol1));
        }

        private void @__Rendercontrol1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "/configuration/AutoUpdate/AutoUpdateActions.aspx"
  // A postback, or any other action value, produces an empty response; the action comparison
  // ignores case.
  if (!(IsPostBack) && String.Equals(Request["action"], "changemaintenanceperiod", StringComparison.InvariantCultureIgnoreCase))
 { 
            
            #line default
            #line hidden
            // The script unbinds its delegated change handler before binding it again, so
            // reopening the popup does not stack handlers. Any input change then refreshes the
            // preview.
            @__w.Write("\r\n    <style type=\"text/css\">\r\n        #frmAutoUpdateMaintenancePeriod table" +
                    " {\r\n            margin: 6px;\r\n        }\r\n        #frmAutoUpdateMaintenanceP" +
                    "eriod #nextOccurrence {\r\n            padding: 5px;\r\n            box-shadow: " +
                    "1px 1px 5px #bfbfbf;\r\n            border-radius: 6px;\r\n        }\r\n    </style" +
                    ">\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function ()" +
                    " {\r\n            $(\'#autoUpdateTime\').LSTimePicker(5);\r\n            getNextOccur" +
                    "rence();\r\n        });\r\n\r\n        $(document).off(\'change\', \'#frmAutoUpdateMainte" +
                    "nancePeriod input\');\r\n        $(document).on(\'change\', \'#frmAutoUpdateMaintenance" +
                    "Period input\', function () {\r\n            getNextOccurrence();\r\n        });\r\n\r" +
                    "\n        function getNextOccurrence() {\r\n            $.post(\'");
            
            #line 46 "/configuration/AutoUpdate/AutoUpdateActions.aspx"
                                 // The page URL gets the application path prefix, so the post
                                 // reaches this page wherever the site is mounted.
                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The days value is a seven-character string of '1' and '0' indexed Sunday first. The
            // response is parsed as JSON, with Error and Emsg for failures and ReturnValue for the
            // preview text. A non-empty result removes any verror message from the dialog's button
            // pane.
            @__w.Write("Configuration/AutoUpdate/AutoUpdateActions.aspx\',\r\n                {\r\n   " +
                    "                 action: \'getnextoccurrence\',\r\n                    days: g" +
                    "etDays(),\r\n                    time: $(\'#autoUpdateTime\').val()\r\n             " +
                    "   }, function (data) {\r\n                    data = JSON.parse(data);\r\n      " +
                    "              if (data.Error) {\r\n                        CustomAlert(data.Emsg," +
                    " \'Error\', \'error\');\r\n                        $(\'#nextOccurrence\').html(\'\'" +
                    ");\r\n                    }\r\n                    else {\r\n                  " +
                    "      $(\'#nextOccurrence\').html(data.ReturnValue);\r\n                        i" +
                    "f (data.ReturnValue !== \'\') {\r\n                            $(\'.ui-dialog-buttonp" +
                    "ane .verror\').remove();\r\n                        }\r\n                    }\r" +
                    "\n                }).fail(function (xhr) {\r\n                    CustomAlert(xhr." +
                    "responseText, \'Error\', \'error\');\r\n                });\r\n        }\r\n\r\n      " +
                    "  function getDays() {\r\n            var days = \'\';\r\n            for (let i =" +
                    " 0; i < 7; i++) {\r\n                days += $(\'#day\' + i).prop(\'checked\') ? \'1\' " +
                    ": \'0\';\r\n            }\r\n            return days;\r\n        }\r\n    </script>\r" +
                    "\n    ");
            
            #line 70 "/configuration/AutoUpdate/AutoUpdateActions.aspx"
   		            // Writes the form built in __BuildControlTree, using its own render delegate.
   		            parameterContainer.Controls[0].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 71 "/configuration/AutoUpdate/AutoUpdateActions.aspx"
 } 
            
            #line default
            #line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the control tree is built, then the file
            // dependencies are attached.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_autoupdate_autoupdateactions_aspx.@__fileDependencies);
            // Turns on ASP.NET request validation, so form, query and cookie values are checked
            // when they are read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -91508481;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Defers entirely to the base page lifecycle, which calls FrameworkInitialize and the
            // render delegates.
            base.ProcessRequest(context);
        }
    }
}
