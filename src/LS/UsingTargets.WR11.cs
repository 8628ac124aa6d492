// Namespaces the configuration B2 pages (WR-11) import but take no type from (see UsingTargets.cs).
namespace LS.LsAgent.Objects { internal static class NamespaceMarker { } }
namespace LS.LsConsoles.Net { internal static class NamespaceMarker { } }
namespace LS.Mailer { internal static class NamespaceMarker { } }
namespace LS.Serialization { internal static class NamespaceMarker { } }
namespace ScanID { internal static class NamespaceMarker { } }
