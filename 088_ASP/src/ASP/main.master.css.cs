/*
 * Serves the main master layout's stylesheet. It writes a U+FEFF byte order mark, sets a CSS
 * content type and a seven-day expiry, then writes CSS text. In that text the menu height from
 * LS.General.GetMenuHeight sizes the top bar and offsets the main content, and the path prefix
 * begins the URL of one background image. Construction stores the file dependency once in static
 * state. FrameworkInitialize registers it and hooks up __Render__control1 as the only writer of
 * the body, and the page framework calls that delegate when the page renders.
 */
#pragma warning disable 1591

namespace ASP {
    using LS;
    using System;
    using System.Data.Linq;
    using System.Diagnostics;
    using System.Net.Mail;
    using System.Security.Cryptography.X509Certificates;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Serialization;
    using HtmlAgilityPack;
    using Miletra;
    using LS.HtmlToPdf;
    using LSCore.Interfaces;
    using LSCore.Managers;
    using Microsoft.SqlServer.Server;
    using Microsoft.VisualBasic;
    using OfficeOpenXml;
    using OfficeOpenXml.Drawing;
    using OfficeOpenXml.Style;
    using RestSharp;
    
    
    /// <summary>
    /// Implements IReadOnlySessionState, so session data can be read during the request but not
    /// written.
    /// </summary>
    public class css_main_master_css_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static and shared across instances. Only the first constructed instance computes the
        /// wrapped dependencies, and every later instance reuses them.
        /// </summary>
        private static bool __initialized;
        
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public css_main_master_css_aspx() {
            this.AppRelativeVirtualPath = "~/css/main.master.css.aspx";
            if ((__initialized == false)) {
                string[] dependencyFileNames;
                dependencyFileNames = new string[] {
                        "~/css/main.master.css.aspx"};
                __fileDependencies = this.GetWrappedFileDependencies(dependencyFileNames);
                __initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Set to false so methods are not bound to page events by name. All output comes from the
        /// render delegate instead.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax. Any other application type would
        /// throw an InvalidCastException here.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(css_main_master_css_aspx __ctrl) {
            // With UTF-8 response encoding, the U+FEFF character written first is sent as its
            // three-byte UTF-8 byte order mark.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Hooks up __Render__control1 as the render routine, so the CSS text comes from that
            // single method.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Written before anything else, so the byte order mark is the first character of the
            // stylesheet text.
            __w.Write("\uFEFF\r\n");
            
            #line 1 "css/main.master.css.aspx"
            // Expires is in minutes, so 10080 gives clients a seven-day cache lifetime. The header
            // labels the body as UTF-8 CSS.
            HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8"); Response.Expires=10080;

            
            #line default
            #line hidden
            // The menu height is inserted three times: twice as the height of .grtop and once as
            // the top margin of #Maincontent, so that content starts below the menu bar. For a
            // height of 80, each of the three becomes 80px.
            __w.Write("\r\n\r\n\r\n.grtop {height: ");
            
            #line 4 "css/main.master.css.aspx"
            // HtmlEncode turns the value into text before it goes into the CSS. The px unit comes
            // from the next literal, so the value must be a bare number for the rule to stay
            // valid.
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            
            #line default
            #line hidden
            __w.Write("px;}\r\n.grtop {height: ");
            
            #line 5 "css/main.master.css.aspx"
            // Produces the same value as the line before, because GetMenuHeight is called again
            // for the second .grtop rule.
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            
            #line default
            #line hidden
            __w.Write("px;}\r\n#Maincontent {margin-top: ");
            
            #line 6 "css/main.master.css.aspx"
            // This margin uses the same menu height value as .grtop, so the content's offset
            // follows any change to the menu height.
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            
            #line default
            #line hidden
            // The panel tables (#serverlogstbl, #Emailalertstbl and the rest) are kept off screen
            // with display none, fixed position and left -999px. They have a repeating background
            // image whose URL starts with the path prefix written next.
            __w.Write("px;}\r\n#navLeft {top:78px;}\r\n#userdetailsdiv {top: 43px;}\r\n.navmenu .sti" +
                    "ppel {white-space: nowrap;}\r\n.lb-close img {display: none;}\r\n.notificationhisto" +
                    "ryid \r\n{\r\n    display: none;   \r\n}\r\n#mainlsmenu li\r\n{\r\n    float: left;\r\n}\r\n" +
                    ".snoozeselect option {\r\n    margin-left: 3px;\r\n    padding: 0px;\r\n}\r\n        \r\n" +
                    ".kbmenudot {\r\n    float: left;\r\n    position: absolute;\r\n    top: -5px;\r\n    font" +
                    "-size: 6px;\r\n    width: 7px;\r\n    height: 7px;\r\n    border-radius: 5px;\r\n}\r\n      " +
                    "  \r\n#serverlogstbl, #serveroptionstbl, #scanningtargetstbl, #assetradartbl, #ass" +
                    "etradarlogtbl, #Emailalertstbl {\r\n    display: none;\r\n    left: -999px;\r\n    posi" +
                    "tion: fixed;\r\n    background: url(\"");
            
            #line 66 "css/main.master.css.aspx"
            // Written unencoded, directly in front of images/transparantgr.png, with no separator
            // added here.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The .readyToSyncHover panel stays hidden until the mouse is over a
            // .menu__linktocloud.readyToSync element placed directly before it; the adjacent
            // sibling selector then switches the panel to display flex. The rotated span draws a
            // small pointer at its top. The @-moz-document url-prefix() block applies only in
            // Firefox, where it moves #menuwebversion from 40px to 38px.
            __w.Write("images/transparantgr.png\") repeat scroll left top;\r\n    border: 0 none;\r\n    paddin" +
                    "g-left: 3px;\r\n}\r\n.serverlogstblright, .Emailalertstblright\r\n{\r\n    padding: 5px" +
                    " 5px 5px 0px;\r\n    border-top-right-radius: 5px;\r\n    border-bottom-right-radius: " +
                    "5px;\r\n}\r\n.serverlogstblleft, .Emailalertstblleft {\r\n    padding: 5px 0px 5px 5px;" +
                    "\r\n    border-top-left-radius: 5px;\r\n    border-bottom-left-radius: 5px;\r\n}\r\n.serv" +
                    "eroptionsmenuitem, .serverlogmenuitem, .scanningtargetsmenuitem, .assetradarmenu" +
                    "item, .assetradarlogmenuitem, .Emailalertsmenuitem {\r\n    position: relative;\r\n}" +
                    "\r\n#assetradartbl > table, #assetradarlogtbl > table, #scanningtargetstbl > tabl" +
                    "e {\r\n    float: left;\r\n}\r\n\r\n\r\n#menuwebversion {\r\n    position: absolute;\r\n    rig" +
                    "ht: 5px;\r\n    top: 40px;\r\n    color: #CCC;\r\n    font-size:10px;\r\n    background-im" +
                    "age: url(/images/bar2.png);\r\n    background-repeat: repeat-x;\r\n    width: 100px;" +
                    "\r\n    padding: 9px;\r\n    z-index: 1001;\r\n}\r\n@-moz-document url-prefix() {\r\n    #me" +
                    "nuwebversion {\r\n        top: 38px;\r\n    }\r\n}\r\n\r\n\r\n\r\n.menu__linktocloud {\r\n    d" +
                    "isplay: flex;\r\n    flex-direction: row;\r\n    align-items: center;\r\n    padding: 7p" +
                    "x 16px;\r\n    position: static;\r\n    width: 184px;\r\n    height: 32px;\r\n    left:" +
                    " 0px;\r\n    top: 0px;\r\n    background: var(--global-neutral-90);\r\n    border: 1px " +
                    "solid var(--global-neutral-30);\r\n    border-color: var(--surface-tooltip);\r\n    bo" +
                    "x-sizing: border-box;\r\n    border-radius: 6px;\r\n    flex: none;\r\n    order: 0;\r\n  " +
                    "  flex-grow: 0;\r\n    margin: 0px 0px;\r\n    text-decoration: none !important;\r\n}\r\n" +
                    "\r\n.menu__linktocloud span {\r\n    position: static;\r\n    width: 128px;\r\n    height: " +
                    "14px;\r\n    left: 40px;\r\n    top: 9px;\r\n    font-family: \'Inter\';\r\n    font-style: " +
                    "normal;\r\n    font-weight: 400;\r\n    font-size: 13px;\r\n    line-height: 100%;\r\n   " +
                    " font-feature-settings: \'salt\' on;\r\n    color: #FFFFFF;\r\n    flex: none;\r\n    orde" +
                    "r: 1;\r\n    flex-grow: 0;\r\n    margin: 0px 8px;\r\n}\r\n\r\n.menu__linktocloud.readyToSy" +
                    "nc {\r\n    background: var(--surface-invert);\r\n    border: 1px solid var(--global" +
                    "-white-100);\r\n    border-color: var(--border-subtle);\r\n}\r\n\r\n.menu__linktocloud.rea" +
                    "dyToSync span {\r\n    color: var(--text-secondary);\r\n}\r\n\r\n.readyToSyncHover {\r\n   " +
                    " display: none;\r\n    position: relative;\r\n    z-index: 1001;\r\n}\r\n\r\n.readyToSyncHover" +
                    " > div {\r\n    position: absolute;\r\n    top: 42px;\r\n    left: -290px;\r\n    background" +
                    ": var(--surface-invert);\r\n    border: 1px solid --global-neutral-30;\r\n    box-shad" +
                    "ow: 0px 4px 16px rgba(0, 0, 0, 0.2);\r\n    border-radius: 4px;\r\n    width: 365px;\r\n  " +
                    "  height: 30px;\r\n    padding: 12px 16px;\r\n}\r\n\r\n.readyToSyncHover > span {\r\n    posi" +
                    "tion: absolute;\r\n    top: 41px;\r\n    left: -100px;\r\n    transform: rotate(-135deg);" +
                    "\r\n    -webkit-transform: rotate(-135deg);\r\n    background: var(--surface-invert);\r\n" +
                    "    border-width: 0 3px 3px 0;\r\n    display: inline-block;\r\n    padding: 3px;\r\n   " +
                    " width: 20px;\r\n    height: 12px;\r\n}\r\n\r\n.menu__linktocloud.readyToSync:hover {\r\n    ba" +
                    "ckground: var(--surface-sidebar);\r\n}\r\n\r\n.menu__linktocloud.readyToSync:hover + ." +
                    "readyToSyncHover {\r\n    display: flex;\r\n}\r\n\r\n.menu__infoicon {\r\n    position: static;" +
                    "\r\n    width: 16px;\r\n    height: 16px;\r\n    flex: none;\r\n    order: 1;\r\n    flex-gr" +
                    "ow: 0;\r\n    margin: 12px 8px;\r\n}\r\n.menu__infoicon img {\r\n    margin-top: -4px;\r\n}\r" +
                    "\n\r\n.menu__linked-overview {\r\n    width: 100%;\r\n    margin-bottom: 16px;\r\n}\r\n\r\n.menu" +
                    "__linked-overview td {\r\n    line-height: 20px;\r\n}\r\n\r\n.menu__linked-overview-icon" +
                    "cell {\r\n    display: flex;\r\n    align-items: center;\r\n}\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Works only because the constructor, which always runs first, has already filled the
            // static dependency set.
            this.AddWrappedFileDependencies(__fileDependencies);
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns the same fixed value for this class on every call.
            return -957128423;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request straight to the base Page pipeline. The CSS comes from the render
            // delegate set in __BuildControlTree.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
