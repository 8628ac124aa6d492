using System;
using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>The metrics a performance target collects, as flags (tsysPerformanceCounterTargets.Metrics; the target form checks
    /// 4095 when none is stored), and the metric of a scanned value (tblPerformanceCounters.MetricType); the asset's performance pages
    /// ask for the last scan of a mask of them (the memory page 14: 2 to 8, the disks page 3968: 128 to 2048). The CPU and network
    /// pages ask for CpuTotal and NetworkInBytes; Unannounced: no metric.</summary>
    [Flags]
    public enum PerformanceMetricType
    {
        [Description("CPU")] Cpu = 1,
        [Description("Memory")] Memory = 2,
        [Description("Network read")] NetworkRead = 16,
        [Description("Network write")] NetworkWrite = 32,
        [Description("Network total")] NetworkTotal = 64,
        [Description("Disk IO")] DiskIo = 128,
        [Description("Disk queue")] DiskQueue = 256,
        [Description("Disk read time")] DiskReadTime = 512,
        [Description("Disk write time")] DiskWriteTime = 1024,
        [Description("CPU total")] CpuTotal = 4096,
        [Description("Network in bytes")] NetworkInBytes = 8192,
        [Description("Unannounced")] Unannounced = 16384,
    }
}
