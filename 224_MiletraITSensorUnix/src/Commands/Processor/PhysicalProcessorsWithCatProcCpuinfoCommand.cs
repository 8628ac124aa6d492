using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Enums;

namespace Miletra.IT.Sensor.Unix.Commands.Processor
{
    /// <summary>
    /// Returns the available information about the physical processors of the host device with catProcCpuinfo
    /// </summary>
    public partial class PhysicalProcessorsWithCatProcCpuinfoCommand : UnixCommand<List<PhysicalProcessorEntry>>
    {
        public PhysicalProcessorsWithCatProcCpuinfoCommand(
            ICommonCommandsValidator commonCommandsValidator,
            ILogger<PhysicalProcessorsWithCatProcCpuinfoCommand> logger) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => "cat /proc/cpuinfo";
    }
}
