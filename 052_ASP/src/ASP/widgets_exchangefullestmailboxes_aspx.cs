/*
 * Renders a table of the largest mailboxes, showing name, alias, recipient type, address, size and
 * server, above a hidden settings panel that holds a domain filter, a row count and a save button.
 * Construction builds a small control tree in which the page holds one server form and the form
 * holds the save button. Both the page and the form have render delegates that write fixed markup
 * and decide where their children appear. The page render sends no-cache headers and a script that
 * sizes the table and sets the widget title, then renders the form. The form render writes the
 * settings panel, checks license feature access and then lists FullestMailboxes. Every element id
 * is suffixed with TabControlID, so several copies of the widget on one page keep distinct ids.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    using LS.Extensions;

    /// <summary>
    /// TabControlID, DomainFilter, TopMailboxes, FullestMailboxes and the save and WidgetForm
    /// fields are not declared here, so they come from the base class. The render methods only read
    /// them, so they must be set before rendering starts.
    /// </summary>
    public class widgets_exchangefullestmailboxes_aspx : global::Widgets_CitrixOverview_Mailboxes, System.Web.IHttpHandler {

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
            @__ctrl.Text = "Save Settings";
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
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "overflow: auto;");
            System.Web.UI.WebControls.Button __ctrl1;
            __ctrl1 = this.__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);
            // Once a render delegate is set, the form's children are drawn only where
            // __RenderWidgetForm calls RenderControl on them, not in the default order.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the editpanel, which starts hidden with display: none, and then the mailbox list.
        /// parameterContainer is the form built in __BuildControlWidgetForm.
        /// </summary>
        private void __RenderWidgetForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <div class=\"editpanel\" style=\"display: none;padding:4px;\">\r\n" +
                "            <table width=\"100%\" style=\"margin-left: -3px;\">\r\n                <tr>\r\n" +
                "                    <td><label for=\"domainfilter");
            // The same TabControlID suffix is used on the label's for and the input's id, so each
            // label stays bound to its own widget's input.
            __w.Write(TabControlID);
            __w.Write("\">Filter on domain:&nbsp;<input type=\"text\" name=\"domainfilter\" id=\"domainfilte" +
                "r");
            __w.Write(TabControlID);
            __w.Write("\" value=\"");
            // The filter is HTML-encoded, so a quote in it cannot end the value attribute early.
            __w.Write(HttpUtility.HtmlEncode(DomainFilter));
            __w.Write("\" style=\"width: 200px;\"/></label></td>\r\n                    <td></td>\r\n" +
                "                </tr>\r\n                <tr>\r\n                    <td><label for=\"top" +
                "mailboxes");
            __w.Write(TabControlID);
            __w.Write("\">Show top <input type=\"text\" id=\"topmailboxes");
            __w.Write(TabControlID);
            __w.Write("\" name=\"topmailboxes\" value=\"");
            __w.Write(HttpUtility.HtmlEncode((object)TopMailboxes));
            // The label states a maximum of 50, but this method only prints TopMailboxes and
            // enforces no limit.
            __w.Write("\" style=\"width: 40px;\"/> fullest mailboxes (max. 50)</label></td>\r\n" +
                "                </tr>\r\n            </table>\r\n            <br/>\r\n            ");
            // Renders the save button inside the settings panel, which is the only place the
            // button appears.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        \r\n        ");
            // Reads the license from the cache and asks whether features are accessible. Without
            // access, the output of FeatureError.aspx for feature number 30 is written into this
            // response and the method returns. The settings panel is already written by then, but
            // the mailbox list is not.
            if (!((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures()) {
                Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + 30.ToString());
                return;
            }
            __w.Write("\r\n            <div class=\"exchangewidget\" id=\"exchangewidget");
            __w.Write(TabControlID);
            __w.Write("\" style=\"margin-top: 5px;\">\r\n                ");
            // An empty collection produces the "No mailboxes found." text instead of an empty
            // table.
            if (FullestMailboxes.Count > 0) {
                __w.Write("\r\n                    <div style=\"margin: 0px 5px 10px 10px; float: left;\">\r\n" +
                    "                        <table class=\"configtable exchangewidgettable\">\r\n" +
                    "                            <thead>\r\n                                <tr>\r\n" +
                    "                                    <th>&nbsp;</th>\r\n" +
                    "                                    <th>Name</th>\r\n" +
                    "                                    <th>Alias</th>\r\n" +
                    "                                    <th>Recipient type</th>\r\n" +
                    "                                    <th>Recipient type details</th>\r\n" +
                    "                                    <th>Email address</th>\r\n" +
                    "                                    <th>Size</th>\r\n" +
                    "                                    <th>ExchangeServer</th>\r\n" +
                    "                                </tr>\r\n                            </thead>\r\n" +
                    "                            <tbody>\r\n                                ");
                // Writes one row per mailbox in the collection's enumeration order. Every text
                // value is HTML-encoded before it is written.
                foreach (var mailbox in FullestMailboxes) {
                    __w.Write("\r\n                                    <tr>\r\n                                        <td><img alt=\"\" src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/globe-green.png\" width=\"16\" height=\"16\"/></td>\r\n                                        <td>");
                    __w.Write(HttpUtility.HtmlEncode(mailbox.DisplayName));
                    __w.Write("</td>\r\n                                        <td>");
                    __w.Write(HttpUtility.HtmlEncode(mailbox.Alias));
                    __w.Write("</td>\r\n                                        <td>");
                    __w.Write(HttpUtility.HtmlEncode(mailbox.RecipientType));
                    __w.Write("</td>\r\n                                        <td>");
                    __w.Write(HttpUtility.HtmlEncode(mailbox.RecipientTypeDetails));
                    __w.Write("</td>\r\n                                        <td>");
                    __w.Write(HttpUtility.HtmlEncode(mailbox.EmailAddress));
                    __w.Write("</td>\r\n                                        <td>");
                    // TotalBytes is turned into a string and passed to
                    // ConvertSizeToHumanReadableFormat, and the readable result is encoded.
                    __w.Write(HttpUtility.HtmlEncode(General.ConvertSizeToHumanReadableFormat(mailbox.TotalBytes.ToString(), true)));
                    __w.Write("</td>\r\n                                        <td>\r\n                                            <a href=\"");
                    __w.Write(General.PathPrefix());
                    // The server name links to the asset page for ServerAssetId. The same id is
                    // repeated in rel next to the popup class.
                    __w.Write("Asset.aspx?assetid=");
                    __w.Write(HttpUtility.HtmlEncode((object)mailbox.ServerAssetId));
                    __w.Write("\" class=\"popup\" rel=\"");
                    __w.Write(HttpUtility.HtmlEncode((object)mailbox.ServerAssetId));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(mailbox.ExchangeServer));
                    __w.Write("</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
                }
                __w.Write("\r\n                            </tbody>\r\n                        </table>\r\n" +
                    "                    </div>\r\n                    <br class=\"clear\"/>\r\n                ");
            } else {
                __w.Write("\r\n                    No mailboxes found.    \r\n                ");
            }
            __w.Write("\r\n            </div>\r\n        ");
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(widgets_exchangefullestmailboxes_aspx __ctrl) {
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
            // The cache headers are set before any markup is written. Expires = -1 marks the
            // response as already expired, so the browser reloads the widget each time.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $(\'#e" +
                "xchangewidget");
            __w.Write(TabControlID);
            // The script sets the table's min-width to the container width minus 30 px. For
            // example, a container 530 px wide gives a min-width of 500px.
            __w.Write(" .exchangewidgettable\').css(\'min-width\', parseInt($(\'#exchangewidget");
            __w.Write(TabControlID);
            __w.Write("\').width()) - 30 + \'px\');\r\n        $(\'#WTitle");
            __w.Write(TabControlID);
            __w.Write("\').html(\'Exchange: Top ");
            __w.Write(HttpUtility.HtmlEncode((object)TopMailboxes));
            __w.Write(" Fullest Mailboxes ");
            // A null or empty filter adds nothing to the title, while a filter of corp adds
            // "(corp)". The text is HTML-encoded first and then JavaScript-encoded, because it
            // goes inside a single-quoted string that jQuery's .html() inserts as markup.
            __w.Write(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(string.IsNullOrEmpty(DomainFilter) ? "" : "(" + DomainFilter + ")")));
            __w.Write("\');\r\n    });\r\n</script>\r\n\r\n<div class=\"dragbox-content\">\r\n    <form>\r\n    </form>\r\n    ");
            parameterContainer.Controls[0].RenderControl(__w);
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
            return -1758954178; }

        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public widgets_exchangefullestmailboxes_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/ExchangeFullestMailboxes.aspx";
            if ((global::ASP.widgets_exchangefullestmailboxes_aspx.__initialized == false)) {
                dependencies = new string[] {
                        "~/Widgets/ExchangeFullestMailboxes.aspx",
                        "~/Widgets/ExchangeFullestMailboxes.aspx.cs"};
                global::ASP.widgets_exchangefullestmailboxes_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_exchangefullestmailboxes_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Records whether __fileDependencies has already been filled.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// The wrapped dependency list that FrameworkInitialize passes to
        /// AddWrappedFileDependencies on every request.
        /// </summary>
        private static object __fileDependencies;
    }
}
