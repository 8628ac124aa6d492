/*
 * Builds the helpdesk client master page as a control tree and writes its markup.
 * FrameworkInitialize calls __BuildControlTree, which adds a head control (a Content-Type meta
 * tag, a placeholder that writes the stylesheet and script tags, and the HeadContent placeholder)
 * and a body control (a server form around the MainContent placeholder). Each container gets a
 * render delegate that mixes literal HTML with values from the current user, the hdheader and
 * hdSettings tables, and Application and Session state. Delegates render children by index, so the
 * order in which the build methods add children fixes what Controls[0], [1] and [2] mean. Content
 * pages supply templates through ContentTemplates, which the build methods instantiate into the
 * matching placeholders.
 */
using System.Collections.Generic;
using System.Data;

namespace ASP
{
    
    
    /// <summary>
    /// helpdesk_client_master class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class helpdesk_client_master : global::helpdesk_Client
    {
        
        #region Fields
        /// <summary>
        /// Holds the content page's template for the HeadContent placeholder.
        /// __BuildControlHeadContent overwrites it from ContentTemplates when that collection
        /// exists. While it is null, the placeholder is left with no children.
        /// </summary>
        private System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Holds the content page's template for the MainContent placeholder and is filled the same
        /// way, by __BuildControlMainContent. While it is null, the form renders an empty
        /// MainContent.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MainContent;
        
        /// <summary>
        /// Static, so one value is shared by every instance in the application domain. The first
        /// constructor call sets it to true, and later calls leave it at true.
        /// </summary>
        private static bool __initialized;
        #endregion
        #region Construction
        [System.Diagnostics.DebuggerNonUserCode()]
        public helpdesk_client_master()
        {
            // Ties this class to the master file's application-relative path. The framework uses
            // this path to resolve relative references made by the master.
            this.AppRelativeVirtualPath = "~/helpdesk/Client.master";
            if ((helpdesk_client_master.@__initialized == false))
            {
                helpdesk_client_master.@__initialized = true;
            }
            // Content controls on a content page can only target placeholders named in this list.
            // The lower-case entries correspond to the IDs HeadContent and MainContent assigned in
            // the build methods, so renaming a placeholder means changing both places.
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
        }
        #endregion
        #region Properties
        /// <summary>
        /// TemplateContainer names MasterPage as the naming container for the template.
        /// TemplateInstance.Single tells the framework the template is instantiated once, so
        /// controls inside it can be exposed as page members.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent
        {
            get
            {
                return this.__Template_HeadContent;
            }
            set
            {
                this.__Template_HeadContent = value;
            }
        }
        
        /// <summary>
        /// Same contract as Template_HeadContent, for the MainContent placeholder inside the server
        /// form.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent
        {
            get
            {
                return this.__Template_MainContent;
            }
            set
            {
                this.__Template_MainContent = value;
            }
        }
        #endregion
        #region Control Tree Construction
        
        /// <summary>
        /// Builds the head's first child, at index 0, which __RenderHead1 renders first. http-equiv
        /// is set through IAttributeAccessor as a plain attribute. Content supplies the charset, so
        /// the tag renders as http-equiv Content-Type with content text/html; charset=utf-8.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            }
            #line 1 ".\\helpdesk\\Client.master"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            
            #line default
            #line hidden

            @__ctrl.Content = "text/html; charset=utf-8";

            return @__ctrl;

        }
        

        /// <summary>
        /// Builds the head's second child, at index 1. It is an empty PlaceHolder whose whole
        /// output comes from the render delegate attached below, so the long list of link and
        /// script tags exists only in __Render__control3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.PlaceHolder @__BuildControl__control3() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.PlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.PlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            }
            // With a render delegate set, the placeholder skips its normal child rendering and
            // calls __Render__control3 instead. Removing this line would make the placeholder
            // render nothing.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control3));

            return @__ctrl;

        }
        

        /// <summary>
        /// Writes the favicon link, then the stylesheets, then the script tags, each URL starting
        /// with LS.General.PathPrefix(). Many URLs append GetWebversion(false) after a question
        /// mark. Some also append "dark" straight after it with no separator: with version string v
        /// and dark mode on, the style href ends in css/style.aspx?vdark; with dark mode off it
        /// ends in ?v. Tag order is the load order in the browser.
        /// </summary>
        private void @__Render__control3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
@__w.Write("\r\n        <link rel=\"shortcut icon\" href=\"");

            #line 8 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("favicon.ico\" type=\"image/x-icon\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            #line 9 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("css/style.aspx?");

            #line 9 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden

            #line 9 ".\\helpdesk\\Client.master"
// The dark suffix is the literal "dark" or nothing. HtmlEncode leaves both unchanged, so the style
// URL only ever differs by the presence of that word.
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));

            #line default
            #line hidden
@__w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            #line 10 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("css/miletra/jquery-ui-1.14.1.custom.css?");

            #line 10 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden

            #line 10 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));

            #line default
            #line hidden
@__w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            #line 11 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("cleditor/jquery.cleditor.css\" /> \r\n        <link href=\"");

            #line 12 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("css/jquery-ui-timepicker-addon-1.6.3.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n        <link href=\"");

            #line 13 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("css/slimselect.min-1.27.1.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n        <link href=\"");

            #line 14 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("css/tableMultiselect.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            #line 15 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("css/design-tokens.css.aspx?");

            #line 15 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden


            #line 15 ".\\helpdesk\\Client.master"
// Closes the design-tokens stylesheet href. Unlike style.aspx and the jQuery UI sheet, this URL
// carries only the version string and no dark suffix.
__w.Write("\" />\r\n        <script src=\"");

            #line 16 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/enums.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 17 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
// jQuery is loaded here, before jquery.browser, cleditor, MultiFile, jQuery UI, validate, form,
// the timepicker, numeric and dateFormat scripts below. Those are jQuery plugins that need $
// defined when they load, so moving this tag later would break them.
@__w.Write("js/jquery.min.js?");

            #line 17 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");

            #line 18 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/jquery.browser.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 19 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("cleditor/jquery.cleditor.min.js.aspx?");

            #line 19 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\" ></script>\r\n        <script src=\"");

            #line 20 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 21 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/jquery.MultiFile.js.aspx?");

            #line 21 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 22 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/visibility.fallback.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 23 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/visibility.core.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 24 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/visibility.timers.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 25 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/miletra.js.aspx?");

            #line 25 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden


            #line 25 ".\\helpdesk\\Client.master"
// This script's query string carries version, dark suffix, language and date format. For example,
// with version v, dark mode on and a date format f, the URL ends
// ?vdark&lang=<number>&dateformat=f.
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));

            #line default
            #line hidden
