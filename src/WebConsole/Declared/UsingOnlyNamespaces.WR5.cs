// Namespaces that the my-tickets widget's generated class (052 widgets_tickets_aspx.cs) names only in a `using` directive and
// uses nothing from. Each gets a marker type so the directive binds; nothing calls them.
namespace LS.Entities { internal static class UsingOnly { } }
