using System.Data;

namespace ASP {
    /// <summary>
    /// Usage class.
    /// </summary>
    public class widgets_followup_aspx : global::Widgets_FollowUp, System.Web.IHttpHandler {

        private static bool __initialized;

        private static object __fileDependencies;

        /// <summary>
        /// Constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_followup_aspx() {
            base.AppRelativeVirtualPath = "~/Widgets/FollowUp.aspx";
            if (!__initialized) {
                string[] dependencies = new string[2];
                dependencies[0] = "~/Widgets/FollowUp.aspx";
                dependencies[1] = "~/Widgets/FollowUp.aspx.cs";
                __fileDependencies = base.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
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
            System.Web.UI.WebControls.Button __ctrl1 = this.__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));
            return __ctrl;
        }
        
        /// <summary>
        /// RenderWidgetForm.
        /// </summary>
        private void __RenderWidgetForm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div class=\"dragbox-content\"  style=\"padding: 0;\">\r\n\r\n        <div class=\"editpanel\" style=\"display: none\">\r\n            <table border=\"0\" cellspacing=\"2\" cellpadding=\"2\" id=\"followupwidgettbl");
            __w.Write(TabControlID);
            __w.Write("\">\r\n                <tr>\r\n                    <td><label>");
            __w.Write(LS.Tr.Do("Report"));
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <select id=\"whichfollowups\" name=\"whichfollowups\">\r\n                            <option value=\"1\" ");
            if (report == 1) { __w.Write("selected=\"selected\""); }
            __w.Write(">");
            __w.Write(LS.Tr.Do("Team follow ups"));
            __w.Write("</option>\r\n                            <option value=\"2\" ");
            if (report == 2) { __w.Write("selected=\"selected\""); }
            __w.Write(">");
            __w.Write(LS.Tr.Do("My follow ups"));
            __w.Write("</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label>");
            __w.Write(LS.Tr.Do("Show"));
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"show1\" name=\"show1\" ");
            if (options[0] == '1') { __w.Write("checked=\"checked\""); }
            __w.Write("/></td>\r\n                                <td><label>");
            __w.Write(LS.Tr.Do("Dateless"));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"show2\" name=\"show2\" ");
            if (options[1] == '1') { __w.Write("checked=\"checked\""); }
            __w.Write("/></td>\r\n                                <td><label>");
            __w.Write(LS.Tr.Do("Overtime"));
            __w.Write(" &amp; ");
            __w.Write(LS.Tr.Do("today"));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td valign=\"top\"><input type=\"checkbox\" id=\"show3\" name=\"show3\" ");
            if (options[2] == '1') { __w.Write("checked=\"checked\""); }
            __w.Write("/></td>\r\n                                <td><label>");
            __w.Write(LS.Tr.Do("In 1 day or more"));
            __w.Write("</label></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><label>");
            __w.Write(LS.Tr.Do("Height"));
            __w.Write(":</label></td>\r\n                    <td><input type=\"text\" id=\"followupheight\" name=\"followupheight\" class=\"number\" style=\"width: 50px;\" value=\"");
            __w.Write(height);
            __w.Write("\"/>&nbsp;px</td>\r\n                </tr>\r\n                <tr>\r\n                    <td>&nbsp;</td>\r\n                    <td>\r\n                        ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("      \r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n\r\n        <div style=\"float: left; overflow-y: auto; overflow-x: hidden; height: ");
            __w.Write(height);
            __w.Write("px; width: 100%;\">\r\n            <table id=\"followuptbl");
            __w.Write(TabControlID);
            __w.Write("\" style=\"width: 100%; margin-top:5px; table-layout:fixed;\">\r\n                <tbody>\r\n                    ");
            foreach (DataRow dr in tickets.Rows) {
                __w.Write("\r\n                        <tr class=\"popup\" rel=\"hdi||");
                __w.Write(dr["ticketid"]);
                __w.Write("\" data-tid=\"");
                __w.Write(dr["ticketid"]);
                __w.Write("\">\r\n                            <td width=\"100%\" style=\"border-bottom: 1px solid #D3D3D3; border-color: var(--border-light);\">\r\n                                <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/ticket.aspx?tid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ticketid"]));
                __w.Write("\" style=\"color: var(--text-primary);\">\r\n                                    <table>\r\n                                        <tr>\r\n                                            <td valign=\"top\"><img style=\"margin-top: 1px;\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/flag_");
                __w.Write(dr["flagcolor"]);
                __w.Write(".png\" alt=\"\"></td>\r\n                                            <td>\r\n                                                <b>#");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ticketid"]));
                __w.Write(": ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["subject"]));
                __w.Write("</b>\r\n                                                ");
                if (dr["flagcolor"].ToString() != "blue") {
                    __w.Write("\r\n                                                    <br/>\r\n                                                    ");
                    if (dr["fld"].ToString() == "0") {
                        __w.Write("<span>");
                        __w.Write(LS.Tr.Do("today"));
                        __w.Write("</span>");
                    } else {
                        __w.Write("<span ");
                        if (int.Parse(dr["fld"].ToString()) < 0) { __w.Write("class=\"rred\""); }
                        __w.Write(">");
                        __w.Write(dr["fld"].ToString() + " " + LS.Tr.Do("days"));
                        __w.Write("</span>");
                    }
                }
                __w.Write("\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </a>\r\n                            </td>\r\n                        </tr>\r\n                    ");
            }
            __w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n    ");
            __w.Write(AutoRefresh(100));
            __w.Write("\r\n");
        }
        
        /// <summary>
        /// BuildControlTree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(widgets_followup_aspx __ctrl) {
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
            __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $('#WTitle");
            __w.Write(TabControlID);
            __w.Write("').text(\"");
            __w.Write(title);
            __w.Write(" (");
            __w.Write(tickets.Rows.Count);
            __w.Write(")\");\r\n    });\r\n    $(document).off('click', '#followupwidgettbl");
            __w.Write(TabControlID);
            __w.Write(" label');\r\n    $(document).on('click', '#followupwidgettbl");
            __w.Write(TabControlID);
            __w.Write(" label', function () {\r\n        $(this).parent().prev().find('input').trigger('click');\r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    #followuptbl");
            __w.Write(TabControlID);
            __w.Write(" p\r\n    {\r\n        border-bottom: 1px solid #D3D3D3;\r\n        border-color: var(--border-light);\r\n        font-size: 13px;\r\n        font-weight: bold;\r\n        margin: 0;\r\n        padding: 5px;\r\n    }\r\n\r\n    #followuptbl");
            __w.Write(TabControlID);
            __w.Write(" \r\n    {\r\n        width: 100%;\r\n    }\r\n    #followuptbl");
            __w.Write(TabControlID);
            __w.Write("  a > span:first-child\r\n    {\r\n        padding-top: 5px;\r\n        padding-bottom: 10px;\r\n        width: 140px;\r\n    }\r\n    #followuptbl");
            __w.Write(TabControlID);
            __w.Write("  tbody tr td:first-child img\r\n    {\r\n        margin-left: 3px;\r\n    }\r\n    #followuptbl");
            __w.Write(TabControlID);
            __w.Write("  a:hover\r\n    {\r\n        text-decoration: none;\r\n        user-select: none;\r\n    }\r\n    #followuptbl");
            __w.Write(TabControlID);
            __w.Write("  tr:hover\r\n    {\r\n        background-color: var(--surface-sunken-alt);\r\n    }\r\n</style>\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n");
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
            return -885626448;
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
