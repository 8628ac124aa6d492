// Namespaces the helpdesk configuration B pages (WR-8) import but take no type from (see UsingTargets.cs).
namespace LS.Controllers.Admin { internal static class NamespaceMarker { } }
namespace LS.Data { internal static class NamespaceMarker { } }
