// Namespaces that the helpdesk actions page's generated fragments (073 helpdesk_helpdeskactions_aspx.2.cs and .4.cs) name
// only in `using` directives and use nothing from (ActiveQueryBuilder is commercial, not served). Each gets a marker type so
// the directive binds; nothing calls them.
namespace ActiveQueryBuilder.Web.Server { internal static class UsingOnly { } }
namespace LS.Controllers.Settings { internal static class UsingOnly { } }
namespace LS.Classes { internal static class UsingOnly { } }
// Named only in `using` by the helpdesk cache refresh (073 helpdesk_refreshcache.aspx.cs).
namespace LS.IDAL.Windows { internal static class UsingOnly { } }
