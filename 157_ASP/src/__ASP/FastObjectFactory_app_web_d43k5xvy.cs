/*
 * Creates instances of two page handler types without reflection. When
 * HttpRuntime.WebObjectActivator is configured, each factory method asks it for the instance.
 * Otherwise the method constructs the type directly. The class holds no state and cannot be
 * instantiated.
 */
#pragma warning disable 1591

namespace __ASP {
    using System;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_d43k5xvy 的帮助器类。
    ///</summary>
    internal class FastObjectFactory_app_web_d43k5xvy
    {
        /// <summary>
        ///创建对象的快速实例的方法。此方法的速度比使用反射快。
        ///</summary>
        private static System.Object Create_ASP_cleditor_cleditoractions_aspx()
        {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                // When an activator is set, its result is returned as is, even if it is null, with
                // no fallback to new.
                return serviceProvider.GetService(typeof(ASP.cleditor_cleditoractions_aspx));
            }
            return new ASP.cleditor_cleditoractions_aspx();
        }
        
        /// <summary>
        ///创建对象的快速实例的方法。此方法的速度比使用反射快。
        ///</summary>
        private static System.Object Create_ASP_cleditor_jquery_cleditor_min_js_aspx()
        {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(ASP.cleditor_jquery_cleditor_min_js_aspx));
            }
            return new ASP.cleditor_jquery_cleditor_min_js_aspx();
        }
        
        /// <summary>
        ///类的构造函数，防止实例化助手。
        ///</summary>
        private FastObjectFactory_app_web_d43k5xvy() {
        }
    }
}

#pragma warning restore 1591
