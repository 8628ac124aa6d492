/*
 * Renders the knowledge-base article page as a single div with id kbmess holding one translated
 * message taken from kbData. The first instance builds the shared list of files the page depends
 * on, and FrameworkInitialize attaches it to each instance. FrameworkInitialize also builds the
 * control tree and enables request input validation. kbData comes from the base class and must
 * hold at least one value by render time.
 */
#pragma warning disable 1591

namespace ASP {
    using System.Linq;

    /// <summary>
    /// knowledgebase_kbarticle_aspx 的类。
    /// </summary>
    public class knowledgebase_kbarticle_aspx : global::Knowledgebase_KBArticle, global::System.Web.IHttpHandler {

        /// <summary>
        /// Static flag, so only the first constructed instance builds the dependency list and later
        /// ones reuse it.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Shared by all instances: the constructor fills it, and FrameworkInitialize reads it.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// knowledgebase_kbarticle_aspx 构造函数。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public knowledgebase_kbarticle_aspx() {
            this.AppRelativeVirtualPath = "~/Knowledgebase/KBArticle.aspx";
            if ((knowledgebase_kbarticle_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Knowledgebase/KBArticle.aspx";
                dependencies[1] = "~/Knowledgebase/KBArticle.aspx.cs";
                global::ASP.knowledgebase_kbarticle_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                knowledgebase_kbarticle_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// __BuildControlTree 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.knowledgebase_kbarticle_aspx @__ctrl) {
            // With view state off, the page stores no state in its form between postbacks.
            this.EnableViewState = false;
            this.InitializeCulture();
            // Rendering goes through this delegate instead of child controls, so the page's output
            // is exactly what __Render__control1 writes.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// __Render__control1 方法。
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            @__w.Write("<div id=\"kbmess\">\r\n");
            @__w.Write("    ");
            {
                
                                // First takes the first element of kbData.Values and throws
                                // InvalidOperationException when there is none.
                                __w.Write(kbData.Values.First().GetMessageTranslation());
                            
            }

            @__w.Write("\r\n");
            @__w.Write("</div>\r\n");
        }

        /// <summary>
        /// FrameworkInitialize 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.knowledgebase_kbarticle_aspx.@__fileDependencies);
            // ValidateInput marks the request collections so they are checked when read later, not
            // at this point.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// GetTypeHashCode 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 909526700;
        }

        /// <summary>
        /// ProcessRequest 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
