// Exports the System and Application event logs (read through stubs/WindowsHost) to text files, newest first.
using System.Globalization;
using Miletra.Stubs.WindowsHost;

namespace Miletra.GatherLogs.Util
{
    internal class EventViewer
    {
        internal void GetSystemEventLogs(string path) => Export("System", path);

        internal void GetApplicationEventLogs(string path) => Export("Application", path);

        private static void Export(string logName, string path)
        {
            var lines = new List<string> { "Date and Time\tLevel\tSource\tEvent ID\tMessage" };
            lines.AddRange(EventLog.ReadEntries(logName).Reverse().Select(e =>
                e.TimeGenerated.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "\t" + e.EntryType + "\t" + e.Source + "\t" + e.InstanceId + "\t" + e.Message));
            File.WriteAllLines(path, lines);
        }
    }
}
