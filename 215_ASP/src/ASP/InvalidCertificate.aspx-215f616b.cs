/*
 * Serves a fixed HTML page whose body reads Invalid Certificate!, built as a control tree rather
 * than a render delegate. The tree holds a literal for the doctype and opening html tag, a head
 * control containing an empty title, and a literal for the body and closing tags, added in that
 * order. Dependencies are computed once, the tree is built in FrameworkInitialize, and request
 * input is then marked for validation.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.Extensions;
    
    public class invalidcertificate_aspx : global::InvalidCertificate, System.Web.IHttpHandler {
        
        static bool @__initialized;
        
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public invalidcertificate_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/InvalidCertificate.aspx";
            // Runs only for the first instance; later instances reuse the static dependency
            // object, which lists both the markup and the code-behind file.
            if ((ASP.invalidcertificate_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/InvalidCertificate.aspx";
                dependencies[1] = "~/InvalidCertificate.aspx.cs";
                ASP.invalidcertificate_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.invalidcertificate_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            // The activator branch is guarded by a constant false, so the title is always created
            // with new.
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTitle)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTitle))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            }
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            // Creates the head element with the tag name head.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Adding the title through IParserAccessor makes it a child of the head, so it renders
            // inside the head element.
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.invalidcertificate_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // Children render in the order they are added, so the doctype literal, the head and
            // the body literal must stay in this sequence.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n    "));
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <body>\r\n        Invalid Certificate!\r\n    </body>\r\n</html>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.invalidcertificate_aspx.@__fileDependencies);
            // Marks the request collections for validation when they are read later.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant, so every instance reports the same type value.
            return -1931334643;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
