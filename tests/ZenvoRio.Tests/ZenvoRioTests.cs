using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ZenvoRio.Tests
{
    /// <summary>
    /// Starts ZenvoRio.exe under mono from a temp layout &lt;tmp&gt;/bin/ZenvoRio.exe beside &lt;tmp&gt;/IISexpress/iisexpress.config,
    /// with a recorder named xdg-open first on PATH that writes the URL it is handed to a file.
    /// </summary>
    public sealed class ZenvoRioTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "zenvorio-" + Guid.NewGuid().ToString("N"));
        private string Opened => Path.Combine(_root, "opened.txt");

        public ZenvoRioTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "bin"));
            Directory.CreateDirectory(Path.Combine(_root, "recorder"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenvoRio.exe"), Path.Combine(_root, "bin", "ZenvoRio.exe"));
            var recorder = Path.Combine(_root, "recorder", "xdg-open");
            File.WriteAllText(recorder, $"#!/bin/sh\necho \"$@\" > '{Opened}.part' && mv '{Opened}.part' '{Opened}'\n");
            Process.Start("chmod", $"+x \"{recorder}\"").WaitForExit();
        }

        public void Dispose() => Directory.Delete(_root, true);

        private void WriteConfig(string site, string protocol, string bindingInformation)
        {
            Directory.CreateDirectory(Path.Combine(_root, "IISexpress"));
            File.WriteAllText(Path.Combine(_root, "IISexpress", "iisexpress.config"),
$@"<?xml version=""1.0"" encoding=""UTF-8""?>
<configuration>
  <system.applicationHost>
    <sites>
      <site name=""{site}"" id=""1"">
        <bindings>
          <binding protocol=""https"" bindingInformation=""*:44300:localhost"" />
          <binding protocol=""{protocol}"" bindingInformation=""{bindingInformation}"" />
        </bindings>
      </site>
    </sites>
  </system.applicationHost>
</configuration>");
        }

        private int Run(string exe = null, bool systemOpener = false)
        {
            var psi = new ProcessStartInfo("mono", $"\"{exe ?? Path.Combine(_root, "bin", "ZenvoRio.exe")}\"") { UseShellExecute = false, WorkingDirectory = Path.GetTempPath() };
            if (systemOpener)
            {
                // xdg-open of xdg-utils, on no desktop, hands the URL to $BROWSER: the recorder.
                psi.EnvironmentVariables.Remove("DISPLAY");
                psi.EnvironmentVariables.Remove("XDG_CURRENT_DESKTOP");
                psi.EnvironmentVariables["BROWSER"] = Path.Combine(_root, "recorder", "xdg-open");
            }
            else psi.EnvironmentVariables["PATH"] = Path.Combine(_root, "recorder") + ":" + Environment.GetEnvironmentVariable("PATH");
            using (var p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(60000), "ZenvoRio did not exit");
                return p.ExitCode;
            }
        }

        private string WaitForOpened()
        {
            for (var i = 0; i < 100 && !File.Exists(Opened); i++) Thread.Sleep(50);
            return File.Exists(Opened) ? File.ReadAllText(Opened).Trim() : null;
        }

        [Theory]
        [InlineData("*:8123:", "http://localhost:8123")]
        [InlineData("127.0.0.1:8383:", "http://localhost:8383")]
        public void Opens_the_http_port_of_the_site(string bindingInformation, string url)
        {
            WriteConfig("Miletra", "http", bindingInformation);
            Assert.Equal(0, Run());
            Assert.Equal(url, WaitForOpened());
        }

        [Fact]
        public void Runs_from_its_build_folder_with_the_site_config_the_build_placed()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "site", "IISexpress"))) dir = Path.GetDirectoryName(dir);
            Assert.Equal(0, Run(Path.Combine(dir, "src", "ZenvoRio", "bin", "Debug", "net48", "ZenvoRio.exe")));
            Assert.Equal("http://localhost:8181", WaitForOpened());
        }

        [Fact]
        public void Hands_the_url_to_the_system_opener()
        {
            WriteConfig("Miletra", "http", "*:8123:");
            Assert.Equal(0, Run(systemOpener: true));
            Assert.Equal("http://localhost:8123", WaitForOpened());
        }

        [Fact]
        public void Exits_1_without_an_http_binding_of_the_site()
        {
            WriteConfig("Other", "http", "*:8123:");
            Assert.Equal(1, Run());
            Thread.Sleep(300);
            Assert.False(File.Exists(Opened));
        }

        [Fact]
        public void Exits_2_without_the_config()
        {
            Assert.Equal(2, Run());
        }
    }
}
