// WR-3: namespaces the local computer page (195 LocalComputer.aspx.cs) names only in `using` directives and uses nothing from. Each gets a
// marker type so the directive binds; nothing calls them.
namespace LS.DataGrid { internal static class UsingOnlyWr3 { } }
