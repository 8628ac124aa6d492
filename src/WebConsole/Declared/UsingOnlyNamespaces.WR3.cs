// WR-3: namespaces the local computer page (195 LocalComputer.aspx.cs) and others below name only in `using` directives and uses nothing from. Each gets a
// marker type so the directive binds; nothing calls them.
namespace LS.DataGrid { internal static class UsingOnlyWr3 { } }
// and the AWS subnets section's render half (208 Asset_Aws_Subnets.cs)
namespace LS.Models.Info7 { internal static class UsingOnlyWr3 { } }
namespace LS.Models.User { internal static class UsingOnlyWr3 { } }
namespace LS.Models.Enums { internal static class UsingOnlyWr3 { } }
// and the Workspace ONE UEM applications and device details pages (095)
namespace LS.Models.Agent { internal static class UsingOnlyWr3 { } }
namespace LS.Models.Groups { internal static class UsingOnlyWr3 { } }
namespace LS.Models.License { internal static class UsingOnlyWr3 { } }