@__w.Write("&lang=");

            #line 25 ".\\helpdesk\\Client.master"
// Lang is cast to int, so the enum's numeric value goes into the URL, not its name.
__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.User.Current().Lang));

            #line default
            #line hidden
@__w.Write("&dateformat=");

            #line 25 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");

            #line 26 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
// jQuery UI must come after jquery.min.js above. The timepicker add-on loaded further down depends
// on both.
@__w.Write("js/jquery-ui.min.js?");

            #line 26 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");

            #line 27 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/dataTables-1.11.5.js?");

            #line 27 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");

            #line 28 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/jquery.validate.js.aspx?");

            #line 28 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");

            #line 29 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/jquery.form.min.js?");

            #line 29 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 30 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/jquery-ui-timepicker-addon-1.6.3.js.aspx?");

            #line 30 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 31 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/jquery.numeric.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 32 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/TabsV.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 33 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/moment.min.js?");

            #line 33 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 34 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/dateFormat.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 35 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/jquery.dateFormat.js\" type=\"text/javascript\"></script>\r\n        <script type=\"text/javascript\" src=\"");

            #line 36 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/slimselect.min-1.27.1.js\"></script>\r\n        <script src=\"");

            #line 37 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/Validate-additional-methods-v6.js?");

            #line 37 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 38 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/MenuNotifications.js.aspx?");

            #line 38 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\"></script>\n        <script type=\"text/javascript\" src=\"");

            #line 39 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/Chart.min.js?");

            #line 39 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");

            #line 40 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/chartjs-plugin-datalabels.js?");

            #line 40 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");

            #line 41 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/chartjs-plugin-legend.js?");

            #line 41 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\"></script>\n        <script type=\"text/javascript\" src=\"");

            #line 42 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/chartjs-helpers.js?");

            #line 42 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\"></script>\n        <script type=\"text/javascript\" src=\"");

            #line 43 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/chartjs-chart-treemap.min.js?");

            #line 43 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
// Ends the block with a newline and indentation only. The next head content comes from the
// HeadContent placeholder rendered later by __RenderHead1.
@__w.Write("\"></script>\r\n    ");
}

        /// <summary>
        /// Creates the HeadContent placeholder and stores it in this.HeadContent so code on the
        /// page can reach it by that member. It then pulls the content page's template from
        /// ContentTemplates under the key HeadContent and instantiates it inside the placeholder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }

            #line 44 ".\\helpdesk\\Client.master"
this.HeadContent = @__ctrl;

            #line default
            #line hidden

            #line 44 ".\\helpdesk\\Client.master"
@__ctrl.ID = "HeadContent";

            #line default
            #line hidden

            #line 44 ".\\helpdesk\\Client.master"

            // ContentTemplates is null when no content page has supplied templates. The field then
            // keeps whatever was last assigned through the Template_HeadContent setter.
            if ((this.ContentTemplates != null)) {
                this.@__Template_HeadContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            // Instantiating only when a template exists means a content page without a HeadContent
            // section leaves the placeholder empty rather than failing.
            if ((this.@__Template_HeadContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.@__Template_HeadContent);
            }

            #line default
            #line hidden
            return @__ctrl;

        }
        

        /// <summary>
        /// Builds the head element with the tag name head and ID Head1. Children are added in a
        /// fixed order: the meta tag at index 0, the link and script placeholder at 1, and the
        /// HeadContent placeholder at 2. __RenderHead1 addresses them by those indexes, so
        /// inserting or reordering children here means updating every Controls[i] call in that
        /// delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");

            #line 6 ".\\helpdesk\\Client.master"
this.Head1 = @__ctrl;

            #line default
            #line hidden

            #line 6 ".\\helpdesk\\Client.master"
@__ctrl.ID = "Head1";

            #line default
            #line hidden

            #line 7 ".\\helpdesk\\Client.master"
                // Index 0 of the head's children.
                System.Web.UI.HtmlControls.HtmlMeta __ctrl1 = @__BuildControl__control2();

            #line default
            #line hidden


            #line 7 ".\\helpdesk\\Client.master"
((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);

            #line default
            #line hidden


            #line 8 ".\\helpdesk\\Client.master"
                // Index 1 of the head's children.
                System.Web.UI.WebControls.PlaceHolder __ctrl2 = @__BuildControl__control3();

            #line default
            #line hidden


            #line 8 ".\\helpdesk\\Client.master"
((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);

            #line default
            #line hidden


            #line 44 ".\\helpdesk\\Client.master"
                // Index 2 of the head's children. __RenderHead1 renders it after the inline script
                // block and before the master's own stylesheet.
                System.Web.UI.WebControls.ContentPlaceHolder __ctrl3 = @__BuildControlHeadContent();

            #line default
            #line hidden


            #line 44 ".\\helpdesk\\Client.master"
((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl3);

            #line default
            #line hidden

            #line 6 ".\\helpdesk\\Client.master"
// The head element still writes its own head tags. This delegate replaces only the inner
// rendering, so children appear exactly where __RenderHead1 calls RenderControl on them.
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHead1));

            #line default
            #line hidden
            return @__ctrl;

        }
        

        /// <summary>
        /// Renders the head in a fixed order: the meta tag, the shared links and scripts, an inline
        /// script setting window.dateFormat and window.maxFileSize, and the content page's
        /// HeadContent. Then come the master's stylesheet, an optional custom header style block,
        /// and the master's script with user parameters. Last is an inline script with a ready
        /// handler for the banner, optional keyboard shortcuts, and a notificationsInit function.
        /// </summary>
        private void @__RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

            #line 6 ".\\helpdesk\\Client.master"
      parameterContainer.Controls[0].RenderControl(@__w);

            #line default
            #line hidden

            #line 6 ".\\helpdesk\\Client.master"
            parameterContainer.Controls[1].RenderControl(@__w);

            #line default
            #line hidden
// Opens an inline script and starts a double-quoted JavaScript string. The user's date format,
// HTML-encoded, goes between the quotes.
@__w.Write("\r\n\r\n    <script type=\"text/javascript\">\r\n        window.dateFormat = \"");

            #line 48 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));

            #line default
            #line hidden
@__w.Write("\";\r\n        window.maxFileSize = '");

            #line 49 ".\\helpdesk\\Client.master"

            // Reads MaxRequestLength from the system.web/httpRuntime configuration section and
            // writes the number into a single-quoted JavaScript string. HttpRuntimeSection
            // expresses it in kilobytes. If reading or casting the section throws, the empty catch
            // writes nothing, leaving the quotes with nothing between them, and rendering
            // continues.
            try { __w.Write(((System.Web.Configuration.HttpRuntimeSection)System.Configuration.ConfigurationManager.GetSection("system.web/httpRuntime")).MaxRequestLength); } catch { }

        #line default
        #line hidden
