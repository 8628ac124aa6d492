/*
 * Shared lspci parsing for the PCI card commands. The output is split into blank-line-separated
 * blocks, and each block becomes one PciCardEntry. Fields are read by key through the FindValue
 * extension. The abstract base sets the sudo and base-command flags, and derived types narrow the
 * list by overriding Parse.
 */
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;

namespace Miletra.IT.Sensor.Unix.Commands.PciCard
{
    /// <summary>
    /// Gets the pci cards with lspci
    /// </summary>
    public abstract partial class PciCardsWithLspciVmCommandBase : UnixCommand<List<PciCardEntry>>
    {
        protected PciCardsWithLspciVmCommandBase(ICommonCommandsValidator commonCommandsValidator, ILogger logger) :
            base(logger,
                commonCommandsValidator)
        {
        }

        public override bool TryWithSudo => true;

        public override bool SudoRequired => false;

        public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Lspci;

        public override List<PciCardEntry> Parse(string commandOutput)
        {
            // The split uses the exact "\n\n" sequence, so "\r\n\r\n" separators would not split.
            // RemoveEmptyEntries drops empty pieces, such as one after a trailing blank line.
            List<string> pciCardsOutput = commandOutput.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            List<PciCardEntry> pciCardEntries = new();
            foreach (string pciCardOutput in pciCardsOutput)
            {
                List<string> pciCardLines = pciCardOutput.Split('\n').ToList();
                // Name and DeviceId both read the Device key with different FindValue arguments,
                // so they can differ. The ! only silences nullable warnings; a key that is not
                // found still stores null.
                PciCardEntry pciCard = new()
                {
                    Name = pciCardLines.FindValue("Device", ':', 1)!,
                    Manufacturer = pciCardLines.FindValue("Vendor")!,
                    SubsystemName = pciCardLines.FindValue("SDevice")!,
                    SubsystemManufacturer = pciCardLines.FindValue("SVendor")!,
                    Type = pciCardLines.FindValue("Class")!,
                    DeviceId = pciCardLines.FindValue("Device")!
                };
                pciCardEntries.Add(pciCard);
            }

            return pciCardEntries;
        }
    }
}
