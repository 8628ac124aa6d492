// Namespaces of LS that the asset page sections (WR-3) import but take no type from (see UsingTargets.cs).
namespace LS.WS.Actions { internal static class NamespaceMarker { } }
namespace LS.IDAL.Windows { internal static class NamespaceMarker { } }
