/*
 * Shared pciconf parsing for the PCI card commands. A regex finds where each device header line
 * starts. Each card is the text from one header up to the next, and each card becomes a
 * PciCardEntry. The entry takes its vendor, device and class from key=value lines and its DeviceId
 * from the header.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;

namespace Miletra.IT.Sensor.Unix.Commands.PciCard
{
    public abstract class PciCardsWithPciconfLvCommandBase : UnixCommand<List<PciCardEntry>>
    {
        /// <summary>
        /// The regex matches a header such as vgapci0@pci0:0:2:0: at any line start because of
        /// Multiline, then takes the following lines that begin with four whitespace characters. A
        /// match running longer than three seconds throws RegexMatchTimeoutException.
        /// </summary>
        private static readonly Regex _pciCardRegex = new(@"^\w{0,13}\d@pci.*(\r\n?|\n)*(\s{4}.*(\r\n?|\n)?)*",
            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant,
            TimeSpan.FromSeconds(3)); // timeout if more than 3s to prevent ReDoS

        protected PciCardsWithPciconfLvCommandBase(ICommonCommandsValidator commonCommandsValidator, ILogger logger) :
            base(logger, commonCommandsValidator)
        {
        }

        public override string Command => "pciconf -lv -d";

        public override List<PciCardEntry> Parse(string commandOutput)
        {
            // Output with no header lines yields no cards and an empty list.
            IEnumerable<string> pciCardsOutput = ExtractPciCardReferences(commandOutput);
            List<PciCardEntry> pciCardEntries = new();
            foreach (string pciCardOutput in pciCardsOutput)
            {
                List<string> pciCardLines = pciCardOutput.Split('\n').ToList();
                PciCardEntry pciCard = new()
                {
                    Manufacturer = pciCardLines.FindValue("vendor", '=', 0, true)?.Trim('\''),
                    Name = pciCardLines.FindValue("device", '=', 0, true)?.Trim('\''),
                    Type = pciCardLines.FindValue("class", '=', 0, true)!,
                    DeviceId = GetDeviceId(pciCardLines[0])
                };
                pciCardEntries.Add(pciCard);
            }

            return pciCardEntries;
        }

        private static IEnumerable<string> ExtractPciCardReferences(string pciconfOutput)
        {
            MatchCollection pciCardMatches = _pciCardRegex.Matches(pciconfOutput);
            List<string> pciCards = new();

            for (int i = 0; i < pciCardMatches.Count; ++i)
            {
                // Only match start positions are used. With matches at 0 and 20 in 50 characters,
                // the first card is length 19 (characters 0 to 18). The last card is length 29
                // (characters 20 to 48).
                int startIndex = pciCardMatches[i].Index;
                int endIndex = i == pciCardMatches.Count - 1
                    ? pciconfOutput.Length - 1
                    : pciCardMatches[i + 1].Index - 1;
                int cardStringLength = endIndex - startIndex;
                pciCards.Add(pciconfOutput.Substring(startIndex, cardStringLength));
            }

            return pciCards;
        }

        // e.g. xhci0@pci0:0:20:0:30bbaabb= or vgapci0@pci0:0:2:0: 
        private static string GetDeviceId(string pciLine)
        {
            // For "vgapci0@pci0:0:2:0:\tclass=..." the text between '@' and the first space or tab
            // is "pci0:0:2:0:". If the header has no space or tab, the length goes negative and
            // Substring throws ArgumentOutOfRangeException.
            int indexOfAt = pciLine.IndexOf('@');
            int indexOfWhiteSpace = pciLine.IndexOfAny(new[] { ' ', '\t' });
            int stringLength = indexOfWhiteSpace - indexOfAt - 1;
            return pciLine.Substring(indexOfAt + 1, stringLength);
        }
    }
}
