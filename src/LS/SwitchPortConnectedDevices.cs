// The devices seen on the ports of a switch (Asset/Summary/Interfaces.aspx): one asset known by several MAC addresses on
// one port is listed once.
using System;
using System.Collections.Generic;
using System.Data;

namespace LS
{
    public static class SwitchPortConnectedDevices
    {
        /// <summary>Drops the repeats of an asset on a port: of the device rows (<paramref name="devices"/>: IfIndex,
        /// deviceassetid, AssetMacAddress) with the same port and asset the first stays; the port rows
        /// (<paramref name="interfaces"/>: IfIndex, AssetMacAddress) of the dropped MAC addresses go too.</summary>
        public static void CollapseDuplicateConnectedAssets(DataTable interfaces, DataTable devices)
        {
            if (devices == null || !devices.Columns.Contains("deviceassetid")) return;
            var seen = new HashSet<string>();
            var droppedMacs = new HashSet<string>();
            foreach (DataRow device in new List<DataRow>(devices.Select()))
            {
                if (device["deviceassetid"] == DBNull.Value) continue;
                if (seen.Add(device["IfIndex"] + "|" + device["deviceassetid"])) continue;
                droppedMacs.Add(device["IfIndex"] + "|" + device["AssetMacAddress"]);
                devices.Rows.Remove(device);
            }
            if (droppedMacs.Count == 0 || interfaces == null || !interfaces.Columns.Contains("AssetMacAddress")) return;
            foreach (DataRow port in new List<DataRow>(interfaces.Select()))
                if (droppedMacs.Contains(port["IfIndex"] + "|" + port["AssetMacAddress"])) interfaces.Rows.Remove(port);
        }
    }
}
