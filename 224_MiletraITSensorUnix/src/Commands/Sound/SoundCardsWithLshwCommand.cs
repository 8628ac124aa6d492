/*
 * Runs lshw with XML output for the multimedia class and turns each XML node element into a
 * PciCardEntry, with product as its name and vendor as its manufacturer.
 */
using System.Xml;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Sound;

public class SoundCardsWithLshwCommand(ILogger<SoundCardsWithLshwCommand> logger,Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<List<PciCardEntry>>(logger, commonCommandsValidator)
{
    public override string Command => "lshw -xml -c multimedia";

    public override bool TryWithSudo => true;

    public override bool SudoRequired => false;

    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Lshw;

    public override List<PciCardEntry> Parse(string commandOutput)
    {
        // The output goes through the cleanup utility first; LoadXml still throws XmlException on
        // text that is not well-formed, and Parse doesn't catch it.
        var lshwValidXml = ParsingUtility.CleanupCommandResultToProperXml(commandOutput);
        var xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(lshwValidXml);

        // //node matches node elements at every depth, so each nested node adds its own entry; a
        // missing product or vendor child leaves that property null.
        var cards = xmlDocument.SelectNodes("//node");
        
        var result = new List<PciCardEntry>();
        
        if (cards is not null)
        {
            foreach (XmlNode card in cards)
            {
                var device = new PciCardEntry
                {
                    Name = card.SelectSingleNode("product")?.InnerText,
                    Manufacturer = card.SelectSingleNode("vendor")?.InnerText
                };
                result.Add(device);
            }
        }

        return result;
    }
}
