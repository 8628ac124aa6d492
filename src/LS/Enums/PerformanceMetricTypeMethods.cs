namespace LS.Enums
{
    public static class PerformanceMetricTypeMethods
    {
        /// <summary>The image (images/) the target form shows beside a metric: the asset performance pages' image of its kind.</summary>
        public static string GetIcon(this PerformanceMetricType type) =>
            type == PerformanceMetricType.Cpu || type == PerformanceMetricType.CpuTotal ? "processor.png"
            : type == PerformanceMetricType.Memory ? "memory.png"
            : type >= PerformanceMetricType.DiskIo && type <= PerformanceMetricType.DiskWriteTime ? "drives.png"
            : type == PerformanceMetricType.Unannounced ? "lightbulb.png" : "networkclient.png";
    }
}
