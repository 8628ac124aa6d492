namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_jaiaopzk class.
    /// 
    /// This class provides late-bound Type instances at runtime as an alternative to Activator. When Type instances are created, the .ctor is cached to enable fast instantiation.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class FastObjectFactory_app_web_jaiaopzk {
        
        private FastObjectFactory_app_web_jaiaopzk() {
        }
        
        private static object Create_ASP_datadictionary_default_aspx() {
            global::System.IServiceProvider result = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((result != null)) {
                return result.GetService(typeof(global::ASP.datadictionary_default_aspx));
            }
            else {
                return new global::ASP.datadictionary_default_aspx();
            }
        }
    }
}
