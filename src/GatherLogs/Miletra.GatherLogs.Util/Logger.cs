// GatherLogs' own run log: every printed line is kept in GatherLogs.log in the system temp folder (outside the
// work temp folder, which each run removes), and the log goes into the zip.
namespace Miletra.GatherLogs.Util
{
    internal class Logger
    {
        internal string GetLogFileLocation() => Path.Combine(Path.GetTempPath(), "GatherLogs.log");

        internal void ClearLog() => File.WriteAllText(GetLogFileLocation(), string.Empty);

        internal void Write(string message) =>
            File.AppendAllText(GetLogFileLocation(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message.Trim('\r', '\n') + Environment.NewLine);
    }
}
