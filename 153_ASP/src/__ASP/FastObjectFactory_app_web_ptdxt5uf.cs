/*
 * Creates page handler instances for the asset summary pages, with one private static method per
 * page class. Each method reads HttpRuntime.WebObjectActivator at call time. When a service
 * provider is registered, the instance comes from its GetService call for the concrete page type;
 * otherwise the page is built with its parameterless constructor. The methods share no state and
 * can be called in any order.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace __ASP
{
    /// <summary>
    /// Holds only static factory methods. Nothing in the class keeps instances or caches results,
    /// so each call yields whatever the activator or the constructor produces.
    /// </summary>
    internal class FastObjectFactory_app_web_ptdxt5uf
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated, since its methods are
        /// all static.
        /// </summary>
        private FastObjectFactory_app_web_ptdxt5uf()
        {
        }
        /// <summary>
        /// The activator is read fresh on each call, so one assigned after startup takes effect on
        /// the next creation with no reset needed here.
        /// </summary>
        private static object Create_ASP_asset_summary_iomt_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            // Only this null check picks the path: a registered provider is always asked, and the
            // constructor is used only when no provider is set.
            if ((serviceProvider != null))
            {
                // Under the IServiceProvider contract, GetService may return null when the
                // provider has no such service. That null is returned as it is, without falling
                // back to direct construction.
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_iomt_aspx));
            }
            // Fallback when no activator is registered: the page's parameterless constructor runs
            // and a new object is returned.
            return new global::ASP.asset_summary_iomt_aspx();
        }
        /// <summary>
        /// Same activator-first creation, for asset_summary_intune_aspx.
        /// </summary>
        private static object Create_ASP_asset_summary_intune_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_intune_aspx));
            }
            return new global::ASP.asset_summary_intune_aspx();
        }
        /// <summary>
        /// The return type is object, so a caller must cast the result to
        /// asset_summary_interfaces_aspx or to a handler interface before using it.
        /// </summary>
        private static object Create_ASP_asset_summary_interfaces_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_interfaces_aspx));
            }
            return new global::ASP.asset_summary_interfaces_aspx();
        }
        /// <summary>
        /// GetService receives the concrete type asset_summary_aws_aspx rather than a base class or
        /// interface.
        /// </summary>
        private static object Create_ASP_asset_summary_aws_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_aws_aspx));
            }
            return new global::ASP.asset_summary_aws_aspx();
        }
        /// <summary>
        /// Same two paths for asset_summary_citrixsummarydata_aspx. No try or catch wraps either
        /// path, so an exception from the provider or the constructor reaches the caller.
        /// </summary>
        private static object Create_ASP_asset_summary_citrixsummarydata_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_citrixsummarydata_aspx));
            }
            return new global::ASP.asset_summary_citrixsummarydata_aspx();
        }
        /// <summary>
        /// Creates asset_summary_it_aspx. The local copy of the activator means the null check and
        /// the GetService call use the same value within one call.
        /// </summary>
        private static object Create_ASP_asset_summary_it_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_it_aspx));
            }
            return new global::ASP.asset_summary_it_aspx();
        }
        /// <summary>
        /// Direct construction always returns a new asset_summary_vmwaresummarydata_aspx, and no
        /// earlier instance is reused.
        /// </summary>
        private static object Create_ASP_asset_summary_vmwaresummarydata_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_vmwaresummarydata_aspx));
            }
            return new global::ASP.asset_summary_vmwaresummarydata_aspx();
        }
        /// <summary>
        /// The global:: qualifier makes ASP resolve to the root namespace even from inside the
        /// __ASP namespace.
        /// </summary>
        private static object Create_ASP_asset_summary_groupandpicture_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_groupandpicture_aspx));
            }
            return new global::ASP.asset_summary_groupandpicture_aspx();
        }
        /// <summary>
        /// Creates asset_summary_warrantysummarydata_aspx, by the provider when one is set, else by
        /// its constructor.
        /// </summary>
        private static object Create_ASP_asset_summary_warrantysummarydata_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_warrantysummarydata_aspx));
            }
            return new global::ASP.asset_summary_warrantysummarydata_aspx();
        }
        /// <summary>
        /// Creates asset_summary_hypervguests_aspx with the same null-checked activator lookup.
        /// </summary>
        private static object Create_ASP_asset_summary_hypervguests_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_hypervguests_aspx));
            }
            return new global::ASP.asset_summary_hypervguests_aspx();
        }
        /// <summary>
        /// Creates asset_summary_keyboardlayouts_aspx, and nothing else is done with the object
        /// before it is returned.
        /// </summary>
        private static object Create_ASP_asset_summary_keyboardlayouts_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_keyboardlayouts_aspx));
            }
            return new global::ASP.asset_summary_keyboardlayouts_aspx();
        }
        /// <summary>
        /// Creates asset_summary_ot_aspx, with the provider path taking precedence over
        /// construction.
        /// </summary>
        private static object Create_ASP_asset_summary_ot_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_ot_aspx));
            }
            return new global::ASP.asset_summary_ot_aspx();
        }
        /// <summary>
        /// Creates asset_summary_antiviruses_aspx, and the provider's result is not type-checked
        /// here.
        /// </summary>
        private static object Create_ASP_asset_summary_antiviruses_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_antiviruses_aspx));
            }
            return new global::ASP.asset_summary_antiviruses_aspx();
        }
        /// <summary>
        /// Creates asset_summary_macpartitions_aspx by the same two-path rule.
        /// </summary>
        private static object Create_ASP_asset_summary_macpartitions_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_macpartitions_aspx));
            }
            return new global::ASP.asset_summary_macpartitions_aspx();
        }
        /// <summary>
        /// Creates asset_summary_printer_aspx, and no arguments are passed on either path.
        /// </summary>
        private static object Create_ASP_asset_summary_printer_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_printer_aspx));
            }
            return new global::ASP.asset_summary_printer_aspx();
        }
        /// <summary>
        /// Creates asset_summary_sshvolumes_aspx, with the provider asked first when it is
        /// registered.
        /// </summary>
        private static object Create_ASP_asset_summary_sshvolumes_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_sshvolumes_aspx));
            }
            return new global::ASP.asset_summary_sshvolumes_aspx();
        }
        /// <summary>
        /// Creates asset_summary_adgroups_aspx, returning the provider's answer unchanged.
        /// </summary>
        private static object Create_ASP_asset_summary_adgroups_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_adgroups_aspx));
            }
            return new global::ASP.asset_summary_adgroups_aspx();
        }
        /// <summary>
        /// Creates asset_summary_vmwareworkspaceoneuem_aspx with the same activator check.
        /// </summary>
        private static object Create_ASP_asset_summary_vmwareworkspaceoneuem_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_vmwareworkspaceoneuem_aspx));
            }
            return new global::ASP.asset_summary_vmwareworkspaceoneuem_aspx();
        }
        /// <summary>
        /// Creates asset_summary_indirectscans_aspx, constructing it directly only when no provider
        /// is set.
        /// </summary>
        private static object Create_ASP_asset_summary_indirectscans_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_indirectscans_aspx));
            }
            return new global::ASP.asset_summary_indirectscans_aspx();
        }
        /// <summary>
        /// Creates asset_summary_eventlogentries_aspx. On the direct path its constructor sets
        /// AppRelativeVirtualPath and, for the first instance only, builds the shared dependency
        /// list.
        /// </summary>
        private static object Create_ASP_asset_summary_eventlogentries_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_eventlogentries_aspx));
            }
            return new global::ASP.asset_summary_eventlogentries_aspx();
        }
        /// <summary>
        /// Creates asset_summary_showrelations_aspx, and the returned object is not kept by the
        /// factory.
        /// </summary>
        private static object Create_ASP_asset_summary_showrelations_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_showrelations_aspx));
            }
            return new global::ASP.asset_summary_showrelations_aspx();
        }
        /// <summary>
        /// Creates asset_summary_assetindashboard_aspx by provider or constructor.
        /// </summary>
        private static object Create_ASP_asset_summary_assetindashboard_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_assetindashboard_aspx));
            }
            return new global::ASP.asset_summary_assetindashboard_aspx();
        }
        /// <summary>
        /// Creates asset_summary_chromeossummarydata_aspx, with the activator read at the moment of
        /// the call.
        /// </summary>
        private static object Create_ASP_asset_summary_chromeossummarydata_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_chromeossummarydata_aspx));
            }
            return new global::ASP.asset_summary_chromeossummarydata_aspx();
        }
        /// <summary>
        /// Creates asset_summary_diskspace_aspx using the same null-checked lookup.
        /// </summary>
        private static object Create_ASP_asset_summary_diskspace_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_diskspace_aspx));
            }
            return new global::ASP.asset_summary_diskspace_aspx();
        }
        /// <summary>
        /// Creates asset_summary_azure_aspx, asking the provider for that exact type.
        /// </summary>
        private static object Create_ASP_asset_summary_azure_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_azure_aspx));
            }
            return new global::ASP.asset_summary_azure_aspx();
        }
        /// <summary>
        /// Creates asset_summary_extendeddisplay_aspx by the same rule as the other methods.
        /// </summary>
        private static object Create_ASP_asset_summary_extendeddisplay_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_extendeddisplay_aspx));
            }
            return new global::ASP.asset_summary_extendeddisplay_aspx();
        }
        /// <summary>
        /// Creates asset_summary_activedirectory_aspx, falling back to direct construction when the
        /// activator is null.
        /// </summary>
        private static object Create_ASP_asset_summary_activedirectory_aspx()
        {
            IServiceProvider serviceProvider = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null))
            {
                return serviceProvider.GetService(typeof(global::ASP.asset_summary_activedirectory_aspx));
            }
            return new global::ASP.asset_summary_activedirectory_aspx();
        }
    }
}
