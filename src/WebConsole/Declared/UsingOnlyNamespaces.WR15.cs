// Namespaces that the deployment pages (172 Deployment.master.cs, ScheduleActions.aspx.cs, PackageShareActions.aspx.cs) name only in
// `using` directives and use nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace LS.Cache { internal static class UsingOnly { } }
namespace LS.Models.Account { internal static class UsingOnly { } }
namespace LS.Reporter { internal static class UsingOnly { } }
