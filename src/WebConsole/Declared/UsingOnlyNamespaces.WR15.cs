// Namespaces that the deployment pages (172 Deployment.master.cs, ScheduleActions.aspx.cs, PackageShareActions.aspx.cs) name only in
// `using` directives and use nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace LS.Cache { internal static class UsingOnly { } }
namespace LS.Models.Account { internal static class UsingOnly { } }
namespace LS.Reporter { internal static class UsingOnly { } }
namespace LS.Cache.Products { internal static class UsingOnly { } }
namespace LS.Cache.Products.Assets { internal static class UsingOnly { } }
namespace LS.Cache.Products.Filters { internal static class UsingOnly { } }
namespace LS.Cache.Products.Inventory { internal static class UsingOnly { } }
namespace LS.Cache.Products.Shared { internal static class UsingOnly { } }
namespace LS.Cache.Products.Reports { internal static class UsingOnly { } }
namespace LS.Cache.Products.Alerts { internal static class UsingOnly { } }
// Named only in `using` by the software report page (054 report.aspx.cs) and the Office 365 organization page (054
// Software_OrganizationOffice365.aspx.cs): the report's script host and export helpers, the product's feature-state library.
namespace LS.OutA { internal static class UsingOnly { } }
namespace LS.ScriptHost.Helpers { internal static class UsingOnly { } }
namespace LS.ScriptHost.Helpers.EventArguments { internal static class UsingOnly { } }
namespace LS.ScriptHost.Model.ItemModels { internal static class UsingOnly { } }
namespace ClassDigital.Digistate { internal static class UsingOnly { } }
namespace ClassDigital.Digistate.Models { internal static class UsingOnly { } }
namespace ClassDigital.Digistate.Providers { internal static class UsingOnly { } }
// Named only in `using` by the licence tracking actions page (087 LicenseActions.aspx.cs).
namespace LS.Functions { internal static class UsingOnly { } }
