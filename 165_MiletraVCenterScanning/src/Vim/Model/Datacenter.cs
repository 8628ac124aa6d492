/*
 * Datacenter entity carrying a reference to its host folder and references to its datastores; the
 * constructor forwards client and reference to ManagedEntity.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class Datacenter : ManagedEntity
{
    [XmlElement("hostFolder")]
    public ManagedObjectReference HostFolder { get; set; }

    [XmlElement("datastore")]
    public List<ManagedObjectReference> Datastore { get; set; } = new();

    public Datacenter(IVimClient client, ManagedObjectReference moRef) : base(client, moRef) { }
}
