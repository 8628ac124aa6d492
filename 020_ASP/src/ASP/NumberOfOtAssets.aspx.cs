/*
 * Renders a single-number widget: Count from the base class in large type with Text as its
 * caption, both wrapped in a link to a device-type report. The control tree holds one server form,
 * built by __BuildControlWidgetForm, whose inner markup comes from __RenderWidgetForm. The page's
 * own render method writes a style block scoped by TabControlID, renders that form, and then
 * appends the output of AutoRefresh(60).
 */
namespace ASP
{
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"

    #line default
    #line hidden

    #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx"

    #line default
    #line hidden

    #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"
    using LS;

    #line default
    #line hidden
    
    #line 11 "..\..\..\Widgets\NumberOfOtAssets.aspx"
    
    /// <summary>
    /// Widgets_NumberOfOtAssets supplies TabControlID, Count, Text, WidgetForm and AutoRefresh, all
    /// of which are used below.
    /// </summary>
    public class widgets_numberofotassets_aspx : global::Widgets_NumberOfOtAssets, System.Web.IHttpHandler {
        /// <summary>
        /// Filled by the first constructor call and shared by every instance of this page type.
        /// </summary>
        static object __fileDependencies;
        /// <summary>
        /// Guards the one-time fill of __fileDependencies.
        /// </summary>
        static bool __initialized;
        
        [DebuggerNonUserCode()]
        public widgets_numberofotassets_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/NumberOfOtAssets.aspx";
            if ((widgets_numberofotassets_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[] {
                        "~/Widgets/NumberOfOtAssets.aspx",
                        "~/Widgets/NumberOfOtAssets.aspx.cs"};
                widgets_numberofotassets_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                widgets_numberofotassets_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the form, assigns it to WidgetForm, and gives it a render delegate. The form's
        /// content is therefore written by __RenderWidgetForm rather than by parsed child controls.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlWidgetForm() {
            
            #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"
 global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            #line default
            #line hidden
            
            #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"
 // When HttpRuntime.WebObjectActivator is set, the form is obtained from that service provider;
 // otherwise it is created with new.
 if (System.Web.HttpRuntime.WebObjectActivator != null) { @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm)))); } else { @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();}
            
            #line default
            #line hidden
            
            #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"
 this.WidgetForm = @__ctrl;
            
            #line default
            #line hidden
            
            #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"
 @__ctrl.ID = "WidgetForm";
            
            #line default
            #line hidden
            
            #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"
 // A Target of "frmwidget" sends the form's submissions to the window or frame with that name.
 @__ctrl.Target = "frmwidget";
            
            #line default
            #line hidden
 @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form's inner content: a container whose id ends in TabControlID, matching the
        /// style selectors, holding one link whose text is the count and its caption.
        /// </summary>
        private void __RenderWidgetForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div id=\"container");
            
            #line 15 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write("\">\r\n        <a class=\"numberLink\" href=\"");
            
            #line 16 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The report link is fixed. Its title is already URL-escaped (%20 for each space), and
            // the device type value follows it.
            __w.Write("Report/report.aspx?det=Web50getdevicebytype&title=All%20OT%20assets&@devicetype=");
            
            #line 16 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            // The device type is an integer literal; HtmlEncode only turns it into text.
            __w.Write(System.Web.HttpUtility.HtmlEncode(296));
            
            #line default
            #line hidden
            __w.Write("\">\r\n            <div>\r\n                <span class=\"value\"><b>");
            
            #line 18 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            // Count and Text are HTML-encoded, while TabControlID above is written as it is.
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Count));
            
            #line default
            #line hidden
            __w.Write("</b></span>\r\n                <br class=\"clear\"/><br />\r\n                <span class=\"" +
                    "title\">");
            
            #line 20 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Text));
            
            #line default
            #line hidden
            __w.Write("</span>\r\n            </div>\r\n\r\n        </a>\r\n    </div>\r\n");
        }

        
        /// <summary>
        /// The order of steps is: initialise culture, build the form and add it as the page's only
        /// parsed child, then set the page render delegate, which renders that child by its index.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlTree(widgets_numberofotassets_aspx __ctrl) {
            
            #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            this.InitializeCulture();

            #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"
 global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.__BuildControlWidgetForm();
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // AddParsedSubObject makes the form the page's first child control. __Render__control1
            // renders Controls[0], so nothing may be added before the form.
            @__parser.AddParsedSubObject(@__ctrl1);
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// The page-level render writes no-cache headers, the scoped style block, the form, and
        /// then the refresh output.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\..\Widgets\NumberOfOtAssets.aspx.cs"
 Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1;
            
            #line default
            #line hidden
            // Each selector starts with #container plus TabControlID, so the styles apply only to
            // this instance's container.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #container");
            
            #line 7 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write(" {\r\n        width: 100%;\r\n        padding: 30px 0;\r\n        text-align: center;\r" +
                    "\n    }\r\n    #container");
            
            #line 12 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write(" a.numberLink {\r\n        color: var(--text-heading);\r\n        text-decoration:" +
                    " none;\r\n    }\r\n    #container");
            
            #line 16 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write(" a.numberLink:hover {\r\n        color: #FF6600;\r\n    }\r\n\r\n    #container");
            
            #line 20 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write(" span.value {\r\n        font-size: 30px;\r\n    }\r\n    #container");
            
            #line 23 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write(" span.title {\r\n        font-size: 16px;\r\n    }\r\n</style>\r\n\r\n");
            
            #line 27 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            // Renders the form built in __BuildControlTree. HtmlForm writes the form tag, and
            // __RenderWidgetForm writes its content.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n");
            
            #line 31 "..\..\..\Widgets\NumberOfOtAssets.aspx"
            // Writes whatever AutoRefresh returns for the argument 60, after the form.
            __w.Write(this.AutoRefresh(60));
            
            #line default
            #line hidden
            __w.Write("\r\n");
        }
        
        /// <summary>
        /// Builds the control tree, attaches the shared dependency list, and then enables request
        /// validation for later reads of form, query string and cookie values.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(widgets_numberofotassets_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }

        
        /// <summary>
        /// Returns a constant for this page type instead of computing a hash at run time.
        /// </summary>
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -74399228;
        }
        
        /// <summary>
        /// Passes the request to the base page pipeline, which calls FrameworkInitialize and then
        /// renders through the delegate set in __BuildControlTree.
        /// </summary>
        [DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
