// Names other versions of 224 use for the same protobuf fields, and the message markers they rely on.
namespace Miletra.Discovery.Model.Proto.Sensor.Common
{
    public sealed partial class OpenPort
    {
        public int Number { get => PortNumber; set => PortNumber = value; }
        public int LocalPort { get => PortNumber; set => PortNumber = value; }
    }
}

namespace Miletra.Discovery.Model.Proto.Sensor
{
    public sealed partial class GetUnixOsVersionQuery : Miletra.Discovery.Common.Messaging.IRequest<string>;
}

namespace Miletra.Discovery.Model.Proto.Sensor.Unix
{
    public sealed partial class CommandInformation
    {
        /// <summary>The name 224's Fallback providers look the tool up by (the UnixBaseCommand name).</summary>
        public string CommandName => Command;
    }
}

namespace Miletra.Discovery.Model.Proto.Sensor.Unix
{
    // The volume group name under the name the ModernLinux providers use.
    public sealed partial class VolumeGroupEntry
    {
        public string VgName { get => Name; set => Name = value; }
    }

    public sealed partial class LogicalVolumeEntry
    {
        public string VgName { get => VolumeGroupName; set => VolumeGroupName = value; }
    }

    public sealed partial class PhysicalVolumeEntry
    {
        public string VgName { get => VolumeGroupName; set => VolumeGroupName = value; }
    }
}

namespace Miletra.Discovery.Model.Proto.Sensor.Unix
{
    // The device a mounted file system lies on, as the de-duplication of 224's HardDiskDataCommon names it.
    public sealed partial class HardDiskEntry
    {
        public string Device { get => Filesystem; set => Filesystem = value; }
    }
}
