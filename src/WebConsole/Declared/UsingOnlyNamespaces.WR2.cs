// WR-2: namespaces the VMware guest page's generated class (057 configvmwareguest_aspx) names only in `using` directives and
// uses nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace Miletra.SNMP { internal static class UsingOnlyWr2 { } }
namespace Miletra.SNMP.WBEM { internal static class UsingOnlyWr2 { } }
namespace Miletra.FeatureToggles_8_2_2360 { internal static class UsingOnlyWr2 { } }
