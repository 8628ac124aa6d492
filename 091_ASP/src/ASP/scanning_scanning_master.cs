/*
 * Builds the scanning section's nested master page: it sits inside ~/main.master and supplies that
 * page with a head block and a main block, while exposing headcontent and maincontent slots for
 * child pages. FrameworkInitialize runs __BuildControlTree, which registers two templates with the
 * outer master. When those templates are instantiated, each build method creates a
 * ContentPlaceHolder, fills it from the child page's matching template, adds it as the container's
 * first child and swaps in a render delegate. The delegates write the markup directly and render
 * that placeholder at Controls[0] partway through. The head output adds no-cache headers,
 * versioned asset links, inline styles and sizing script; the main output writes the left menu,
 * per-server popups when there is more than one scan server, and the content area.
 */
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.DynamicData.ModelProviders;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Linq;
    using System.Web.Routing;
    using System.Web.Script.Services;
    using System.Web.Services;
    using LS;
    using LS.CustomControls;
    using LS.Enums;
    using LS.WS;
    using LS.Modules;
    using LS.Modules.Recommendations;
    
    
    /// <summary>
    /// Extends Scanning_Scanning, from which the build and render methods take inherited members
    /// such as HeadContent, MainContent, IsAssetRadar, url and ReportAmounts; this class adds
    /// template storage and the logic that builds and renders the two content blocks.
    /// </summary>
    public class scanning_scanning_master : global::Scanning_Scanning {
        
        /// <summary>
        /// Holds the child page's template for the head slot; while it is null,
        /// __BuildControlHeadContent writes a whitespace literal instead.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Holds the child page's template for the main slot; while it is null, the main
        /// placeholder stays empty.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_MainContent;
        
        private static bool __initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public scanning_scanning_master() {
            // Identifies this master by its app-relative path, which the framework uses when
            // resolving relative references against it.
            this.AppRelativeVirtualPath = "~/Scanning/Scanning.master";
            if ((global::ASP.scanning_scanning_master.__initialized == false)) {
                global::ASP.scanning_scanning_master.__initialized = true;
            }
            // Registers the two slot names that a child page's Content controls may fill.
            this.ContentPlaceHolders.Add("headcontent");
            this.ContentPlaceHolders.Add("maincontent");
        }
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public virtual global::System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.__Template_HeadContent;
            }
            set {
                this.__Template_HeadContent = value;
            }
        }
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public virtual global::System.Web.UI.ITemplate Template_MainContent {
            get {
                return this.__Template_MainContent;
            }
            set {
                this.__Template_MainContent = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            }
            // Assigns the new placeholder to the inherited HeadContent member before it is filled,
            // so code that reaches it through that member gets the same instance that is rendered.
            this.HeadContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "HeadContent";
            // ContentTemplates is null when no child page supplies content; the field then keeps
            // whatever was set through Template_HeadContent.
            if ((this.ContentTemplates != null)) {
                this.__Template_HeadContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            // With a template, the child's controls are instantiated inside the placeholder;
            // without one, a single whitespace literal is added so the slot still has a child.
            if ((this.__Template_HeadContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            else {
                ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            // Adds the placeholder as the first parsed child of the container the outer master
            // provides; __RenderContent1 relies on this when it renders Controls[0].
            global::System.Web.UI.WebControls.ContentPlaceHolder @__parser1 = this.__BuildControlHeadContent();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__parser1);
            // The delegate replaces normal child rendering: the container calls __RenderContent1,
            // which writes the literal head markup and renders the placeholder at one point inside
            // it.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderContent1));
        }
        
        /// <summary>
        /// Output order is caching headers, navigation stylesheet, inline CSS, five script
        /// includes, the sizing script, then the child page's head content, so a child's own styles
        /// and scripts come after all of these.
        /// </summary>
        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
this.Response.CacheControl = "no-cache";
this.Response.AddHeader("Pragma", "no-cache");
this.Response.Expires = -1;
            __w.Write("\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
 // PathPrefix is written as is, without HTML encoding, in front of every asset path in this block;
 // only the version and mode strings after it are encoded.
 __w.Write(LS.General.PathPrefix()); 
            __w.Write("css/Navigation.css.aspx?");
 // The version string and then "dark" (or nothing) are concatenated into the query string with no
 // separator, so changing the version or toggling dark mode each yield a different URL and a fresh
 // stylesheet fetch.
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false))); 
 __w.Write(System.Web.HttpUtility.HtmlEncode(User.Current().DarkMode ? "dark" : "")); 
            __w.Write("\" />\r\n    <style type=\"text/css\">\r\n                body {\r\n             \r\n                fo" +
                    "nt-family: Arial, sans-serif;\r\n                font-size: 12px;\r\n                margi" +
                    "n: 1px 0px 20px 0px;\r\n                min-width: 1000px;\r\n                padding: 0;\r" +
                    "\n                margin: 0;\r\n        }\r\n        html {\r\n             padding: 0;\r\n" +
                    "             margin: 0;\r\n        }\r\n        \r\n        /* SITE CONTENT */\r\n        #co" +
                    "ntentSite {\r\n            position: static;\r\n            left: auto;\r\n            top:" +
                    " auto;\r\n            padding: 0px;\r\n            margin: 0px;\r\n                  " +
                    "\r\n            margin-left: ");
 // The content margin is the navigation width plus 10; for example, a navigation width of 200
 // gives "margin-left: 210px", placing the content to the right of the left menu.
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetNavigationLeftWidth() + 10)); 
            __w.Write("px;\r\n            margin-bottom: 10px;\r\n            border-top: none;\r\n            min" +
                    "-height: 575px;\r\n                         /*EDITTED*/\r\n            padding-left: " +
                    "10px;\r\n            padding-bottom: 10px;\r\n            float: none;\r\n            width" +
                    ": auto;\r\n        }\r\n\r\n       h3{ \r\n            color: var(--text-primary);          " +
                    "\r\n            font-size: 12px;\r\n            font-weight: bold;\r\n            margin" +
                    "-left: -10px; \r\n\t\t\tpadding-left: 10px;     \r\n            text-align: left;\r\n          " +
                    "  width: 100%;\r\n        }\r\n       \r\n\r\n        \r\n        /* PAGE TEST */\r\n        ." +
                    "content \r\n        {\r\n             float: left;\r\n            width: 100%;\r\n        }" +
                    "\r\n\r\n        .yourlicensetable {\r\n            float: left;\r\n        }\r\n\r\n        \r\n " +
                    "       .configcell {\r\n            background-color: white;\r\n           border-botto" +
                    "m: 1px dotted #E1E1E1;\r\n        }\r\n        .configblock {\r\n                width: 100" +
                    "%;\r\n            float: left;\r\n            padding: 0px;\r\n            margin-top: -" +
                    "13px;\r\n            padding-bottom: 10px;\r\n        \r\n}\r\n\r\n.btn img {\r\n    float: left;\r" +
                    "\n}\r\n.showdetails img {\r\n    float: left;\r\n}\r\na.scannow {\r\n    width: 75px;\r\n}\r\n\r\n\r" +
                    "\n\r\n/* UI SPINNER TIME */\r\n\r\n\r\n\r\n.ui-spinner {\r\n    display: inline-block;\r\n    ove" +
                    "rflow: hidden;\r\n    padding: 0;\r\n    position: relative;\r\n    vertical-align: midd" +
                    "le; \r\n}\r\n\r\n.ui-spinner-input {\r\n    background: none repeat scroll 0 0 transparent" +
                    ";\r\n    border: medium none;\r\n    margin: 0.2em 22px 0.2em 0.4em;\r\n    padding: 0;" +
                    "\r\n    vertical-align: middle;\r\n}\r\n.ui-spinner-button {\r\n    cursor: default;\r\n " +
                    "   display: block;\r\n    font-size: 0.5em;\r\n    height: 50%;\r\n    margin: 0;\r\n   " +
                    " overflow: hidden;\r\n    padding: 0;\r\n    position: absolute;\r\n    right: 0;\r\n    " +
                    "text-align: center;\r\n    width: 16px;\r\n    z-index: 100;\r\n}\r\n.ui-spinner a.ui-spi" +
                    "nner-button {\r\n    border-bottom: medium none;\r\n    border-right: medium none;\r\n" +
                    "    border-top: medium none;\r\n}\r\n.ui-spinner .ui-icon {\r\n    margin-top: -8px;\r\n " +
                    "   position: absolute;\r\n    top: 50%;\r\n}\r\n.ui-spinner-up {\r\n    top: 0;\r\n}\r\n.ui-s" +
                    "pinner-down {\r\n    bottom: 0;\r\n}\r\nspan.ui-spinner {\r\n    background: none repeat " +
                    "scroll 0 0 transparent;\r\n}\r\n.ui-spinner .ui-icon-triangle-1-s {\r\n    background-po" +
                    "sition: -65px -16px;\r\n}    \r\n\r\n#actworkscan h5\r\n{\r\n    margin-top: 5px;    \r\n}\r" +
                    "\n\r\n</style>\r\n    <script src=\"");
 // All five scripts use the same prefix and version suffix, so a version change makes the browser
 // fetch every one of them again.
 __w.Write(LS.General.PathPrefix()); 
            __w.Write("js/globalize.js?");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false))); 
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
 __w.Write(LS.General.PathPrefix()); 
            __w.Write("js/jquery.jeditable.js?");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false))); 
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
 __w.Write(LS.General.PathPrefix()); 
            __w.Write("js/ConfigTable.js.aspx?");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false))); 
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
 __w.Write(LS.General.PathPrefix()); 
            __w.Write("js/jquery.dataTables.Tomextensions.js?");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false))); 
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
 __w.Write(LS.General.PathPrefix()); 
            __w.Write("js/JSON2.js?");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false))); 
            // On ready, the script turns off jQuery's AJAX caching, stores the initial left offset
            // of .configheader and moves it left by the horizontal scroll amount, floats
            // #contentSite left when the first .configtable is wider than the content area minus
            // 50px, and fires resize once so the menu height is set at load.
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n      " +
                    "  $(document).ready(function () {\r\n            $.ajaxSetup({ cache: false });\r\n   " +
                    "         var confhleft = parseInt($(\'.configheader\').css(\'left\'));\r\n\r\n            " +
                    "$(window).scroll(function () {\r\n                $(\'.configheader\').css({ \'left\': " +
                    "confhleft - $(this).scrollLeft() });\r\n            });\r\n\r\n            var w = $(\"#con" +
                    "tentSite\").width() - 50;\r\n            var w2 = Math.max($(\".configtable\").width())" +
                    ";\r\n            if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let\'s" +
                    " float...\r\n\r\n            $(window).trigger(\'resize\');\r\n        });" +
                    "\r\n\r\n        $(window).resize(function () {\r\n            $(\'#navigationLeft\').css(\'h" +
                    "eight\', parseInt($(window).height()) - parseInt(\'");
 // Menu height is the window height minus the server's menu height minus 16; for example, a 900px
 // window and a menu height of 60 give 824px. The server value is HTML-encoded into a JavaScript
 // string that parseInt reads back.
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight())); 
            __w.Write("\') - 16 + \'px\');\r\n        });\r\n    </script>\r\n    ");
 // Controls[0] is the placeholder added in __BuildControlContent1, so the child page's head
 // content is written here, after everything above it.
 parameterContainer.Controls[0].RenderControl(__w); 
            __w.Write("\r\n    \r\n\r\n    \r\n\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMainContent() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            }
            // Assigns the placeholder to the inherited MainContent member before filling it, as
            // the head method does with HeadContent.
            this.MainContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "MainContent";
            if ((this.ContentTemplates != null)) {
                this.__Template_MainContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            // Unlike the head slot, no fallback literal is added, so a page without main content
            // renders an empty placeholder inside #contentSite.
            if ((this.__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__parser1 = this.__BuildControlMainContent();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__parser1);
            // As with the head block, the container renders through __RenderContent2, which places
            // this placeholder inside the #contentSite div.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderContent2));
        }
        
        /// <summary>
        /// Writes the left menu frames in a fixed order, then the server popups, then #contentSite
        /// holding the child page's main content.
        /// </summary>
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    \r\n    <div id=\"navigationLeft\">\r\n            ");
 // Report options are chosen by a case-sensitive substring test on the whole URL, query string
 // included; ".../Scanning/report.aspx?det=x" matches, while a URL containing only "Report.aspx"
 // does not.
 if (Request.Url.ToString().Contains("report.aspx")) { 
 // On report pages where the inherited IsAssetRadar flag is set, an Actions frame is written
 // first; its three links have "#" as their target, so clicking them does not load a new page.
 if(this.IsAssetRadar) { 
 __w.Write(new LS.CustomControls.NavigationFrameControl() { Text="Actions", Links=new NavigationLinkControl[]{ new NavigationLinkControl{ID = "assetRadarAddToQueue", CssClass = "clicklink", Image = "fullscan.png", Text="Add to scanning queue", Link = "#"},new NavigationLinkControl{ID="assetRadarDelete", CssClass="clicklink", Image="delete16.png", Text="Delete logs", Link="#"}, new NavigationLinkControl{ID = "assetRadarDeleteAll", Image="sweep.png", Text="Delete all logs", Link="#"}} }); 
            __w.Write("\r\n                ");
 } 
 // A static helper builds the report's menu options from the inherited url and the same flag; they
 // appear after any Actions frame.
 __w.Write(LS.WS.Reportaspx.LeftMenuReportOptions(url, IsAssetRadar)); 
            __w.Write("\r\n            ");
 } 
 // The frame is written when the user has either of the two permissions; each link inside it also
 // carries its own Permission value.
 if (User.Current().IsInRole(Permission.Use_Scanningprofiles) || User.Current().IsInRole(Permission.Manage_scanningcredentials)) { 
 // With more than one scan server, the targets link gets the popup ID scanningtargetstblleft,
 // which matches a popup written further down; with fewer servers it gets an empty ID.
 __w.Write(new LS.CustomControls.NavigationFrameControl() { Text="Scanning options", Links=new NavigationLinkControl[]{ new NavigationLinkControl{ID="scanningtargets", Permission=Permission.Use_Scanningprofiles, Image="setup.png", Text="Scanning targets", Link=LS.General.PathPrefix()+"Scanning/ScanningMethods/", PopupId = ((main)Master).ScanServers.Rows.Count>1?"scanningtargetstblleft":string.Empty, PopupBottomDrop=true},new NavigationLinkControl{ID="credentials", Permission=Permission.Manage_scanningcredentials, Image="key.png", Text="Scanning credentials", Link=LS.General.PathPrefix()+"Scanning/Credentials/"} } }); 
            __w.Write("\r\n            ");
 } 
 // This frame and the OID frame after it set the Use_Advancedscanoptions permission on the frame
 // itself, not on each link.
 __w.Write(new LS.CustomControls.NavigationFrameControl() { Text="Data selection", Permission = Permission.Use_Advancedscanoptions, Links=new NavigationLinkControl[]{ new NavigationLinkControl{ID="customscan", CypressAttribute="scanning-fileandregistryscanning", Image="magnifier_zoom_in.png", Text="File & registry scanning", Link=LS.General.PathPrefix()+"Scanning/CustomScanning"},new NavigationLinkControl{ID="waittime", CypressAttribute="scanning-scannediteminterval", Image="lastseen.png", Text="Scanned item interval", Link=LS.General.PathPrefix()+"Scanning/Itemwaittime"}, new NavigationLinkControl{ID = "PerformanceScanning", CypressAttribute="scanning-performancescanning", Image="performance.png", Text="Performance scanning", Link=LS.General.PathPrefix()+"Scanning/PerformanceScanning"} } }); 
            __w.Write("\r\n\r\n            ");
 __w.Write(new LS.CustomControls.NavigationFrameControl() { Text="Custom OID scanning", Permission = Permission.Use_Advancedscanoptions, Links=new NavigationLinkControl[]{ new NavigationLinkControl{ID="CustomOidScanning", Image="node-design.png", Text="OID scanning targets", Link=LS.General.PathPrefix()+"Scanning/CustomOidScanning/"}, new NavigationLinkControl{ID="MibBrowser", Image="node.png", Text="MIB importer", Link=LS.General.PathPrefix()+"Scanning/CustomOidScanning/MibBrowser.aspx/"}, new NavigationLinkControl{ID="OidExplorer", Image="nodes.png", Text="MIB library", Link=LS.General.PathPrefix()+"Scanning/CustomOidScanning/OidExplorer.aspx"} } }); 
            __w.Write("\r\n\r\n            ");
 // One Count>1 test picks the all-servers or the single-server log report for det, title and
 // @server together. For example, one server named "Lab 1" gives det=web50AssetRadarLogForServer,
 // a title ending "server+Lab+1+", and @server=Lab+1; three servers give the AllServers report
 // with @server=All+Scanservers. The single-server branch reads Rows[0], so it needs at least one
 // row.
 __w.Write(new LS.CustomControls.NavigationFrameControl() { Text="Asset Radar", Permission=Permission.Use_Scanningprofiles, Links=new NavigationLinkControl[]{ new NavigationLinkControl{ID="assetradar", CypressAttribute="scanning-compatibilityandsettings", Image="magnifier.png", Text="Compatibility & settings", Link=LS.General.PathPrefix()+"Scanning/AssetRadar/", PopupId=((main)Master).ScanServers.Rows.Count>1?"assetradartblleft":string.Empty},new NavigationLinkControl{ID="assetradarlogs", CypressAttribute="scanning-assetradarlogs", Image="report.png", Text="Asset Radar logs", Link=LS.General.PathPrefix()+"Scanning/report.aspx?det=web50AssetRadarLogFor"+(((main)Master).ScanServers.Rows.Count>1?"AllServers":"Server")+"&title=Asset+Radar+log+for+"+(((main)Master).ScanServers.Rows.Count>1?"all+servers":"server+"+ System.Web.HttpUtility.UrlEncode(((main)Master).ScanServers.Rows[0]["Servername"].ToString())+"+")+"&@server="+(((main)Master).ScanServers.Rows.Count>1?"All+Scanservers": System.Web.HttpUtility.UrlEncode(((main)Master).ScanServers.Rows[0]["Servername"].ToString())), PopupId = ((main)Master).ScanServers.Rows.Count>1? "assetradarlogtblleft" : string.Empty}} }); 
            __w.Write("\r\n\r\n            ");
 __w.Write(new LS.CustomControls.NavigationFrameControl() { Text="LsAgent", Permission=Permission.LsAgent_Scanning, Links=new NavigationLinkControl[]{ new NavigationLinkControl{ID="echogroups", Image="lsagent16.png", Text="LsAgent scanning", Link=LS.General.PathPrefix()+"Scanning/Echo"},new NavigationLinkControl{ID="echoremoteconfig", CypressAttribute="scanning-cloudrelayconfiguration", Image="lsagent_gear16.png", Text="Relay configuration", Link=LS.General.PathPrefix()+"Scanning/Echo/RelayConfiguration.aspx"} } }); 
            __w.Write("\r\n\r\n            ");
 // ReportAmounts[0] and [1] feed the 7-day and 24-hour links, and the issues frame uses [2]
 // through [6]; the inherited array therefore needs at least seven entries, in the same order as
 // the links.
 __w.Write(new LS.CustomControls.NavigationFrameControl() { Text="Scanning status", Links=new NavigationLinkControl[]{ new NavigationLinkControl{ID="scanqueue", Permission=Permission.Use_Scanningprofiles, Image="queue.png", Text="Scanning queue", Link=LS.General.PathPrefix()+"Scanning/ScanningQueue"},new NavigationLinkControl{CypressAttribute="scanning-scannedinlastxdays", CssClass="scannedin7days", AmountOfRowsInReport=ReportAmounts[0], Image="report.png", Text="Scanned in last 7 days", Link=LS.General.PathPrefix()+"Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days"}, new NavigationLinkControl{CypressAttribute="scanning-scannedinlastxhours", CssClass="scannedin24hours", AmountOfRowsInReport=ReportAmounts[1], Image="report.png", Text="Scanned in last 24 hours", Link=LS.General.PathPrefix()+"Scanning/report.aspx?det=web50scannedinlast24hours&title=Scanned+in+last+24+hours"} } }); 
            __w.Write("\r\n\r\n            ");
 // Each of the five issue links opens report.aspx with its own det name and title and shows the
 // count from its ReportAmounts entry.
 __w.Write(new LS.CustomControls.NavigationFrameControl() { Text="Scanning issues", Links=new NavigationLinkControl[]{ new NavigationLinkControl{CssClass="neverscannedos", AmountOfRowsInReport=ReportAmounts[2], Image="bugsmall.png", Text="Never scanned OS", Link=LS.General.PathPrefix()+"Scanning/report.aspx?det=web50neverscannedOS&title=Never+scanned+OS"},new NavigationLinkControl{CssClass="dnserrors", AmountOfRowsInReport=ReportAmounts[3], Image="bugsmall.png", Text="DNS errors", Link=LS.General.PathPrefix()+"Scanning/report.aspx?det=web50dnserrors&title=DNS+errors"},new NavigationLinkControl{CssClass="accessdeniederrors", AmountOfRowsInReport=ReportAmounts[4], Image="bugsmall.png", Text="Access denied issues", Link=LS.General.PathPrefix()+"Scanning/report.aspx?det=web50accessdeniederrors&title=Access+denied+issues"}, new NavigationLinkControl{CssClass="offlineerrors", AmountOfRowsInReport=ReportAmounts[5], Image="bugsmall.png", Text="Offline or firewall issues", Link=LS.General.PathPrefix()+"Scanning/report.aspx?det=web50offlineorfirewalled&title=Offline+or+firewall+issues"}, new NavigationLinkControl{CssClass="otherscanningerrors", AmountOfRowsInReport=ReportAmounts[6], Image="bugsmall.png", Text="Other scanning issues", Link=LS.General.PathPrefix()+"Scanning/report.aspx?det=web50otherscanningerrors&title=Other+scanning+issues"} } }); 
            // The menu div closes here, so the popups that follow are written outside it.
            __w.Write("\r\n        </div>\r\n        \r\n        ");
 // Popups are written only when there is more than one server, matching the Count>1 tests that
 // gave the links their PopupId values; with one server, no popup exists and those IDs are empty.
 if (((main)Master).ScanServers.Rows.Count>1) { 
 // Maps each server name to its scanning-methods page with the name URL-encoded; ToDictionary
 // throws on duplicate keys, so server names must be unique here.
 __w.Write(new LS.CustomControls.NavigationPopupControl() { ID = "scanningtargetstblleft", Image = "magnifier.png", Links = ((main)Master).ScanServers.AsEnumerable().ToDictionary(x => x.Field<string>("Servername"), x => General.PathPrefix()+"Scanning/ScanningMethods/Default.aspx?server="+ System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))) }); 
            __w.Write("\r\n\r\n            ");
 // An "All scanservers" entry comes before the per-server entries; it points to
 // Configuration/AssetRadar, while the per-server entries point to Scanning/AssetRadar. A server
 // named exactly "All scanservers" would be a duplicate key and make ToDictionary throw.
 __w.Write(new LS.CustomControls.NavigationPopupControl() { ID = "assetradartblleft", Image = "magnifier.png", Links = new List<KeyValuePair<string, string>>(){new KeyValuePair<string, string>("All scanservers", General.PathPrefix()+"Configuration/AssetRadar/Default.aspx")}.Concat(((main)Master).ScanServers.AsEnumerable().Select(x => new KeyValuePair<string,string>(x.Field<string>("Servername"),General.PathPrefix()+"Scanning/AssetRadar/Default.aspx?server="+ System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))) )).ToDictionary(x => x.Key, x => x.Value) }); 
            __w.Write("\r\n\r\n            ");
 // Follows the same pattern for the log reports; %3a in the titles is a URL-encoded colon, and
 // each server name is encoded both in the title and in @server.
 __w.Write(new LS.CustomControls.NavigationPopupControl() { ID = "assetradarlogtblleft", Image = "report.png", Links = new List<KeyValuePair<string, string>>(){new KeyValuePair<string, string>("All scanservers", General.PathPrefix()+"Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar%3a+Log+For+All+Servers&@server=All+Scanservers")}.Concat(((main)Master).ScanServers.AsEnumerable().Select(x => new KeyValuePair<string,string>(x.Field<string>("Servername"),General.PathPrefix()+"Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar%3a+Log+For+Server+"+ System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername")) +"&@server="+ System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))) )).ToDictionary(x => x.Key, x => x.Value) }); 
            __w.Write("\r\n        ");
 } 
            __w.Write("\r\n\r\n        <div id=\"contentSite\" data-cy=\"scanning-content\">\r\n            ");
 // Controls[0] is the placeholder from __BuildControlContent2, so the child page's main content
 // appears inside #contentSite, before the clearing div.
 parameterContainer.Controls[0].RenderControl(__w); 
            __w.Write("\r\n         <div class=\"clear\"></div>    \r\n         </div>\r\n\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void __BuildControlTree(global::ASP.scanning_scanning_master __ctrl) {
// Nests this master inside ~/main.master, so the templates registered below fill that outer
// master's HeadContent and MainContent slots. The framework accepts MasterPageFile only until
// PreInit, and this runs before that.
__ctrl.MasterPageFile = "~/main.master";
// Turns off view state for this master and, unless they override it, for its child controls.
__ctrl.EnableViewState = false;
            // Registers the head and main builders under the outer master's slot names; they run
            // only when the outer master instantiates the templates, and that is when the child
            // page's own templates are read.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the tree is built, so the outer master file,
            // the view-state setting and both templates are in place before the rest of the page
            // lifecycle.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
