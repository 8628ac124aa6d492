#region Using Directives

using Miletra.GatherLogs.Enums;
using System.Collections.Generic;

#endregion Using Directives

namespace Miletra.GatherLogs.Domain
{
    internal static class InputParameters
    {
        internal static InputParameter Help => new InputParameter() { Name = @"Help", InputKey = @"help", Description = @"Show help." };
        internal static InputParameter Destination => new InputParameter() { Name = @"Destination", InputKey = @"destination", Description = @"Sets the destination folder. Example: -destination:C:\Temp\ ." };
        internal static InputParameter ConfigFile => new InputParameter() { Name = @"ConfigFile", InputKey = @"config", Description = @"Sets the path to the Web.config file. Example: -config:F:\Program Files (x86)\Miletra\Website\Web.config." };
        internal static InputParameter Service => new InputParameter() { Name = @"Service", InputKey = @"service", Description = @"Scan for Miletra Service logs", ScanItem = ScanItem.ServiceErrorLog };
        internal static InputParameter Website => new InputParameter() { Name = @"Web", InputKey = @"web", Description = @"Scan for Miletra Website logs", ScanItem = ScanItem.WebsiteErrorLog };
        internal static InputParameter SyncLog => new InputParameter() { Name = @"Sync", InputKey = @"sync", Description = @"Scan for Miletra Synchronization logs", ScanItem = ScanItem.SyncErrorLog };
        internal static InputParameter License => new InputParameter() { Name = @"License", InputKey = @"license", Description = @"Gather license information", ScanItem = ScanItem.LicenseInformation };
        internal static InputParameter Tables => new InputParameter() { Name = @"Tables", InputKey = @"tables", Description = @"Gather Information on Largest tables", ScanItem = ScanItem.LargestTables };
        internal static InputParameter LocalDb => new InputParameter() { Name = @"LocalDb", InputKey = @"localdb", Description = @"Scan for LssLocalDB logs", ScanItem = ScanItem.LocalDbLogs };
        internal static InputParameter TestTools => new InputParameter() { Name = @"TestTools", InputKey = @"testtools", Description = @"Scan for Miletra Test Tools logs", ScanItem = ScanItem.TestToolsLog };
        internal static InputParameter Install => new InputParameter() { Name = @"Installation", InputKey = @"install", Description = @"Scan for log files created during Installation and Update.", ScanItem = ScanItem.InstallLogs };
        internal static InputParameter EventViewer => new InputParameter() { Name = @"EventViewer", InputKey = @"eventviewer", Description = @"Log System and Application Event Viewer Logs.", ScanItem = ScanItem.EventViewerLogs };
        internal static InputParameter Configuration => new InputParameter() { Name = @"MiletraConfig", InputKey = @"config_lscs", Description = @"Log Miletra Site Configuration", ScanItem = ScanItem.ConfigurationInformation };
        internal static InputParameter LsAgent => new InputParameter() { Name = @"LsAgent", InputKey = @"lsagent", Description = @"Scan for Miletra Agent logs", ScanItem = ScanItem.LsAgentLogs };
        internal static InputParameter AutoUpdate => new InputParameter() { Name = @"Autoupdate", InputKey = @"autoupdate", Description = @"Gathers AutoUpdate log files", ScanItem = ScanItem.AutoUpdate };

        internal static List<InputParameter> GetAllInputParameters()
        {
            return new List<InputParameter>
            {
                Help,
                Destination,
                ConfigFile,
                Service,
                Website,
                SyncLog,
                License,
                Tables,
                LocalDb,
                TestTools,
                Install,
                EventViewer,
                Configuration,
                LsAgent,
                AutoUpdate
            };
        }
    }
}
