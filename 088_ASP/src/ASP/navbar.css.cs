/*
 * Serves the navigation bar and menu popup stylesheet as a page that writes CSS text itself
 * instead of rendering controls. On first construction the page's wrapped file dependency list is
 * cached in static fields. FrameworkInitialize builds the tree, which sends all output to
 * __Render__control1, and then registers that list. The render method sets a UTF-8 CSS content
 * type and a seven-day expiry, writes the menu layout rules, and inserts LS.General.PathPrefix()
 * five times in front of search icon paths. Many colors, borders and shadows are written as CSS
 * custom properties such as var(--text-secondary), which the browser resolves, so this response
 * holds no values for them.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP {
    /// <summary>
    /// Implements IReadOnlySessionState, so each request gets session data it can read but whose
    /// changes are not saved.
    /// </summary>
    public class css_navbar_css_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Flips to true after the first instance computes the dependency list, so later
        /// constructions skip that work.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the result of GetWrappedFileDependencies untouched until FrameworkInitialize hands
        /// it back to AddWrappedFileDependencies.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public css_navbar_css_aspx() {
            string[] dependencies;
            // Assigned for every instance, outside the one-time block, because the path belongs to
            // each page object while the dependency list is shared.
            this.AppRelativeVirtualPath = "~/css/NavBar.css.aspx";
            if ((css_navbar_css_aspx.__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/css/NavBar.css.aspx";
                // The only dependency is the page's own file, NavBar.css.aspx, so a change to that
                // file is what the framework watches for.
                css_navbar_css_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                css_navbar_css_aspx.__initialized = true;
            }
        }
        /// <summary>
        /// Casts the request's profile to DefaultProfile; another profile type makes the getter
        /// throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Turning off auto events means Page_Load-style methods are not bound by name; this page
        /// does its work in the render delegate instead.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Returns the running HttpApplication as a global_asax; if the application object is of
        /// another type, the cast throws.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(css_navbar_css_aspx __ctrl) {
            // Sets the response encoding to UTF-8 so the bytes match the charset the render method
            // declares.
            __ctrl.ResponseEncoding = "utf-8";
            // Both view state and event validation are off because the page emits only CSS, with
            // no form fields or postbacks.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            #line 1 "..\..\css\NavBar.css.aspx"
            // Called while the tree is built, before any output is written, so culture settings
            // apply during rendering.
            this.InitializeCulture();
            #line default
            #line hidden
            // After this, rendering calls __Render__control1 directly, and no child controls are
            // added to render.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Adds the header by name, declaring text/css with a UTF-8 charset so the browser
            // applies the body as a stylesheet.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8");
            #line 1 "..\..\css\NavBar.css.aspx"
 
// Expiry is in minutes; 10080 is 7 × 24 × 60, so browsers may serve a cached copy for seven days
// after this response.
Response.Expires = 10080;

            #line default
            #line hidden
            // Writes the base menu rules in one piece: the top-level .maindropdown entries, the
            // fixed .menubox popup with its left and right columns, frame and link layout, and the
            // start of the search box rule. That rule stops inside url(' so the next write can add
            // the path prefix.
            __w.Write("\r\n\r\n\r\n.navmenu {\r\n    list-style-type: none;\r\n    width: 100%;\r\n    display: bl" +
                    "ock;\r\n    outline: 0 none;\r\n    padding: 0;\r\n    margin-top: 0px;\r\n    positio" +
                    "n: relative;\r\n}\r\n\r\n.maindropdown {\r\n    float: left;\r\n    margin: 0px;\r\n    dis" +
                    "play: block;\r\n    padding-left:0px;\r\n    padding-right:0px;\r\n    position:rel" +
                    "ative;\r\n    z-index:1000;\r\n}\r\n\r\n.maindropdown a {\r\n    color: var(--text-seco" +
                    "ndary);\r\n}\r\n\r\n.maindropdown .wspan {\r\n    font-family: \'Inter\';\r\n    font-styl" +
                    "e: normal;\r\n    font-weight: 400;\r\n    color: var(--text-secondary);\r\n    heigh" +
                    "t: 20px;\r\n    display: inline-block;\r\n    border-radius: 2px;\r\n    margin: 6px 1" +
                    "2px 4px 12px;\r\n    padding: 0px 8px;\r\n    line-height: 20px;\r\n    user-select" +
                    ": none;\r\n}\r\n\r\n.maindropdown .wspan * {\r\n    float: left;\r\n}\r\n\r\n.maindropdown > a" +
                    " {\r\n    text-decoration: none !important;\r\n    display: inline-block;\r\n}\r\n\r\n.mai" +
                    "ndropdown > a:hover .wspan {\r\n    background: var(--surface-active);\r\n}\r\n\r\n.main" +
                    "dropdown .wspan img {\r\n    margin-right: 8px;\r\n    margin-top: 4px;\r\n    filter" +
                    ": var(--icon-filter);\r\n    }\r\n\r\n.maindropdown .wspan:hover {\r\n    text-decorati" +
                    "on: none !important;\r\n}\r\n\r\n.newMenuItem {\r\n    float: right;\r\n    color: var(-" +
                    "-text-link-strong);\r\n}\r\n\r\n.wspan .newMenuItem {\r\n    margin-left: 8px;\r\n}\r\n\r\n.cl" +
                    "oudMenuItem {\r\n    float: right;\r\n}\r\n\r\n.cloudMenuItem img {\r\n    filter: var(--" +
                    "icon-filter);\r\n}\r\n\r\n.wspan .cloudMenuItem {\r\n    margin-left: 8px;\r\n}\r\n\r\n/* Me" +
                    "nu popup */\r\n\r\n.menubox {\r\n    display: none;\r\n    position: fixed;\r\n    z-inde" +
                    "x: 2000;\r\n    outline: 0 none;\r\n    overflow: hidden;\r\n    top: 0;\r\n    padding:" +
                    " 0px;\r\n    box-shadow: var(--shadow-nav-menu);\r\n    border: 1px solid var(--border" +
                    "-soft);\r\n    background: var(--surface-raised-alt);\r\n    border-radius: 6px;\r\n    f" +
                    "ont-family: \'Inter\';\r\n    font-style: normal;\r\n    font-weight: normal;\r\n    fo" +
                    "nt-size: 12px;\r\n    color: var(--text-secondary);\r\n    line-height: 100%;\r\n    f" +
                    "ont-feature-settings: \'salt\' on;\r\n    user-select: none;\r\n    line-height: 100%;" +
                    "\r\n}\r\n\r\n.menubox a * {\r\n    pointer-events: none;\r\n}\r\n\r\n.menubox .left-navbar-co" +
                    "lumn {\r\n    padding: 8px 0px 16px 16px;\r\n    width: 226px;\r\n    align-self: flex" +
                    "-start;\r\n}\r\n\r\n.navbar-frames-holder {\r\n    overflow-x: hidden;\r\n    overflow-y: a" +
                    "uto;\r\n}\r\n\r\n.navbar-frame {\r\n    display: flex;\r\n    flex-direction: column;\r\n    align" +
                    "-items: flex-start;\r\n    padding: 8px 16px 0px 0px;\r\n    gap: 2px;\r\n    width: 226" +
                    "px;\r\n    flex: none;\r\n    flex-grow: 0;\r\n}\r\n\r\n.navbar-frame > span {\r\n    display" +
                    ": flex;\r\n    flex-direction: row;\r\n    align-items: center;\r\n    padding: 0px 8p" +
                    "x;\r\n    gap: 19px;\r\n    height: 20px;\r\n    flex: none;\r\n    order: 0;\r\n    flex-" +
                    "grow: 0;\r\n    font-weight: 600;\r\n}\r\n\r\n.navbar-link > a, .navbar-frame > a {\r\n   " +
                    " font-weight: 400;\r\n    color: var(--text-secondary);\r\n    text-decoration: none" +
                    ";\r\n    border-radius: 4px;\r\n    width: 210px;\r\n    padding: 4px 8px;\r\n    heigh" +
                    "t: 16px;\r\n    display: flex;\r\n    align-items: center;\r\n    border-radius: 4px;\r\n" +
                    "    cursor: pointer;\r\n}\r\n\r\n.menubox .inactive-link a {\r\n    color: var(--globa" +
                    "l-neutral-60);\r\n    cursor: default;\r\n}\r\n\r\n.navbar-frame > a {\r\n    font-weight:" +
                    " 600;\r\n}\r\n\r\n.navbar-link:not(.inactive-link) > a:hover, .navbar-frame > a:hover," +
                    " .navbar-frame > a.active {\r\n    background: var(--surface-tooltip);\r\n}\r\n\r\n.nav" +
                    "bar-link > a .nav-icon {\r\n    width: 20px;\r\n    flex-shrink: 0;\r\n}\r\n\r\n.navbar-li" +
                    "nk > a .nav-text {\r\n    flex: 1;\r\n    word-wrap: break-word;\r\n    overflow: hidde" +
                    "n;\r\n    text-overflow: ellipsis;\r\n    height: 16px;\r\n    line-height: 16px;\r\n}\r\n" +
                    "\r\n.navbar-link > a .nav-amount {\r\n    margin-left: auto;\r\n}\r\n\r\n.navbar-frame .n" +
                    "avigation-amount {\r\n    text-align: right;\r\n    font-weight: 400;\r\n    color: v" +
                    "ar(--text-subtle-muted);\r\n}\r\n\r\n.left-navbar-column .nav-icon img, .right-navbar" +
                    "-column .nav-icon img {\r\n    margin-right: 8px;\r\n    margin-top: 0px;\r\n}\r\n\r\n.navba" +
                    "r-frame > a .nav-text {\r\n    flex: 1;\r\n    max-width: 160px;\r\n    word-wrap: brea" +
                    "k-word;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    height: 16px;" +
                    "\r\n    line-height: 16px;\r\n}\r\n\r\n.navbar-frame > a .nav-amount {\r\n    margin-lef" +
                    "t: auto;\r\n}\r\n\r\n.navbar-frame > a .nav-chevron img {\r\n    margin-left: 10px;\r\n}" +
                    "\r\n\r\n@-moz-document url-prefix() {\r\n    .navbar-frame > a .nav-chevron img {\r\n   " +
                    "     margin-top: 1px;\r\n    }\r\n}\r\n\r\n/* Menu box layout */\r\n\r\n.menubox-layout {" +
                    "\r\n    display: flex;\r\n}\r\n\r\n/* Right-column */\r\n\r\n.right-navbar-column {\r\n    al" +
                    "ign-self: flex-start;\r\n    width: 226px;\r\n    border-left: 1px solid var(--glob" +
                    "al-neutral-60);\r\n    border-color: var(--border-navbar);\r\n    display: none;\r\n  " +
                    "  padding: 8px 0px 16px 16px;\r\n    background: var(--surface-raised-alt);\r\n}\r\n\r" +
                    "\n.right-navbar-column > div {\r\n    overflow-x: hidden;\r\n    overflow-y: scroll" +
                    ";\r\n    padding-right: 16px;\r\n}\r\n\r\n.navigation-popup-list .navbar-link a.selecte" +
                    "d {\r\n    background: var(--surface-tooltip);\r\n}\r\n\r\n/* Search */\r\n\r\n.menubox .nav" +
                    "bar-search {\r\n    display: flex;\r\n    flex-direction: row;\r\n    align-items: ce" +
                    "nter;\r\n    padding: 4px 4px 4px 30px;\r\n    width: 220px;\r\n    height: 32px;\r\n   " +
                    " border: 1px solid var(--global-neutral-60);\r\n    border-color: var(--surface-ov" +
                    "erlay);\r\n    box-sizing: border-box;\r\n    border-radius: 6px;\r\n    flex: none;\r" +
                    "\n    flex-grow: 0;\r\n    order: 0;\r\n    flex-grow: 0;\r\n    margin: 8px 0px 16px 0p" +
                    "x;\r\n    background: #ffffff url(\'");
            #line 360 "..\..\css\NavBar.css.aspx"
            // The prefix goes in unencoded right before "images/search12.png", giving the search
            // box its default icon; a prefix of "/app/" yields url('/app/images/search12.png').
            __w.Write(LS.General.PathPrefix());
            #line default
            #line hidden
            __w.Write("images/search12.png\') no-repeat scroll left 10px center;\r\n    background-color:" +
                    " var(--surface-overlay);\r\n    outline: none;\r\n}\r\n\r\n.menubox .navbar-search:focu" +
                    "s {\r\n    border: 1px solid var(--global-cyan-50);\r\n    background: #ffffff url(\'" +
                    "");
            #line 364 "..\..\css\NavBar.css.aspx"
            // On focus the light theme swaps to images/search12-dark.png, again after the same
            // prefix.
            __w.Write(LS.General.PathPrefix());
            #line default
            #line hidden
            __w.Write("images/search12-dark.png\') no-repeat scroll left 10px center;\r\n}\r\n[data-theme=\"d" +
                    "ark\"] .menubox .navbar-search:focus {\r\n    background: var(--global-dark-50) u" +
                    "rl(\'");
            #line 367 "..\..\css\NavBar.css.aspx"
            // The [data-theme="dark"] focus rule has a higher specificity than the plain focus
            // rule, so in dark mode it wins and shows search12.png on a dark background.
            __w.Write(LS.General.PathPrefix());
            #line default
            #line hidden
            __w.Write("images/search12.png\') no-repeat scroll left 10px center;\r\n}\r\n\r\n.menubox .navba" +
                    "r-search:hover {\r\n    background: #ffffff url(\'");
            #line 371 "..\..\css\NavBar.css.aspx"
            // Hover mirrors focus: the light theme shows search12-dark.png after the prefix.
            __w.Write(LS.General.PathPrefix());
            #line default
            #line hidden
            __w.Write("images/search12-dark.png\') no-repeat scroll left 10px center;\r\n}\r\n[data-theme=\"da" +
                    "rk\"] .menubox .navbar-search:hover {\r\n    background: var(--global-dark-50) url" +
                    "(\'");
            #line 374 "..\..\css\NavBar.css.aspx"
            // Dark-theme hover uses search12.png; this is the last inserted prefix, and the rest
            // of the response is fixed text.
            __w.Write(LS.General.PathPrefix());
            #line default
            #line hidden
            // Finishes with placeholder colors, the hidden .navbar-search-label, highlight rules
            // for new items, and scrollbar styling for the popup. A Firefox-only block sets the
            // right column to overflow-y auto.
            __w.Write("images/search12.png\') no-repeat scroll left 10px center;\r\n}\r\n\r\n.menubox .navba" +
                    "r-search::placeholder {\r\n    color: var(--text-caption-invert);\r\n}\r\n\r\n.menu" +
                    "box .navbar-search:hover::placeholder {\r\n    color: var(--surface-page-dark" +
                    ");\r\n}\r\n\r\n.menubox .navbar-search:focus::placeholder {\r\n    color: var(--te" +
                    "xt-inverse-alt);\r\n}\r\n\r\n.left-navbar-column .navbar-search {\r\n    margin-bottom:" +
                    " 0px;\r\n}\r\n\r\n.navbar-search-label {\r\n    display: none;\r\n    padding: 3px 5px;" +
                    "\r\n    color: var(--text-danger);\r\n    position: absolute;\r\n    top: 80px;\r\n    l" +
                    "eft: 40px;\r\n    background-color: var(--surface-secondary);\r\n    border: solid " +
                    "1px #cccccc;\r\n    border-radius: 3px;\r\n    box-shadow: var(--shadow-xs);\r\n    hei" +
                    "ght: 16px;\r\n    line-height: 100%;\r\n}\r\n\r\n.cloudInfo .wspan, a.is-new, tr.is-new {" +
                    "\r\n    background: var(--surface-accent-info);\r\n}\r\ntr.is-new span {\r\n    pointe" +
                    "r-events: none;\r\n}\r\n\r\n/* Scrollbar visibility fix */\r\n\r\n@-moz-document url-pre" +
                    "fix() {\r\n    .right-navbar-column > div {\r\n        overflow-y: auto;\r\n    }\r\n}" +
                    "\r\n\r\n.menubox div {\r\n    scrollbar-width: thin;\r\n}\r\n\r\n.menubox ::-webkit-scrol" +
                    "lbar {\r\n    -webkit-appearance: none;\r\n    width: 10px;\r\n}\r\n\r\n.menubox ::-webki" +
                    "t-scrollbar-thumb {\r\n    border-radius: 5px;\r\n    background-color: rgba(0,0,0,.5" +
                    ");\r\n    -webkit-box-shadow: 0 0 1px rgba(255,255,255,.5);\r\n}\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base setup runs first; then the tree is built, which sets the render delegate, and
            // the cached dependency list from the constructor is registered.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(css_navbar_css_aspx.__fileDependencies);
            // ASP.NET request validation is not applied to this page.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // A constant for this page type, returned as-is on every call.
            return -957128423;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to Page.ProcessRequest, which drives the life cycle that ends with
            // the render delegate writing the CSS.
            base.ProcessRequest(context);
        }
    }
}