@__w.Write("';\r\n    </script>\r\n    ");

            #line 51 ".\\helpdesk\\Client.master"
      // Controls[2] is the HeadContent placeholder. Because it renders after the shared scripts,
      // content pages can use jQuery and the plugins in their head markup. Because
      // Client.master.css is written after it, rules in that sheet come later in the cascade than
      // stylesheets linked by the content page.
      parameterContainer.Controls[2].RenderControl(@__w);

            #line default
            #line hidden
@__w.Write("\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            #line 52 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("css/Client.master.css.aspx?customheader=");

            #line 52 ".\\helpdesk\\Client.master"
// The customheader column is turned into text and parsed with bool.Parse. Only "True" or "False",
// in any letter case and with surrounding whitespace, are accepted; any other text throws
// FormatException. hdheader must have at least one row, since every read here uses Rows[0].
__w.Write(((bool.Parse(hdheader.Rows[0]["customheader"].ToString())) ? "1" : "0"));

            #line default
            #line hidden
@__w.Write("&webversion=");

            #line 52 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" />\r\n        ");

            #line 53 ".\\helpdesk\\Client.master"
 // The style block is written only when customheader is true. It overrides .grtop, the top bar
 // wrapper in the body, and #hdtitle, the help desk name link written by __RenderBody1 in the
 // custom branch.
 if (bool.Parse(hdheader.Rows[0]["customheader"].ToString())) { 
@__w.Write("\r\n            <style type=\"text/css\">\r\n                .grtop \r\n                {\r\n                    ");

            #line 57 ".\\helpdesk\\Client.master"
 // With singlebg true, the bar gets a single background-color taken from colorbg. Otherwise
 // colorgradient1 is written both as a fallback background-color and as the start of a
 // top-to-bottom linear gradient ending at colorgradient2. For example, colors a and b yield
 // background-color: a; background-image: linear-gradient(to bottom, a, b).
 if (bool.Parse(hdheader.Rows[0]["singlebg"].ToString())) { 
@__w.Write("\r\n                        background-color: ");

            #line 58 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorbg"]));

            #line default
            #line hidden
@__w.Write(";\r\n                    ");

            #line 59 ".\\helpdesk\\Client.master"
 } else { 
@__w.Write("\r\n                        background-color: ");

            #line 60 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));

            #line default
            #line hidden
@__w.Write(";\r\n                        background-image: linear-gradient(to bottom, ");

            #line 61 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));

            #line default
            #line hidden
@__w.Write(", ");

            #line 61 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));

            #line default
            #line hidden
@__w.Write("); \r\n                    ");

            #line 62 ".\\helpdesk\\Client.master"
 } 
@__w.Write("\r\n                }\r\n            \r\n                #hdtitle \r\n                {\r\n                    color: ");

            #line 67 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));

            #line default
            #line hidden
@__w.Write(";\r\n                    text-shadow: ");

            #line 68 ".\\helpdesk\\Client.master"
// With nameshadow true, the title gets a fixed 2px 1px #888888 shadow. With it false, the
// declaration is written with an empty value, which browsers ignore.
__w.Write(System.Web.HttpUtility.HtmlEncode((bool.Parse(hdheader.Rows[0]["nameshadow"].ToString())) ? "2px 1px #888888" : ""));

            #line default
            #line hidden
@__w.Write(";\r\n                    font-family: ");

            #line 69 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["font"]));

            #line default
            #line hidden
@__w.Write("; \r\n                }\r\n            </style>\r\n        ");

            #line 72 ".\\helpdesk\\Client.master"
 } 
@__w.Write("\r\n    <script src=\"");

            #line 73 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("js/Client.master.js.aspx?customheader=");

            #line 73 ".\\helpdesk\\Client.master"
// Passes the master script its settings in the query string: customheader and agent as 1 or 0, the
// user id, the user's date-time format, the numeric language, the Application value LanguageUpdate
// and the version string. The date-time format is URL-encoded because it can contain characters
// that are not valid in a query.
__w.Write(((bool.Parse(hdheader.Rows[0]["customheader"].ToString())) ? "1" : "0"));

            #line default
            #line hidden
@__w.Write("&agent=");

            #line 73 ".\\helpdesk\\Client.master"
__w.Write(((LS.User.Current().IsAgent()) ? "1" : "0"));

            #line default
            #line hidden
@__w.Write("&uid=");

            #line 73 ".\\helpdesk\\Client.master"
__w.Write(LS.User.Current().UserId);

            #line default
            #line hidden
@__w.Write("&dt");

            #line 73 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.UrlEncode(LS.User.Current().DateTimeFormat));

            #line default
            #line hidden
@__w.Write("&lang=");

            #line 73 ".\\helpdesk\\Client.master"
__w.Write((int)LS.User.Current().Lang);

            #line default
            #line hidden
@__w.Write("&langupdate=");

            #line 73 ".\\helpdesk\\Client.master"
// Application["LanguageUpdate"] must be set before this page renders. ToString on a missing entry
// throws NullReferenceException and aborts rendering.
__w.Write(this.Application["LanguageUpdate"].ToString());

            #line default
            #line hidden
@__w.Write("&webversion=");

            #line 73 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
@__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n            ");

            #line 76 ".\\helpdesk\\Client.master"
 // The banner script is emitted only while the session has no bannershown entry and the
 // Application banner name is not the empty string. Because && short-circuits,
 // Application["banner"] is read only when the session check passes, but it must then be non-null.
 // In the browser, the file under customdata is fetched and shown in CustomConfirmdialog.
 // Confirming posts action=bannershown, and declining sends the user to login.aspx?lo=1.
 if (this.Session["bannershown"] == null && this.Application["banner"].ToString() != "") { 
@__w.Write("\r\n                $.get('");

            #line 77 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("customdata/");

            #line 77 ".\\helpdesk\\Client.master"
__w.Write(this.Application["banner"].ToString());

            #line default
            #line hidden
@__w.Write("', function(data) {\r\n                    CustomConfirmdialog(data, function(conf) {\r\n                        if (conf) {\r\n                            $.post('");

            #line 80 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/HelpdeskActions2.aspx?action=bannershown');\r\n                        } else window.location = '");

            #line 81 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("login.aspx?lo=1';\r\n                    }, ");

            #line 82 ".\\helpdesk\\Client.master"
// The last argument to CustomConfirmdialog is 3 for users with CustomAuth set and 2 otherwise.
__w.Write((LS.User.Current().CustomAuth ? "3" : "2"));

            #line default
            #line hidden
@__w.Write(");\r\n                });\r\n            ");

            #line 84 ".\\helpdesk\\Client.master"
 } 
@__w.Write("\r\n        });\r\n\r\n        ");

            #line 87 ".\\helpdesk\\Client.master"
 // Shortcut handlers are emitted only when the hdSettings shortcuts flag is true. Next, && binds
 // tighter than ||, so the inner test reads: not an agent, or an agent whose Session agentconfig
 // table has shortcuts true. Session["agentconfig"] is therefore read only for agents and must
 // then hold a DataTable with at least one row.
 if (bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString())) { 

            #line default
            #line hidden

            #line 88 ".\\helpdesk\\Client.master"
 if (!LS.User.Current().IsAgent() || LS.User.Current().IsAgent() && bool.Parse(((DataTable)this.Session["agentconfig"]).Rows[0]["shortcuts"].ToString())) { 
// Emits two document handlers. Keydown with any modifier, or a modifier key code, sets
// shorcutignore. Keyup does the same, then acts only when no input, textarea or select has focus,
// no slim-select dropdown is open, no #DialogLoader exists and shorcutignore is false. A timer
// clears shorcutignore one second after every keyup, so a modifier press suppresses shortcuts only
// briefly.
@__w.Write("\r\n            $(document).on('keydown', 'body', function(e) {\r\n                if (e.shiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which == 16 || e.which == 17 || e.which == 18 || e.which == 91) shorcutignore = true;\r\n            });\r\n            $(document).on('keyup', 'body', function(e) {\r\n                if(e.shiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which == 16 || e.which == 17 || e.which == 18 || e.which == 91) shorcutignore = true;\r\n                if (!$(\"input,textarea,select\").is(\":focus\") && $('.ss-single-selected.ss-open-below').length == 0 && $('.ss-single-selected.ss-open-above').length == 0 && $('#DialogLoader').length == 0 && !shorcutignore) {\r\n                    ");

            #line 93 ".\\helpdesk\\Client.master"
 // One if block is written per entry in hdshortcuts.Values. A shortcut whose Code is n produces if
 // (e.which == 'n'), which matches the numeric key code because JavaScript's == converts the
 // string to a number. Two entries with the same Code both run on that key.
 foreach (LS.Models.Helpdesk.HDShortcut shortcut in hdshortcuts.Values) { 
@__w.Write("\r\n                        if (e.which == '");

            #line 94 ".\\helpdesk\\Client.master"
__w.Write(shortcut.Code);

            #line default
            #line hidden
@__w.Write("') {\r\n                            ");

            #line 95 ".\\helpdesk\\Client.master"
 // ShortcutID picks the JavaScript placed inside the key test. IDs outside 1 to 11 fall through
 // the switch and leave an empty if block. Cases 3 and 4 also emit an empty block when their
 // server-side condition fails, so the key then does nothing.
 switch (shortcut.ShortcutID) { 
                            case 1: 
                                        
@__w.Write("window.location = '");

            #line 97 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/Default.aspx';");

            #line 97 ".\\helpdesk\\Client.master"
            break;
                            case 2: 
                                        
@__w.Write("window.location = '");

            #line 99 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/Tickets.aspx?fid=");

            #line 99 ".\\helpdesk\\Client.master"
// The first element returned by GetPrevTabs() becomes the fid parameter of the tickets page. An
// empty result would throw during rendering.
__w.Write(LS.WS.HelpdeskActions2.GetPrevTabs()[0]);

            #line default
            #line hidden
@__w.Write("';");

            #line 99 ".\\helpdesk\\Client.master"
            break;
                            // The schedule page shortcut is written only for agents. For other
                            // users, the same key code matches but runs nothing.
                            case 3:  
                                        if (LS.User.Current().IsAgent()) {

            #line default
            #line hidden
@__w.Write("\r\n                                                    window.location = '");

            #line 101 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/schedule.aspx';\r\n                                                ");

            #line 102 ".\\helpdesk\\Client.master"
                  }

            #line default
            #line hidden

            #line 102 ".\\helpdesk\\Client.master"
            break;
                            // Requires kbenabled to be true, and then either kbagentonly false or
                            // an agent user. In this code the shortcut navigates to
                            // helpdesk/Default.aspx, the same target as case 1.
                            case 4: 
                                        if (bool.Parse(hdSettings.Rows[0]["kbenabled"].ToString())) { 

            #line default
            #line hidden

            #line 104 ".\\helpdesk\\Client.master"
 if (!bool.Parse(hdSettings.Rows[0]["kbagentonly"].ToString()) || LS.User.Current().IsAgent()) { 
@__w.Write("\r\n                                                    window.location = '");

            #line 105 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/Default.aspx';\r\n                                                ");

            #line 106 ".\\helpdesk\\Client.master"
 } 

            #line default
            #line hidden

            #line 107 ".\\helpdesk\\Client.master"
 } 

            #line default
            #line hidden

            #line 107 ".\\helpdesk\\Client.master"
            break;
                            case 5: 
                                        
@__w.Write("window.location = '");

            #line 109 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/NewTicket.aspx?tid=");

            #line 109 ".\\helpdesk\\Client.master"
// SessionObjects must be a Dictionary<string, object> holding an int under newticket. A missing
// key throws KeyNotFoundException, and a value that is not an int throws InvalidCastException.
// Either aborts the whole page render whenever a shortcut with ID 5 exists.
__w.Write((int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["newticket"]);

            #line default
            #line hidden
@__w.Write("';");

            #line 109 ".\\helpdesk\\Client.master"
            break;
                            case 6: 
                                        
@__w.Write("StandardDialog('");

            #line 111 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("GlobalActions.aspx?action=shortcutinfo', '");

            #line 111 ".\\helpdesk\\Client.master"
// The label text goes through Tr.Do with JavaScript encoding because it is placed inside a
// single-quoted JavaScript string.
__w.Write(LS.Tr.Do("Helpdesk shortcuts info", LS.Tr.TranslationEncoding.JavaScript));

            #line default
            #line hidden
@__w.Write("');");

            #line 111 ".\\helpdesk\\Client.master"
            break;
                            case 7: 
                                        // Moves to the previous tab. For users with the
                                        // ConfigHelpdesk permission, the selector goes through
                                        // .selectedtab's parent to the preceding sibling's link;
                                        // for others, it uses .selectedtab's own preceding
                                        // sibling. The two branches assume different nesting of
                                        // the tab elements. Each navigates only when a
                                        // not-selected tab is found there.
                                        if (LS.User.Current().IsInRole(LS.Enums.Permission.ConfigHelpdesk)) {

            #line default
            #line hidden
@__w.Write("if($('.selectedtab').parent().prev().find('.notselectedtab').length > 0) { window.location = $('.selectedtab').parent().prev().find('a:first-child').attr('href'); } ");

            #line 112 ".\\helpdesk\\Client.master"
                                        } else {

            #line default
            #line hidden
@__w.Write("if($('.selectedtab').prev().hasClass('notselectedtab')) { window.location = $('.selectedtab').prev().find('a:first-child').attr('href'); } ");

            #line 112 ".\\helpdesk\\Client.master"
                                        }

            #line default
            #line hidden

            #line 112 ".\\helpdesk\\Client.master"
            break;
                            case 8: 
                                        // Mirror of case 7 for the next tab, using next() in place
                                        // of prev(). The same permission check selects the nesting
                                        // the selector assumes.
                                        if (LS.User.Current().IsInRole(LS.Enums.Permission.ConfigHelpdesk)) {

            #line default
            #line hidden
@__w.Write("if($('.selectedtab').parent().next().find('.notselectedtab').length > 0) { window.location = $('.selectedtab').parent().next().find('a:first-child').attr('href'); } ");

            #line 113 ".\\helpdesk\\Client.master"
                                        } else {

            #line default
            #line hidden
@__w.Write("if($('.selectedtab').next().hasClass('notselectedtab')) { window.location = $('.selectedtab').next().find('a:first-child').attr('href'); } ");

            #line 113 ".\\helpdesk\\Client.master"
                                        }

            #line default
            #line hidden

            #line 113 ".\\helpdesk\\Client.master"
            break;
                            case 9: 
                                        
// Clicks the element with ID closeticket2 if the current page has one. On pages without it,
// jQuery's trigger on an empty set does nothing.
@__w.Write("$('#closeticket2').trigger('click');");

            #line 114 ".\\helpdesk\\Client.master"
            break;
                            case 10: 
                                        
@__w.Write("$('#editticketdetails').trigger('click');");

            #line 115 ".\\helpdesk\\Client.master"
            break;
                            case 11: 
// Opens a dialog that loads the jump-to-ticket form and passes a callback for its result. The
// callback parses the response as JSON. When Error is false, it navigates to ticket.aspx with Emsg
// as the tid. Otherwise it clears .verror elements and shows Emsg in the dialog's button pane,
// appending to an existing .verror or prepending a new one. It then returns false.
@__w.Write("\r\n                                                StandardDialog('");

            #line 117 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket', '");

            #line 117 ".\\helpdesk\\Client.master"
__w.Write(LS.Tr.Do("Go to ticket nr", LS.Tr.TranslationEncoding.JavaScript));

            #line default
            #line hidden
@__w.Write("', function (data) {\r\n                                                    var dat = JSON.parse(data);\r\n                                                    if (!dat.Error) {\r\n                                                        window.location = '");

            #line 120 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/ticket.aspx?tid=' + dat.Emsg;\r\n                                                    }  \r\n                                                    else {\r\n                                                        $('.verror').html('');\r\n                                                        if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=\"rred\">' + dat.Emsg + '</span>');\r\n                                                        else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">' + dat.Emsg + '</span><br></div>');\r\n                                                        return false;\r\n                                                    }\r\n                                                });\r\n                                            ");

            #line 127 ".\\helpdesk\\Client.master"
            break;
                            }

            #line default
            #line hidden
@__w.Write("\r\n                        }\r\n                    ");

            #line 129 ".\\helpdesk\\Client.master"
 } 
// Closes the condition inside the keyup handler and arms the one-second reset of shorcutignore.
// The reset runs on every keyup, whether or not a shortcut fired.
@__w.Write("\r\n                }\r\n                setTimeout(function() { shorcutignore = false; }, 1000);\r\n            });\r\n        ");

            #line 132 ".\\helpdesk\\Client.master"
 } } 
// notificationsInit gets one block per hdcache.TabTicketCount entry for agents and an empty body
// for other users. Each block targets #filtertab plus the key, and only when that tab exists and
// its parent is not selected. If no count span exists, it appends " (n)". Otherwise it parses the
// shown count, removes the old change span and appends the signed difference when it is non-zero:
// a shown (5) with a new value 8 appends " +3", and with 3 appends " -2".
@__w.Write("\r\n\r\n\r\n        function notificationsInit() {\r\n            ");

            #line 136 ".\\helpdesk\\Client.master"
 if (LS.User.Current().IsAgent()) { 
                            foreach (KeyValuePair<string, int> tab in hdcache.TabTicketCount) {

            #line default
            #line hidden
@__w.Write("\r\n                    if($('#filtertab");

            #line 138 ".\\helpdesk\\Client.master"
__w.Write(tab.Key);

            #line default
            #line hidden
@__w.Write("').length > 0) if(!$('#filtertab");

            #line 138 ".\\helpdesk\\Client.master"
__w.Write(tab.Key);

            #line default
            #line hidden
@__w.Write("').parent().hasClass('selectedtab')) {\r\n                        if ($('#filtertab");

            #line 139 ".\\helpdesk\\Client.master"
__w.Write(tab.Key);

            #line default
            #line hidden
@__w.Write(" .otherfilteramount').length === 0) {\r\n                            if(!$('#filtertab");

            #line 140 ".\\helpdesk\\Client.master"
__w.Write(tab.Key);

            #line default
            #line hidden
@__w.Write("').parent().hasClass('selectedtab')) $('#filtertab");

            #line 140 ".\\helpdesk\\Client.master"
__w.Write(tab.Key);

            #line default
            #line hidden
@__w.Write("').append('<span class=\"otherfilteramount\"> (");

            #line 140 ".\\helpdesk\\Client.master"
__w.Write(tab.Value);

            #line default
            #line hidden
@__w.Write(")</span>');\r\n                        }\r\n                        else {\r\n                            var total = parseInt($('#filtertab");

            #line 143 ".\\helpdesk\\Client.master"
__w.Write(tab.Key);

            #line default
            #line hidden
// Only the change span is replaced on later calls. The (n) span keeps its first value, so each
// difference is measured against the count first shown.
@__w.Write(" .otherfilteramount').html().replace('(', '').replace(')', ''));\r\n                            $('#filtertab");

            #line 144 ".\\helpdesk\\Client.master"
__w.Write(tab.Key);

            #line default
            #line hidden
@__w.Write(" .otherfilteramountchange').remove();\r\n                            var addage = parseInt('");

            #line 145 ".\\helpdesk\\Client.master"
__w.Write(tab.Value);

            #line default
            #line hidden
@__w.Write("') - total;\r\n                            if (addage != 0) $('#filtertab");

            #line 146 ".\\helpdesk\\Client.master"
__w.Write(tab.Key);

            #line default
            #line hidden
@__w.Write("').append('<span class=\"otherfilteramountchange\"> ' + (addage > 0 ? '+' : '') + addage + '</span>');\r\n                        }\r\n                    }\r\n                ");

            #line 148 ".\\helpdesk\\Client.master"
 } } 
@__w.Write("\r\n        }\r\n    </script>\r\n    ");
}

        /// <summary>
        /// Same pattern as __BuildControlHeadContent for MainContent. The placeholder is stored in
        /// this.MainContent, filled from ContentTemplates["MainContent"] when that collection
        /// exists, and left empty when no template is found.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlMainContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }

            #line 151 ".\\helpdesk\\Client.master"
