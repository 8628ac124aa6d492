/*
 * Adds a space summary and a storage DRS entry to Folder, passing the client and reference
 * unchanged to the Folder constructor; it has no XmlType attribute of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class StoragePod : Folder
    {
        [XmlElement("summary")]
        public StoragePodSummary Summary { get; set; }

        [XmlElement("podStorageDrsEntry")]
        public PodStorageDrsEntry PodStorageDrsEntry { get; set; }

        public StoragePod(IVimClient client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }
    }
}
