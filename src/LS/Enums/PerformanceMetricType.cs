using System;
using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>The metric groups a performance target collects, as flags (tsysPerformanceCounterTargets.Metrics); Unannounced: a metric
    /// the asset's scan names that none of these is.</summary>
    [Flags]
    public enum PerformanceMetricType
    {
        [Description("CPU")] Cpu = 1,
        [Description("Memory")] Memory = 2,
        [Description("Disk IO")] DiskIo = 4,
        [Description("Disk queue")] DiskQueue = 8,
        [Description("Disk read time")] DiskReadTime = 16,
        [Description("Disk write time")] DiskWriteTime = 32,
        [Description("Network read")] NetworkRead = 64,
        [Description("Network write")] NetworkWrite = 128,
        [Description("Network total")] NetworkTotal = 256,
        [Description("Unannounced")] Unannounced = 512,
    }
}