this.MainContent = @__ctrl;

            #line default
            #line hidden

            #line 151 ".\\helpdesk\\Client.master"
@__ctrl.ID = "MainContent";

            #line default
            #line hidden

            #line 151 ".\\helpdesk\\Client.master"

            if ((this.ContentTemplates != null)) {
                this.@__Template_MainContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.@__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.@__Template_MainContent);
            }

            #line default
            #line hidden
            return @__ctrl;

        }
        

        /// <summary>
        /// Builds the form element with ID and Name both set to serverform. Its only child is the
        /// MainContent placeholder, at index 0, which __Renderserverform addresses by that index.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlserverform() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }

            #line 150 ".\\helpdesk\\Client.master"
this.serverform = @__ctrl;

            #line default
            #line hidden

            #line 150 ".\\helpdesk\\Client.master"
@__ctrl.ID = "serverform";

            #line default
            #line hidden

            #line 150 ".\\helpdesk\\Client.master"
@__ctrl.Name = "serverform";

            #line default
            #line hidden

            #line 151 ".\\helpdesk\\Client.master"
                System.Web.UI.WebControls.ContentPlaceHolder __ctrl1 = @__BuildControlMainContent();

            #line default
            #line hidden


            #line 151 ".\\helpdesk\\Client.master"
