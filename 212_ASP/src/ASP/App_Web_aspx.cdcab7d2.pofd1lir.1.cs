/*
 * Renders a static preview of a helpdesk header bar, styled from the first row of the inherited
 * hdheader rows and the inherited hdlogo value. The constructor sets up file dependencies once per
 * type, in shared static fields. On each request, FrameworkInitialize builds the control tree,
 * which points rendering at a single method. That method writes CSS, a jQuery hover script and
 * header markup, filling every colour, font and flag from hdheader row 0. A random number supplies
 * the sample user name and ticket count, so the preview changes between loads.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///configuration_helpdesklook_headerexample_aspx 的类。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_helpdesklook_headerexample_aspx : global::configuration_HelpdeskLook_HeaderExample, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so the dependency setup in the constructor runs on the first instance only;
        /// later instances skip it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Shared by all instances and read in FrameworkInitialize, so the first constructor call
        /// must fill it before any page is initialized.
        /// </summary>
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdesklook_headerexample_aspx() {
            // Set on every instance, unlike the dependency list below, because it is instance
            // state.
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskLook/HeaderExample.aspx";
            if ((configuration_helpdesklook_headerexample_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/configuration/HelpdeskLook/HeaderExample.aspx";
                dependencies[1] = "~/configuration/HelpdeskLook/HeaderExample.aspx.cs";
                // Converts the two app-relative paths (markup and code-behind) into the form that
                // AddWrappedFileDependencies accepts later.
                configuration_helpdesklook_headerexample_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                configuration_helpdesklook_headerexample_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Configures the page itself rather than adding child controls: all output comes from the
        /// render delegate registered at the end.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(configuration_helpdesklook_headerexample_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are both off, since the preview posts nothing back
            // and has no server controls to validate.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Runs culture setup before the render delegate is attached, so rendering uses the
            // culture settings chosen here.
            this.InitializeCulture();
            // Replaces normal child-control rendering with __Render__control1; whatever that
            // method writes is the whole page body.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the page in one pass, alternating literal markup with values from hdheader row 0.
        /// Values in CSS, script and attributes go through HtmlEncode, while path prefixes, hdlogo
        /// and numbers are written as they are.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<style type=\"text/css\">\r\n    ");
            
   // The row-count check covers only the #examplebar background block; the later writes read row 0
   // directly.
   if (hdheader.Rows.Count > 0) 
   {
       // bool.Parse accepts only "True" or "False" (case-insensitive, surrounding whitespace
       // allowed) and throws FormatException on any other text. A false singlebg selects the
       // gradient branch; true selects the single colour.
       if (!(bool.Parse(hdheader.Rows[0]["singlebg"].ToString())))
       {
            
            // Gradient branch: colorgradient1 is written twice, first as a plain background-color
            // fallback and then as the start of the top-to-bottom gradient that ends at
            // colorgradient2.
            __w.Write("\r\n            #examplebar\r\n            {\r\n                background-color: ");
            
                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
            
            __w.Write(";\r\n                background-image: linear-gradient(to bottom, ");
            
                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
            
            __w.Write(", ");
            
                                                                                                          __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
            
            __w.Write(");\r\n            }\r\n        ");
            
       } 
       else 
       {
            
            // Single-colour branch: only colorbg is used, and the gradient columns are ignored.
            __w.Write("\r\n            #examplebar\r\n            {\r\n                background-color: ");
            
                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorbg"]));
            
            __w.Write(";\r\n            }\r\n        ");
            
       }
    } 
    
            __w.Write("\r\n    \r\n    #examplebar > div:first-child \r\n    {\r\n        height: 76px;\r\n    }\r\n    \r\n    #hdlogo\r\n    { \r\n        max-height: 70px;\r\n        padding-left: 3px;\r\n        padding-top: 3px;\r\n    }\r\n    \r\n    #hdtitle\r\n    { \r\n        color: ");
            
                                // The title colour and font are set here in CSS and written again
                                // inline on the #hdtitle link further down.
                                __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));
            
            __w.Write(";\r\n        font-size: 24px;\r\n        float: left;\r\n        margin-left: 10px;\r\n        margin-top: 20px;\r\n        text-shadow: ");
            
                                                          // A true nameshadow gives a fixed grey shadow offset
                                                          // 2px right and 1px down; false writes an empty
                                                          // value, so the rule reads "text-shadow: ;".
                                                          __w.Write(System.Web.HttpUtility.HtmlEncode(bool.Parse(hdheader.Rows[0]["nameshadow"].ToString()) ? "2px 1px #888888" : ""));
            
            __w.Write(";\r\n        font-family: ");
            
                                  __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["font"]));
            
            __w.Write(";\r\n    }\r\n\r\n    #userdetails\r\n    { \r\n        color: inherit;\r\n    }\r\n    \r\n    #hdtitle:hover \r\n    {\r\n        text-decoration: none;   \r\n    }\r\n    \r\n    #headertabs \r\n    {\r\n        float: left; \r\n        width: 100%;  \r\n        margin-top: 10px;\r\n    }\r\n    \r\n    #headertabs ul \r\n    {\r\n        float: left;\r\n        list-style: none;  \r\n        margin-top: -5px;\r\n        padding-left: 0px;\r\n    }\r\n    \r\n    #headertabs ul li\r\n    {\r\n        float: left;\r\n        font-size: 12px;\r\n        padding: 5px 10px;\r\n        border-radius: 5px 5px 0px 0px;\r\n        border-bottom: none;\r\n    }\r\n\r\n    #headertabs ul li \r\n    {\r\n        cursor: pointer;\r\n        margin-right: 1px;\r\n    }\r\n    \r\n    #fastactions \r\n    {\r\n        width: 100%;\r\n        background-color: ");
            
                                 __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["selectedtabcolor"]));
            
            // Starts the client script. Delegated jQuery handlers on document also reach tabs with
            // class selectabletab that are added later; they swap between the selected and normal
            // tab colours.
            __w.Write(";\r\n        height: 2px;\r\n        float: left;\r\n        margin-top: -12px;\r\n    }\r\n    \r\n    .selectabletab:hover \r\n    {\r\n        text-decoration: underline;\r\n    }\r\n    #udetex \r\n    {\r\n        margin-left: 5px;\r\n        margin-top: -5px; \r\n        float: left; \r\n        padding: 2px 7px; \r\n        background: #535353;\r\n        border-color: #333333;\r\n        text-shadow: none; \r\n    }\r\n    #udetex span {\r\n        color: #98BCDA;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).on(\'mouseover\', \'.selectabletab\', function () {\r\n        $(this).css(\'background-color\', \'");
            
                                      __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["selectedtabcolor"]));
            
            __w.Write("\');\r\n        $(this).css(\'color\', \'");
            
                               __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["selectedtabtext"]));
            
            // Mouseout restores tabcolor and tabtext, the same values written inline on each
            // selectable tab below, so hovering off leaves the tab as it first rendered.
            __w.Write("\');\r\n    });\r\n    $(document).on(\'mouseout\', \'.selectabletab\', function () {\r\n        $(this).css(\'background-color\', \'");
            
                                      __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["tabcolor"]));
            
            __w.Write("\');\r\n        $(this).css(\'color\', \'");
            
                               __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["tabtext"]));
            
            // The click handler on #userdetails cancels its default action, so a click there does
            // not navigate.
            __w.Write("\');\r\n    });\r\n    $(document).on(\'click\', \'#userdetails\', function (e) { e.preventDefault(); });\r\n</script>\r\n<div id=\"examplebar\" style=\"background-repeat: repeat-x; height: 108px;\">\r\n\r\n    <div class=\"hidem\" style=\"float:left;\">\r\n        ");
            
   // The logo link and image are written only when hdlogo is not empty; otherwise the left block
   // holds at most the title.
   if (hdlogo != "") { 
            
            __w.Write("\r\n            <a style=\"float: left;\" href=\"");
            
                                   __w.Write(LS.General.PathPrefix());
            
            __w.Write("helpdesk/\">\r\n            <img id=\"hdlogo\" border=\"0\" src=\"");
            
                                               __w.Write(LS.General.PathPrefix());
            
            __w.Write("helpdesk/logo/");
            
                                                          __w.Write(hdlogo);
            
            // The tt query value is random from 0 to 99999, so repeated renders usually request a
            // different image URL and show a replaced logo rather than an older one.
            __w.Write("?tt=");
            
                                           __w.Write(new System.Random().Next(0, 100000));
            
            __w.Write("\" alt=\"\" style=\"max-height: 70px; padding-left: 3px; padding-top: 3px;\">\r\n        </a>\r\n        ");
            
   } 
   // Same bool.Parse rule as singlebg: showname must read "True" or "False", and only true writes
   // the title link.
   if (bool.Parse(hdheader.Rows[0]["showname"].ToString())) { 
            
            __w.Write("\r\n            <a id=\"hdtitle\" href=\"");
            
                                      __w.Write(LS.General.PathPrefix());
            
            __w.Write("helpdesk/\" style=\"color: ");
            
                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));
            
            __w.Write("; font-size: 24px; float: left; margin-left: 10px; margin-top: 20px; font-family: ");
            
                                                                                                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["font"]));
            
            __w.Write(";\">");
            
                                                                                                                                                                               __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["name"]));
            
            __w.Write("</a>\r\n        ");
            
   } 
    
            __w.Write("\r\n    </div>\r\n\r\n    ");
            
        // Random integer from 0 to 99 inclusive. It picks the sample user name and is also shown
        // as the "All tickets" count.
        int num = new System.Random().Next(0, 100);
    
            __w.Write("\r\n    <div style=\"float:right;padding-top:6px;padding-right:5px;\">\r\n        <img src=\"");
            
                              __w.Write(LS.General.PathPrefix());
            
            // Empty user and domain query values ask Thumbnail.aspx for an avatar with no specific
            // user, at 22 pixels.
            __w.Write("Thumbnail.aspx?user=&domain=&size=22\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\">\r\n        <div style=\"float:left;margin-left:4px;padding-top:6px;\">\r\n        <span style=\"color: ");
            
                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));
            
            __w.Write(";\">\r\n            <b>\r\n                ");
            
                  // Chooses one of six fixed sample names by range: below 16, 16–31, 32–47, 48–64,
                  // 65–82, and 83–99. For example, num = 40 fails the first two tests and passes
                  // num < 48, giving the third name.
                  __w.Write(num < 16 ? "John Doe" : (num < 32 ? "Someone Someoneson" : (num < 48 ? "Jane Doe" : (num < 65 ? "Random Person" : (num < 83 ? "Helpdesk User Y" : "Helpdesk User X")))));
            
            __w.Write("\r\n            </b>\r\n        </span>\r\n        <a id=\"udetex\" class=\"btn\" href=\"#\" style=\"float: right;\"><img width=\"18\" height=\"18\" alt=\"\" src=\"");
            
                                                                                          __w.Write(LS.General.PathPrefix());
            
            // The gear button has href "#", so it does nothing beyond the page fragment link.
            __w.Write("images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE;</span></a>\r\n        </div>\r\n    </div>\r\n\r\n    <div id=\"headertabs\">\r\n        <ul>\r\n            <li class=\"selectabletab\" style=\"color: ");
            
                                                      // The three selectable tabs start inline with
                                                      // tabtext/tabcolor, matching the mouseout handler,
                                                      // so hover effects are the only state change.
                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["tabtext"]));
            
            __w.Write("; background-color: ");
            
                                                                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["tabcolor"]));
            
            __w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");
            
                                  __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/widget.png\" width=\"16\" height=\"16\"/>&nbsp;Dashboard</li>\r\n            <li class=\"selectabletab\" style=\"color: ");
            
                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["tabtext"]));
            
            __w.Write("; background-color: ");
            
                                                                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["tabcolor"]));
            
            __w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");
            
                                  __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/cards-stack.png\" width=\"16\" height=\"16\"/>&nbsp;Knowledgebase</li>\r\n            <li class=\"selectabletab\" style=\"color: ");
            
                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["tabtext"]));
            
            __w.Write("; background-color: ");
            
                                                                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["tabcolor"]));
            
            __w.Write(";\"><img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            
                                                       __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/book-open-bookmark.png\" width=\"16\" height=\"16\">&nbsp;All tickets&nbsp;(");
            
                                                                                                                                             // Writes the same num used for the name, so a given
                                                                                                                                             // load shows a matching name and count.
                                                                                                                                             __w.Write(num);
            
            // The last tab has no selectabletab class. It keeps the selected colours and is not
            // affected by the hover handlers.
            __w.Write(")</li>\r\n            <li style=\"background-color: ");
            
                                     __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["selectedtabcolor"]));
            
            __w.Write("; color: ");
            
                                                                                               __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["selectedtabtext"]));
            
            __w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");
            
                                                       __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/startnew16.png\" width=\"16\" height=\"16\"/>&nbsp;New ticket</li>\r\n        </ul>\r\n    </div>\r\n\r\n    <div id=\"fastactions\"></div>\r\n\r\n</div>\r\n");
        }
        
        /// <summary>
        /// Runs base initialization first, then builds the tree and registers dependencies. Request
        /// validation is enabled last, so it applies to request collections read after this point.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Adds the shared dependency object to this instance. It relies on the constructor
            // having filled __fileDependencies earlier.
            this.AddWrappedFileDependencies(configuration_helpdesklook_headerexample_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant type hash that the page framework uses to identify this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1962993123;
        }
        
        /// <summary>
        /// Only forwards to the base handler; the request pipeline reaches the page through the
        /// IHttpHandler entry point.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
