using System.Diagnostics;
using Miletra.GatherLogs.Domain;

namespace Miletra.GatherLogs.Util
{
    internal class LogFilesFetcher
    {
        private static readonly Print Printer = new Print();

        /// <summary>
        /// A log file's text (read while its program may still write to it), under its own name in the zip folder.
        /// An auto-update file is a program: its name, size, date and version are taken instead of its bytes.
        /// Null when the file cannot be read.
        /// </summary>
        internal LogFileResult FetchSingleFile(string path, string folder, bool isAutoUpdateFile)
        {
            try
            {
                var info = new FileInfo(path);
                if (isAutoUpdateFile)
                {
                    var facts = "File: " + info.FullName + Environment.NewLine + "Size: " + info.Length + " bytes" + Environment.NewLine +
                                "Last modified: " + Utils.GetFormattedDate(info.LastWriteTime) + Environment.NewLine +
                                "Version: " + FileVersionInfo.GetVersionInfo(path).FileVersion + Environment.NewLine;
                    return new LogFileResult(info.Name + ".txt", folder, facts);
                }

                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (var reader = new StreamReader(stream))
                {
                    return new LogFileResult(info.Name, folder, reader.ReadToEnd());
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Printer.Warning(path + " could not be read: " + e.Message);
                return null;
            }
        }

        /// <summary>Every file in the sub folder of path, for one zip folder.</summary>
        internal IEnumerable<LogFileResult> FetchMultipleFiles(string path, string subFolder, string folder)
        {
            var directory = Path.Combine(path, subFolder);
            if (!Directory.Exists(directory))
            {
                Printer.Warning(directory + " could not be found, skipping.");
                return Enumerable.Empty<LogFileResult>();
            }

            return Directory.GetFiles(directory).OrderBy(f => f, StringComparer.Ordinal)
                .Select(file => FetchSingleFile(file, folder, false)).Where(result => result != null).ToList();
        }
    }
}
