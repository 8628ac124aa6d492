// Namespaces of LS that the pages import but take no type from yet. They only have to exist for the imports to
// compile; a batch that adds a type to one of them removes its line here.
namespace LS.Controllers.Database { internal static class NamespaceMarker { } }
namespace LS.Models.ConfigFiles { internal static class NamespaceMarker { } }
namespace LS.Models.ServerConfigurationSettings { internal static class NamespaceMarker { } }
namespace LS.Models.Widgets { internal static class NamespaceMarker { } }
namespace LS.Security { internal static class NamespaceMarker { } }
namespace LS.WS.Dangerous { internal static class NamespaceMarker { } }
namespace LS.WS.Delete { internal static class NamespaceMarker { } }
namespace LS.WS.Insert { internal static class NamespaceMarker { } }
namespace LS.WS.Main { internal static class NamespaceMarker { } }
namespace LS.WS.ServiceWebsiteCommunication.ReleaseNotes { internal static class NamespaceMarker { } }
namespace LS.WS.Settings { internal static class NamespaceMarker { } }
namespace LS.WS.Update { internal static class NamespaceMarker { } }
namespace LS.WS.WebCache { internal static class NamespaceMarker { } }
namespace LS.WS.WsInterface { internal static class NamespaceMarker { } }
namespace LS.HtmlToPdf { internal static class NamespaceMarker { } }
namespace LSCore.Interfaces { internal static class NamespaceMarker { } }
namespace LSCore.Managers { internal static class NamespaceMarker { } }
namespace LS.Models.Properties { internal static class NamespaceMarker { } }
namespace DataAccess { internal static class NamespaceMarker { } }
namespace DataAccess.Attributes { internal static class NamespaceMarker { } }
namespace DataAccess.Enums { internal static class NamespaceMarker { } }
namespace DataAccess.Extensions { internal static class NamespaceMarker { } }
namespace DataAccess.Models { internal static class NamespaceMarker { } }
namespace DataAccess.Repositories { internal static class NamespaceMarker { } }
namespace DataAccess.Repositories.Interfaces { internal static class NamespaceMarker { } }
namespace LS.Models.SQL_Server { internal static class NamespaceMarker { } }
