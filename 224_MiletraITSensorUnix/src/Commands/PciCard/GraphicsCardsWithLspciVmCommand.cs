/*
 * Keeps from the cards parsed by the shared lspci base only those that
 * ParsingUtility.IsCardForPciClass accepts for PciClass.DisplayController. Sudo settings and block
 * parsing come from the base.
 */
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;

namespace Miletra.IT.Sensor.Unix.Commands.PciCard
{
    /// <summary>
    /// Gets the graphics cards with lspci
    /// </summary>
    public class GraphicsCardsWithLspciVmCommand : PciCardsWithLspciVmCommandBase
    {
        public GraphicsCardsWithLspciVmCommand(
            ICommonCommandsValidator commonCommandsValidator,
            ILogger<GraphicsCardsWithLspciVmCommand> logger)
            : base(commonCommandsValidator, logger)
        {
        }

        public override List<PciCardEntry> Parse(string commandOutput)
        {
            // Every block is parsed first and filtered afterwards, and the result is a new list.
            return base.Parse(commandOutput)
                .Where(x => ParsingUtility.IsCardForPciClass(x, PciClass.DisplayController))
                .ToList();
        }
    }
}
