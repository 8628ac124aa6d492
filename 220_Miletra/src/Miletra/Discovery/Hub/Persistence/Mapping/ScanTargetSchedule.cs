/*
 * Join row for the target-to-schedule many-to-many, holding both foreign-key ids.
 */
using System;

namespace Miletra.Discovery.Hub.Persistence.Mapping;

public class ScanTargetSchedule
{
    public Guid ScheduleId { get; set; }
    public Guid ScanTargetId { get; set; }
}
