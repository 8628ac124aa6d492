// Namespaces of LS that the pages of batch W1 import but take no type from (see UsingTargets.cs).
namespace LS.Models.Asset { internal static class W1NamespaceMarker { } }
namespace LS.Models.Linux { internal static class W1NamespaceMarker { } }
namespace LS.Structures { internal static class W1NamespaceMarker { } }
namespace LS.WS.Misc { internal static class W1NamespaceMarker { } }
namespace LS.Models.Co_Management { internal static class W1NamespaceMarker { } }
namespace LS.WS.WebrolesChangesHelper { internal static class W1NamespaceMarker { } }
namespace LS.UxControls { internal static class W1NamespaceMarker { } }
namespace LS.Controls { internal static class W1NamespaceMarker { } }
namespace LS.DA { internal static class W1NamespaceMarker { } }
namespace LS.Models.App_Code.Authorization { internal static class W1NamespaceMarker { } }
namespace LS.WS.OptionsSysConfig { internal static class W1NamespaceMarker { } }
namespace LS.WS.Reporting { internal static class W1NamespaceMarker { } }
