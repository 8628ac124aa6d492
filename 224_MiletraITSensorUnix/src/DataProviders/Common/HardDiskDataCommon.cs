/*
 * Builds a reduced list of disk entries in two steps. First it takes every entry whose Size parses
 * as a long strictly between 0 and 131072. It then groups each non-cdrom entry that has a device
 * name by device and appends one entry per device.
 */
using System.Collections.Generic;
using System.Linq;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common;

/// <inheritdoc />
public class HardDiskDataCommon : IHardDiskDataCommon
{
    /// <inheritdoc />
    public List<HardDiskEntry> DeduplicateRecords(List<HardDiskEntry> diskList)
    {
        var deduplicatedList = diskList.Where(d => long.TryParse(d.Size, out var size) && size is > 0 and < 131072).ToList();
        var groupedList = diskList.Where(d => d.Type.ToLower() != "cdrom" && !string.IsNullOrEmpty(d.Device)).ToList().GroupBy(d => d.Device).ToList();

        foreach (var group in groupedList)
        {
            // Within a device group, "system" ranks before "physical", which ranks before any
            // other type; OrderBy is stable, so ties keep input order.
            var sorted = group.OrderBy(d =>
                (d.Type.ToLower() == "system") ? 0 :
                    (d.Type.ToLower() == "physical") ? 1 :
                    2);

            deduplicatedList.Add(sorted.First());
        }

        return deduplicatedList;
    }
}
