// WR-13b: namespaces the asset performance pages (079 CPU, network, Disks, Memory, PerformanceChart .aspx.cs) name only in `using`
// directives and use nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace LS.Controllers.SNMP { internal static class UsingOnlyWr13 { } }
namespace LS.Controllers.StorageDevice { internal static class UsingOnlyWr13 { } }
namespace LS.Controllers.Telemetry { internal static class UsingOnlyWr13 { } }
namespace LS.Controllers.Windows { internal static class UsingOnlyWr13 { } }
namespace LS.LsExceptions { internal static class UsingOnlyWr13 { } }
namespace LS.DAL.Sccm { internal static class UsingOnlyWr13 { } }
namespace LS.DAL.Telemetry { internal static class UsingOnlyWr13 { } }
namespace LS.IDAL.Telemetry { internal static class UsingOnlyWr13 { } }
namespace LS.IDAL.HyperV { internal static class UsingOnlyWr13 { } }
namespace LS.IDAL.VMwareWorkspaceOneUem { internal static class UsingOnlyWr13 { } }
namespace LS.Models.Datagrid { internal static class UsingOnlyWr13 { } }
namespace LS.Models.Platform { internal static class UsingOnlyWr13 { } }
// WR-13: namespaces the custom OID scanning pages (164 CustomOidScanningActions.aspx.cs, Targets.aspx.cs) name only in `using` directives.
namespace LS.Targeting { internal static class UsingOnlyWr13 { } }
namespace LS.Factories { internal static class UsingOnlyWr13 { } }
namespace LS.Models.ViewModels.Action { internal static class UsingOnlyWr13 { } }
namespace LS.Models.ViewModels.UI.SearchCriteria { internal static class UsingOnlyWr13 { } }
namespace StandaloneLSApp.OldCSharpCode { internal static class UsingOnlyWr13 { } }
// WR-13: namespaces the agent pages (080 EchoActions.aspx.cs, EchoAssets.aspx.cs) name only in `using` directives.
namespace LS.Models.ValueTypes { internal static class UsingOnlyWr13 { } }
namespace LS.Models.DataContracts { internal static class UsingOnlyWr13 { } }
namespace LS.Models.Other { internal static class UsingOnlyWr13 { } }
// WR-13: a namespace the agents list (200 Assets.aspx.cs, Echo.master.cs) names only in `using` directives.
namespace Lsinclude { internal static class UsingOnlyWr13 { } }
