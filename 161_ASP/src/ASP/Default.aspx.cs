/*
 * Serves a scanning settings page that is laid out inside two nested master pages. The constructor
 * records the page's virtual path and, on the first construction only, builds a file dependency
 * list that is kept in static fields shared by all instances. FrameworkInitialize then builds the
 * control tree: it sets page options, the master page and two content templates, and attaches that
 * shared dependency list. Each template writes its markup straight to the writer. The head
 * template writes styles and jQuery handlers for the drop-down menus. The main template writes a
 * server tab bar, a settings bar and a licence notice, then runs a server list page or a single
 * server page, and ends with a hidden confirmation dialog.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS;

namespace ASP
{
    
    
    /// <summary>
    /// Scanning_AssetRadar_Default
    /// </summary>
    public class scanning_assetradar_default_aspx : global::Scanning_AssetRadar_Default, System.Web.IHttpHandler
    {

        /// <summary>
        /// Static, so the check in the constructor reads and sets the same flag for every instance
        /// of this page.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped list from GetWrappedFileDependencies; FrameworkInitialize attaches it to each
        /// instance, so it must be filled before that runs.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_assetradar_default_aspx() 
        
        {
            string[] dependencies;
            // Set on every instance, before the static check, so each page object knows its own
            // path.
            this.AppRelativeVirtualPath = "~/Scanning/AssetRadar/Default.aspx";
            // Only the first instance builds the list; later instances reuse the stored result.
            if ((global::ASP.scanning_assetradar_default_aspx.@__initialized == false))
            {
                // Six entries: the page, the two master pages with their code files, and the
                // page's own code file.
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/AssetRadar/Default.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/AssetRadar/Default.aspx.cs";
                global::ASP.scanning_assetradar_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Raised only after the field is assigned, so an instance that sees true also
                // finds the list stored.
                global::ASP.scanning_assetradar_default_aspx.@__initialized = true;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl)
        {
            // Renders through a delegate instead of child controls, so __RenderContent1 writes all
            // head markup into the writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {

            // Styles for the three drop-down lists: they start hidden (display: none) and are
            // positioned absolutely under their buttons; only the list item widths differ between
            // them.
            @__w.Write("\r\n" +
                    "    <title>Asset Radar | Scanning</title>\r\n" +
                    "    <style type=\"text/css\">\r\n" +
                    "        .packetForwardingToggle:disabled, .packetForwardingToggle:disabled + div, .packetForwardingToggle:disabled + div label {\r\n" +
                    "            color: var(--border-neutral);\r\n" +
                    "        }\r\n" +
                    "        #enableDisableList, #enableDisableInterfacesList, .enableDisableAssetRadarList {\r\n" +
                    "            display: none;\r\n" +
                    "            list-style: none;\r\n" +
                    "            background-color: var(--surface-raised);\r\n" +
                    "            position: absolute;\r\n" +
                    "            top: 13px;\r\n" +
                    "            left: 0px;\r\n" +
                    "            padding: 0px 5px;\r\n" +
                    "            border: solid 1px #b6b6b6;\r\n" +
                    "            border-top: none;\r\n" +
                    "            border-color: var(--border-default);\r\n" +
                    "        }\r\n" +
                    "        #enableDisableList li ul, #enableDisableInterfacesList li ul, .enableDisableAssetRadarList li ul {\r\n" +
                    "            list-style: none;\r\n" +
                    "            box-shadow: 0 4px 8px #888888;\r\n" +
                    "            background-color: white;\r\n" +
                    "            position: absolute;\r\n" +
                    "            padding: 0px 5px;\r\n" +
                    "            border: solid 1px #b6b6b6;\r\n" +
                    "            border-top: none;\r\n" +
                    "            border-color: var(--border-default);\r\n" +
                    "        }\r\n" +
                    "        #enableDisableList li, #enableDisableInterfacesList li, .enableDisableAssetRadarList li {\r\n" +
                    "            padding: 6px;\r\n" +
                    "            margin: 2px;\r\n" +
                    "            white-space: nowrap;\r\n" +
                    "            float: left;\r\n" +
                    "            color: var(--text-primary);\r\n" +
                    "        }\r\n" +
                    "        #enableDisableList li {\r\n" +
                    "            width: 210px;\r\n" +
                    "        }\r\n" +
                    "        #enableDisableInterfacesList li {\r\n" +
                    "            width: 175px;\r\n" +
                    "        }\r\n" +
                    "        .enableDisableAssetRadarList li {\r\n" +
                    "            width: 210px;\r\n" +
                    "        }\r\n" +
                    "        #enableDisableList li:hover, #enableDisableInterfacesList li:hover, .enableDisableAssetRadarList li:hover\r\n" +
                    "        {\r\n" +
                    "            background-color: var(--surface-sunken-alt);\r\n" +
                    "        }\r\n" +
                    "\r\n" +
                    "        #enableDisableList li img, #enableDisableInterfacesList li img, .enableDisableAssetRadarList li img\r\n" +
                    "        {\r\n" +
                    "            margin-right: 5px;\r\n" +
                    "        }\r\n" +
                    "        #enableDisableList li img, #enableDisableList li span, #enableDisableInterfacesList li img, #enableDisableInterfacesList li span, .enableDisableAssetRadarList li img, .enableDisableAssetRadarList li span {\r\n" +
                    "            float: left;\r\n" +
                    "        }\r\n" +
                    "        #enableDisableList li:active:not(.arrowmenu), #enableDisableInterfacesList li:active:not(.arrowmenu), .enableDisableAssetRadarList li:active:not(.arrowmenu) {\r\n" +
                    "            color: black;\r\n" +
                    "            background-color: #aaa;\r\n" +
                    "        }\r\n" +
                    "\r\n" +
                    "         ");
            // When IsMigratingToNetworkDiscovery is true, an extra rule dims the listed buttons,
            // checkboxes and toggles to 0.65 opacity and sets pointer-events to none, so clicks on
            // them do nothing. No server-side check is made here.
            if (IsMigratingToNetworkDiscovery) {

                @__w.Write("\r\n" +
                        "            .btncheckcompatibility, #pnlEnableAssetRadar, #enableDisableInterfacesBtn, .scanServerInterfacesTable input[type=\"checkbox\"],\r\n" +
                        "            .enableDisableAssetRadar, #performCompatibilityChecks, #installDrivers, #enableDisableBtn, #btninstalldriver,\r\n" +
                        "            .packetForwardingToggle {\r\n" +
                        "                pointer-events: none;\r\n" +
                        "                opacity: 0.65;\r\n" +
                        "            }\r\n" +
                        "         ");
            }

            // The scripts mark the left navigation link as active and open or close each list on
            // its button's click. The document-wide click handler hides any list whose own button
            // or trigger was not the click target. The .arrowmenu handlers stop propagation, so
            // clicks inside a submenu never reach that document handler.
            @__w.Write("\r\n" +
                    "    </style>\r\n" +
                    "    <script type=\"text/javascript\">\r\n" +
                    "        $(document).ready(function () {\r\n" +
                    "            $(\"#navigationLeft a#assetradar\").addClass(\"active\");\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).on('click', '#enableDisableBtn', function () {\r\n" +
                    "            if ($('#enableDisableList').css('display') == 'block') $('#enableDisableList').hide();\r\n" +
                    "            else $('#enableDisableList').slideDown(\"fast\");\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).on('click', '.arrowmenu', function (e) { e.stopPropagation(); });\r\n" +
                    "        $(document).on('click', '.arrowmenu ul', function () {\r\n" +
                    "            $('#enableDisableList').hide();\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).on('click', '#enableDisableInterfacesBtn', function () {\r\n" +
                    "            if ($('#enableDisableInterfacesList').css('display') == 'block') $('#enableDisableInterfacesList').hide();\r\n" +
                    "            else $('#enableDisableInterfacesList').slideDown(\"fast\");\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).on('click', '.arrowmenu', function (e) { e.stopPropagation(); });\r\n" +
                    "        $(document).on('click', '.arrowmenu ul', function () {\r\n" +
                    "            $('#enableDisableInterfacesList').hide();\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).on('click', function (e) {\r\n" +
                    "            if (e.target.id != 'enableDisableBtn' && !$(e.target).hasClass('arrowmenu')) $('#enableDisableList').hide();\r\n" +
                    "            if (e.target.id != 'enableDisableInterfacesBtn' && !$(e.target).hasClass('arrowmenu')) $('#enableDisableInterfacesList').hide();\r\n" +
                    "            if (e.target.id != 'enableDisableAssetRadar' && $(e.target).parent().attr('id') != 'enableDisableAssetRadar' && !$(e.target).hasClass('arrowmenu')) $('#enableDisableAssetRadarList').hide();\r\n" +
                    "            if (!$(e.target).hasClass('enableDisableAssetRadar') && !$(e.target).parent().hasClass('enableDisableAssetRadar')) $('.enableDisableAssetRadarList').hide();\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).on('click', '.enableDisableAssetRadar', function () {\r\n" +
                    "            var enablerList = $(this).find('.enableDisableAssetRadarList');\r\n" +
                    "            if (enablerList.css('display') === 'block') enablerList.hide();\r\n" +
                    "            else {\r\n" +
                    "                $('.enableDisableAssetRadarList').hide();\r\n" +
                    "                enablerList.slideDown(\"fast\");\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "    </script>\r\n");
        }

        /// <summary>
        /// Same pattern as __BuildControlContent1; __RenderContent2 supplies the main body markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n    ");
    // The tab bar is written only when more than one server exists; with zero or one server the
    // page goes straight to the settings bar.
    if (Servers.Count > 1)
    {
            @__w.Write("\r\n" +
                    "        <div class=\"scanningblock\" style=\"width: 100%; padding-right: 0;\">\r\n" +
                    "            <div style=\"margin-left: -9px; margin-top: 5px; width: 100%\">\r\n" +
                    "                <div>\r\n" +
                    "                    <div id=\"menuheader\">\r\n" +
                    "                        <div>\r\n" +
                    "                            ");
      // Each tab links back to this page with the server name URL-encoded into the server query
      // value, for example "Scan 1" gives "Default.aspx?server=Scan+1". With no ServerName set,
      // the selected tab reads "All Scanservers".
      @__w.Write(new LS.CustomControls.LsTabsControl()
                        {
                            ID = "selectserverd",
                            Selected = string.IsNullOrEmpty(ServerName) ? "All Scanservers" : ServerName,
                            CustomStyle = "float: left;",
                            Names = Servers.Select(x => x.ServerName).ToList(),
                            Links = Servers.Select(x => General.PathPrefix() + "Scanning/AssetRadar/Default.aspx?" + "server=" + HttpUtility.UrlEncode(x.ServerName)).ToList(),
                            Icons = new List<string> { "server.png" }
                        });
            @__w.Write("\r\n" +
                    "                        </div>\r\n" +
                    "                        <div class=\"clearall\">\r\n" +
                    "                        </div>\r\n" +
                    "                    </div>\r\n" +
                    "                </div>\r\n" +
                    "            </div>\r\n" +
                    "        </div>\r\n" +
                    "        <br class=\"clear\" />\r\n" +
                    "    ");
    }
            // The settings bar is always rendered, whatever the server count.
            var configBar = new LS.CustomControls.LsConfigBarControl()
                        {
                            Title = "Compatibility & Settings",
                            OnlineHelp = "https://help.example/knowledgebase/asset-radar"
                        };
            ((LS.CustomControls.LsControl)configBar).CypressAttribute = "scanning-compatibilityandsettings";
            // With the tab bar present, the negative top margin pulls the bar up under the tabs;
            // otherwise no extra style is applied.
            configBar.CustomStyle = Servers.Count > 1 ? "margin-top: -5px;position:relative;" : "";
            @__w.Write(configBar);
            @__w.Write("\r\n    ");
    // Without feature access, FeatureError.aspx is executed with the feature's numeric enum value
    // in its query string. Rendering continues after it, so the server content below is still
    // produced.
    if (!Licence.HasAccessToFeatures())
    {
            @__w.Write("\r\n        <div style=\"margin-bottom: 10px;\">\r\n            ");
       Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)Feature.AssetRadar).ToString()); 
            @__w.Write("\r\n        </div>\r\n    ");
    }
 // The server list page is used only when there are several servers and none is selected. In every
 // other case SingleServer.aspx runs, including one server with an empty ServerName, which passes
 // "servername=" with no value.
 if (Servers.Count > 1 && string.IsNullOrEmpty(ServerName))
 {
   Server.Execute(General.PathPrefix() + "Scanning/AssetRadar/Servers.aspx"); 
 }
 else
 {
   Server.Execute(General.PathPrefix() + "Scanning/AssetRadar/SingleServer.aspx?servername=" + ServerName);
 }
            // The confirmation dialog starts hidden (display: none). Its
            // disableconfirmationServers span holds the wording for a single server.
            @__w.Write("\r\n" +
                    "\r\n" +
                    "    <div id=\"disableconfirmation\" style=\"display: none;\">\r\n" +
                    "        <table>\r\n" +
                    "            <tr>\r\n" +
                    "                <td valign=\"top\"><img alt=\"\" width=\"32\" height=\"32\" src=\"");
            // Uses the same General.PathPrefix prefix as the tab links, so the image path is built
            // the same way as those URLs.
            @__w.Write(General.PathPrefix());
            @__w.Write("images/Warning32.png\"/></td>\r\n" +
                    "                <td>&nbsp;</td>\r\n" +
                    "                <td>\r\n" +
                    "                    Are you sure you want to disable Asset Radar? This will have a negative impact on <span id=\"disableconfirmationServers\">this server&lsquo;s</span> scanning accuracy. An important discovery mechanic, ");
            // Encodes a fixed phrase before writing it, in the same way as the rest of the page's
            // text output.
            @__w.Write(HttpUtility.HtmlEncode("Credential-free Device Recognition"));
            @__w.Write(", relies on Asset Radar and will be unavailable.\r\n" +
                    "                    <a href=\"https://help.example/knowledgebase/credential-free-device-recognition/\" target=\"_blank\">More info</a>\r\n" +
                    "                </td>\r\n" +
                    "            </tr>\r\n" +
                    "        </table>\r\n" +
                    "    </div>\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanning_assetradar_default_aspx @__ctrl)
        {
 // Page options: Scanning.master as the master page, a UTF-8 response, and both view state and
 // event validation turned off.
 @__ctrl.Title = "";
 @__ctrl.MasterPageFile = "~/Scanning/Scanning.master";
 @__ctrl.ResponseEncoding = "utf-8";
 @__ctrl.EnableViewState = false;
 @__ctrl.EnableEventValidation = false;
            // Culture is set up before the content templates are registered.
            this.InitializeCulture();
            // The template keys HeadContent and MainContent must match the content placeholder IDs
            // in the master page; a key that does not match is not rendered there.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent2));
            ((System.Web.UI.IParserAccessor)@__ctrl).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)@__ctrl).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize()
        {
            // The order matters: base setup first, then the control tree, then the dependency list
            // stored by the constructor.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scanning_assetradar_default_aspx.@__fileDependencies);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int @GetTypeHashCode()
        {
            // Returns the same constant for every instance.
            return -1324746904;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void @ProcessRequest(System.Web.HttpContext context)
        {
            // Request handling is left entirely to the base page.
            base.@ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
