// WR-7: namespaces that the helpdesk configuration A pages (090 updateconfig, LicenseSaveKey) name only in `using` directives and
// use nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace LS.COMIntegration { internal static class UsingOnlyWr7 { } }
namespace LS.Models.ComponentConfig { internal static class UsingOnlyWr7 { } }
