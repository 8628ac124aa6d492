/*
 * Starts the agent from the console: logging is set up first, then each dependency of the client
 * is built by hand and passed to its constructor, and finally the client's run method is called,
 * so all wiring sits in this one method.
 */
using System;
using System.IO;
using Miletra.Echo.Client.BL;
using Miletra.Echo.Client.BL.Helper;
using Miletra.Echo.Client.BL.Scanning.Windows;
using Miletra.Echo.Client.BL.Security;
using Miletra.Echo.Client.IBL;
using Miletra.Echo.Server.Domain;
using Miletra.Echo.Shared.Tools;
using Miletra.FeatureToggles;
using Miletra.IScanning.MsStore;
using Miletra.IScanning.Windows.FirewallScanning;
using Miletra.Scanning.Helper;
using Miletra.Scanning.Windows.CertificateScanning;
using Miletra.Scanning.Windows.DriverScanning;
using Miletra.Scanning.Windows.FirewallScanning;
using Miletra.Scanning.Windows.MsStore;
using Miletra.Scanning.Windows.Wmi;
using PrineMex.Logging;

namespace Miletra.Echo.Client.Application
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            Console.Title = "Miletra Agent";
            // Loads the log4net config from the executable's directory, so the working directory
            // doesn't change which file is read; it runs before the first log call below.
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppContext.BaseDirectory, "Log4Net.config")));
            Logger.Initialize();
            Logger.Info("Program is Running");
            FeatureTogglesProvider.LogFeatureTogglesEnabledOrDisabledByUser(Logger.Info);
            ScanConfig scanConfig = new ScanConfig();
            // One verifier instance goes to both the update helper and the client.
            InstallerSignatureVerifier installerSignatureVerifier = new InstallerSignatureVerifier();
            IEchoClient lsAgent = new EchoClient(new CommunicationFactory(), new UpdateHelper(installerSignatureVerifier), scanConfig, new IniFileManagerCore("LsAgent.ini"), new FileSystem(), new DriverScanner(new WmiScanner()), new CertificateScanningService(new X509StoreFactory(), new CertificateScanner()), new MsStoreScanningManager(), new ConfigSettingsProvider(), new FirewallManager(new MuiCacheManagerEmpty()), installerSignatureVerifier);
            // Hands control to the client; Main ends when this call returns.
            lsAgent.RunLsAgentProcess();
        }
    }
}
