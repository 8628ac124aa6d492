/*
 * Builds a nested master page that lives inside ~/main.master and fills that parent's HeadContent
 * and MainContent regions. FrameworkInitialize calls __BuildControlTree, which records the parent
 * and registers one template builder per region. When the parent instantiates a region,
 * __BuildControlContent1 or __BuildControlContent2 creates a ContentPlaceHolder, fills it from the
 * child page's matching template, and attaches a render delegate. Each delegate writes fixed
 * markup around that placeholder. For the head region this is inline CSS plus a call to
 * CheckRoleRedirect for ManageKnowledgebase. For the main region it is a left menu with two links.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Configuration;
    using System.Resources;
    
    
    /// <summary>
    /// Derives from the Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions code-behind, whose
    /// helpdeskhead and helpdeskcontent members receive the placeholders built below, so
    /// code-behind logic can reach them.
    /// </summary>
    public class knowledgebase_knowledgebaseoptions_knowledgebaseoptions_master : global::Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions {
        
        /// <summary>
        /// Holds the child page's template for helpdeskhead; when ContentTemplates is non-null,
        /// __BuildControlhelpdeskhead replaces whatever the property setter stored.
        /// </summary>
        private System.Web.UI.ITemplate __Template_helpdeskhead;
        
        private System.Web.UI.ITemplate __Template_helpdeskcontent;
        
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public knowledgebase_knowledgebaseoptions_knowledgebaseoptions_master() {
            // The app-relative path lets relative URLs and the parent master reference resolve
            // from this file's folder rather than the requesting page's.
            this.AppRelativeVirtualPath = "~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.master";
            if ((knowledgebase_knowledgebaseoptions_knowledgebaseoptions_master.__initialized == false)) {
                knowledgebase_knowledgebaseoptions_knowledgebaseoptions_master.__initialized = true;
            }
            // These names let child pages target the two regions; they must equal the control IDs
            // and the ContentTemplates keys used in the builders below.
            this.ContentPlaceHolders.Add("helpdeskhead");
            this.ContentPlaceHolders.Add("helpdeskcontent");
        }
        
        /// <summary>
        /// With TemplateInstance.Single the template is instantiated once, so controls inside it
        /// can be referenced as direct members instead of being searched for.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_helpdeskhead {
            get {
                return this.__Template_helpdeskhead;
            }
            set {
                this.__Template_helpdeskhead = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_helpdeskcontent {
            get {
                return this.__Template_helpdeskcontent;
            }
            set {
                this.__Template_helpdeskcontent = value;
            }
        }
        
        /// <summary>
        /// If the child page supplies no Content block for helpdeskhead, the dictionary lookup
        /// yields null, the template stays null, and the placeholder renders empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlhelpdeskhead() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.helpdeskhead = @__ctrl;
            // Setting TemplateControl makes paths and event wiring inside the placeholder resolve
            // against this master rather than the parent.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "helpdeskhead";
            if ((this.ContentTemplates != null)) {
                this.__Template_helpdeskhead = ((System.Web.UI.ITemplate)(this.ContentTemplates["helpdeskhead"]));
            }
            if ((this.__Template_helpdeskhead != null)) {
                System.Web.UI.ITemplate contentTemplate = ((System.Web.UI.ITemplate)(this.__Template_helpdeskhead));
                // Instantiates the child page's controls directly inside the new placeholder, so
                // they render wherever the placeholder is rendered.
                this.InstantiateInContentPlaceHolder(@__ctrl, contentTemplate);
            }
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlhelpdeskhead();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            // The delegate replaces the container's default child rendering, so the placeholder
            // renders only where __RenderContent1 explicitly asks for it.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            
#line 4 "Knowledgebase\KnowledgebaseOptions\KnowledgebaseOptions.master"
 // The permission check runs while the head region renders, after the page lifecycle events have
 // already run, and before the style block and child head content are written.
 LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageKnowledgebase); 
            
#line default
#line hidden
            // The menu is fixed at 185px wide while #contentSite has a 180px left margin plus 10px
            // padding, so content text starts at 190px, just clear of the menu's right border.
            __w.Write("\r\n\r\n    <style type=\"text/css\">\r\n\r\n        body {\r\n            font-family: Arial, sans-serif;\r\n            font-size: 12px;\r\n            margin: 1px 0px 20px 0px;\r\n            min-width: 1000px;\r\n            padding: 0;\r\n            margin: 0;\r\n        }\r\n        html {\r\n             padding: 0;\r\n             margin: 0;\r\n        }\r\n\r\n       /* MENU LEFT */\r\n        #navigationLeft {\r\n            position: fixed;\r\n            left: 0px;\r\n            width: 185px;                       /*EDITED*/\r\n\t\t\theight:100%;\r\n\t\t\tborder-right: 1px solid #B6B6B6;\r\n\t\t\tbackground-color: var(--surface-sunken-canvas);\r\n\t\t\tz-index: 10;\r\n        }\r\n        \r\n        /* SITE CONTENT */\r\n        #contentSite {\r\n            position: static;\r\n            left: auto;\r\n            top: auto;\r\n            padding: 0px;\r\n            margin: 0px;\r\n                  \r\n            margin-left: 180px;\r\n            margin-bottom: 10px;\r\n            border-top: none;\r\n            min-height: 575px;\r\n            padding-left: 10px;\r\n            padding-bottom: 10px;\r\n            float: none;\r\n            width: auto;\r\n        }\r\n\r\n       h3{ \r\n            color: var(--text-primary);      \r\n            font-size: 12px;\r\n            font-weight: bold;\r\n            margin-left: -10px; \r\n\t\t\tpadding-left: 10px;     \r\n            text-align: left;\r\n            width: 100%;\r\n        }\r\n        .content \r\n        {\r\n             float: left;\r\n            width: 100%;\r\n        }\r\n        #navigationLeft \r\n        {\r\n            overflow-y: auto;\r\n        }\r\n        #navigationLeft a.active\r\n        { \r\n            color: #FF6600;\r\n        } \r\n</style>\r\n    ");
            // The child's head content is written after this style block, so child rules of equal
            // specificity override the ones above.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlhelpdeskcontent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.helpdeskcontent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "helpdeskcontent";
            if ((this.ContentTemplates != null)) {
                this.__Template_helpdeskcontent = ((System.Web.UI.ITemplate)(this.ContentTemplates["helpdeskcontent"]));
            }
            if ((this.__Template_helpdeskcontent != null)) {
                System.Web.UI.ITemplate contentTemplate = ((System.Web.UI.ITemplate)(this.__Template_helpdeskcontent));
                this.InstantiateInContentPlaceHolder(@__ctrl, contentTemplate);
            }
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlhelpdeskcontent();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The menu markup is static; the kboptions and kbimport ids give each link a stable
            // hook, since nothing here sets the active class that the CSS styles.
            __w.Write("\r\n    <div id=\"navigationLeft\" >\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"configtable\">\r\n            <tr>\r\n                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;\">\r\n                    ");
            __w.Write("Knowledgebase Configuration");
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td >\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            // The output of LS.General.PathPrefix() is written before every image and link URL in
            // the menu, four times in all, so each path depends on that prefix.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/cards--pencil.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                            <td class=\"stippel\"><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Knowledgebase/KnowledgebaseOptions/Default.aspx\" id=\"kboptions\">Knowledgebase Options</a></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td >\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/card-import.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                            <td class=\"stippel\"><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Knowledgebase/KnowledgebaseOptions/ImportKnowledgebase.aspx\" id=\"kbimport\">Import Articles</a></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <div id=\"contentSite\">\r\n        ");
            // Renders the child page's main content inside the #contentSite div, to the right of
            // the fixed menu.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(knowledgebase_knowledgebaseoptions_knowledgebaseoptions_master @__ctrl) {
            // Setting MasterPageFile is what nests this master inside main.master; the regions
            // registered next must match placeholder IDs that main.master declares.
            @__ctrl.MasterPageFile = "~/main.master";
            // The builders defer construction, so __BuildControlContent1 and
            // __BuildControlContent2 run only when main.master instantiates HeadContent and
            // MainContent.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base runs first, and the tree build follows within FrameworkInitialize, so
            // MasterPageFile and both content templates are already set when the framework applies
            // the parent master.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
