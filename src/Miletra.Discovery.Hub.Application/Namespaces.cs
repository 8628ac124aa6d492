// Namespaces 218's files name in using directives of other versions; nothing of theirs is used.
namespace Miletra.Discovery.Hub.Application.Log { internal static class NamespaceAnchor; }
