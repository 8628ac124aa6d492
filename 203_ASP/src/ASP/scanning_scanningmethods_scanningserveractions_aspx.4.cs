namespace ASP {
    
    
    /// <summary>
    /// scanning_scanningmethods_scanningserveractions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, global::System.Web.IHttpHandler {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first so the control tree is built on an initialized page.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            base.AddWrappedFileDependencies(@__fileDependencies);
            // Turning validation off for the whole page means posted markup-like input reaches the
            // page logic unchecked, so any handling of such input rests with the base class.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -456653392;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
