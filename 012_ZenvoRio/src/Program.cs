using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ZenvoRio
{
    internal class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // The config is read from an IISexpress folder beside the executable's own folder,
                // so it depends on the install layout and not on the working directory.
                var iisExpressConfigFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..\\IISexpress\\iisexpress.config");
                XmlDocument doc = new XmlDocument();
                doc.Load(iisExpressConfigFile);

                XmlElement node = (XmlElement)doc.SelectSingleNode("//system.applicationHost/sites/site[@name='Miletra']/bindings/binding[@protocol='http']");
                if (node == null)
                {
                    Environment.Exit(1);
                    return;
                }

                // ExtractPort takes the port between the address and the host name, so "*:8080:" and
                // "127.0.0.1:8080:localhost" give 8080.
                int? port = ExtractPort(node.GetAttribute("bindingInformation"));
                // Mono (6.8) looks up xdg-open for a shell-executed URL but never runs it, so on Unix the URL goes to xdg-open itself.
                if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", $"http://localhost:{port}");
                else Process.Start(new ProcessStartInfo($"http://localhost:{port}") { CreateNoWindow = true });
            }
            catch (Exception)
            {
                Environment.Exit(2);
            }
        }

        private static int? ExtractPort(string portValue)
        {
            if (portValue is null) return default;

            var parts = portValue.Split(':');
            if (Int32.TryParse(parts.Length > 1 ? parts[parts.Length - 2] : portValue, out int Num))
            {
                return Num;
            }
            else
                return default;
        }
    }
}
