/*
 * Prints cached knowledge-base articles as HTML-encoded text. A missing id or id 0 lists up to 50
 * articles separated by a rule line; any other id prints that one article, or "Item not found".
 * Static fields keep the page's source-file dependency, built on first construction.
 * FrameworkInitialize attaches that dependency to each response and enables request validation
 * after wiring rendering to __Render__control1.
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
    ///configuration_cache_kbarticle_aspx 的 ASP.NET 应用程序核心。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class configuration_cache_kbarticle_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Static, so every instance sees the same value; it makes the dependency setup run only
        /// once.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_cache_kbarticle_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/configuration/Cache/KBArticle.aspx";
            if ((ASP.configuration_cache_kbarticle_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/KBArticle.aspx";
                ASP.configuration_cache_kbarticle_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.configuration_cache_kbarticle_aspx.@__initialized = true;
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
                // Page_Load-style methods are not bound by name because this returns false.
                return false;
            }
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected global_asax ApplicationInstance {
            get {
                // Direct cast that throws InvalidCastException when the application object is not
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_cache_kbarticle_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // Rendering goes entirely through __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            #line 1 "C:\inetpub\LsService\configuration\Cache\KBArticle.aspx"
// Runs before anything else in the render method, ahead of the id parse and the cache read.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.PublicRights);

// No id gives "0" and the list branch. "7" gives the lookup for key 7. "x7" throws FormatException
// before any output.
int id = int.Parse(Request["id"] ?? "0");
// Used like an int-keyed dictionary: Values for the list, ContainsKey and the indexer for a single
// article.
var articles = LS.Controllers.Helpdesk.KBArticleController.GetClonedCachedArticles();
if (id == 0)
{
    // Limits the list to 50: 20 cached articles print all 20, 500 print the first 50 in
    // enumeration order, and none prints nothing.
    foreach (var item in articles.Values.Take(50))
    {
        // Text is encoded before each "\n" becomes </br>, so the break tags remain real markup and
        // article markup is shown as text.
        Response.Write(HttpUtility.HtmlEncode(item).Replace("\n", "</br>"));
        // The rule line and the two breaks after it separate consecutive articles.
        Response.Write("__________________________________");
        Response.Write("</br></br>");
    }
}
else
{
    if (articles.ContainsKey(id))
    {
        Response.Write(HttpUtility.HtmlEncode(articles[id]).Replace("\n", "</br>"));
    }
    else
    {
        // Shown for any nonzero id with no cached entry, including negative ids.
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
            this.AddWrappedFileDependencies(ASP.configuration_cache_kbarticle_aspx.@__fileDependencies);
            // Validation is enabled here, ahead of rendering, so reading id later can throw
            // HttpRequestValidationException on markup-like input.
            this.Request.ValidateInput();
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value, identical for every instance of this page type.
            return 5381;
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
