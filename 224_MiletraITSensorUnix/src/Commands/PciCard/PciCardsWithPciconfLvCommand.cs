/*
 * A concrete pciconf command that keeps only the parsed cards that
 * ParsingUtility.IsCompatibleWithLsPci accepts.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.PciCard
{
    /// <summary>
    /// Gets the pci cards with pciconf
    /// </summary>
    public class PciCardsWithPciconfLvCommand : PciCardsWithPciconfLvCommandBase
    {
        public PciCardsWithPciconfLvCommand(
            ICommonCommandsValidator commonCommandsValidator,
            ILogger<PciCardsWithPciconfLvCommand> logger)
            : base(commonCommandsValidator, logger)
        {
        }

        public override List<PciCardEntry> Parse(string commandOutput)
        {
            // The filter runs on the complete parsed list and returns a new list.
            return base.Parse(commandOutput).Where(x => Utility.ParsingUtility.IsCompatibleWithLsPci(x)).ToList();
        }
    }
}
