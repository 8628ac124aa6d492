using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Enums;

namespace Miletra.IT.Sensor.Unix.Commands.Processor
{
    /// <summary>
    /// Returns the available information about the physical processors of the host device with lscpu
    /// </summary>
    public partial class PhysicalProcessorsWithLscpuCommand : UnixCommand<List<PhysicalProcessorEntry>>
    {
        public PhysicalProcessorsWithLscpuCommand(
            ICommonCommandsValidator commonCommandsValidator,
            ILogger<PhysicalProcessorsWithLscpuCommand> logger) : base(logger, commonCommandsValidator) { }

        public override string Command => "lscpu";
    }
}
