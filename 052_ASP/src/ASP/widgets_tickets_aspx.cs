/*
 * Renders a ticket summary with one link row per ticket state and its count, under a hidden
 * settings panel that lets the user pick between two views and save the choice. The page holds one
 * server form, and the form holds the save button. The page render writes CSS rules and a script
 * scoped by TabControlID, then renders the form. The form render writes the panel and the button,
 * then one row per row of the inherited data table. The script sets the widget title, selects the
 * current type and sets the button's label, so the page depends on it running in the browser.
 */
namespace ASP {
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    using LS.Entities;

    /// <summary>
    /// The save, WidgetForm, TabControlID, data, type and title members come from the base class
    /// and must be set before rendering.
    /// </summary>
    public class widgets_tickets_aspx : global::Widgets_Tickets, System.Web.IHttpHandler {

        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Button __BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            @__ctrl.Target = "frmwidget";
            System.Web.UI.WebControls.Button __ctrl1;
            __ctrl1 = this.__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));
            return @__ctrl;
        }

        /// <summary>
        /// parameterContainer is the form. The panel starts hidden and holds the type select and
        /// the save button.
        /// </summary>
        private void __RenderWidgetForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div class=\"editpanel\" style=\"display: none; padding: 4px;\">\r\n        <tabl" +
                "e width=\"100%\" style=\"margin-left: -3px;\" id=\"widgettable");
            __w.Write(TabControlID);
            // The select keeps the plain id "type". The script reaches it through the suffixed
            // widgettable id so that each copy of the widget on a page selects its own value.
            __w.Write("\">\r\n            <tr>\r\n                <td>\r\n                    <select id=\"type\" name=\"type\">\r\n" +
                "                        <option value=\"1\">\r\n                            ");
            // Tr.Do translates the option label and HTML-encodes the result.
            __w.Write(Tr.Do("My assigned tickets", Tr.TranslationEncoding.Html));
            __w.Write("</option>\r\n                        <option value=\"2\">\r\n                            ");
            __w.Write(Tr.Do("My teams' tickets", Tr.TranslationEncoding.Html));
            __w.Write("</option>\r\n                        \r\n                    </select>\r\n                </td>\r\n" +
                "            </tr>\r\n        </table>\r\n        <br />\r\n        ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    <table id=\"tickettbl");
            __w.Write(TabControlID);
            __w.Write("\">\r\n        <tbody>\r\n            ");
            // Each row links to the helpdesk ticket list for its state. For type "1", the current
            // user's id is added. For example, state 4 and user 17 give Tickets.aspx?tst=4&uid=17,
            // and type "2" gives Tickets.aspx?tst=4.
            foreach (DataRow row in data.Rows) {
                __w.Write("\r\n            <tr>\r\n                <td valign=\"top\">\r\n                    <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/Tickets.aspx?tst=");
                __w.Write(HttpUtility.HtmlEncode(row["ticketstateid"]));
                __w.Write(type == "1" ? "&uid=" + LS.User.Current().UserId.ToString() : "");
                __w.Write("\"\r\n                        style=\"display: inline-block; width: 95%; padding: 5px;\">\r\n" +
                    "                        <div>\r\n                            <span class=\"ticketstate\" style=\"");
                // The color value is placed directly before the padding rules in the style
                // attribute, so it has to be a complete CSS declaration ending in a semicolon for
                // the rules after it to apply.
                __w.Write(row["color"]);
                __w.Write(" padding-top: 1px; padding-bottom: 1px; float: left;\">");
                __w.Write(HttpUtility.HtmlEncode(row["statename"]));
                __w.Write("</span>\r\n                            <span style=\"float: right; padding-right: 5px" +
                    "; font-weight: bold;\">");
                // The count is floated to the right of the state name in bold.
                __w.Write(row["amount"]);
                __w.Write("</span>\r\n                        </div>\r\n                    </a>\r\n                " +
                    "</td>\r\n            </tr>\r\n            ");
            }
            // With no rows the loop writes nothing, so this adds a single "No tickets." row to
            // keep the table from being empty.
            if (data.Rows.Count == 0) {
                __w.Write("\r\n            <tr>\r\n                <td>\r\n                    ");
                __w.Write(Tr.Do("No tickets", Tr.TranslationEncoding.Html));
                __w.Write(".\r\n                </td>\r\n            </tr>\r\n            ");
            }
            __w.Write("\r\n        </tbody>\r\n    </table>\r\n    ");
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(widgets_tickets_aspx __ctrl) {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl1;
            __ctrl1 = this.__BuildControlWidgetForm();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The cache headers are set before any markup, and Expires = -1 marks the response as
            // already expired.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            // Every rule is prefixed with #tickettbl plus TabControlID, so the styles reach only
            // this widget's table.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #tickettbl");
            __w.Write(TabControlID);
            __w.Write("\r\n    {\r\n        width: 100%;   \r\n    }\r\n    #tickettbl");
            __w.Write(TabControlID);
            __w.Write(" a \r\n    {\r\n        color: var(--text-primary); \r\n    }\r\n    #tickettbl");
            __w.Write(TabControlID);
            __w.Write(" a > span:first-child\r\n    {\r\n        padding-top: 5px;\r\n        padding-bottom: 10px;\r\n" +
                "        width: 140px;\r\n    }\r\n    #tickettbl");
            __w.Write(TabControlID);
            __w.Write(" a:hover\r\n    {\r\n        background-color: var(--surface-sunken-alt);   \r\n    }\r\n    #tickettbl");
            __w.Write(TabControlID);
            __w.Write(" tbody tr td:first-child img\r\n    {\r\n        margin-right: 6px;\r\n    }\r\n    #tickettbl");
            __w.Write(TabControlID);
            __w.Write(" a:hover\r\n    {\r\n        text-decoration: none;\r\n        user-select: none;\r\n    }\r\n" +
                "</style>\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n        $('#WTitle");
            __w.Write(TabControlID);
            // The title element is looked up in the top window's document, outside the document
            // that holds this widget. The CamelCase title is JavaScript-encoded because it goes
            // inside a double-quoted string.
            __w.Write("\', window.top.document).html(\"");
            __w.Write(HttpUtility.JavaScriptStringEncode(Strings.CamelCase(title)));
            __w.Write("\");\r\n        $('#widgettable");
            __w.Write(TabControlID);
            // Sets the select to the stored type, so the panel opens showing the saved choice.
            __w.Write(" #type\').val(\'");
            __w.Write(HttpUtility.JavaScriptStringEncode(type));
            __w.Write("\');\r\n        $(\'#widgettable");
            __w.Write(TabControlID);
            // Sets the value of every input in the widget table's parent, which is the panel
            // holding the save button, to the translated "Save Settings". It is JavaScript-encoded
            // because it goes inside a single-quoted string.
            __w.Write("\').parent().find(\'input\').attr(\'value\', \'");
            __w.Write(Tr.Do("Save Settings", Tr.TranslationEncoding.JavaScript));
            __w.Write("');\r\n    });\r\n    \r\n</script>\r\n<div class=\"dragbox-content\">\r\n    <form>\r\n    </form>\r\n    ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    ");
            // Appends whatever AutoRefresh returns for argument 50, after the form.
            __w.Write(AutoRefresh(50));
            __w.Write("\r\n</div>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetTypeHashCode() {
            return 638421891; }

        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public widgets_tickets_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/Tickets.aspx";
            if ((global::ASP.widgets_tickets_aspx.__initialized == false)) {
                dependencies = new string[] {
                        "~/Widgets/Tickets.aspx",
                        "~/Widgets/Tickets.aspx.cs"};
                global::ASP.widgets_tickets_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_tickets_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Becomes true after the first instance has filled __fileDependencies.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// The wrapped dependency list passed to AddWrappedFileDependencies on every request.
        /// </summary>
        private static object __fileDependencies;
    }
}
