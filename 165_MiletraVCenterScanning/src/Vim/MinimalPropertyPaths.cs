using System;
using System.Collections.Generic;

namespace Miletra.VCenterScanning.Vim
{
    /// <summary>
    /// Per-type property paths fetched during a minimal scan. Only the paths a given client
    /// reads directly are listed; nested data reached through an explicitly listed path, such
    /// as the values of a DataObject array, still travels with it because there is no
    /// unset/default distinction in the vim25 SOAP encoding.
    /// </summary>
    internal static class MinimalPropertyPaths
    {
        /// <summary>
        /// Keys are vim25 managed object type names and must match the typeName callers pass
        /// exactly, since the lookup is case-sensitive.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, string[]> PathsByType = new Dictionary<string, string[]>
        {
            ["HostSystem"] = [
                "summary",
                "runtime",
                "config.product",
                "config.network",
                "config.adminDisabled",
                "config.hyperThread",
                "hardware.systemInfo",
                "hardware.cpuPkg",
                "hardware.biosInfo",
                "hardware.cpuFeature",
                "hardware.cpuInfo",
                "vm",
                "datastore",
                "parent"
            ],
            ["VirtualMachine"] = [
                "summary",
                "runtime",
                "guest",
                "snapshot",
                "config.guestFullName",
                "config.guestId",
                "config.name",
                "config.version",
                "config.uuid",
                "config.instanceUuid",
                "config.hardware"
            ],
            ["Datastore"] = ["info", "summary"],
            ["Folder"] = ["childType", "childEntity", "name", "parent"],
            ["Datacenter"] = ["hostFolder", "datastore", "name"],
            ["ClusterComputeResource"] = ["host", "summary", "name", "parent"],
            ["StoragePod"] = ["summary", "podStorageDrsEntry", "childEntity", "name"]
        };

        /// <summary>
        /// Returns false with an empty array for unlisted types, so callers decide whether to fetch
        /// all properties instead.
        /// </summary>
        public static bool TryGet(string typeName, out string[] paths)
        {
            if (PathsByType.TryGetValue(typeName, out var typePaths))
            {
                paths = typePaths;
                return true;
            }

            paths = Array.Empty<string>();
            return false;
        }
    }
}