((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 150 ".\\helpdesk\\Client.master"
// The form still writes its own form tag. This delegate supplies the inner markup.
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderserverform));

            #line default
            #line hidden
            return @__ctrl;

        }
        

        /// <summary>
        /// Writes, inside the form, the markup returned by GetCsrfHtml() ahead of the page content,
        /// then the MainContent placeholder, then an empty #load container holding #arrow and #ac.
        /// Keeping the GetCsrfHtml() output inside this form places it within the form element.
        /// </summary>
        private void @__Renderserverform(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
@__w.Write("\r\n    ");

            #line 152 ".\\helpdesk\\Client.master"
__w.Write(LS.General.GetCsrfHtml());

            #line default
            #line hidden
@__w.Write("\r\n    ");

            #line 153 ".\\helpdesk\\Client.master"
   parameterContainer.Controls[0].RenderControl(@__w);

            #line default
            #line hidden
@__w.Write("\r\n\r\n    <div id=\"load\">\r\n        <div id=\"arrow\"></div>\r\n        <div id=\"ac\"></div>\r\n    </div>\r\n");
}

        /// <summary>
        /// Builds the body element with ID Body1. Its only child is the server form, at index 0,
        /// which __RenderBody1 renders after the top bar.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlBody1() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("body");

            #line 160 ".\\helpdesk\\Client.master"
