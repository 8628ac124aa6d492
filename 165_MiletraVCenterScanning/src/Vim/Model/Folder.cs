/*
 * Folder entity listing its child types as strings and its children as object references; both
 * lists start empty, and the constructor forwards to ManagedEntity.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class Folder : ManagedEntity
{
    [XmlElement("childType")]
    public List<string> ChildType { get; set; } = new();

    [XmlElement("childEntity")]
    public List<ManagedObjectReference> ChildEntity { get; set; } = new();

    public Folder(IVimClient client, ManagedObjectReference moRef) : base(client, moRef) { }
}
