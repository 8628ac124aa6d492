using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using PrineMex.Logging;
using PrineMex.Utilities.IpScanning;

namespace PrineMex.IpScanning.Protocols
{
    /// <summary>
    /// Output of the SSDP protocol
    /// </summary>
    public class SsdpOutput
    {
        /// <summary>
        /// Device details
        /// </summary>
        private Dictionary<string, string> deviceDetails = new Dictionary<string, string>();

        /// <summary>
        /// List of Service types
        /// </summary>
        private List<string> serviceTypes = new List<string>();

        /// <summary>
        /// Initializes a new instance of the SsdpOutput class using an SSDP subdevice
        /// </summary>
        /// <param name="ssdpSubDevice">SSDP subdevice</param>
        public SsdpOutput(SsdpSubDevice ssdpSubDevice)
        {
            var headersFull = new StringBuilder();
            foreach (var kvp in ssdpSubDevice.Headers)
            {
                // AppendLine after "\r\n" ends each header with two line breaks.
                headersFull.AppendLine($"{kvp.Key} : {kvp.Value}\r\n");
            }

            this.HeadersFull = headersFull.ToString();

            // The description is downloaded from the announced location; an empty download leaves
            // Xml and the details unset.
            var xml = HttpUtils.DownloadString(ssdpSubDevice.Location);
            if (!string.IsNullOrEmpty(xml))
            {
                // Lone "\n" endings become "\r\n"; text already using "\r\n" ends up with
                // "\r\r\n".
                this.Xml = xml.Replace("\n", "\r\n");
                this.GetDetails(this.Xml);
                ssdpSubDevice.XmlDetailString = this.Xml;
            }
        }

        /// <summary>
        /// Gets or sets the device details
        /// </summary>
        public Dictionary<string, string> DeviceDetails
        {
            get => this.deviceDetails;
            set => this.deviceDetails = value;
        }

        /// <summary>
        /// Gets or sets the service types
        /// </summary>
        public List<string> ServiceTypes
        {
            get => this.serviceTypes;
            set => this.serviceTypes = value;
        }

        /// <summary>
        /// Gets or sets the full headers
        /// </summary>
        public string HeadersFull { get; set; }

        /// <summary>
        /// Gets or sets the location
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets the xml response
        /// </summary>
        public string Xml { get; set; }

        /// <summary>
        /// Gets the details from an xml parsed string
        /// </summary>
        /// <param name="xmlString">XML string</param>
        private void GetDetails(string xmlString)
        {
            try
            {
                // A null XmlResolver stops the parser from loading external entities or DTDs.
                var xmlDocument = new XmlDocument() { XmlResolver = null };
                // The text is ASCII-encoded before loading, so characters outside ASCII become
                // '?'.
                using (var xmlReader = new MemoryStream(Encoding.ASCII.GetBytes(xmlString)) { Position = 0 })
                {
                    xmlDocument.Load(xmlReader);
                }

                var deviceNodes = xmlDocument.GetElementsByTagName("device");
                // Only the first <device> element is read; with none, the indexer returns null and
                // the error is logged.
                foreach (XmlNode detailNode in deviceNodes[0].ChildNodes)
                {
                    try
                    {
                        // Keys are lowercased; a second child with the same name throws in Add and
                        // is skipped, so the first one is kept.
                        this.DeviceDetails.Add(detailNode.Name.ToLowerInvariant(), detailNode.InnerText.Trim());
                    }
                    catch
                    {
                        // ignored
                    }
                }

                var serviceTypeNodes = xmlDocument.GetElementsByTagName("serviceType");
                foreach (XmlNode serviceTypeNode in serviceTypeNodes)
                {
                    if (!string.IsNullOrWhiteSpace(serviceTypeNode.InnerText))
                    {
                        this.ServiceTypes.Add(serviceTypeNode.InnerText.Trim());
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.DBG(ex, "Error during parse xml");
            }
        }
    }
}
