/*
 * Datastore entity pairing its detailed info, which may be a VMFS or NAS subtype, with its
 * summary; the constructor forwards to ManagedEntity.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class Datastore : ManagedEntity
{
    [XmlElement("info")]
    public DatastoreInfo Info { get; set; }

    [XmlElement("summary")]
    public DatastoreSummary Summary { get; set; }

    public Datastore(IVimClient client, ManagedObjectReference moRef) : base(client, moRef) { }
}
