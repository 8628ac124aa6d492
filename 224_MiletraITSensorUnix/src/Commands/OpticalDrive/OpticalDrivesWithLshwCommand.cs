/*
 * Runs lshw for the storage class with XML output and turns each enabled, claimed node whose id is
 * cdrom into an OpticalDriveEntry. Parse cleans the raw output into loadable XML, selects the
 * matching nodes, and copies bus info, product, vendor and the comma-joined logical names. The
 * command is marked to try sudo without requiring it.
 */
using System.Text;
using System.Xml;
using Microsoft.Extensions.Logging;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.Commands.OpticalDrive
{
    /// <summary>
    /// Returns the available information about the optical drives of the host device with lshw
    /// </summary>
    public class OpticalDrivesWithLshwCommand : UnixCommand<List<OpticalDriveEntry>>
    {
        public OpticalDrivesWithLshwCommand(
            ICommonCommandsValidator commonCommandsValidator,
            ILogger<OpticalDrivesWithLshwCommand> logger) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command =>
            "lshw -C storage -xml";

        public override bool TryWithSudo => true;

        public override bool SudoRequired => false;

        public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Lshw;

        public override List<OpticalDriveEntry> Parse(string commandOutput)
        {
            // XmlDocument.LoadXml throws on malformed XML, so the raw output goes through the
            // cleanup before loading.
            string cleanedCommandOutput = ParsingUtility.CleanupCommandResultToProperXml(commandOutput);

            XmlDocument xmlDocument = new();
            xmlDocument.LoadXml(cleanedCommandOutput);

            // The leading // matches at any depth, and all three attribute tests must hold. The id
            // must equal cdrom exactly, so an id such as cdrom:1 is not selected.
            XmlNodeList? cdDiskNodeList = xmlDocument.SelectNodes("//node[@disabled='false' and @claimed='true' and " +
                "@id='cdrom']");
            List<OpticalDriveEntry> opticalDrives = new();
            if (cdDiskNodeList != null)
            {
                foreach (XmlNode cdDisk in cdDiskNodeList)
                {
                    XmlNodeList? logicalNames = cdDisk.SelectNodes("logicalname");
                    // A missing child element gives a null field through ?. rather than an
                    // exception. A drive with no logicalname children gets an empty string as
                    // Path, not null.
                    OpticalDriveEntry opticalDrive = new()
                    {
                        Bus = cdDisk.SelectSingleNode("businfo")?.InnerText,
                        Product = cdDisk.SelectSingleNode("product")?.InnerText,
                        Vendor = cdDisk.SelectSingleNode("vendor")?.InnerText,
                        Path = logicalNames != null ? GetLogicalPathsCsvString(logicalNames) : null
                    };

                    opticalDrives.Add(opticalDrive);
                }
            }

            return opticalDrives;
        }

        private static string GetLogicalPathsCsvString(XmlNodeList nodeList)
        {
            StringBuilder stringBuilder = new();

            foreach (XmlNode node in nodeList)
            {
                _ = stringBuilder.Append($"{node.InnerText},");
            }

            // Every name is appended with a trailing comma, and the last one is trimmed:
            // /dev/cdrom and /dev/sr0 give "/dev/cdrom,/dev/sr0".
            return stringBuilder.ToString().TrimEnd(',');
        }
    }
}
