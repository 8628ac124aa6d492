/*
 * Builds global_asax application instances, asking HttpRuntime.WebObjectActivator when one is set
 * and otherwise calling the constructor directly.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    ///global_asax 的 Object 工厂。此类不能被继承。
    ///</summary>
    internal class FastObjectFactory_app_global_asax {
        private FastObjectFactory_app_global_asax() { }
        private static object Create_ASP_global_asax() {
            System.IServiceProvider ser = System.Web.HttpRuntime.WebObjectActivator;
				    
				    // A set activator's result is returned unchanged, with no fallback
				    // construction even when it returns null.
				    if (ser != null) {
					    return ser.GetService(typeof(ASP.global_asax));
				    }
				    return new ASP.global_asax();
        }
    }
}

#pragma warning restore 1591
