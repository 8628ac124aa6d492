// Stand-in for the Windows event log as read through System.Diagnostics.EventLog(logName).Entries. Each log is a
// text file <logName>.log in the folder named by the environment variable MILETRA_EVENTLOG_DIR (else "eventlog"
// beside the program), one entry a line: time (ISO 8601) TAB type (Error, Warning, Information, ...) TAB source
// TAB event id TAB message. As on Windows, reading a log that does not exist throws InvalidOperationException.
using System.Globalization;

namespace Miletra.Stubs.WindowsHost;

public record EventLogEntry(DateTime TimeGenerated, string EntryType, string Source, long InstanceId, string Message);

public static class EventLog
{
    public static string Folder =>
        Environment.GetEnvironmentVariable("MILETRA_EVENTLOG_DIR") is { Length: > 0 } dir ? dir : Path.Combine(AppContext.BaseDirectory, "eventlog");

    /// <summary>The entries of the log in the order they were written.</summary>
    public static IEnumerable<EventLogEntry> ReadEntries(string logName)
    {
        var file = Path.Combine(Folder, logName + ".log");
        if (!File.Exists(file)) throw new InvalidOperationException("The event log '" + logName + "' on computer '.' does not exist.");
        foreach (var line in File.ReadLines(file))
        {
            var f = line.Split('\t', 5);
            if (f.Length < 5) continue;
            yield return new EventLogEntry(DateTime.Parse(f[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind), f[1], f[2],
                long.Parse(f[3], CultureInfo.InvariantCulture), f[4]);
        }
    }
}
