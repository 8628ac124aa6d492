using System.Globalization;

namespace Miletra.GatherLogs.Util
{
    internal static class Utils
    {
        /// <summary>The arguments a --config file holds: one a line, blank lines skipped.</summary>
        internal static string[] ReadFromConfigurationFile(string path) =>
            File.ReadAllLines(path).Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();

        /// <summary>The run's work folder for event-log exports and zipped large files.</summary>
        internal static string GetTempDirectory() => Path.Combine(Path.GetTempPath(), "GatherLogs");

        internal static void AddTempDir() => Directory.CreateDirectory(GetTempDirectory());

        internal static void RemoveTempDir()
        {
            if (Directory.Exists(GetTempDirectory())) Directory.Delete(GetTempDirectory(), true);
        }

        internal static string GetFormattedDate() => GetFormattedDate(DateTime.Now);

        /// <summary>A date fit for a file name.</summary>
        internal static string GetFormattedDate(DateTime date) => date.ToString("yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture);

        internal static T FixDbNull<T>(object value) =>
            value == null || value is DBNull ? default : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }
}
