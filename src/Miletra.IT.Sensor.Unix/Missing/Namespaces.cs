// Namespaces of 224 that other versions' using lines name and that hold nothing 224 uses.
namespace Miletra.IT.Sensor.Unix.Interfaces.Extensions { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.Extensions { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.Model { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.CompatibilityList { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.Commands.Shared { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.Commands.PlatformIndependent { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.Commands.Memory { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.Commands.Files { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.DataProviders.Flavour.Linux { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.DataProviders.Flavour.Other { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.DataProviders.Primary { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris.Helpers { internal static class NamespaceAnchor; }
namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris.Extensions { internal static class NamespaceAnchor; }
// Beside the hub model type Miletra.Discovery.Model.Sensor; declared here, the namespace wins (warning CS0435) for 224's using line.
namespace Miletra.Discovery.Model.Sensor.Scanner.SSH { internal static class NamespaceAnchor; }
