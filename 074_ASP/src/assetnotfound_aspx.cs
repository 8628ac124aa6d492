/*
 * Serves the page shown when an asset cannot be found. It attaches the page to the main master
 * page and fills the master's "MainContent" placeholder with a styled box holding an icon and a
 * not-found message, then hands request processing to the base page. The first instance
 * constructed builds the list of page and master source files into static fields, and
 * FrameworkInitialize registers that shared list on every instance.
 */
namespace ASP {
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using MiletraMVC.Controls.Base;
    using MiletraMVC.Controls.Main;
    using Miletra;
    
    
    public class assetnotfound_aspx : global::AssetNotFound, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so the dependency list is built only by the first instance constructed while
        /// this flag is false; later constructions skip that block.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped form of the four source paths, built once and added to each page instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public assetnotfound_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/AssetNotFound.aspx";
            if ((global::ASP.assetnotfound_aspx.__initialized == false)) {
                dependencies = new string[4];
                dependencies[0] = "~/AssetNotFound.aspx";
                dependencies[1] = "~/AssetNotFound.aspx.cs";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                global::ASP.assetnotfound_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.assetnotfound_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the whole content as literal markup. The image URL is the PathPrefix result
        /// followed directly by "images/pc_not_available.png", so a prefix of "/app/" yields
        /// "/app/images/pc_not_available.png".
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div style=\"border: 1px solid rgb(214, 214, 214);padding: 25px 50px 40px 50px" +
                    ";width: 410px;border-radius: 5px;box-shadow: 1px 1px 1px gray;position: relative;" +
                    "top: 200px;margin: auto;color: rgb(255, 126, 0);font-size: 18px;\">\r\n       <img sty" +
                    "le=\"float: left;margin-right: 15px;\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/pc_not_available.png\" /><span style=\"top: 10px;position: relative;\"> Could" +
                    " not find this asset in the database. It does not exist or might be deleted.</sp" +
                    "an>\r\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(assetnotfound_aspx __ctrl) {
            __ctrl.MasterPageFile = "main.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();


            // The template builder calls __BuildControlContent1 when the placeholder is
            // instantiated, and that method sets __RenderContent1 as the render delegate instead
            // of adding child controls.
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Runs during framework initialization, before the init stage in which ASP.NET applies
            // the master page, so the MasterPageFile set in __BuildControlTree takes effect.
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetnotfound_aspx.__fileDependencies);
            // Marks the request collections for validation, so markup-like input raises an error
            // when those values are read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 253599918;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
