/*
 * Renders a live preview of the helpdesk header as a CSS block, a small jQuery script and a mock
 * header bar, all written directly to the response by one render method. The colours, font, name
 * and display flags come from the first row of the inherited hdheader table, and the logo file
 * name comes from hdlogo. The constructor records the page's file dependencies once per type.
 * FrameworkInitialize then builds the control tree and hooks the render delegate, and that
 * delegate reads hdheader while it writes the output. The user name and ticket count shown in the
 * preview are picked at random on each render.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    /// <summary>
    /// The page class adds construction, control-tree setup and rendering on top of
    /// configuration_HelpdeskLook_HeaderExample, which supplies hdheader and hdlogo.
    /// </summary>
    public class configuration_helpdesklook_headerexample_aspx : global::configuration_HelpdeskLook_HeaderExample, System.Web.IHttpHandler {
        
        /// <summary>
        /// This static flag is shared by all instances and is set after the first constructor run,
        /// so the dependency list is built only once and later instances reuse it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built from the .aspx and its code-behind paths, and is
        /// attached to every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdesklook_headerexample_aspx() {
            string[] dependencies;
            // The virtual path is set on every instance, before the once-per-type check, because
            // each page object needs its own value.
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskLook/HeaderExample.aspx";
            if ((global::ASP.configuration_helpdesklook_headerexample_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/HelpdeskLook/HeaderExample.aspx";
                dependencies[1] = "~/configuration/HelpdeskLook/HeaderExample.aspx.cs";
                // The .aspx and .aspx.cs paths are wrapped together so that a change to either
                // file is tracked as a dependency of this page.
                global::ASP.configuration_helpdesklook_headerexample_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_helpdesklook_headerexample_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_helpdesklook_headerexample_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The page has no child controls, so all markup comes from __Render__control1 through
            // this delegate.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole preview in document order and reads each setting from hdheader.Rows[0].
        /// Every colour passes through SafeCssColor, and the font through SafeCssFontFamily, before
        /// HtmlEncode, both in the CSS rules and in the inline style and script values.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<style type=\"text/css\">\r\n    ");
            // The #examplebar background rule is written only when the table has at least one row.
            // Otherwise the bar falls back to whatever styling the surrounding page gives it.
            if (hdheader.Rows.Count > 0) {
                // bool.Parse accepts "True" or "False" in any letter case and throws
                // FormatException for anything else, empty text included. A singlebg of "False"
                // takes this gradient branch.
                if (!bool.Parse(hdheader.Rows[0]["singlebg"].ToString())) {
                    // colorgradient1 is written twice: once as a plain background-color for
                    // browsers without linear-gradient support, and once as the top stop of the
                    // top-to-bottom gradient, which ends at colorgradient2.
                    @__w.Write("\r\n            #examplebar\r\n            {\r\n                background-color: ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["colorgradient1"].ToString())));
                    @__w.Write(";\r\n                background-image: linear-gradient(to bottom, ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["colorgradient1"].ToString())));
                    @__w.Write(", ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["colorgradient2"].ToString())));
                    @__w.Write(");\r\n            }\r\n        ");
                }
                else {
                    // When singlebg is true, only the flat colorbg is used and the gradient
                    // columns are ignored.
                    @__w.Write("\r\n            #examplebar\r\n            {\r\n                background-color: ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["colorbg"].ToString())));
                    @__w.Write(";\r\n            }\r\n        ");
                }
            }
            @__w.Write("\r\n    \r\n    #examplebar > div:first-child \r\n    {\r\n        height: 76px;\r\n    }\r\n    \r\n    #hdlogo\r\n    { \r\n        max-height: 70px;\r\n        padding-left: 3px;\r\n        padding-top: 3px;\r\n    }\r\n    \r\n    #hdtitle\r\n    { \r\n        color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["colortext"].ToString())));
            @__w.Write(";\r\n        font-size: 24px;\r\n        float: left;\r\n        margin-left: 10px;\r\n        margin-top: 20px;\r\n        text-shadow: ");
            // When nameshadow is true the title gets a grey 2px by 1px shadow. When it is false an
            // empty value is written, which yields "text-shadow: ;", and browsers drop that
            // declaration.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(bool.Parse(hdheader.Rows[0]["nameshadow"].ToString()) ? "2px 1px #888888" : ""));
            @__w.Write(";\r\n        font-family: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssFontFamily(hdheader.Rows[0]["font"].ToString())));
            @__w.Write(";\r\n    }\r\n\r\n    #userdetails\r\n    { \r\n        color: inherit;\r\n    }\r\n    \r\n    #hdtitle:hover \r\n    {\r\n        text-decoration: none;   \r\n    }\r\n    \r\n    #headertabs \r\n    {\r\n        float: left; \r\n        width: 100%;  \r\n        margin-top: 10px;\r\n    }\r\n    \r\n    #headertabs ul \r\n    {\r\n        float: left;\r\n        list-style: none;  \r\n        margin-top: -5px;\r\n        padding-left: 0px;\r\n    }\r\n    \r\n    #headertabs ul li\r\n    {\r\n        float: left;\r\n        font-size: 12px;\r\n        padding: 5px 10px;\r\n        border-radius: 5px 5px 0px 0px;\r\n        border-bottom: none;\r\n    }\r\n\r\n    #headertabs ul li \r\n    {\r\n        cursor: pointer;\r\n        margin-right: 1px;\r\n    }\r\n    \r\n    #fastactions \r\n    {\r\n        width: 100%;\r\n        background-color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["selectedtabcolor"].ToString())));
            @__w.Write(";\r\n        height: 2px;\r\n        float: left;\r\n        margin-top: -12px;\r\n    }\r\n    \r\n    .selectabletab:hover \r\n    {\r\n        text-decoration: underline;\r\n    }\r\n    #udetex \r\n    {\r\n        margin-left: 5px;\r\n        margin-top: -5px; \r\n        float: left; \r\n        padding: 2px 7px; \r\n        background: #535353;\r\n        border-color: #333333;\r\n        text-shadow: none; \r\n    }\r\n    #udetex span {\r\n        color: #98BCDA;\r\n    }\r\n</style>\r\n<script nonce=\"");
            // The nonce from ContentSecurityPolicyNonce lets this inline script run under a
            // Content-Security-Policy that allows scripts only with a matching nonce.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // The handlers are delegated from document, so they apply to every .selectabletab
            // element. Mouseover paints a tab in the selected-tab colours and mouseout restores
            // tabcolor and tabtext, which imitates the real header's hover effect. A click on
            // #userdetails is prevented so the preview never navigates.
            @__w.Write("\" type=\"text/javascript\">\r\n    $(document).on(\'mouseover\', \'.selectabletab\', function () {\r\n        $(this).css(\'background-color\', \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["selectedtabcolor"].ToString())));
            @__w.Write("\');\r\n        $(this).css(\'color\', \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["selectedtabtext"].ToString())));
            @__w.Write("\');\r\n    });\r\n    $(document).on(\'mouseout\', \'.selectabletab\', function () {\r\n        $(this).css(\'background-color\', \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["tabcolor"].ToString())));
            @__w.Write("\');\r\n        $(this).css(\'color\', \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["tabtext"].ToString())));
            @__w.Write("\');\r\n    });\r\n    $(document).on(\'click\', \'#userdetails\', function (e) { e.preventDefault(); });\r\n</script>\r\n<div id=\"examplebar\" style=\"background-repeat: repeat-x; height: 108px;\">\r\n\r\n    <div class=\"hidem\" style=\"float:left;\">\r\n        ");
            // The logo link and image are written only when hdlogo is not empty. Otherwise the
            // title, if shown, starts at the left edge.
            if (hdlogo != "") {
                @__w.Write("\r\n            <a style=\"float: left;\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/\">\r\n            <img id=\"hdlogo\" border=\"0\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/logo/");
                @__w.Write(hdlogo);
                @__w.Write("?tt=");
                // Next(0,100000) returns a value from 0 to 99999, so the tt query usually differs
                // between renders and the browser fetches the logo again instead of showing a
                // cached copy.
                @__w.Write(new Random().Next(0,100000));
                @__w.Write("\" alt=\"\" style=\"max-height: 70px; padding-left: 3px; padding-top: 3px;\">\r\n        </a>\r\n        ");
            }

            // The helpdesk name link appears only when showname parses as true. Its colour and
            // font are repeated inline with the same values the #hdtitle rule uses.
            if (bool.Parse(hdheader.Rows[0]["showname"].ToString())) {
                @__w.Write("\r\n            <a id=\"hdtitle\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/\" style=\"color: ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["colortext"].ToString())));
                @__w.Write("; font-size: 24px; float: left; margin-left: 10px; margin-top: 20px; font-family: ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssFontFamily(hdheader.Rows[0]["font"].ToString())));
                @__w.Write(";\">");
                // The name column is passed to the object overload of HtmlEncode, so a non-string
                // value is converted to text before it is encoded.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["name"]));
                @__w.Write("</a>\r\n        ");
            }
            @__w.Write("\r\n    </div>\r\n\r\n    ");

            // One random value from 0 to 99 drives both the sample user label and the "All
            // tickets" count, so the two vary together on each render.
            var ticketscounter = new Random().Next(0,100);

            @__w.Write("\r\n    <div style=\"float:right;padding-top:6px;padding-right:5px;\">\r\n        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The thumbnail is requested with empty user and domain values, so the avatar shown is
            // whatever Thumbnail.aspx returns for no user.
            @__w.Write("Thumbnail.aspx?user=&domain=&size=22\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\">\r\n        <div style=\"float:left;margin-left:4px;padding-top:6px;\">\r\n        <span style=\"color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["colortext"].ToString())));
            @__w.Write(";\">\r\n            <b>\r\n                ");
            // The label is chosen by the first threshold the value falls below: 16, 32, 48, 65 or
            // 83. For example, 50 fails the first three tests and takes the fourth label, and any
            // value from 83 to 99 takes the last.
            @__w.Write(ticketscounter < 16 ? "John Doe" : ticketscounter < 32 ? "Someone Someoneson" : ticketscounter < 48 ? "Jane Doe" : ticketscounter < 65 ? "Random Person" : ticketscounter < 83 ? "Helpdesk User Y" : "Helpdesk User X");
            @__w.Write("\r\n            </b>\r\n        </span>\r\n        <a id=\"udetex\" class=\"btn\" href=\"#\" style=\"float: right;\"><img width=\"18\" height=\"18\" alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The first three tabs use class selectabletab with the normal tab colours, so the
            // hover script applies to them. The final "New ticket" tab has no such class and is
            // painted permanently in the selected colours, so it appears as the active tab.
            @__w.Write("images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE;</span></a>\r\n        </div>\r\n    </div>\r\n\r\n    <div id=\"headertabs\">\r\n        <ul>\r\n            <li class=\"selectabletab\" style=\"color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["tabtext"].ToString())));
            @__w.Write("; background-color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["tabcolor"].ToString())));
            @__w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/widget.png\" width=\"16\" height=\"16\"/>&nbsp;Dashboard</li>\r\n            <li class=\"selectabletab\" style=\"color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["tabtext"].ToString())));
            @__w.Write("; background-color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["tabcolor"].ToString())));
            @__w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/cards-stack.png\" width=\"16\" height=\"16\"/>&nbsp;Knowledgebase</li>\r\n            <li class=\"selectabletab\" style=\"color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["tabtext"].ToString())));
            @__w.Write("; background-color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["tabcolor"].ToString())));
            @__w.Write(";\"><img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/book-open-bookmark.png\" width=\"16\" height=\"16\">&nbsp;All tickets&nbsp;(");
            // The same random value written here also picked the user label above, so it lies
            // between 0 and 99.
            @__w.Write(ticketscounter);
            @__w.Write(")</li>\r\n            <li style=\"background-color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["selectedtabcolor"].ToString())));
            @__w.Write("; color: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(hdheader.Rows[0]["selectedtabtext"].ToString())));
            @__w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/startnew16.png\" width=\"16\" height=\"16\"/>&nbsp;New ticket</li>\r\n        </ul>\r\n    </div>\r\n\r\n    <div id=\"fastactions\"></div>\r\n\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The order matters here. The base setup runs first, then the render delegate is
            // attached and the dependencies are added, and ValidateInput comes last so that
            // request validation applies to later reads of the Request collections.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_helpdesklook_headerexample_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // This constant is a fixed per-type value that the page framework uses to match this
            // page type, for example when view state is checked.
            return -78827423;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // The request is handed unchanged to the base page's processing pipeline.
            base.ProcessRequest(context);
        }
    }
}
