// Namespaces 223 names in using directives; nothing of them is used.
namespace Miletra.Discovery.Common.Diagnostics.LogMasking
{
    internal static class NamespaceAnchor;
}

namespace Miletra.Discovery.Common.Communication
{
    internal static class NamespaceAnchor;
}

namespace Miletra.Discovery.Common.Tasks.ShellAction
{
    internal static class NamespaceAnchor;
}