this.Body1 = @__ctrl;

            #line default
            #line hidden

            #line 160 ".\\helpdesk\\Client.master"
@__ctrl.ID = "Body1";

            #line default
            #line hidden

            #line 160 ".\\helpdesk\\Client.master"
                System.Web.UI.HtmlControls.HtmlForm __ctrl1 = @__BuildControlserverform();

            #line default
            #line hidden


            #line 160 ".\\helpdesk\\Client.master"
((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 160 ".\\helpdesk\\Client.master"
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderBody1));

            #line default
            #line hidden
            return @__ctrl;

        }
        

        /// <summary>
        /// Writes a #minwidth wrapper and the .grtop top bar, then the server form, then the hidden
        /// #infoBalloon and #userdetailsdiv containers and the optional inactive-agent notice. The
        /// top bar has two layouts, chosen by the customheader flag. Each layout holds the avatar,
        /// the inactive marker, the user name, the settings button and the notifications area, so a
        /// change to one layout usually needs the same change in the other.
        /// </summary>
        private void @__RenderBody1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
@__w.Write("\r\n    <div id=\"minwidth\">\r\n<div class=\"grtop\">\r\n    ");

            #line 164 ".\\helpdesk\\Client.master"
 // Custom layout: uses the help desk's own logo and name. The user name shown here comes from the
 // current user's Displayname, whereas the default layout reads the name column of the user table.
 if (bool.Parse(hdheader.Rows[0]["customheader"].ToString())) { 
@__w.Write("\r\n        <div class=\"topbar\" style=\"background-repeat: repeat-x; height: ");

            #line 165 ".\\helpdesk\\Client.master"
// GetMenuHeight() supplies the bar height, written with a px suffix.
__w.Write(System.Web.HttpUtility.HtmlEncode( LS.General.GetMenuHeight()));

            #line default
            #line hidden
@__w.Write("px;\">\r\n            <div style=\"float:left;\" class=\"hidem\">\r\n                <a id=\"hdlogo\" href=\"");

            #line 167 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("helpdesk/Default.aspx\">\r\n                    ");

            #line 168 ".\\helpdesk\\Client.master"
 // The logo image is written only when hdlogo is not the empty string. The link is written either
 // way, so with no logo it stays as an empty anchor to the help desk home.
 if (hdlogo != "") { 
@__w.Write("\r\n                        <img src=\"");

            #line 169 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode("../helpdesk/logo/" + hdlogo));

            #line default
            #line hidden
@__w.Write("\" alt=\"\"/>\r\n                    ");

            #line 170 ".\\helpdesk\\Client.master"
 } 
@__w.Write("\r\n                </a>\r\n                ");

            #line 172 ".\\helpdesk\\Client.master"
 // showname must parse as a Boolean like the other hdheader flags. When true, it shows the help
 // desk name from hdheader as a link styled by the #hdtitle rule above.
 if (bool.Parse(hdheader.Rows[0]["showname"].ToString()) ) { 
@__w.Write("\r\n                    <a id=\"hdtitle\" href=\"");

            #line 173 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));

            #line default
            #line hidden
@__w.Write("helpdesk/\">");

            #line 173 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["name"]));

            #line default
            #line hidden
@__w.Write("</a>\r\n                ");

            #line 174 ".\\helpdesk\\Client.master"
 } 
@__w.Write("\r\n            </div>\r\n        \r\n            <div style=\"position: absolute; right: 5px; top: 0px; padding-top:6px;padding-right:5px;\">\r\n                <div style=\"display: inline-block; float: right;\">\r\n                    <img src=\"");

            #line 179 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("Thumbnail.aspx?user=");

            #line 179 ".\\helpdesk\\Client.master"
// Username and domain are URL-encoded, and &amp; is used because the URL sits in an HTML
// attribute.
__w.Write(System.Web.HttpUtility.UrlEncode(user.Rows[0]["username"].ToString()));

            #line default
            #line hidden
@__w.Write("&amp;domain=");

            #line 179 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.UrlEncode(user.Rows[0]["userdomain"].ToString()));

            #line default
            #line hidden
@__w.Write("&amp;size=22&amp;");

            #line 179 ".\\helpdesk\\Client.master"
// GetUserImageVersion receives an empty first argument, then the domain and the username. Its
// result is appended after &amp; as a further query fragment of the avatar URL.
__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", user.Rows[0]["userdomain"].ToString(), user.Rows[0]["username"].ToString()));

            #line default
            #line hidden
@__w.Write("\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\"/>\r\n                    ");

            #line 180 ".\\helpdesk\\Client.master"
 // disablehelpdesk is unboxed directly with (bool), unlike the hdheader flags parsed from text, so
 // that column must hold a Boolean. DBNull there throws InvalidCastException.
 // Application["hdsetup"] must hold a DataTable with at least one row. The red marker is overlaid
 // beside the avatar only for inactive users while the help desk is enabled.
 if (!(bool)((DataTable)this.Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive)
                       { 
@__w.Write("\r\n                        <span style=\"position: relative; float: left;\"><img alt=\"I\" title=\"");

            #line 182 ".\\helpdesk\\Client.master"
__w.Write(LS.Tr.Do("Inactive helpdesk agent", LS.Tr.TranslationEncoding.Html));

            #line default
            #line hidden
@__w.Write("\" src=\"");

            #line 182 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("images/crossover_red.png\" style=\"position: absolute; left: -24px; top: 0px;\" width=\"24\" height=\"24\"/></span>    \r\n                    ");

            #line 183 ".\\helpdesk\\Client.master"
 } 
@__w.Write("\r\n                    <div style=\"float:left;margin-left:4px;padding-top:6px;\"> \r\n                        <span style=\"color: ");

            #line 185 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));

            #line default
            #line hidden
@__w.Write("; float: left;\" id=\"menuUsername\"><b>");

            #line 185 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Displayname));

            #line default
            #line hidden
@__w.Write("</b></span>\r\n                        <a id=\"userdetails\" class=\"btn\" href=\"#\"><img width=\"18\" height=\"18\" alt=\"\" src=\"");

            #line 186 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE;</span></a>\r\n                    </div>\r\n                </div>\r\n                <div id=\"BarTool\" style=\"float: right; margin-right: 10px;\">\r\n                    ");

            #line 189 ".\\helpdesk\\Client.master"
 // Server.Execute runs the notifications page within the current request. Its output goes into the
 // response at this point, inside #BarTool. It appears in both layouts, so the page runs once per
 // render either way.
 this.Server.Execute(LS.General.PathPrefix() + "MainMaster/MenuNotifications.aspx"); 
@__w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    ");

            #line 193 ".\\helpdesk\\Client.master"
 } else { 
// Default layout: a themed bar with a fixed logo image linking to the site root Default.aspx, not
// the help desk home.
@__w.Write("\r\n        <div class=\"topbar\" style=\"background: var(--surface-muted-invert); height: ");

            #line 194 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.HtmlEncode( LS.General.GetMenuHeight()));

            #line default
            #line hidden
@__w.Write("px;\">\r\n            <div style=\"float:left;width:174px;\" class=\"hidem\">\r\n                <a href=\"");

            #line 196 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("Default.aspx\">\r\n                    <img src=\"");

            #line 197 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("images/logo");

            #line 197 ".\\helpdesk\\Client.master"
// The logo file is logo-dark.png when dark mode is off and logo.png when it is on.
__w.Write(System.Web.HttpUtility.HtmlEncode((!LS.User.Current().DarkMode ? "-dark" : "")));

            #line default
            #line hidden
@__w.Write(".png\" alt=\"\" width=\"165\" height=\"38\" border=\"0\" style=\"padding-left:0px;padding-top:0px;\" />\r\n                </a>\r\n            </div>\r\n            <div style=\"position: absolute; right: 5px; top: 0px; padding-top: 6px; padding-right: 6px;\">\r\n                <div style=\"display: inline-block; float: right;\">\r\n                    <img src=\"");

            #line 202 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("Thumbnail.aspx?user=");

            #line 202 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.UrlEncode(user.Rows[0]["username"].ToString()));

            #line default
            #line hidden
@__w.Write("&amp;domain=");

            #line 202 ".\\helpdesk\\Client.master"
__w.Write(System.Web.HttpUtility.UrlEncode(user.Rows[0]["userdomain"].ToString()));

            #line default
            #line hidden
@__w.Write("&amp;size=22&amp;");

            #line 202 ".\\helpdesk\\Client.master"
__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", user.Rows[0]["userdomain"].ToString(), user.Rows[0]["username"].ToString()));

            #line default
            #line hidden
@__w.Write("\" alt=\"\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\"/>\r\n                    ");

            #line 203 ".\\helpdesk\\Client.master"
 if (!(bool)((DataTable)this.Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive)
                       { 
@__w.Write("\r\n                        <span style=\"position: relative; float: left;\"><img alt=\"I\" title=\"");

            #line 205 ".\\helpdesk\\Client.master"
__w.Write(LS.Tr.Do("Inactive agent", LS.Tr.TranslationEncoding.Html));

            #line default
            #line hidden
@__w.Write("\" src=\"");

            #line 205 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("images/crossover_red.png\" style=\"position: absolute; left: -24px; top: 0px;\" width=\"24\" height=\"24\"/></span>    \r\n                    ");

            #line 206 ".\\helpdesk\\Client.master"
 } 
@__w.Write("\r\n                    <div style=\"float:left;margin-left:4px;padding-top:6px;\"> \r\n                        <span style=\"color: var(--text-heading-contrast); float: left;\" id=\"menuUsername\"><b>");

            #line 208 ".\\helpdesk\\Client.master"
// The default layout reads the display name from the user table's name column, not from the
// current user's Displayname used in the custom layout.
__w.Write(System.Web.HttpUtility.HtmlEncode(user.Rows[0]["name"]));

            #line default
            #line hidden
@__w.Write("</b></span>\r\n                        <a id=\"userdetails\" class=\"btn\" href=\"#\"><img width=\"18\" height=\"18\" alt=\"\" src=\"");

            #line 209 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE;</span></a>\r\n                    </div>\r\n                </div>\r\n                <div id=\"BarTool\" style=\"float: right; margin-right: 10px;\">\r\n                    ");

            #line 212 ".\\helpdesk\\Client.master"
 this.Server.Execute(LS.General.PathPrefix() + "MainMaster/MenuNotifications.aspx"); 
@__w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    ");

            #line 216 ".\\helpdesk\\Client.master"
 } 
@__w.Write("\r\n</div>\r\n\r\n");

            #line 219 ".\\helpdesk\\Client.master"
      // Controls[0] is the server form, so page content renders after the top bar and inside
      // #minwidth. The closing div written next ends that wrapper.
      parameterContainer.Controls[0].RenderControl(@__w);

            #line default
            #line hidden
@__w.Write("\r\n  \r\n  \r\n  \r\n\r\n    </div>\r\n    <div id=\"infoBalloon\" style=\"display: none;\">\r\n        <div style=\"width: 16px; height: 16px; position: fixed\"></div>\r\n        <p style=\"padding: 0px 10px; font-family: Helvetica;\"></p>\r\n    </div>\r\n    <div id=\"userdetailsdiv\" style=\"display: none; position: fixed; top: 43px; right: 0px; z-index: 999;\"></div>\r\n    ");

            #line 227 ".\\helpdesk\\Client.master"
 // Same help desk and inactive checks as the avatar marker, plus a Session check: the notice
 // appears only while the session has no inactiveagenterror entry. It sits fixed near the top
 // right, above other content.
 if (!(bool)((DataTable)this.Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive && this.Session["inactiveagenterror"] == null) { 
@__w.Write("\r\n        <div id=\"inactiveagenterror\" class=\"rred\" style=\"position: fixed; top: 40px; right:10px; padding: 10px; border-radius: 3px; background-color: var(--surface-secondary); color: #ff0000; cursor: pointer; border: 1px solid #b6b6b6; z-index: 1001;\">\r\n            \r\n            <span style=\"float: left; margin-left: 4px;\">");

            #line 229 ".\\helpdesk\\Client.master"
__w.Write(LS.Tr.Do("You are currently an inactive helpdesk agent", LS.Tr.TranslationEncoding.Html));

            #line default
            #line hidden
@__w.Write(".</span><br class=\"clear\"/>\r\n            <table>\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" src=\"");

            #line 232 ".\\helpdesk\\Client.master"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
@__w.Write("images/evinformation.png\" alt=\"\" align=\"absbottom\" style=\"float: left; margin-top: 2px;\"></td>\r\n                    <td><span style=\"color: var(--text-primary); float: left; margin-top: 2px;\"><a href=\"https://community.example/t5/billing-related-questions/you-are-currently-an-inactive-helpdesk-agent/ta-p/64416\" target=\"_blank\">");

            #line 233 ".\\helpdesk\\Client.master"
__w.Write(LS.Tr.Do("Click here", LS.Tr.TranslationEncoding.Html));

            #line default
            #line hidden
@__w.Write("</a> ");

            #line 233 ".\\helpdesk\\Client.master"
__w.Write(LS.Tr.Do("to resolve this notification", LS.Tr.TranslationEncoding.Html));

            #line default
            #line hidden
@__w.Write(".</span></td>\r\n                </tr>\r\n            </table>\r\n            <br class=\"clear\"/>\r\n            <a href=\"#\" class=\"btn\" style=\"margin-left: 3px;\">");

            #line 236 ".\\helpdesk\\Client.master"
__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.Html));

            #line default
            #line hidden
@__w.Write("</a>\r\n        </div>\r\n    ");
 } 
        }
        
        #line 236 ".\\helpdesk\\Client.master"

    /// <summary>
    /// Adds the head and then the body directly to this master page. That order makes them
    /// Controls[0] and Controls[1] for __Render__control1. A render delegate on the master supplies
    /// the doctype and html element around them.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private void @__BuildControlTree(helpdesk_client_master @__ctrl) {

        #line 3 ".\\helpdesk\\Client.master"
