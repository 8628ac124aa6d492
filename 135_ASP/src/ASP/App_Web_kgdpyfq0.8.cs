namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Data.SqlClient;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Linq;
    using LS.Models;
    using LS.Enums;
    using LS.Extensions;
    using static LS.CustomControls.Notifications.LsLocalInstallationNotificationControl;
    using System.Web.DynamicData;
    using System.Web.ModelBinding;
    using Category = LS.Enums.Notification.Category;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("WebForms", "17.0.0.0")]
    public class mainmaster_warningsfeaturesinfo_aspx : global::MainMaster_WarningsFeaturesInfo, System.Web.IHttpHandler {
        
        private static bool @__initialized;

        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public mainmaster_warningsfeaturesinfo_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/MainMaster/WarningsFeaturesInfo.aspx";
            if ((global::ASP.mainmaster_warningsfeaturesinfo_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/MainMaster/WarningsFeaturesInfo.aspx";
                dependencies[1] = "~/MainMaster/WarningsFeaturesInfo.aspx.cs";
                global::ASP.mainmaster_warningsfeaturesinfo_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.mainmaster_warningsfeaturesinfo_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.mainmaster_warningsfeaturesinfo_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
    int iconSize = 30; 

            __w.Write("\r\n\r\n<div style=\"display: inline-block; margin-top: 4px; margin-right: 10px;\" id=\"licensewarning" +
            "s\">\r\n    <a href=\"#\" class=\"warningsFeaturesInfo\">\r\n        <img src=\"");

            __w.Write(LS.General.PathPrefix()); 

            __w.Write("images/warning.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\" alt=\"warningsF" +
            "eaturesInfo\" class=\"white-invert\"/>\r\n        <span class=\"licenseWarningCount\" ");

            if (ViewModel.TotalCount == 0) { 

            __w.Write("style=\"display: none;\"\r\n            ");

            } 

            __w.Write(">");

            __w.Write(ViewModel.TotalCount > 0 ? ViewModel.TotalCount.ToString() : ""); 

            __w.Write("</span>\r\n    </a>\r\n\r\n    <div style=\"display: none; min-width: 380px; border-radius: 5" +
            "px;\" id=\"licensewarningsdiv\">\r\n        <p class=\"rightmenuitemarrow\" style=\"background-image:" +
            " url(");

            __w.Write(LS.General.PathPrefix()); 

            __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; to" +
            "p: 40px; right: 257px; padding: 0px; margin: 0px; border: none;\"></p>\r\n        ");

            __w.Write("\r\n        <div style=\"max-height: 600px; overflow-y: auto; overflow-x: hidden;\">\r\n " +
            "           <p id=\"noInstallationStatusesParagraph\" ");

            if ((LS.User.Current().IsInRole(Permission.ViewConfiguration)
                                && !ViewModel.License.HasAccessToFeatures())
                            || (ViewModel.ShowNewFeatures || ViewModel.LocalInstallationNotifications.Any()))
                        { 

            __w.Write("style=\"display: none;\"");

                        } 

            __w.Write(">Installation status</p>\r\n            <table cellpadding=\"0\" id=\"noInstallationSt" +
            "atusesTable\" style=\"width: 100%;");

            if ((LS.User.Current().IsInRole(Permission.ViewConfiguration)
                    && !ViewModel.License.HasAccessToFeatures())
                || (ViewModel.ShowNewFeatures || ViewModel.LocalInstallationNotifications.Any()))
            { 

            __w.Write("display: none;");

            } 

            __w.Write("\">\r\n                <tbody>\r\n                    <tr id=\"noInstallationStatusesRow\">\r\n" +
            "                        <td colspan=\"3\">\r\n                            <div><img src=\"");

            __w.Write(LS.General.PathPrefix()); 

            __w.Write("images/no-errors.png\" width=\"24\" height=\"24\"/></div>\r\n                          " +
            "  <div style=\"margin-bottom: 3px;\"><b>No installation status warnings</b></div>\r\n      " +
            "                      <div>You don\'t have any installation status warnings.</div>\r" +
            "\n                        </td>\r\n                    </tr>\r\n                </tbody>" +
            "\r\n            </table>\r\n\r\n            ");

            if (ViewModel.ShowNewFeatures) { 

            __w.Write("\r\n                <article id=\"menuFeatureInfos\">\r\n                    ");

                     for (int i = 0; i < ViewModel.NewFeatures.Count; i++)
                    {
                        if (ViewModel.License.HasAccessToFeatures() || !ViewModel.NewFeatures[i].IsGated)
                        {
                            if (i == 0 || !string.Equals(ViewModel.NewFeatures[i].Version, ViewModel.NewFeatures[i - 1].Version)) { 

            __w.Write("\r\n                            <p ");

                               if (i > 0) { 

            __w.Write("style=\"background-color: transparent; border-bottom: none; padding-top: 4px; padding" +
            "-bottom: 4px;\"");

                               } 

            __w.Write(">New features in ");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Version)); 

            __w.Write(" </p>\r\n                        ");

                        } 

                        } 

                        if (i == 0 || !string.Equals(ViewModel.NewFeatures[i].Version, ViewModel.NewFeatures[i - 1].Version)) { 

            __w.Write("\r\n                            <table cellpadding=\"0\" style=\"width: 100%;\">\r\n" +
            "                        ");

                        } 

            __w.Write("\r\n                            <tr id=\"newfeaturetable");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].FeatureId)); 

            __w.Write("\">\r\n                                <td class=\"NotificationBorderInfo\" valign=\"to" +
            "p\">\r\n                                    <img alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix()); 

            __w.Write("images/");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Icon)); 

            __w.Write("\" width=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(iconSize)); 

            __w.Write("\" height=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(iconSize)); 

            __w.Write("\" />\r\n                                </td>\r\n                                <td wi" +
            "dth=\"100%\">\r\n                                    <b>");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Name)); 

            __w.Write("</b>\r\n                                    ");

                                     if (!string.IsNullOrEmpty(ViewModel.NewFeatures[i].Description)) { 

            __w.Write("\r\n                                        <div style=\"margin-top: 12px;\"> ");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Description)); 

            __w.Write(" </div>\r\n                                    ");

                                     } 

                                     if (!string.IsNullOrWhiteSpace(ViewModel.NewFeatures[i].Link)
                                        || !string.IsNullOrWhiteSpace(ViewModel.NewFeatures[i].MenuLink)) { 

            __w.Write("\r\n                                        <div style=\"margin-top: 12px;\">\r\n     " +
            "                                       ");

                                         if (!string.IsNullOrWhiteSpace(ViewModel.NewFeatures[i].MenuLink)) { 

            __w.Write("\r\n                                                <a href=\"");

            __w.Write(LS.General.PathPrefix()); 

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].MenuLink)); 

            __w.Write("\" target=\"_blank\">View config</a>\r\n                                            ");

                                         } 

                                         if (!string.IsNullOrWhiteSpace(ViewModel.NewFeatures[i].Link)) { 

            __w.Write("\r\n                                                <a href=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Link)); 

            __w.Write("?data=");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.FeatureWarningQuerystring)); 

            __w.Write("\" target=\"_blank\">More info</a>\r\n                                            ");

                                         } 

            __w.Write("\r\n                                        </div>\r\n                                  " +
            "  ");

                                     } 

            __w.Write("\r\n                                </td>\r\n                                <td valig" +
            "n=\"top\">\r\n                                    <img alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix()); 

            __w.Write("images/close.png\" width=\"16\" height=\"16\" align=\"absmiddle\" title=\"Dismiss\" class" +
            "=\"closeFeatureInfo\" data-featureid=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].FeatureId)); 

            __w.Write("\" data-version=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Version)); 

            __w.Write("\">\r\n                                    &nbsp;\r\n                                </td>" +
            "\r\n                            </tr>\r\n                        ");

                        if (i >= ViewModel.NewFeatures.Count - 1 || !string.Equals(ViewModel.NewFeatures[i].Version, ViewModel.NewFeatures[i + 1].Version)) { 

            __w.Write("\r\n                            </table>\r\n                        ");

                        } 

                    } 

            } 

            if (!ViewModel.License.HasAccessToFeatures()) { 

            __w.Write("\r\n                    <p ");

                       if (ViewModel.ShowNewFeatures && ViewModel.NewFeatures.Count > 0) { 

            __w.Write("style=\"background-color: transparent; border-bottom: none; padding-top: 4px; padding" +
            "-bottom: 4px;\"");

                       } 

            __w.Write(">Features disabled</p>\r\n                    <table cellpadding=\"1\" style=\"width: 1" +
            "00%;\">\r\n                        <tbody>\r\n                            ");

                             foreach (var gatedFeature in ViewModel.GatedFeatures.OrderBy(x => x[1])) { 

            __w.Write("\r\n                                <tr>\r\n                                    <td cl" +
            "ass=\"NotificationBorderWarning\" valign=\"top\">\r\n                                   " +
            "     <img alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix()); 

            __w.Write("images/");

            __w.Write(System.Web.HttpUtility.HtmlEncode(gatedFeature[0])); 

            __w.Write("\" width=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(iconSize)); 

            __w.Write("\" height=\"");

            __w.Write(System.Web.HttpUtility.HtmlEncode(iconSize)); 

            __w.Write("\" />\r\n                                    </td>\r\n                              " +
            "      <td width=\"100%\">\r\n                                        <b>");

            __w.Write(System.Web.HttpUtility.HtmlEncode(gatedFeature[1])); 

            __w.Write("</b>\r\n                                        <div style=\"margin-top: 12px;\">\r\n  " +
            "                                          <a href=\"https://miletra.com/");

            __w.Write(System.Web.HttpUtility.HtmlEncode(gatedFeature[2])); 

            __w.Write("/?data=");

            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.FeatureWarningQuerystring)); 

            __w.Write("\" target=\"_blank\">Enable</a>\r\n                                        </div>\r\n" +
            "                                    </td>\r\n                                    <td valig" +
            "n=\"top\">\r\n                                        &nbsp;\r\n                             " +
            "       </td>\r\n                                </tr>\r\n                            ");

                            } 

            __w.Write("\r\n                        </tbody>\r\n                    </table>\r\n              " +
            "  ");

            } 

            __w.Write(new LS.CustomControls.Notifications.LsLocalInstallationNotificationCategoryControl()
    {
        Title = Category.General.GetDescription(),
        HasPreviousTopic = ((ViewModel.ShowNewFeatures && ViewModel.NewFeatures.Count > 0) || !ViewModel.License.HasAccessToFeatures()),
        InstallationNotifications =
            (from x in ViewModel.LocalInstallationNotifications
            where x.Category == Category.General select x).ToList()
        
    });

            __w.Write("\r\n\r\n                ");
            __w.Write(new LS.CustomControls.Notifications.LsLocalInstallationNotificationCategoryControl()
    {
        Title = Category.ConfigurationDevices.GetDescription(),
        HasPreviousTopic = ((ViewModel.ShowNewFeatures && ViewModel.NewFeatures.Count > 0) || !ViewModel.License.HasAccessToFeatures() || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.General)),
        InstallationNotifications =
            (from x in ViewModel.LocalInstallationNotifications
            where x.Category == Category.ConfigurationDevices select x).ToList()
        
    });

            __w.Write("\r\n\r\n                ");
            __w.Write(new LS.CustomControls.Notifications.LsLocalInstallationNotificationCategoryControl()
    {
        Title = Category.ConfigurationUsersGroups.GetDescription(),
        HasPreviousTopic = ((ViewModel.ShowNewFeatures && ViewModel.NewFeatures.Count > 0) || !ViewModel.License.HasAccessToFeatures() || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.General) || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.ConfigurationDevices)),
        InstallationNotifications =
            (from x in ViewModel.LocalInstallationNotifications
            where x.Category == Category.ConfigurationUsersGroups select x).ToList()
        
    });

            __w.Write("\r\n\r\n                ");
            __w.Write(new LS.CustomControls.Notifications.LsLocalInstallationNotificationCategoryControl()
    {
        Title = Category.ConfigurationRolesPermissions.GetDescription(),
        HasPreviousTopic = ((ViewModel.ShowNewFeatures && ViewModel.NewFeatures.Count > 0) || !ViewModel.License.HasAccessToFeatures() || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.General) || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.ConfigurationDevices) || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.ConfigurationUsersGroups)),
        InstallationNotifications =
            (from x in ViewModel.LocalInstallationNotifications
            where x.Category == Category.ConfigurationRolesPermissions select x).ToList()
        
    });

            __w.Write("\r\n\r\n                ");
            __w.Write(new LS.CustomControls.Notifications.LsLocalInstallationNotificationCategoryControl()
    {
        Title = Category.ConfigurationData.GetDescription(),
        HasPreviousTopic = ((ViewModel.ShowNewFeatures && ViewModel.NewFeatures.Count > 0) || !ViewModel.License.HasAccessToFeatures() || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.General) || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.ConfigurationDevices) || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.ConfigurationUsersGroups) || ViewModel.LocalInstallationNotifications.Any(x => (int)x.Category == (int)Category.ConfigurationRolesPermissions)),
        InstallationNotifications =
            (from x in ViewModel.LocalInstallationNotifications
            where x.Category == Category.ConfigurationData select x).ToList()
        
    });

            __w.Write("\r\n            </article>\r\n        </div>\r\n    </div>\r\n</div>\n");

        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.mainmaster_warningsfeaturesinfo_aspx.@__fileDependencies);
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -2038760778;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace ASP {
    
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Data.SqlClient;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Linq;
    using System.Web.DynamicData;
    using System.Web.ModelBinding;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("WebForms", "17.0.0.0")]
    public class mainmaster_loginpopup_aspx : global::MainMaster_LoginPopup, System.Web.IHttpHandler {
        
        private static bool @__initialized;

        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public mainmaster_loginpopup_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/MainMaster/LoginPopup.aspx";
            if ((global::ASP.mainmaster_loginpopup_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/MainMaster/LoginPopup.aspx";
                dependencies[1] = "~/MainMaster/LoginPopup.aspx.cs";
                global::ASP.mainmaster_loginpopup_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.mainmaster_loginpopup_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.mainmaster_loginpopup_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
 if (LoginPopup != null) { 

__w.Write(LoginPopup.Description);

__w.Write("\r\n");

                              } 

        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.mainmaster_loginpopup_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1236230536;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
