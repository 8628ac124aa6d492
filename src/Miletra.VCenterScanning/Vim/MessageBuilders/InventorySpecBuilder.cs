using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.MessageBuilders;

/// <summary>
/// Builds the RetrieveProperties filter that walks the inventory from the root folder and collects
/// every object of one managed type.
/// </summary>
internal static class InventorySpecBuilder
{
    public static PropertyFilterSpec ForType(ManagedObjectReference rootFolder, string typeName, bool minimal)
    {
        var propertySpec = new PropertySpec { Type = typeName, All = true };
        if (minimal && MinimalPropertyPaths.TryGet(typeName, out var paths))
        {
            propertySpec.All = false;
            propertySpec.PathSet = [.. paths];
        }

        return new PropertyFilterSpec
        {
            PropSet = [propertySpec],
            ObjectSet = [new ObjectSpec { Obj = rootFolder, Skip = false, SelectSet = InventoryTraversal() }]
        };
    }

    /// <summary>Folders to their children, datacenters to their four folders, compute resources to their hosts.</summary>
    private static List<SelectionSpec> InventoryTraversal()
    {
        SelectionSpec visitFolders = new() { Name = "visitFolders" };
        List<SelectionSpec> fromFolder = [visitFolders, new() { Name = "dcToHostFolder" }, new() { Name = "dcToVmFolder" },
            new() { Name = "dcToDatastoreFolder" }, new() { Name = "dcToNetworkFolder" }, new() { Name = "crToHost" }];
        return
        [
            new TraversalSpec { Name = "visitFolders", Type = "Folder", Path = "childEntity", Skip = false, SelectSet = fromFolder },
            new TraversalSpec { Name = "dcToHostFolder", Type = "Datacenter", Path = "hostFolder", Skip = false, SelectSet = [visitFolders] },
            new TraversalSpec { Name = "dcToVmFolder", Type = "Datacenter", Path = "vmFolder", Skip = false, SelectSet = [visitFolders] },
            new TraversalSpec { Name = "dcToDatastoreFolder", Type = "Datacenter", Path = "datastoreFolder", Skip = false, SelectSet = [visitFolders] },
            new TraversalSpec { Name = "dcToNetworkFolder", Type = "Datacenter", Path = "networkFolder", Skip = false, SelectSet = [visitFolders] },
            new TraversalSpec { Name = "crToHost", Type = "ComputeResource", Path = "host", Skip = false }
        ];
    }
}
