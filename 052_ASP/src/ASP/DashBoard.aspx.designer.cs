using System;
using System.Data;

namespace ASP {
    /// <summary>
    /// Usage class.
    /// </summary>
    public class widgets_dashboard_aspx : global::DashBoard, System.Web.IHttpHandler {

        private static bool __initialized;

        private static object __fileDependencies;

        /// <summary>
        /// Constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_dashboard_aspx() {
            base.AppRelativeVirtualPath = "~/Widgets/DashBoard.aspx";
            if (!__initialized) {
                string[] dependencies = new string[2];
                dependencies[0] = "~/Widgets/DashBoard.aspx";
                dependencies[1] = "~/Widgets/DashBoard.aspx.cs";
                __fileDependencies = base.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Control Usage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList __BuildControlSelectPage() {
            global::System.Web.UI.WebControls.DropDownList __ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                __ctrl = (System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList)));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.SelectPage = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "SelectPage";
            __ctrl.DataTextField = "pagename";
            __ctrl.DataValueField = "pageid";
            return __ctrl;
        }
        
        /// <summary>
        /// Control Usage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControlsave() {
            global::System.Web.UI.WebControls.Button __ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                __ctrl = (System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button)));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.save = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.CssClass = "widgetssavebutton";
            __ctrl.ID = "save";
            __ctrl.EnableViewState = false;
            return __ctrl;
        }
        
        /// <summary>
        /// Control Usage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlWidgetForm() {
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                __ctrl = (System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm)));
            }
            else {
                __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = __ctrl;
            __ctrl.ID = "WidgetForm";
            __ctrl.Target = "frmwidget";
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        Page:\r\n        "));
            System.Web.UI.HtmlControls.HtmlForm __parser = ((System.Web.UI.HtmlControls.HtmlForm)(__ctrl));
            System.Web.UI.WebControls.DropDownList __ctrl1 = this.__BuildControlSelectPage();
            ((System.Web.UI.IParserAccessor)(__parser)).AddParsedSubObject(__ctrl1);
            ((System.Web.UI.IParserAccessor)(__parser)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <br />\r\n        <br class=\"clear\" />\r\n        "));
            System.Web.UI.WebControls.Button __ctrl2 = this.__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(__parser)).AddParsedSubObject(__ctrl2);
            ((System.Web.UI.IParserAccessor)(__parser)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            return __ctrl;
        }
        
        /// <summary>
        /// BuildControlTree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(widgets_dashboard_aspx __ctrl) {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl1 = this.__BuildControlWidgetForm();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// RenderMethod.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DashboardView);
            __w.Write("\r\n<div class=\"dragbox-content\">\r\n    <div class=\"editpanel\" style=\"display: none\">\r\n        <form>\r\n        </form>\r\n        ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\">\r\n        ");
            bool hasError; int priority = -1; string prevpriority = "0"; string error = ""; int total = 0;
            foreach (DataRow dr in dsreports.Rows) {
                if (prevpriority != dr["priority"].ToString())
                {
                    prevpriority = dr["priority"].ToString();
                    __w.Write("\r\n        <tr>\r\n            <td colspan=\"6\">\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=\"100%\">\r\n                    ");
                    if (priority != -1)
                    {
                        __w.Write("\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/space.gif\" width=\"5\" height=\"14\" />\r\n                        </td>\r\n                    </tr>\r\n                    ");
                    }
                    __w.Write("\r\n                    <tr class=\"lef\">\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                                            <tr>\r\n                                                <td class=\"lijntje\">\r\n                                                    <span class=\"grr\">\r\n                                                        ");
                    switch (Convert.ToInt32(dr["priority"]))
                    {
                        case 1:
                            __w.Write("High priority");
                            break;
                        case 2:
                            __w.Write("Important");
                            break;
                        case 3:
                            __w.Write("Informational");
                            break;
                    }
                    __w.Write("\r\n                                                    </span>\r\n                                                </td>\r\n                                            </tr>\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
                }
                __w.Write("\r\n        <tr id=\"rep_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["HomepageQuery"].ToString()));
                __w.Write("\">\r\n            ");
                total = 0; hasError = false; error = "";
                try
                {
                    total = (int)dr["Total"];
                    if (total == -1)
                        throw (new Exception("Error while opening report"));

                    if (error != "")
                    {
                        hasError = true;
                    }
                }
                catch
                {
                    hasError = true;
                }
                if (hasError == false)
                {
                    if ((bool)dr["showcolor"])
                    {
                        if (total == 0)
                        {
                            __w.Write("\r\n            <td width=\"10\">\r\n                <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/ok.png\" width=\"10\" height=\"10\" hspace=\"4\" align=\"absbottom\" />\r\n            </td>\r\n            <td>\r\n                <a class=\"disabled\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Report/report.aspx?det=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageQuery"].ToString()));
                            __w.Write("&amp;title=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageTitle"].ToString()));
                            __w.Write("\">\r\n                    ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["HomepageTitle"]));
                            __w.Write("\r\n                </a><span class=\"lg\">(0)</span>\r\n            </td>\r\n            ");
                        }
                        else
                        {
                            __w.Write("\r\n            <td width=\"10\">\r\n                <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/nok.png\" width=\"10\" height=\"10\" hspace=\"4\"\r\n                    align=\"absbottom\" />\r\n            </td>\r\n            <td>\r\n                <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Report/report.aspx?det=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageQuery"].ToString()));
                            __w.Write("&amp;title=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageTitle"].ToString()));
                            __w.Write("\"\r\n                    class=\"errorr\">\r\n                    ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["HomepageTitle"]));
                            __w.Write("</a> <span class=\"lg\">(");
                            __w.Write(total);
                            __w.Write(")</span>\r\n            </td>\r\n            ");
                        }
                    }
                    else
                    {
                        __w.Write("\r\n            <td width=\"10\">\r\n                <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/button.gif\" width=\"10\" height=\"10\" align=\"absbottom\"\r\n                    hspace=\"4\" />\r\n            </td>\r\n            <td>\r\n                ");
                        if (total == 0)
                        {
                            __w.Write("\r\n                <a class=\"disabled\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Report/report.aspx?det=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageQuery"].ToString()));
                            __w.Write("&amp;title=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageTitle"].ToString()));
                            __w.Write("\">\r\n                    ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["HomepageTitle"]));
                            __w.Write("</a> <span class=\"lg\">(");
                            __w.Write(total);
                            __w.Write(")</span>\r\n                ");
                        }
                        else
                        {
                            __w.Write("\r\n                <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Report/report.aspx?det=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageQuery"].ToString()));
                            __w.Write("&amp;title=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageTitle"].ToString()));
                            __w.Write("\">\r\n                    ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["HomepageTitle"]));
                            __w.Write("</a> <span class=\"lg\">(");
                            __w.Write(total);
                            __w.Write(")</span>\r\n                ");
                        }
                        __w.Write("\r\n            </td>\r\n            ");
                    }
                }
                else
                {
                    __w.Write("\r\n            <td width=\"10\">\r\n                <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/nok.png\" width=\"10\" height=\"10\" align=\"absbottom\"\r\n                    hspace=\"4\" />\r\n            </td>\r\n            <td>\r\n                <a class=\"errorr disabled\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Report/report.aspx?det=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageQuery"].ToString()));
                    __w.Write("&amp;title=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(dr["HomepageTitle"].ToString()));
                    __w.Write("\">\r\n                    ##ERROR: Cannot open report\r\n                    ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Homepagetitle"]));
                    __w.Write("</a> <span class=\"lg\"></span>\r\n            </td>\r\n            ");
                }
                __w.Write("\r\n        </tr>\r\n        ");
            }//end of foreach
            __w.Write("\r\n    </table>\r\n    ");
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) {
                __w.Write("<div style=\"float: right\">\r\n          <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/Reports/\" class=\"sml\">config</a></div>\r\n    ");
            }
            __w.Write("\r\n</div>\r\n<style type=\"text/css\">\r\n    a.errorr\r\n    {\r\n        color: var(--text-danger);\r\n    }\r\n    a.errorr:hover\r\n    {\r\n        color: var(--text-danger-bright);\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $('#WTitle");
            __w.Write(TabControlID);
            __w.Write("', window.top.document).text(\" Alert Report: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(SelectPage.SelectedItem.ToString()));
            __w.Write("\");\r\n</script>\r\n");
            if (AlertReportRefresh != -1)
            {
                __w.Write(AutoRefresh(AlertReportRefresh * 60));
                __w.Write("\r\n");
            }
        }

        /// <summary>
        /// FrameworkInitialize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// GetTypeHashCode.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 14238994;
        }
        
        /// <summary>
        /// ProcessRequest.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
