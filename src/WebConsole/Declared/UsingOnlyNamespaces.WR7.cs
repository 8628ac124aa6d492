// WR-7: namespaces that the helpdesk configuration A pages (090 updateconfig, LicenseSaveKey, 038 HelpdeskUsersActions) name only in `using` directives and
// use nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace LS.COMIntegration { internal static class UsingOnlyWr7 { } }
namespace LS.Models.ComponentConfig { internal static class UsingOnlyWr7 { } }
namespace LS.DataControl { internal static class UsingOnlyWr7 { } }
namespace LS.FeatureToggles { internal static class UsingOnlyWr7 { } }
namespace MiletraExtensions { internal static class UsingOnlyWr7 { } }
