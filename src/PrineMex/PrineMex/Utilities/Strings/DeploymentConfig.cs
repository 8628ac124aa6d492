// The deployment steps PackageDeployer, DeploymentProcessor and AssetRescanService call: the deployer check, the target's
// service check and its reset, the package share, the file transfer, the end of a deployment and its log row (tsysPackageLogs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using PrineMex.BL;
using PrineMex.Domain.Deployment;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.Utilities.Strings
{
    public static partial class DeploymentConfig
    {
        // the target's service the deployment's scheduled task needs
        private const string TaskSchedulerService = "Schedule";

        // services ServiceCheck started per deployment (Guid), stopped again by ServiceReset
        private static readonly ConcurrentDictionary<string, (string Machine, string Service)> StartedServices = new();

        public static void WriteDeploymentLog(DeploymentLogging arg0, IDB arg1, IDateTimeService arg2)
        {
            arg1.ExecuteNonQuery(
                "INSERT INTO tsysPackageLogs (AssetID, PackageID, PackageScheduleID, TypeID, Success, Errorcode, Errormessage, LastStepID, Servername, Ipaddress, " +
                "Guid, Version, IsVisible, Executor, ScheduleName, Destination, RunMode, DeployerPresent, Added) VALUES (@AssetID, @PackageID, @PackageScheduleID, " +
                "@TypeID, @Success, @Errorcode, @Errormessage, @LastStepID, @Servername, @Ipaddress, @Guid, @Version, @IsVisible, @Executor, @ScheduleName, " +
                "@Destination, @RunMode, @DeployerPresent, @Added)",
                P(arg1, "@AssetID", arg0.AssetID), P(arg1, "@PackageID", arg0.PackageID), P(arg1, "@PackageScheduleID", arg0.PackageScheduleID),
                P(arg1, "@TypeID", arg0.TypeID), P(arg1, "@Success", arg0.Success), P(arg1, "@Errorcode", arg0.Errorcode),
                P(arg1, "@Errormessage", arg0.Errormessage), P(arg1, "@LastStepID", arg0.LastStepID), P(arg1, "@Servername", arg0.Servername),
                P(arg1, "@Ipaddress", (object)arg0.Ipaddress), P(arg1, "@Guid", arg0.Guid), P(arg1, "@Version", arg0.Version),
                P(arg1, "@IsVisible", arg0.IsVisible), P(arg1, "@Executor", arg0.Executor), P(arg1, "@ScheduleName", arg0.ScheduleName),
                P(arg1, "@Destination", arg0.Destination), P(arg1, "@RunMode", arg0.RunMode), P(arg1, "@DeployerPresent", arg0.DeployerPresent),
                P(arg1, "@Added", arg2.GetDatabaseDateTime()));
        }

        private static System.Data.IDbDataParameter P(IDB db, string name, object value) => db.NewDBParameter(name, value ?? DBNull.Value);

        // the WMI path of the target: "." when it is this scanning server itself
        public static object ProcessScanDestination(dynamic arg0, string arg1)
        {
            string destination = Convert.ToString(arg0) ?? string.Empty;
            return string.Equals(destination, arg1, StringComparison.OrdinalIgnoreCase) ? "." : destination;
        }

        // the deployment leaves the queues of this server
        public static void EndDeployment(DeploymentPackage arg0, IDB arg1, IScanConfig arg2, IDateTimeService arg3)
        {
            var queues = arg2.PackageDeploymentQueues;
            lock (queues.PackageProcessListLock)
                queues.PackageProcessList.RemoveAll(e => e.Guid == arg0.Guid);
            Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, arg0.ThisScanningAsset, "Deployment ended");
        }

        // a service ServiceCheck had to start on the target is stopped again
        public static void ServiceReset(DeploymentPackage arg0, DeploymentLogging arg1, IScanConfig arg2)
        {
            if (arg0?.Guid == null || !StartedServices.TryRemove(arg0.Guid, out var started))
                return;
            try
            {
                using var controller = new ServiceController(started.Service, started.Machine);
                if (controller.Status == ServiceControllerStatus.Running)
                    controller.Stop();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, arg0.ThisScanningAsset, e, "Service reset failed: " + started.Service);
            }
        }

        public static string FailErrorMsg(int arg0) => new PrineMex.BaseClasses.FolderConnecter().FailErrorMsg(arg0);

        // the deployer program (Deployers\RemoteDeployment_x64/x86.exe beside the service); while it is missing the package
        // waits for it in the deployer wait queue, every 15 minutes until its retry time has passed
        public static bool IsDeployerPresent(DeploymentPackage arg0, DeploymentLogging arg1, IScanConfig arg2, IDateTimeService arg3)
        {
            string deployerFileName = arg0.ThisScanningAsset.Is64Bit ? "RemoteDeployment_x64.exe" : "RemoteDeployment_x86.exe";
            string deployerPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Deployers", deployerFileName);
            if (File.Exists(deployerPath))
                return true;

            arg1.Success = false;
            arg1.Errormessage = "Deployer Error: " + deployerPath + " was not found.";
            var now = arg3.GetDatabaseDateTime();
            if (arg0.RetryTime > 0)
            {
                if (arg0.RetryEndDate == DateTime.MinValue)
                    arg0.RetryEndDate = now.AddHours(arg0.RetryTime);
                if (arg0.RetryEndDate > now)
                {
                    arg1.Errormessage += " Retry in 15 min.";
                    arg2.PackageDeploymentQueues.DeployerWaitQueue.Enqueue(new KeyValuePair<long, DeploymentPackage>(now.AddMinutes(15).Ticks, arg0));
                }
            }
            return false;
        }

        // the task scheduler service on the target runs the deployer; a stopped one is started (and reset afterwards)
        public static bool ServiceCheck(DeploymentPackage arg0, DeploymentLogging arg1, IScanConfig arg2)
        {
            string machine = Convert.ToString(ProcessScanDestination(arg0.ThisScanningAsset.ScanDestination, arg2.ThisServer));
            try
            {
                using var controller = new ServiceController(TaskSchedulerService, machine);
                if (controller.Status == ServiceControllerStatus.Running)
                    return true;
                controller.Start();
                controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                StartedServices[arg0.Guid] = (machine, TaskSchedulerService);
                return true;
            }
            catch (Exception e)
            {
                arg1.Success = false;
                arg1.Errormessage = $"Service Error: {TaskSchedulerService} on {machine}: {e.Message}";
                Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, arg0.ThisScanningAsset, e, arg1.Errormessage);
                return false;
            }
        }

        // copies the file into LSDeployment under the target's root path (its admin share) and returns its file version, "" when it fails
        public static string FileTransfer(Service.Deployment.FileTransferModel arg0)
        {
            string root = arg0.RootPath.Replace(":", "$");
            string remoteFolder = $@"\\{arg0.Target}\{root}\LSDeployment";
            var asset = (PrineMex.Domain.Scanning.ScanningAsset)arg0.ThisScanningAsset;
            var credential = arg0.CustomCred as PrineMex.Utilities.Credentials.ICredential;
            string userName = credential?.Username ?? asset.Login;
            System.Security.SecureString password = credential?.Password ?? asset.Password;
            int result = arg0.FolderConnecter.Connect(remoteFolder.Substring(0, remoteFolder.IndexOf('$') + 1), userName, password, asset.AssetName);
            try
            {
                if (result != 0)
                {
                    arg0.DeploymentLogging.Success = false;
                    arg0.DeploymentLogging.Errormessage = $"File Transfer Error: {FailErrorMsg(result)} ({remoteFolder}, Credential: {userName}).";
                    return string.Empty;
                }
                Directory.CreateDirectory(remoteFolder);
                string target = Path.Combine(remoteFolder, arg0.FileName);
                File.Copy(arg0.LocalPackageShareFilePath, target, true);
                return FileVersionInfo.GetVersionInfo(target).FileVersion ?? "0.0.0.0";
            }
            catch (Exception e)
            {
                arg0.DeploymentLogging.Success = false;
                arg0.DeploymentLogging.Errormessage = $"File Transfer Error: {e.Message} ({remoteFolder}).";
                return string.Empty;
            }
            finally
            {
                if (result == 0)
                    arg0.FolderConnecter.Dispose(remoteFolder);
            }
        }

        // the package share (tsysPackageShare) with its account; the password stays encoded under its hash
        public static PrineMex.Deployment.PackageShare GetShareName(dynamic arg0, dynamic arg1, IDB arg2)
        {
            var rows = arg2.ExecuteDataset("SELECT SharePath, ShareUsername, SharePassword, EncryptionHash FROM tsysPackageShare").Rows;
            if (rows.Count == 0)
                return new PrineMex.Deployment.PackageShare();
            return new PrineMex.Deployment.PackageShare
            {
                Path = rows[0]["SharePath"] as string,
                Username = rows[0]["ShareUsername"] as string,
                Password = rows[0]["SharePassword"] as string,
                EncryptionHash = rows[0]["EncryptionHash"] is DBNull ? null : Convert.ToInt32(rows[0]["EncryptionHash"])
            };
        }

        // a configuration's rescan: the packages not yet handed to the deployer leave the queues
        public static void ClearDeploymentQueue(PrineMex.Config.ScanConfiguration scanConfig)
        {
            var queues = scanConfig.PackageDeploymentQueues;
            lock (queues.DeploymentScheduleListLock) queues.DeploymentScheduleList.Clear();
            lock (queues.DeploymentAfterScanListLock) queues.DeploymentAfterScanList.Clear();
        }
    }
}
