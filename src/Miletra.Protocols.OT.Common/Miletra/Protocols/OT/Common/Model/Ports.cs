// The callers import Miletra.Protocols.OT.Common.Model.Ports but use none of its types; this makes the namespace exist.
namespace Miletra.Protocols.OT.Common.Model.Ports;

internal static class NamespaceMarker;