System.Web.UI.HtmlControls.HtmlHead __ctrl1 = this.@__BuildControlHead1();

        #line default
        #line hidden


        #line 3 ".\\helpdesk\\Client.master"
@__ctrl.AddParsedSubObject(__ctrl1);

        #line default
        #line hidden


        #line 160 ".\\helpdesk\\Client.master"
System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2 = this.@__BuildControlBody1();

        #line default
        #line hidden


        #line 160 ".\\helpdesk\\Client.master"
@__ctrl.AddParsedSubObject(__ctrl2);

        #line default
        #line hidden


        #line 3 ".\\helpdesk\\Client.master"
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));

        #line default
        #line hidden
    }
    

    /// <summary>
    /// Writes a newline, the doctype and an html element whose data-theme is dark or light. It then
    /// renders the head and body by index and closes html.
    /// </summary>
    private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
@__w.Write("\r\n<!DOCTYPE html>\r\n<html data-theme=\"");

            #line 3 ".\\helpdesk\\Client.master"
// Written without encoding. The value is always one of the two fixed words chosen by DarkMode.
__w.Write(LS.User.Current().DarkMode ? "dark" : "light");

            #line default
            #line hidden
@__w.Write("\">\r\n\r\n    ");

            #line 5 ".\\helpdesk\\Client.master"
      parameterContainer.Controls[0].RenderControl(@__w);

            #line default
            #line hidden
@__w.Write("\r\n    ");

            #line 159 ".\\helpdesk\\Client.master"
      parameterContainer.Controls[1].RenderControl(@__w);

            #line default
            #line hidden
@__w.Write("\r\n</html>\r\n");
}
        #endregion

        #region Framework Initialization
        /// <summary>
        /// Calls the base initialization first, then builds the whole control tree. This runs
        /// before the page life cycle continues, so HeadContent, MainContent, serverform, Head1 and
        /// Body1 are assigned, and content templates are instantiated, before any later event reads
        /// them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            
            #line 3 ".\\helpdesk\\Client.master"
this.__BuildControlTree(this);

            #line default
            #line hidden
        }
        #endregion Framework Initialization
    }
}
