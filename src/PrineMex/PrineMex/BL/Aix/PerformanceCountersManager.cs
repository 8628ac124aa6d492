using System.Data;
using System.Globalization;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Aix;

/// <summary>
/// The performance counters of a Linux computer over SSH, and their save. The kernel's own counters are read twice, one second
/// apart (/proc/stat, /proc/net/dev, /proc/diskstats), and /proc/meminfo once; each metric asked for gives its values per instance
/// ("Total", an interface, a disk): CPU busy % and memory used %, bytes per second read/written/both per interface, and per disk
/// I/O operations per second, requests in progress and the % of the second spent reading/writing. A Windows computer's are the same
/// metrics over WMI: its formatted performance data (processor "_Total", each network interface and physical disk) and the memory
/// in use from Win32_OperatingSystem. A scan is one tblPerformanceCountersScan row with its values in tblPerformanceCounters.
/// </summary>
public partial class PerformanceCountersManager
{
    private const string Sample = "cat /proc/stat; echo @@; cat /proc/net/dev; echo @@; cat /proc/diskstats";

    public PerformanceCountersScan Scan(SshDataSource assetSSH, object performanceMetrics)
    {
        var metrics = (PerformanceMetrics)Convert.ToInt64(performanceMetrics);
        var output = assetSSH.RunCommand($"{Sample}; echo @@@; sleep 1; {Sample}; echo @@@; cat /proc/meminfo", false).Output ?? string.Empty;
        var parts = output.Split("@@@");
        var values = new List<PerformanceCounterValue>();
        if (parts.Length < 3)
            return new PerformanceCountersScan { Metrics = values };
        var before = parts[0].Split("@@");
        var after = parts[1].Split("@@");
        void Add(PerformanceMetrics metric, string identifier, double value)
        {
            if (metrics.HasFlag(metric)) values.Add(new PerformanceCounterValue { MetricType = (int)metric, Identifier = identifier, Value = Math.Round(value, 2) });
        }

        // /proc/stat "cpu user nice system idle iowait irq softirq steal ...": busy is all but idle and iowait
        var cpu0 = Fields(Lines(before[0]).FirstOrDefault(l => l.StartsWith("cpu ")));
        var cpu1 = Fields(Lines(after[0]).FirstOrDefault(l => l.StartsWith("cpu ")));
        if (cpu0.Length > 4 && cpu1.Length > 4)
        {
            var total = cpu1.Skip(1).Sum() - cpu0.Skip(1).Sum();
            var idle = cpu1[4] + (cpu1.Length > 5 ? cpu1[5] : 0) - cpu0[4] - (cpu0.Length > 5 ? cpu0[5] : 0);
            if (total > 0) Add(PerformanceMetrics.Cpu, "Total", 100.0 * (total - idle) / total);
        }

        var memory = Lines(parts[2]).Select(l => l.Split(':', 2)).Where(p => p.Length == 2)
            .ToDictionary(p => p[0].Trim(), p => double.TryParse(p[1].Trim().Split(' ')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var kb) ? kb : 0);
        if (memory.TryGetValue("MemTotal", out var memTotal) && memTotal > 0 && memory.TryGetValue("MemAvailable", out var available))
            Add(PerformanceMetrics.Memory, "Total", 100.0 * (memTotal - available) / memTotal);

        // /proc/net/dev "name: rx_bytes rx_packets ... (8 receive fields) tx_bytes ..."
        var net0 = Devices(before.ElementAtOrDefault(1), ':');
        foreach (var (name, now) in Devices(after.ElementAtOrDefault(1), ':'))
        {
            if (!net0.TryGetValue(name, out var then) || now.Length < 9 || then.Length < 9) continue;
            Add(PerformanceMetrics.NetworkRead, name, now[0] - then[0]);
            Add(PerformanceMetrics.NetworkWrite, name, now[8] - then[8]);
            Add(PerformanceMetrics.NetworkTotal, name, now[0] + now[8] - then[0] - then[8]);
        }

        // /proc/diskstats "major minor name reads merged sectors ms-reading writes merged sectors ms-writing in-progress ...": every
        // block device but loop and RAM disks
        var disk0 = Devices(before.ElementAtOrDefault(2), null);
        foreach (var (name, now) in Devices(after.ElementAtOrDefault(2), null))
        {
            if (!disk0.TryGetValue(name, out var then) || now.Length < 9 || name.StartsWith("loop") || name.StartsWith("ram")) continue;
            Add(PerformanceMetrics.DiskIo, name, now[0] + now[4] - then[0] - then[4]);
            Add(PerformanceMetrics.DiskQueue, name, now[8]);
            Add(PerformanceMetrics.DiskReadTime, name, Math.Min(100, (now[3] - then[3]) / 10.0));
            Add(PerformanceMetrics.DiskWriteTime, name, Math.Min(100, (now[7] - then[7]) / 10.0));
        }

        return new PerformanceCountersScan { Metrics = values };
    }

