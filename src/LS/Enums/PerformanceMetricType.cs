using System;
using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>The metric groups a performance target collects, as flags (tsysPerformanceCounterTargets.Metrics; 4095 all), and the
    /// metric of a scanned value (tblPerformanceCounters.MetricType); the asset's performance pages ask for the last scan of a mask of
    /// them (the memory page 14: 2 to 8, the disks page 3968: 128 to 2048). Unannounced (0): no metric named. CpuTotal and
    /// NetworkInBytes are the names the CPU and network pages give their last-scan metric.</summary>
    [Flags]
    public enum PerformanceMetricType
    {
        [Description("Unannounced")] Unannounced = 0,
        [Description("CPU")] Cpu = 1,
        [Description("CPU")] CpuTotal = Cpu,
        [Description("Memory")] Memory = 2,
        [Description("Network read")] NetworkRead = 16,
        [Description("Network read")] NetworkInBytes = NetworkRead,
        [Description("Network write")] NetworkWrite = 32,
        [Description("Network total")] NetworkTotal = 64,
        [Description("Disk IO")] DiskIo = 128,
        [Description("Disk queue")] DiskQueue = 256,
        [Description("Disk read time")] DiskReadTime = 512,
        [Description("Disk write time")] DiskWriteTime = 1024,
    }
}
