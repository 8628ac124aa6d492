/*
 * Serves an error page that sets the HTTP status to 500 and renders a minimal HTML document whose
 * head holds the title "500 Internal error" and whose body is empty. FrameworkInitialize builds
 * the control tree: the page gets one head control, the head gets a title control, and the title
 * gets a literal. A render delegate then writes the doctype, html and body markup around that
 * head. The first instance computes the page's file dependencies and stores them in static fields,
 * which later instances reuse.
 */
namespace ASP
{
    public class _500_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode]
        public _500_aspx()
        {
            this.AppRelativeVirtualPath = "~/500.aspx";
            // Only the first constructed instance fills the shared dependency list; every later
            // instance skips this block and reuses the stored value.
            if ((global::ASP._500_aspx.__initialized == false))
            {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/500.aspx";
                global::ASP._500_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP._500_aspx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3()
        {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlTitle)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlTitle))));
            }
            else
            {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            }
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("500 Internal error"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2()
        {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP._500_aspx @__ctrl)
        {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set up before any child control is added to the page.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control2();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            // The delegate takes over rendering of the page's children, so only the markup written
            // by __Render__control1 reaches the output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // Both the status line text and the numeric code are set while rendering, before this
            // method writes any markup.
            Response.Status = "500 Internal error";
            Response.StatusCode = 500;
            @__w.Write("\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n    ");
            // Index 0 is the head control added in __BuildControlTree, the page's only child, so
            // this depends on it staying first.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    <body>\r\n    </body>\r\n</html>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the shared dependency list to this instance, so it tracks ~/500.aspx.
            this.AddWrappedFileDependencies(global::ASP._500_aspx.@__fileDependencies);
            // Input validation runs only after the control tree is complete.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 1238305174;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
