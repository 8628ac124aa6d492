// Namespace 218's ConfigApiClientLicense names in a using directive of another version; nothing of it is used.
namespace Miletra.Discovery.Common.Logging;

internal static class NamespaceAnchor;
