/*
 * Serves an Exchange widget page that lists the most recently synced ActiveSync devices and
 * carries its own settings panel. Building the page creates one form holding one save button; the
 * form and the page each get a render delegate that writes the markup around their child. The page
 * writes no-cache headers, a script that sizes the device table and sets the widget title, then
 * the form. The form writes a hidden panel with the domain filter and top-count inputs and the
 * button, then either runs a feature error page when the cached license lacks feature access, or
 * writes a row per entry of LastSyncDevices. TabControlID, DomainFilter, TopDevices and
 * LastSyncDevices come from the Widgets_ExchangeSync base class.
 */
namespace ASP
{
    
    /// <summary>
    /// Implements IHttpHandler, so the page is served as a request handler through ProcessRequest.
    /// </summary>
    public class widgets_exchangerecentactivesync_aspx : global::Widgets_ExchangeSync, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so the dependency list below is built by the first instance constructed and
        /// reused by later ones.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Shared by every instance and handed to AddWrappedFileDependencies in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_exchangerecentactivesync_aspx() {
            // The app-relative path the page framework uses when resolving relative paths for this
            // page.
            this.AppRelativeVirtualPath = "~/Widgets/ExchangeRecentActiveSync.aspx";
            if ((global::ASP.widgets_exchangerecentactivesync_aspx.__initialized == false)) {
                // The two dependencies are the page markup and its code-behind file.
                string[] dependencies = new string[2];
                dependencies[0] = "~/Widgets/ExchangeRecentActiveSync.aspx";
                dependencies[1] = "~/Widgets/ExchangeRecentActiveSync.aspx.cs";
                global::ASP.widgets_exchangerecentactivesync_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_exchangerecentactivesync_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.save = @__ctrl;
            // The skin is applied before the explicit properties below are set, so the values set
            // here take precedence over the skin.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            @__ctrl.Text = "Save Settings";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            // Posts from this form go to the window or frame named frmwidget rather than replacing
            // the page.
            @__ctrl.Target = "frmwidget";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", @"overflow: auto;");
            // The button becomes the form's only child, which is why the form's render delegate
            // can take it as Controls[0].
            System.Web.UI.WebControls.Button @__ctrl1 = this.@__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            // With a render delegate set, the form's child is written only where the delegate
            // calls RenderControl, not by default child rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form's body; parameterContainer is the form, and this method decides both
        /// where the button appears and whether the device table is shown.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The panel starts hidden; element ids get TabControlID appended so several widget
            // instances on one page keep distinct ids, while the input names stay fixed as
            // domainfilter and topdevices.
            @__w.Write("\r\n        <div class=\"editpanel\" style=\"display: none;padding:4px;\">\r\n            <table width=\"100%\" style=\"margin-left: -3px;\">\r\n                <tr>\r\n                    <td><label for=\"domainfilter");
            @__w.Write(TabControlID);
            @__w.Write("\">Filter on domain:&nbsp;<input type=\"text\" name=\"domainfilter\" id=\"domainfilter");
            @__w.Write(TabControlID);
            @__w.Write("\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(DomainFilter));
            @__w.Write("\" style=\"width: 200px;\"/></label></td>\r\n                    <td></td>\r\n                </tr>\r\n                <tr>\r\n                    <td><label for=\"topdevices");
            @__w.Write(TabControlID);
            @__w.Write("\">Show top <input type=\"text\" id=\"topdevices");
            @__w.Write(TabControlID);
            @__w.Write("\" name=\"topdevices\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(TopDevices));
            @__w.Write("\" style=\"width: 40px;\"/> most recently synced active sync devices (max. 50)</label></td>\r\n                </tr>\r\n            </table>\r\n            <br/>\r\n            ");
            // The save button is placed inside the hidden settings panel.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n        </div>\r\n        \r\n        ");
            // The license is read from the cache on every render; when it reports no feature
            // access, the device section is replaced by the error page.
            if (!((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures()) {
                    // Server.Execute writes the other page's output into the current response; the
                    // feature is passed as the integer value of the enum.
                    this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.Feature.ExchangeReports);
                    // Returning here leaves the settings panel already written but skips the
                    // device container and table entirely.
                    return;
            }
            // This container id is the one the page script looks up to size the table.
            @__w.Write("\r\n            <div class=\"exchangewidget\" id=\"exchangewidget");
            @__w.Write(TabControlID);
            @__w.Write("\" style=\"margin-top: 5px;\">\r\n                ");
            // An empty device list shows a one-line message instead of an empty table.
            if (LastSyncDevices.Count > 0) {
            @__w.Write("\r\n                    <div style=\"margin: 0px 5px 10px 10px; float: left;\">\r\n                        <table class=\"configtable exchangewidgettable\">\r\n                            <thead>\r\n                                <tr>\r\n                                    <th>&nbsp;</th>\r\n                                    <th>Name</th>\r\n                                    <th>Device model</th>\r\n                                    <th>Device OS</th>\r\n                                    <th>Client type</th>\r\n                                    <th>Access state</th>\r\n                                    <th>First sync time</th>\r\n                                    <th>Last success sync</th>\r\n                                    <th>Mailbox</th>\r\n                                    <th>Exchange server</th>\r\n                                </tr>\r\n                            </thead>\r\n                            <tbody>\r\n                                ");
                        foreach (LS.Models.Exchange.ExchangeActiveSyncDevice Device in LastSyncDevices) {
            @__w.Write("\r\n                                    <tr>\r\n                                        <td><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/refresh.png\" width=\"16\" height=\"16\"/></td>\r\n                                        <td>\r\n                                            ");
            // The name links to the asset page only when the device has an asset id; the rel
            // attribute carries the same id for the popup link class.
            if (Device.AssetId.HasValue) {
            @__w.Write("\r\n                                                <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("asset.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.AssetId));
            @__w.Write("\" rel=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.AssetId));
            @__w.Write("\" class=\"popup\">\r\n                                                    ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.DeviceFriendlyName));
            @__w.Write("  \r\n                                                </a>\r\n                                            ");
            } else {
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.DeviceFriendlyName));
            @__w.Write("  \r\n                                            ");
            }
            @__w.Write("\r\n                                        </td>\r\n                                        <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.DeviceModel));
            @__w.Write("</td>\r\n                                        <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.DeviceOs));
            @__w.Write("</td>\r\n                                        <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.ClientType));
            @__w.Write("</td>\r\n                                        <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.DeviceAccessState));
            @__w.Write("</td>\r\n                                        <td>");
            // Both sync times are formatted with the current user's date-time format, fetched once
            // per value.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.FirstSyncTime.ToString(LS.User.Current().DateTimeFormat)));
            @__w.Write("</td>\r\n                                        <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.LastSuccessSync.ToString(LS.User.Current().DateTimeFormat)));
            @__w.Write("</td>\r\n                                        <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.Mailbox));
            @__w.Write("</td>\r\n                                        <td>\r\n                                            <a href=\"");
            // Unlike the name column, the server column always renders as a link, built from
            // ServerAssetId.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Asset.aspx?assetid=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.ServerAssetId));
            @__w.Write("\" class=\"popup\" rel=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.ServerAssetId));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Device.ExchangeServer));
            @__w.Write("</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
                        }
            @__w.Write("\r\n                            </tbody>\r\n                        </table>\r\n                    </div>\r\n                    <br class=\"clear\"/>\r\n                ");
            } else {
            @__w.Write("\r\n                    No active sync devices found.    \r\n                ");
            }
            @__w.Write("\r\n            </div>\r\n        ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_exchangerecentactivesync_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlWidgetForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            @__w.Write("\r\n\r\n<script nonce=\"");
            // The nonce from SecurityHeaders lets the inline script pass the content security
            // policy; it is HTML-encoded because it sits in an attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            @__w.Write("\" type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $(\'#exchangewidget");
            @__w.Write(TabControlID);
            // The table's minimum width is the container width minus 30 pixels, for example a 630
            // px container gives 600px.
            @__w.Write(" .exchangewidgettable\').css(\'min-width\', parseInt($(\'#exchangewidget");
            @__w.Write(TabControlID);
            @__w.Write("\').width()) - 30 + \'px\');\r\n        $(\'#WTitle");
            @__w.Write(TabControlID);
            // The title becomes, for example, Exchange: Top 10 Most Recently Synced Devices (corp)
            // for TopDevices 10 and DomainFilter corp; an empty filter drops the parenthesised
            // part.
            @__w.Write("\').html(\'Exchange: Top ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(TopDevices));
            @__w.Write(" Most Recently Synced Devices ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(string.IsNullOrEmpty(DomainFilter) ? "" : "(" + DomainFilter + ")"));
            @__w.Write("\');\r\n    });\r\n</script>\r\n\r\n<div class=\"dragbox-content\">\r\n    <form>\r\n    </form>\r\n    ");
            // Controls[0] here is the server form, written inside the dragbox content block after
            // an empty plain form element.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_exchangerecentactivesync_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1193840101;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
