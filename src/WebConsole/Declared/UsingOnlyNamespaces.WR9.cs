// WR-9: namespaces that the configuration A pages (102 ServerOptions Default and ServerOptionsActions, 005 Options, 143 MainPage) and 053 Scanning/report.aspx.cs
// name only in `using` directives and use nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace Miletra.Core.Properties { internal static class UsingOnlyWr9 { } }
namespace Miletra.Extensions { internal static class UsingOnlyWr9 { } }
namespace LS.Controllers.Credentials { internal static class UsingOnlyWr9 { } }
namespace LS.Design { internal static class UsingOnlyWr9 { } }
namespace LS.Discovery.Fingerprints { internal static class UsingOnlyWr9 { } }
namespace LS.Models.Scanners.Windows { internal static class UsingOnlyWr9 { } }
namespace LS.Models.Scanners.WindowsVsphere { internal static class UsingOnlyWr9 { } }
namespace LS.Models.ServerOptions.Links { internal static class UsingOnlyWr9 { } }
namespace LS.Models.Setup { internal static class UsingOnlyWr9 { } }
namespace LS.Models.SupportInfo { internal static class UsingOnlyWr9 { } }
namespace LS.Resources { internal static class UsingOnlyWr9 { } }
namespace LS.Scanners { internal static class UsingOnlyWr9 { } }
namespace LS.Virtualization.Azure { internal static class UsingOnlyWr9 { } }
namespace LS.Virtualization.AzureCloudScans { internal static class UsingOnlyWr9 { } }
namespace LS.Virtualization.Hyperv { internal static class UsingOnlyWr9 { } }
namespace LS.Virtualization.Nutanix { internal static class UsingOnlyWr9 { } }
namespace LS.Virtualization.VMware { internal static class UsingOnlyWr9 { } }
namespace LS.WebControls.Premium { internal static class UsingOnlyWr9 { } }
namespace LS.Scanning { internal static class UsingOnlyWr9 { } }
namespace LS.Support { internal static class UsingOnlyWr9 { } }
namespace LS.Models.Scans { internal static class UsingOnlyWr9 { } }
namespace LS.Models.Warranty.WarrantyApi { internal static class UsingOnlyWr9 { } }
namespace LS.Controls.Dataview { internal static class UsingOnlyWr9 { } }
namespace LS.Controllers.AssetRadar { internal static class UsingOnlyWr9 { } }
