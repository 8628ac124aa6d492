/*
 * Serves a knowledge base stylesheet through the ASP.NET page pipeline rather than as a static
 * file, so the image URLs inside it can carry a path prefix computed for each request. The
 * constructor stores the page's own virtual path as a file dependency in static fields.
 * FrameworkInitialize then builds the control tree, which sets UTF-8 encoding, turns off view
 * state and event validation, and installs a render delegate. When the page renders, that delegate
 * sets a CSS content type and an expiry, then writes fixed CSS text, inserting
 * LS.General.PathPrefix() before each of three image paths.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// Implementing IReadOnlySessionState gives the request read-only session access, so it can
    /// read session data but does not hold the session for writing while the stylesheet is served.
    /// </summary>
    public class css_knowledgebase_css_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Set once the dependency list has been built, so later instances reuse the stored list
        /// instead of building it again.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list in the form AddWrappedFileDependencies expects; it
        /// stays null until the first constructor run assigns it.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public css_knowledgebase_css_aspx() {
            // Ties the instance to its own virtual path, which is also the single dependency
            // registered below.
            this.AppRelativeVirtualPath = "~/css/Knowledgebase.css.aspx";

            // The field is assigned before the flag is set, so the flag reads true only after a
            // list has been stored.
            if ((global::ASP.css_knowledgebase_css_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/css/Knowledgebase.css.aspx";
                // Converts the one-entry path array into the object that FrameworkInitialize later
                // passes to AddWrappedFileDependencies, making the page depend on its own file.
                global::ASP.css_knowledgebase_css_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.css_knowledgebase_css_aspx.__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast returns null when Context.Profile is null and throws
                // InvalidCastException when the profile is some other type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override bool SupportAutoEvents {
            get {
                // Returning false means handlers such as Page_Load are not wired up by name; this
                // class defines none and does all its work in the render delegate.
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        // Methods
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.css_knowledgebase_css_aspx @__ctrl) {

            // Matches the charset in the Content-Type header added at render time, so the declared
            // encoding and the actual encoding of the CSS agree.
            __ctrl.ResponseEncoding = "utf-8";
            // The output is plain CSS with no form, so neither view state nor event validation has
            // anything to track.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Replaces normal child-control rendering: when the page renders, __Render__control1
            // writes the whole response body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Browsers that check MIME types refuse to apply a stylesheet without a text/css type.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type","text/css; charset=utf-8");
            // Expires is measured in minutes: 10080 / 60 = 168 hours, and 168 / 24 = 7 days that
            // clients may cache the stylesheet.
            Response.Expires = 10080;

            // Fixed CSS up to the opening of the first background url, left open so the path
            // prefix can be written next; the text is sent as-is, with no escaping or
            // minification.
            @__w.Write("\r\n\r\na {\r\n    border:none;\r\n    outline:none;\r\n}   \r\nhtml, body, #minwidth\r\n{\r\n    height: 100%;   \r\n}\r\n            \r\n#hdcontent \r\n{\r\n    margin-top: 102px;\r\n}\r\n\r\n#MainContent_hdmenubar \r\n{\r\n    height: 25px;\r\n}\r\n\r\n#fastactionsbar \r\n{\r\n    height: 35px; \r\n    width: 100%; \r\n    box-shadow: var(--shadow-bar);\r\n    position: fixed;\r\n    left: 0px;\r\n    z-index: 90;\r\n    background-color: var(--surface-secondary);\r\n    border-bottom: 1px solid #CCCCCC;\r\n    border-color: var(--border-contrast);\r\n}\r\n#underactionsbar \r\n{\r\n    height: 2px;\r\n    margin-bottom: 4px;\r\n    width: 100%;\r\n}\r\n#kbcategoriesleft tr td div \r\n{\r\n    padding: 5px; \r\n}\r\n.menubar {\r\n    position: fixed;\r\n    z-index: 90;\r\n    height: 41px;\r\n    left: 0px;\r\n}\r\n/* css for timepicker */\r\n.ui-timepicker-div .ui-widget-header { margin-bottom: 8px; }\r\n.ui-timepicker-div dl { text-align: left; }\r\n.ui-timepicker-div dl dt { height: 25px; margin-bottom: -25px; }\r\n.ui-timepicker-div dl dd { margin: 0 10px 10px 65px; }\r\n.ui-timepicker-div td { font-size: 90%; }\r\n.ui-tpicker-grid-label { background: none; border: none; margin: 0; padding: 0; }\r\n\r\n.ui-timepicker-rtl{ direction: rtl; }\r\n.ui-timepicker-rtl dl { text-align: right; }\r\n#configtable #kbsearchbtnleft:hover \r\n{\r\n    color: #333;\r\n    text-decoration: none;\r\n}\r\n.ui-timepicker-rtl dl dd { margin: 0 65px 10px 10px; }\r\n#hdMenuLeft dt\r\n{\r\n    font-weight: bold;\r\n    margin-left: 10px;\r\n    margin-top: 3px;\r\n    margin-bottom: 2px;\r\n    cursor: pointer;\r\n}\r\n#hdMenuLeft dd\r\n{\r\n    margin-left: 5px;\r\n    margin-bottom: 15px;\r\n    user-select: none;\r\n}\r\n#hdMenuLeft dd ul \r\n{\r\n    padding: 0px;\r\n    list-style: none;   \r\n}\r\n#hdMenuLeft dd label {\r\n    display: block;\r\n    margin-bottom: 5px;\r\n    font-weight: bold;\r\n}\r\n#hdMenuLeft dd input {\r\n    width: 25px;\r\n    height: 13px;\r\n    padding: 0;\r\n    margin:0;\r\n    vertical-align: bottom;\r\n    top: -1px;\r\n    *overflow: hidden;\r\n}\r\n        \r\n#kbCategories {\r\n    float: left;\r\n    width: 100%;\r\n    background: none no-repeat scroll 0 center #F4F4F4;\r\n    -moz-border-radius: 7px;\r\n    border-radius: 7px;\r\n    font-size: 12px;\r\n    text-align: left;\r\n    color: #333333;\r\n    font-family: Arial,Helvetica,sans-serif;\r\n    font-style: normal;\r\n    font-variant: normal;\r\n    margin-top: 10px;\r\n    padding-bottom: 25px;\r\n}\r\n\r\n#kbCategoriesWrapper {\r\n    background-color: var(--surface-page);\r\n    margin: 5px 10px 10px 10px;\r\n    -moz-border-radius: 4px;\r\n    border-radius: 4px;\r\n    float: left;\r\n    padding-bottom: 15px;\r\n}\r\n    \r\n.kbCategoriesItem {\r\n    width: 370px;\r\n    float: left;\r\n    border-radius: 5px 5px 5px 5px;\r\n    box-shadow: var(--shadow-card);\r\n    background: var(--surface-tertiary);\r\n    margin-right: 15px;\r\n    margin-top: 10px;\r\n    padding-bottom: 7px;\r\n}\r\n    \r\n.kbCategoriesItem a {\r\n    text-decoration: none;\r\n    margin: 5px;\r\n}\r\n    \r\n.kbCategoriesTitle {\r\n    border-bottom: 1px solid #F2F2F2;\r\n    border-color: var(--surface-muted-modal);\r\n    color: #ffffff;\r\n    font-size: 14px;\r\n    margin: 0px 0px 10px 0px;\r\n    min-width: 300px;\r\n    padding-bottom: 5px;\r\n    padding-top: 5px;\r\n}\r\n    \r\n.kbCategoriesTitle a span:first-child {\r\n    font-weight: bold;\r\n}\r\n        \r\n.kbCategoriesItem table tr td a:hover {\r\n    text-decoration: underline;\r\n}\r\n        \r\n.kbPost, .kbPostB  \r\n{\r\n    overflow: hidden;\r\n    position: relative;\r\n    float: left;\r\n    padding-top: 3px;\r\n    width: 325px;\r\n    cursor: pointer;\r\n}\r\n        \r\n.kbPost {\r\n    background: url(\"");

            // No separator is added between prefix and image path, so the prefix must end where a
            // path segment can follow; a prefix of "/app/" yields url("/app/images/file.gif").
            @__w.Write(LS.General.PathPrefix());

            // Closes the .kbPost url with file.gif at offset 8px 12px, then opens the url of the
            // .kbCategoriesItem .kbPost rule.
            @__w.Write("images/file.gif\") no-repeat scroll 8px 12px transparent;\r\n    padding-left: 25px;\r\n    margin-left: 10px;\r\n    padding-bottom: 10px;\r\n}\r\n\r\n.kbCategoriesItem .kbPost {\r\n    background: url(\"");

            // Inside a category item the more specific selector wins, moving the same icon down
            // from 12px to 17px.
            @__w.Write(LS.General.PathPrefix());

            @__w.Write("images/file.gif\") no-repeat scroll 8px 17px transparent;\r\n}\r\n        \r\n.kbPostB\r\n{\r\n    background: url(\"");

            @__w.Write(LS.General.PathPrefix());

            // Within this rule the later background-position-x and -y declarations override the
            // shorthand offsets, so browsers supporting them place fileBigger.gif at 11px 13px
            // instead of 10px 15px; the rest of the stylesheet needs no prefix and is written in
            // one piece.
            @__w.Write("images/fileBigger.gif\") no-repeat scroll 10px 15px transparent;\r\n    background-position-x: 11px;\r\n    background-position-y: 13px;\r\n    padding-left: 40px;\r\n    background-color: var(--surface-tertiary);\r\n}\r\n        \r\n.kbPostB, .kbPost \r\n{\r\n    border: solid 1px #ddd;\r\n    border-radius: 3px;\r\n    overflow: hidden;\r\n    padding-top: 10px;\r\n    margin-right: 15px;\r\n    margin-bottom: 15px;\r\n    border-color: var(--border-muted);\r\n}\r\n        \r\n.kbPostB p \r\n{\r\n    color: grey;\r\n    float: left;\r\n    margin-left: 25px;\r\n}\r\n        \r\n#kbtitle a:hover \r\n{\r\n    text-decoration: none;   \r\n}\r\n        \r\n.kblink \r\n{\r\n    white-space: pre-wrap;  \r\n    word-wrap: break-word;\r\n    white-space: normal;\r\n    display: block;\r\n}\r\n        \r\n#kbcategoriesleft tr \r\n{\r\n    cursor: pointer;   \r\n}\r\n        \r\n#kbcategoriesleft tr:hover\r\n{\r\n    background-color: var(--surface-sunken-alt);\r\n    color: var(--text-secondary);\r\n}\r\n        \r\n#kbcategoriesleft tr.active\r\n{\r\n    background-color: var(--surface-neutral);   \r\n    color: white;\r\n    font-weight: bold;\r\n}\r\n        \r\n.catlink\r\n{\r\n    color: #ffffff!important;\r\n}\r\n.catlink:hover \r\n{\r\n    color: #eee!important;   \r\n}\r\n        \r\n#kbheader \r\n{\r\n    line-height: 25px;\r\n    padding:5px 15px;\r\n    margin: -1px -1px 0px -1px;\r\n    border: solid 1px #ccc;\r\n    border-top: none;\r\n    border-color: var(--border-input);\r\n    background-color: var(--surface-header);\r\n}\r\n#kbcontainer \r\n{\r\n    background-color: var(--surface-tertiary);\r\n    border: solid 1px #ccc;\r\n    border-radius: 2px;\r\n    border-color: var(--border-input);\r\n}\r\n.datasplitter \r\n{\r\n    width: 935px;\r\n    border: 0;\r\n    height: 1px;\r\n    background-image: -webkit-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,0.05));\r\n    background-image: -moz-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,00.05));\r\n    background-image: -o-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,0.05));\r\n    float: left;       \r\n}\r\n.kbPostB:hover, .kbPost:hover\r\n{\r\n    box-shadow: var(--shadow-card-sm);\r\n}\r\n#ticketfiles div \r\n{\r\n    background-color: var(--surface-accent-alt);\r\n    border: 1px solid #b1c6f5;\r\n    border-radius: 3px;\r\n    color: #000000;\r\n    float: left;\r\n    font-family: Arial,Helvetica,sans-serif;\r\n    font-size: 12px;\r\n    height: 20px;\r\n    margin-bottom: 4px;\r\n    margin-left: 6px;\r\n    margin-top: 4px;\r\n    padding: 2px 4px 0 3px;\r\n}\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base set-up runs first, then the control tree is built on this same instance,
            // and only after that are the stored file dependencies attached.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.css_knowledgebase_css_aspx.@__fileDependencies);
            // Request validation is disabled for this page, so input checks are not applied when
            // it handles a request.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, the same for every instance of this page type.
            return 369184611;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Adds nothing to the base handling; the whole request, including the render delegate,
            // runs inside the base pipeline.
            base.ProcessRequest(context);
        }
    }
}
