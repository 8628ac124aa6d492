/*
 * Shows cached help-desk event types in one of two forms. With no id, or id 0, it writes an HTML
 * table of at most 50 items: headers come from EventType.GetToStringPropertyNames and each row
 * from the item's GetToStringPropertyValues. Any other id looks up that key and prints its encoded
 * text, or a not-found message. The table is written through the HtmlTextWriter passed to
 * __Render__control1, while the single-item branch uses Response.Write. The constructor and
 * FrameworkInitialize set up a once-per-type file dependency and request validation.
 */
namespace ASP {
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System;
    
    
    /// <summary>
    ///configuration_cache_eventtype_aspx 的 ASP.NET 应用程序核心。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class configuration_cache_eventtype_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Static flag shared by every instance; only the first constructor call fills
        /// __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_cache_eventtype_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/configuration/Cache/EventType.aspx";
            if ((ASP.configuration_cache_eventtype_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/EventType.aspx";
                ASP.configuration_cache_eventtype_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.configuration_cache_eventtype_aspx.@__initialized = true;
            }
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override bool SupportAutoEvents {
            get {
                // Name-based event wiring is off, so methods like Page_Load are not hooked up
                // automatically.
                return false;
            }
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected global_asax ApplicationInstance {
            get {
                // Direct cast: it throws InvalidCastException if the current application object is
                // of another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_cache_eventtype_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // Hands the whole body to __Render__control1; the page has no child controls that
            // render anything else.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            #line 1 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
// Called before any id parsing or cache access.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.PublicRights);

// An absent id becomes 0 and picks the table. A non-numeric id throws FormatException and an
// out-of-range one throws OverflowException, both before anything is written.
int id = int.Parse(Request["id"] ?? "0");
// The result is keyed by int: the table branch only iterates Values, while the lookup branch uses
// ContainsKey and the indexer.
var eventtypes = LS.Controllers.Helpdesk.EventTypeController.GetClonedCachedEventTypes();
if (id == 0)
{

            #line default
            #line hidden
            // The first header cell is left blank because every row opens with an icon cell that
            // has no property name.
            __w.Write("\r\n    <table class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th>&nbsp;</th>\r" +
                    "\n                ");
            #line 13 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
 // One header per property name. Body cells line up with these columns only when
 // GetToStringPropertyValues yields values in the same order and count.
 foreach(string propertyName in LS.Models.Helpdesk.EventType.GetToStringPropertyNames()) { 
            
            #line default
            #line hidden
            __w.Write("\r\n                    <th>");
            #line 14 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
// Encoded so that a name containing <, > or & shows as text.
__w.Write(HttpUtility.HtmlEncode(propertyName));

            #line default
            #line hidden
            __w.Write("</th>\r\n                ");
            #line 15 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
 } 
            
            #line default
            #line hidden
            __w.Write("\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");
            #line 18 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
 // At most 50 rows: 8 cached types give 8 rows, and 300 give the first 50 the collection
 // enumerates.
 foreach (var item in eventtypes.Values.Take(50)) { 
            
            #line default
            #line hidden
            __w.Write("\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" alt=\"\" src=\"");
            #line 20 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
// Written unencoded in front of images/cal.png, so the icon path resolves against whatever prefix
// PathPrefix returns.
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/cal.png\" /></td>\r\n                    ");
            #line 21 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
 foreach(string value in item.GetToStringPropertyValues()) { 
            
            #line default
            #line hidden
            __w.Write("\r\n                        <td>");
            #line 22 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
// Each value is encoded separately, so a value of "<b>" appears as the literal text <b> in its
// cell.
__w.Write(HttpUtility.HtmlEncode(value));

            #line default
            #line hidden
            __w.Write("</td>\r\n                    ");
            #line 23 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
 } 
            
            #line default
            #line hidden
            __w.Write("\r\n                </tr>\r\n            ");
            #line 25 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
 } 
            
            #line default
            #line hidden
            __w.Write("\r\n        </tbody>\r\n    </table>\r\n");
            #line 28 "C:\inetpub\LsService\configuration\Cache\EventType.aspx"
} else {
    if (eventtypes.ContainsKey(id))
    {
        // Encode first, then turn newlines into </br>; in the reverse order the break tags would
        // be escaped too.
        Response.Write(HttpUtility.HtmlEncode(eventtypes[id]).Replace("\n", "</br>"));
    }
    else
    {
        // Any nonzero id missing from the cache ends here, negative ids included.
        Response.Write("Item not found");
    }
}

            #line default
            #line hidden
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.configuration_cache_eventtype_aspx.@__fileDependencies);
            // Runs before rendering, so the later read of id passes through request validation.
            this.Request.ValidateInput();
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant returned for every instance of this page type.
            return -1343367297;
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
