/*
 * Keeps from the cards parsed by the shared pciconf base only those that
 * ParsingUtility.IsCardForPciClass accepts for PciClass.DisplayController. The command text and
 * block parsing come from the base.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.PciCard
{
    /// <summary>
    /// Gets the graphics cards with pciconf
    /// </summary>
    public class GraphicsCardsWithPciconfLvCommand : PciCardsWithPciconfLvCommandBase
    {
        public GraphicsCardsWithPciconfLvCommand(
            ICommonCommandsValidator commonCommandsValidator,
            ILogger<GraphicsCardsWithPciconfLvCommand> logger) : base(commonCommandsValidator, logger) { }

        public override List<PciCardEntry> Parse(string commandOutput)
        {
            // Filtering runs after the full parse, and ToList returns a new list.
            return base.Parse(commandOutput)
                .Where(x => ParsingUtility.IsCardForPciClass(x, PciClass.DisplayController))
                .ToList();
        }
    }
}
