/*
 * Shows a custom asset page inside asset.master as a full-width iframe that loads CustomAssetPage/
 * with the request's AssetID. The assethead placeholder receives a nonce-tagged script and a style
 * that size the iframe to the window, and the assetdetail placeholder receives the iframe itself.
 * File dependencies are wrapped once in the constructor, cached in static fields and attached to
 * each instance in FrameworkInitialize.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    /// customassetpage_aspx
    /// </summary>
    public class customassetpage_aspx : global::CustomAssetPage, System.Web.IHttpHandler {
        /// <summary>
        /// Becomes true only after __fileDependencies is assigned, so later instances reuse the
        /// cached list.
        /// </summary>
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public customassetpage_aspx()
        {
            this.AppRelativeVirtualPath = "~/CustomAssetPage.aspx";
            if ((global::ASP.customassetpage_aspx.__initialized == false))
            {
                // The list covers this page, its code-behind and both master pages with their code
                // files.
                string[] fileDependencies = new string[] {
                        "~/CustomAssetPage.aspx",
                        "~/asset.master",
                        "~/asset.master.cs",
                        "~/main.master",
                        "~/main.master.cs",
                        "~/CustomAssetPage.aspx.cs"};
                global::ASP.customassetpage_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.customassetpage_aspx.__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// The script fires a resize once the document is ready, then on every resize sets the
        /// iframe height to the window height minus 157 pixels, so an 800px window gives 643px. The
        /// style removes border, padding and margin so the iframe fills its area.
        /// </summary>
        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <script nonce=\"");
            
            #line 10 "..\..\CustomAssetPage.aspx"
            // A nonce-based Content-Security-Policy runs this inline script only if the nonce
            // matches. The value is HTML-encoded because it sits inside an attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n           " +
                    " $(window).trigger(\'resize\');\r\n        });\r\n        $(window).resize(function " +
                    "() {\r\n            $(\'#CustomPageIframe\').css({ \'height\': (parseInt($(window)." +
                    "height()) - 157) + \'px\' });\r\n        });\r\n    </script>\r\n    <style type=\"tex" +
                    "t/css\">\r\n        #CustomPageIframe {\r\n            width: 100%;\r\n            " +
                    "height: 100%;\r\n            border: none;\r\n            padding: 0px;\r\n        " +
                    "    margin: 0px;\r\n        }\r\n    </style>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <iframe id=\"CustomPageIframe\" src=\"");
            
            #line 28 "..\..\CustomAssetPage.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("CustomAssetPage/?AssetID=");
            
            #line 28 "..\..\CustomAssetPage.aspx"
            // AssetID is the only request value on this page; it is HTML-encoded because it sits
            // inside the src attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            
            #line default
            #line hidden
            __w.Write("\">\r\n    </iframe>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.customassetpage_aspx __ctrl) {
            __ctrl.Title = "";
            
            #line 1 "..\..\CustomAssetPage.aspx"
            // Sets asset.master as the master page; its placeholders must include assethead and
            // assetdetail for the two templates below.
            __ctrl.MasterPageFile = "~/asset.master";
            
            #line default
            #line hidden
            
            #line 1 "..\..\CustomAssetPage.aspx"
            __ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 1 "..\..\CustomAssetPage.aspx"
            this.InitializeCulture();
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            System.Web.UI.CompiledTemplateBuilder __ctb1 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1));
            __ctrl.AddContentTemplate("assethead", __ctb1);
            System.Web.UI.CompiledTemplateBuilder __ctb2 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2));
            __ctrl.AddContentTemplate("assetdetail", __ctb2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.customassetpage_aspx.__fileDependencies);
            // Turns on request validation, so the later read of AssetID is checked when it is
            // accessed.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type.
            return 680194401;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
