// Namespaces that the widgets' code-behinds of 037 (Widgets_Lastusers, Widgets_vCenterOverview, Widgets_AllReports) name only in
// `using` directives and use nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace LS.Repositories { internal static class UsingOnly { } }
namespace LS.Services { internal static class UsingOnly { } }
namespace LS.Services.Abstracts { internal static class UsingOnly { } }
namespace LS.Models.WidgetReports { internal static class UsingOnly { } }
