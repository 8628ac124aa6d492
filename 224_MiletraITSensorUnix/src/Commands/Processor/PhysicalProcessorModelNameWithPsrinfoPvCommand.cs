/*
 * Wraps an injected IProcessorParser and hands the whole command output to its psrinfo -pv
 * model-name parser. The result is a single string, which may be null.
 */
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.Processor
{
    public class PhysicalProcessorModelNameWithPsrinfoPvCommand : UnixCommand<string>
    {
        private readonly IProcessorParser _processorParser;

        public PhysicalProcessorModelNameWithPsrinfoPvCommand(
            ICommonCommandsValidator commonCommandsValidator, 
            IProcessorParser processorParser,
            ILogger<PhysicalProcessorModelNameWithPsrinfoPvCommand> logger) : base(logger, commonCommandsValidator)
        {
            _processorParser = processorParser;
        }

        public override string? Parse(string commandOutput)
        {
            // No parsing happens here; the result and its null handling come entirely from the
            // injected parser.
            return _processorParser.ParsePhysicalProcessorModelNameFromPsrinfoPv(commandOutput);
        }
    }
}
