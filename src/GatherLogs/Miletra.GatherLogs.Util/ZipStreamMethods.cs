using System.Data;
using System.Globalization;
using System.IO.Compression;
using Miletra.GatherLogs.Domain;

namespace Miletra.GatherLogs.Util
{
    internal class ZipStreamMethods
    {
        /// <summary>
        /// Writes the zip: each log as Folder/FileName, each database result as Database/Name.csv, each zipped large
        /// log as Folder/Name.zip, and the run log as GatherLogs.log.
        /// </summary>
        internal void SaveToZipFile(string destination, List<LogFileResult> files, Dictionary<string, DataTable> tables, string logFile,
            List<Tuple<string, string>> tempLogFiles)
        {
            using (var zip = ZipFile.Open(destination, ZipArchiveMode.Create))
            {
                foreach (var file in files)
                {
                    WriteText(zip, file.Folder + "/" + file.FileName, file.Data);
                }

                foreach (var table in tables)
                {
                    WriteText(zip, "Database/" + table.Key + ".csv", ToCsv(table.Value));
                }

                foreach (var tempFile in tempLogFiles)
                {
                    zip.CreateEntryFromFile(tempFile.Item1, tempFile.Item2 + "/" + Path.GetFileName(tempFile.Item1));
                }

                if (File.Exists(logFile))
                {
                    using (var log = new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var entry = zip.CreateEntry(Path.GetFileName(logFile)).Open())
                    {
                        log.CopyTo(entry);
                    }
                }
            }
        }

        /// <summary>
        /// Zips a log too large to take as text into the temp folder and returns the zip's path; a log over 150 MB is
        /// not zipped and gives none.
        /// </summary>
        internal IEnumerable<string> AddTempZipFile(string path, bool isLargerThen150Mb)
        {
            if (isLargerThen150Mb) return Enumerable.Empty<string>();

            var zipPath = Path.Combine(Utils.GetTempDirectory(), Path.GetFileName(path) + ".zip");
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            using (var source = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var entry = zip.CreateEntry(Path.GetFileName(path), CompressionLevel.Optimal).Open())
            {
                source.CopyTo(entry);
            }
            return new[] { zipPath };
        }

        private static void WriteText(ZipArchive zip, string name, string text)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
            {
                writer.Write(text);
            }
        }

        private static string ToCsv(DataTable table)
        {
            var lines = new List<string> { string.Join(",", table.Columns.Cast<DataColumn>().Select(c => Quote(c.ColumnName))) };
            lines.AddRange(table.Rows.Cast<DataRow>().Select(row => string.Join(",", row.ItemArray.Select(v => Quote(Text(v))))));
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        private static string Text(object value) =>
            value is DBNull ? string.Empty :
            value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) :
            Convert.ToString(value, CultureInfo.InvariantCulture);

        private static string Quote(string value) =>
            value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
    }
}
