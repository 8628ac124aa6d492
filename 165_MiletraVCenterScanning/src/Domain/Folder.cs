/*
 * Describes an inventory folder: its parent, the kinds of child it holds and, for each kind, the
 * keys of its child entities.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class Folder
{
    /// <summary>
    /// These are child type names that can be passed as the type argument of GetChildEntities.
    /// </summary>
    public const string FolderChildType = "Folder";
    public const string ComputeResourceChildType = "ComputeResource";
    public const string ClusterComputeResourceChildType = "ClusterComputeResource";
    public const string DatastoreChildType = "Datastore";
    public const string StoragePodChildType = "StoragePod";

    public string? InternalKey { get; set; }

    public string? ParentId { get; set; }

    public string? Name { get; set; }

    public List<string> ChildType { get; set; } = new();

    public Dictionary<string, List<string>> ChildEntities { get; set; } = new(0);

    /// <summary>
    /// Returns the stored list itself, so changes to it reach the dictionary. An unknown type
    /// yields a fresh empty list that is not stored, so anything added to it is lost.
    /// </summary>
    public List<string> GetChildEntities(string type) =>
        ChildEntities.TryGetValue(type, out List<string>? childEntities) 
            ? childEntities 
            : new List<string>(0);
}
