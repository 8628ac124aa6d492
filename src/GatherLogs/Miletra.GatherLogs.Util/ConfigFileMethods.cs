using System.Xml.Linq;

namespace Miletra.GatherLogs.Util
{
    internal class ConfigFileMethods
    {
        private static readonly Print Printer = new Print();

        /// <summary>The "miletra" connection string of the installation's Website/web.config; null when there is none.</summary>
        internal string FetchConnectionString(string installLocation)
        {
            if (string.IsNullOrEmpty(installLocation)) return null;

            var webConfig = Path.Combine(installLocation, "Website", "web.config");
            if (!File.Exists(webConfig))
            {
                Printer.Warning(webConfig + " could not be found.");
                return null;
            }

            var entry = XDocument.Load(webConfig).Root?.Element("connectionStrings")?.Elements("add")
                .FirstOrDefault(e => string.Equals((string)e.Attribute("name"), "miletra", StringComparison.OrdinalIgnoreCase));
            var connectionString = (string)entry?.Attribute("connectionString");
            if (string.IsNullOrEmpty(connectionString)) Printer.Warning(webConfig + " has no miletra connection string.");
            return connectionString;
        }
    }
}
