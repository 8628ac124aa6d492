/*
 * Contract that reduces a hard disk list to unique entries.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

public interface IHardDiskDataCommon
{
    List<HardDiskEntry> DeduplicateRecords(List<HardDiskEntry> diskList);
}