    public PerformanceCountersScan Scan(System.Management.ManagementScope scope, PerformanceMetrics performanceMetrics)
    {
        var values = new List<PerformanceCounterValue>();
        using var disposer = new PrineMex.Utilities.ManagementObjectDisposer();
        IEnumerable<System.Management.ManagementObject> Rows(string query) =>
            disposer.Get(query, scope, PrineMex.Utilities.ManagementObjectDisposer.DefaultEnumerationSettings);
        void Add(PerformanceMetrics metric, string identifier, object value)
        {
            if (performanceMetrics.HasFlag(metric) && value != null)
                values.Add(new PerformanceCounterValue { MetricType = (int)metric, Identifier = identifier, Value = Math.Round(Convert.ToDouble(value, CultureInfo.InvariantCulture), 2) });
        }

        if (performanceMetrics.HasFlag(PerformanceMetrics.Cpu))
            foreach (var row in Rows("SELECT Name, PercentProcessorTime FROM Win32_PerfFormattedData_PerfOS_Processor WHERE Name = '_Total'"))
                Add(PerformanceMetrics.Cpu, "Total", row["PercentProcessorTime"]);

        if (performanceMetrics.HasFlag(PerformanceMetrics.Memory))
            foreach (var row in Rows("SELECT TotalVisibleMemorySize, FreePhysicalMemory FROM Win32_OperatingSystem"))
            {
                var total = Convert.ToDouble(row["TotalVisibleMemorySize"] ?? 0, CultureInfo.InvariantCulture);
                if (total > 0) Add(PerformanceMetrics.Memory, "Total", 100.0 * (total - Convert.ToDouble(row["FreePhysicalMemory"] ?? 0, CultureInfo.InvariantCulture)) / total);
            }

        if ((performanceMetrics & (PerformanceMetrics.NetworkRead | PerformanceMetrics.NetworkWrite | PerformanceMetrics.NetworkTotal)) != 0)
            foreach (var row in Rows("SELECT Name, BytesReceivedPersec, BytesSentPersec, BytesTotalPersec FROM Win32_PerfFormattedData_Tcpip_NetworkInterface"))
            {
                var name = row["Name"]?.ToString();
                Add(PerformanceMetrics.NetworkRead, name, row["BytesReceivedPersec"]);
                Add(PerformanceMetrics.NetworkWrite, name, row["BytesSentPersec"]);
                Add(PerformanceMetrics.NetworkTotal, name, row["BytesTotalPersec"]);
            }

        // per physical disk, as the Linux scan gives them: the "_Total" instance is left out
        if ((performanceMetrics & (PerformanceMetrics.DiskIo | PerformanceMetrics.DiskQueue | PerformanceMetrics.DiskReadTime | PerformanceMetrics.DiskWriteTime)) != 0)
            foreach (var row in Rows("SELECT Name, DiskTransfersPersec, CurrentDiskQueueLength, PercentDiskReadTime, PercentDiskWriteTime FROM Win32_PerfFormattedData_PerfDisk_PhysicalDisk WHERE Name <> '_Total'"))
            {
                var name = row["Name"]?.ToString();
                Add(PerformanceMetrics.DiskIo, name, row["DiskTransfersPersec"]);
                Add(PerformanceMetrics.DiskQueue, name, row["CurrentDiskQueueLength"]);
                Add(PerformanceMetrics.DiskReadTime, name, row["PercentDiskReadTime"]);
                Add(PerformanceMetrics.DiskWriteTime, name, row["PercentDiskWriteTime"]);
            }

        return new PerformanceCountersScan { Metrics = values };
    }

    public void Save(PerformanceCountersScan countersScan)
    {
        using var connection = DB.Instance.NewDbConnection();
        DB.Instance.OpenConn(connection);
        Save(countersScan, connection);
    }

    public void Save(object scan, IDbConnection sqlConnection)
    {
        var countersScan = (PerformanceCountersScan)scan;
        var scanId = Convert.ToInt32(DB.Instance.ExecuteScalar(sqlConnection,
            "INSERT INTO tblPerformanceCountersScan (AssetId, ScanDateTime) VALUES (@AssetId, @ScanDateTime); SELECT LAST_INSERT_ID()",
            DB.Instance.NewDBParameter("@AssetId", countersScan.AssetId), DB.Instance.NewDBParameter("@ScanDateTime", countersScan.ScanDateTime)));
        foreach (var value in countersScan.Metrics ?? [])
            DB.Instance.ExecuteNonQuery(sqlConnection, "INSERT INTO tblPerformanceCounters (ScanId, MetricType, Identifier, Value) VALUES (@ScanId, @MetricType, @Identifier, @Value)",
                DB.Instance.NewDBParameter("@ScanId", scanId), DB.Instance.NewDBParameter("@MetricType", value.MetricType),
                DB.Instance.NewDBParameter("@Identifier", value.Identifier), DB.Instance.NewDBParameter("@Value", value.Value));
    }

    private static IEnumerable<string> Lines(string text) => (text ?? string.Empty).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    private static double[] Fields(string line) => line == null ? [] :
        line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(f => double.TryParse(f, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0).ToArray();

    // device lines: "name: counters" (net) or "major minor name counters" (disks), by name
    private static Dictionary<string, double[]> Devices(string text, char? separator)
    {
        var devices = new Dictionary<string, double[]>();
        foreach (var line in Lines(text))
        {
            string name, rest;
            if (separator is { } sep)
            {
                var at = line.IndexOf(sep);
                if (at < 0) continue;
                (name, rest) = (line[..at].Trim(), line[(at + 1)..]);
            }
            else
            {
                var fields = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 4) continue;
                (name, rest) = (fields[2], fields[3]);
            }
            devices[name] = Fields("x " + rest);
        }
        return devices;
    }
}
