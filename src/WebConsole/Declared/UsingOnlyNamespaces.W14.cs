// Namespaces that the scanning actions page's generated fragments (203 scanning_scanningmethods_scanningserveractions_aspx.2.cs,
// ScanningServerActions.2.aspx.cs) name only in `using` directives and use nothing from: the product's toggle client/manager
// libraries and System.Web.Optimization (Microsoft.AspNet.Web.Optimization is not served). Each gets a marker type so the
// directive binds; nothing calls them.
namespace Miletra.ToggleClient.Config { internal static class UsingOnly { } }
namespace Miletra.ToggleClient.Config.FileSystemDataSourceProvider { internal static class UsingOnly { } }
namespace Miletra.ToggleManager.Services { internal static class UsingOnly { } }
namespace System.Web.Optimization { internal static class UsingOnly { } }
namespace LS.Models.ScanningTarget { internal static class UsingOnly { } }
// Named only in `using` by the scanning master (091 scanning_scanning_master.cs).
namespace LS.Modules { internal static class UsingOnly { } }
namespace LS.Modules.Recommendations { internal static class UsingOnly { } }
