// Namespaces of LS that the asset summary sections (batch W3) import but take no type from yet (see UsingTargets.cs).
namespace LS.Models.Ot { internal static class NamespaceMarker { } }
