// Namespaces of the shared sensor libraries that 224's using lines name and that hold nothing it uses.
namespace Miletra.IT.Sensor.Common.Extensions { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Common.Constants { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Common.Model.Extensions { internal static class NamespaceAnchor; }
namespace Miletra.Discovery.OsScanner.DataProviders { internal static class NamespaceAnchor; }
namespace Miletra.Discovery.Common.Ssh.Reader { internal static class NamespaceAnchor; }
namespace Miletra.Discovery.Sensor.SSH.Exceptions { internal static class NamespaceAnchor; }
namespace Miletra.Discovery.Sensor.SSH.SSH.Shell { internal static class NamespaceAnchor; }
namespace Miletra.Discovery.Sensor.SSH.SSH.Services { internal static class NamespaceAnchor; }
namespace Miletra.Discovery.Sensor.Identity.Contracts { internal static class NamespaceAnchor; }
namespace Miletra.Discovery.Model.Proto.Sensor.Unix.Hardware { internal static class NamespaceAnchor; }
