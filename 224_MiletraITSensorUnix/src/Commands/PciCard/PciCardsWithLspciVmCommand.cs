/*
 * A concrete lspci command that keeps only the parsed cards that
 * ParsingUtility.IsCompatibleWithLsPci accepts.
 */
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.PciCard
{
    public class PciCardsWithLspciVmCommand : PciCardsWithLspciVmCommandBase
    {
        public PciCardsWithLspciVmCommand(
            ICommonCommandsValidator commonCommandsValidator,
            ILogger<GraphicsCardsWithLspciVmCommand> logger)
            : base(commonCommandsValidator, logger)
        {
        }

        public override List<PciCardEntry> Parse(string commandOutput)
        {
            // The check applies to each parsed entry after all blocks are read.
            return base.Parse(commandOutput).Where(x => Utility.ParsingUtility.IsCompatibleWithLsPci(x)).ToList();
        }
    }
}
