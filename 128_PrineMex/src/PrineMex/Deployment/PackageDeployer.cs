/*
 * Pushes a software package to a remote Windows asset. A package is taken off a shared schedule
 * list, and its steps and share credentials are written into the asset's HKLM registry through WMI
 * StdRegProv. The deployer executable is then handed to a file transfer, and a scheduled task is
 * registered and started to run it. CheckPackageDeployer is the entry point; DoDeployments runs
 * the checks, registry writes and file transfer in a fixed order, and ScheduleDeployment
 * impersonates and drives a ladder of task-registration retries. Outcomes are recorded on one
 * DeploymentLogging object, and the collections on PackageDeploymentQueues are shared and guarded
 * by their own lock objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using PrineMex.BaseClasses;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using DB = PrineMex.DL.Infrastructure.DB;
using TaskScheduler = Microsoft.Win32.TaskScheduler;

namespace PrineMex.Deployment
{
    /// <summary>
    /// Keeps no per-deployment state of its own. The only field is the logon manager, and every
    /// other value arrives as a parameter on each call.
    /// </summary>
    public class PackageDeployer
    {
        /// <summary>
        /// Consulted only in the ServiceAccount branch of RegisterTask, to look up the asset's last
        /// logon before the task principal is chosen.
        /// </summary>
        private readonly ILogonManager _logonManager;

        /// <summary>
        /// Rejects a null logon manager up front, so the later last-logon lookup cannot fail on it.
        /// </summary>
        public PackageDeployer(ILogonManager logonManager)
        {
            _logonManager = logonManager ?? throw new ArgumentNullException(nameof(logonManager));
        }

        /// <summary>
        /// Processes at most one package per call: the head of the schedule list is taken off,
        /// checked against the process list, and then either deployed or put back. Exceptions are
        /// logged at Info and swallowed, so nothing from here propagates to the caller.
        /// </summary>
        public void CheckPackageDeployer(IDB db, IScanConfig scanConfig, IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
        {
            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, "Check the package deployer");
            PackageDeploymentQueues packageDeploymentQueues = scanConfig.PackageDeploymentQueues;
            try
            {
                DeploymentPackage? packageToBeDeployed;
                // Taking and removing the head under the schedule lock keeps two concurrent
                // callers from picking the same package.
                lock (packageDeploymentQueues.PackageScheduleListLock)
                {
                    packageToBeDeployed = packageDeploymentQueues.PackageScheduleList.FirstOrDefault();

                    if (packageToBeDeployed == null)
                    {
                        Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, "Empty package schedule list");
                        return;
                    }

                    // The package leaves the schedule list before any other check, so a package
                    // without a scanning asset is dropped for good rather than retried.
                    if (packageDeploymentQueues.PackageScheduleList.Contains(packageToBeDeployed))
                    {
                        packageDeploymentQueues.PackageScheduleList.Remove(packageToBeDeployed);
                        Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, "Package removed from package schedule list");
                    }
                }

                // An asset-less package is only logged; it is not put back into any collection.
                if (packageToBeDeployed.ThisScanningAsset == null)
                {
                    Logger.Info($"Deployment: PackageID:{packageToBeDeployed.PackageID}. No scanning asset.");
                    return;
                }

                bool exists;

                // Only the process-list lookup runs under its lock; the result is acted on after
                // the lock is released.
                lock (packageDeploymentQueues.PackageProcessListLock)
                {
                    exists = DeploymentConfig.CheckPackageList(packageDeploymentQueues.PackageProcessList, packageToBeDeployed);
                }

                // When CheckPackageList returns false, a copy of the package goes back to the end
                // of the schedule list, unless an equal entry is already there. A later call then
                // picks it up, and nothing is deployed now.
                if (!exists)
                {
                    DeploymentPackage packageWaiter = new DeploymentPackage(packageToBeDeployed);
                    lock (packageDeploymentQueues.PackageScheduleListLock)
                    {
                        if (!packageDeploymentQueues.PackageScheduleList.Contains(packageWaiter))
                        {
                            packageDeploymentQueues.PackageScheduleList.Add(packageWaiter);
                        }
                    }
                    Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, "Already being processed");
                    return;
                }

                // Deployment runs outside both locks, so neither lock is held across remote WMI
                // calls, file transfer and task registration.
                DeployPackage(db, scanConfig, folderConnecter, dateTimeService, packageToBeDeployed, packageDeploymentQueues);
            }
            catch (Exception ex)
            {
                Logger.Info($"Deployment: {ex}");
            }
        }

        /// <summary>
        /// Deploys a fresh copy of the package with an empty CommandDic, which DoDeployments fills
        /// with one command line per step number. On success the copy is marked as in progress; on
        /// failure the deployment is ended and the collected DeploymentLogging is written.
        /// </summary>
        private void DeployPackage(IDB db, IScanConfig scanConfig, IFolderConnecter folderConnecter, IDateTimeService dateTimeService, DeploymentPackage packageToBeDeployed, PackageDeploymentQueues packageDeploymentQueues)
        {
            DeploymentPackage deployunit = new DeploymentPackage(packageToBeDeployed)
            {
                CommandDic = new Dictionary<int, string>()
            };

            if (DoDeployments(deployunit, db, scanConfig, folderConnecter, dateTimeService, out DeploymentLogging errordata, out bool hasReturned))
            {
                Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, "Package deployed");

                // The copy is added to the process list and to the priority queue under separate
                // locks. The queue entry is keyed by the current database time in ticks.
                lock (packageDeploymentQueues.PackageProcessListLock)
                {
                    if (!packageDeploymentQueues.PackageProcessList.Contains(deployunit))
                    {
                        packageDeploymentQueues.PackageProcessList.Add(deployunit);
                    }
                }

                lock (packageDeploymentQueues.DeploymentProcessPriorityQueueLock)
                {
                    packageDeploymentQueues.DeploymentProcessPriorityQueue.Add(dateTimeService.GetDatabaseDateTime().Ticks, deployunit);
                }
            }
            else
            {
                // hasReturned is set only on the zero-step path, which composes its own message,
                // so the generic deployer-present/absent line is skipped there.
                if (!hasReturned)
                {
                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, packageToBeDeployed.ThisScanningAsset, errordata.DeployerPresent ? "Package did not deploy. Deployer was present. " + errordata.Errormessage : "Package did not deploy. Deployer was absent. " + errordata.Errormessage);
                }

                // EndDeployment runs before WriteDeploymentLog. errordata carries whatever
                // DoDeployments left, with error code -1 unless the zero-step path changed it.
                DeploymentConfig.EndDeployment(deployunit, db, scanConfig, dateTimeService);
                DeploymentConfig.WriteDeploymentLog(errordata, db, dateTimeService);
            }
        }

        /// <summary>
        /// Moves packages whose wait has expired from the deployer wait queue back onto the
        /// schedule list. Each entry's key is a due time in ticks, compared with the database
        /// clock.
        /// </summary>
        public static void DeploymentWaitForDeployer(IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            try
            {
                var deploymentQueues = scanConfig.PackageDeploymentQueues;
                // The count is fixed at the start, so each entry present then is looked at once
                // and entries put back in this pass are not dequeued again.
                int queueCount = deploymentQueues.DeployerWaitQueue.Count;
                for (int i = 0; i < queueCount; i++)
                {
                    if (deploymentQueues.DeployerWaitQueue.TryDequeue(out KeyValuePair<long, DeploymentPackage> result))
                    {
                        // An entry is due when its key is not later than now. Key 1000 with a
                        // database time of 1200 gives -200, so it is scheduled; key 1500 gives
                        // 300, so it is re-enqueued.
                        if (result.Key - dateTimeService.GetDatabaseDateTime().Ticks <= 0)
                        {
                            lock (deploymentQueues.PackageScheduleListLock)
                            {
                                if (!deploymentQueues.PackageScheduleList.Contains(result.Value))
                                {
                                    deploymentQueues.PackageScheduleList.Add(result.Value);
                                }
                            }
                        }
                        else
                        {
                            // A not-yet-due entry goes back to the tail, so waiting entries rotate
                            // in order but none is dropped.
                            deploymentQueues.DeployerWaitQueue.Enqueue(result);
                        }
                    }
                }
            }
            catch (Exception)
            {
                Logger.Info("Error handling DeployerWaitQueue.");
            }
        }

        /// <summary>
        /// Runs every preliminary check and remote write for one package and reports through two
        /// out values. deploymentLogging carries the outcome and message; hasReturned tells
        /// DeployPackage that the zero-step path already built its message. Returns true only after
        /// the deployer file version was obtained and a task was registered. A false return carries
        /// whatever the failing step recorded in deploymentLogging.
        /// </summary>
        private bool DoDeployments(DeploymentPackage deployunit, IDB db, IScanConfig scanConfig, IFolderConnecter folderConnecter, IDateTimeService dateTimeService, out DeploymentLogging deploymentLogging, out bool hasReturned)
        {
            // Invariant culture on this thread fixes the format of the TimeStamp and Documentation
            // date strings written later. It also governs the DateTime.TryParse calls that read
            // those strings back on the same thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            deploymentLogging = new DeploymentLogging();
            hasReturned = false;

            try
            {
                // Each package gets its own key under this base, named by the package Guid. The
                // same Guid is also the task name and the deployer's argument.
                const string subKeyName = "Software\\miletra\\Remote Deployment\\";
                string subKey = subKeyName + deployunit.Guid;
                // Stays empty here. It becomes the tail of error texts in RegisterTask, and on a
                // fallback retry it is replaced by the retry reason.
                string credStatus = string.Empty;

                deploymentLogging.AssetID = Convert.ToInt32(deployunit.ThisScanningAsset.AssetID);
                // -1 is the failure code by default; only the zero-step path sets it to 0, and it
                // may then put it back to -1.
                deploymentLogging.Errorcode = -1;
                deploymentLogging.LastStepID = 0;
                deploymentLogging.PackageID = deployunit.PackageID;
                deploymentLogging.TypeID = Convert.ToInt32(DeploymentConfig.Type.Deployment);
                deploymentLogging.Servername = scanConfig.ThisServer;
                deploymentLogging.Ipaddress = deployunit.ThisScanningAsset.IpAddress;
                deploymentLogging.Guid = deployunit.Guid;
                deploymentLogging.Version = deployunit.Version;
                deploymentLogging.IsVisible = deployunit.IsVisible;
                deploymentLogging.PackageScheduleID = deployunit.PackageScheduleID;
                deploymentLogging.Executor = deployunit.Executor;
                deploymentLogging.ScheduleName = deployunit.ScheduleName;
                deploymentLogging.Destination = deployunit.Destination;
                deploymentLogging.RunMode = (int)deployunit.ExecutionMode;

                Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for deployer");
                // The checks run in the order deployer present, service, share. Each can stop the
                // deployment before anything is written to the asset's registry.
                deploymentLogging.DeployerPresent = DeploymentConfig.IsDeployerPresent(deployunit, deploymentLogging, scanConfig, dateTimeService);

                if (!deploymentLogging.DeployerPresent)
                {
                    return false;
                }

                Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for service");
                if (!DeploymentConfig.ServiceCheck(deployunit, deploymentLogging, scanConfig))
                {
                    return false;
                }

                // Besides validating, ComputeSharePath fills deployunit.SharePath and
                // ShareUserName, which every later step reads.
                if (!ComputeSharePath(deployunit, db, scanConfig, deploymentLogging, out PackageShare packageShare))
                {
                    return false;
                }

                // Returns one row per step. This column list is exactly the set of value names
                // written under each step key below.
                using (DataTable dsPackageSteps = DB.Instance.ExecuteDataset("SELECT PackageStepID,StepNr,StepType,OnSuccess,OnFailure,Path,Exitcodes,Commandline,Parameters,MSIParameters,MSIName,MSIVersion FROM tsysPackageSteps WHERE PackageID = @PackageID", DB.Instance.NewDBParameter("@PackageID", deployunit.PackageID)))
                {
                    // StepCount is set even when zero. The zero-step branch is reached only after
                    // the WMI connection and the base registry writes have succeeded.
                    deployunit.StepCount = dsPackageSteps.Rows.Count;

                    // StdRegProv lives in the root\default WMI namespace, so the scope targets
                    // that namespace on the processed scan destination with the asset's WMI
                    // options. If Connect throws, the exception lands in the catch below.
                    using (ManagementScopeDisposer managementScopeDisposer = new ManagementScopeDisposer("\\\\" + DeploymentConfig.ProcessScanDestination(deployunit.ThisScanningAsset.ScanDestination, scanConfig.ThisServer) + "\\root\\default", deployunit.ThisScanningAsset.WmiInfo.Options))
                    {
                        managementScopeDisposer.Scope.Connect();
                        string deployerFileName;
                        string remoteDeploymentProPath;
                        string rootPath;

                        using (ManagementClass regServiceClass = new ManagementClass(managementScopeDisposer.Scope, new ManagementPath("StdRegProv"), null))
                        {
                            // Both credentials are stored as Base64 of their UTF-16 bytes.
                            // password holds the decoded share password; share2Pass holds the
                            // share user name encoded the same way.
                            string password = PackageDeployer.Base64Encode(packageShare.Password);
                            string share2Pass = PackageDeployer.Base64Encode(deployunit.ShareUserName);
                            bool shareInDeployStep = false;

                            // The deployer binary matches the asset's bitness and is taken from
                            // the Deployers folder under this process's base directory.
                            deployerFileName = deployunit.ThisScanningAsset.Is64Bit ? "RemoteDeployment_x64.exe" : "RemoteDeployment_x86.exe";
                            remoteDeploymentProPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Deployers", deployerFileName);

                            // The asset's system root is passed both to FileTransfer and, as the
                            // base of the task's command path, to ScheduleDeployment.
                            rootPath = GetRootPath(deployunit, regServiceClass);

                            // DeploymentState2 only bundles the inputs of CheckRegKey. The first,
                            // second and third texts must stay paired with the subkey, the encoded
                            // user name and the encoded password, matching the reads there.
                            DeploymentState2 deploymentState = new DeploymentState2();
                            deploymentState.SetDeploymentPackage(deployunit);
                            deploymentState.SetScanConfig(scanConfig);
                            deploymentState.SetDateTimeService(dateTimeService);
                            deploymentState.SetDeploymentLogging(deploymentLogging);
                            deploymentState.SetManagementClass(regServiceClass);
                            deploymentState.SetFirstText(subKey);
                            deploymentState.SetSecondText(share2Pass);
                            deploymentState.SetThirdText(password);

                            // The package key and its base values are written first, then the
                            // package-wide options. Because of the ||, the options are written
                            // only if the key setup succeeded.
                            if (!CheckRegKey(deploymentState) || !WritePackageOptions(deployunit, deploymentLogging, regServiceClass, subKey, deployunit.ShareUserName))
                            {
                                return false;
                            }

                            // Each step becomes a subkey Steps\<StepNr> holding every column of
                            // its row as a string value, written after the share tag has been
                            // expanded in Commandline and Path.
                            foreach (DataRow drSteps in dsPackageSteps.Rows)
                            {
                                var packageStepId = drSteps["PackageStepID"];
                                var orderNumber = drSteps["StepNr"];
                                var type = drSteps["StepType"];
                                string cmdLine = drSteps["Commandline"]?.ToString() ?? string.Empty;
                                var path = drSteps["Path"]?.ToString() ?? string.Empty;

                                // The tag is looked for before replacement, since afterwards it is
                                // gone. A hit in any step or condition turns mapdrive on.
                                if (cmdLine.CaseInsensitiveContains("{packageshare}") ||
                                    path.CaseInsensitiveContains("{packageshare}"))
                                {
                                    shareInDeployStep = true;
                                }

                                // The row is updated in place, so the column loop below writes the
                                // expanded text rather than the raw one.
                                drSteps["Commandline"] = ReplacePackageTagWithSharePath(cmdLine, deployunit.SharePath);
                                drSteps["Path"] = ReplacePackageTagWithSharePath(path, deployunit.SharePath);

                                // CommandDic keeps the first command line per step number. A later
                                // row whose StepNr maps to the same key is skipped instead of
                                // throwing on a duplicate Add.
                                if (!deployunit.CommandDic.ContainsKey(Utils.FixDbNullInt(orderNumber)))
                                {
                                    deployunit.CommandDic.Add(Utils.FixDbNullInt(orderNumber), Utils.FixDbNull<string>(drSteps["Commandline"]));
                                }

                                // orderNumber is the raw cell value, so StepNr 3 under package key
                                // K gives the subkey K\Steps\3.
                                string stepSubKey = $"{subKey}\\Steps\\{orderNumber}";
                                if (!CreateRegistryKey(regServiceClass, deploymentLogging, stepSubKey, deployunit.ShareUserName))
                                {
                                    return false;
                                }

                                foreach (DataColumn dcSteps in drSteps.Table.Columns)
                                {
                                    // ToString on a DBNull cell yields an empty string, so null
                                    // columns are written as empty values. Any failed write aborts
                                    // the whole deployment.
                                    if (!SetRegistryKey(regServiceClass, deployunit, deploymentLogging, stepSubKey, dcSteps.ColumnName, drSteps[dcSteps.ColumnName].ToString().Trim(), deployunit.ShareUserName))
                                    {
                                        return false;
                                    }
                                }

                                // Only condition steps read tsysPackageStepConditions. Each
                                // condition row becomes a numbered child of the step key, in the
                                // order the query returns them.
                                if ((int)type == (int)DeploymentConfig.StepType.Condition)
                                {
                                    using (DataTable dsConditions = DB.Instance.ExecuteDataset("SELECT * FROM tsysPackageStepConditions WHERE PackageStepID = @PackageStepID", DB.Instance.NewDBParameter("@PackageStepID", packageStepId)))
                                    {
                                        if (dsConditions.Rows.Count > 0)
                                        {
                                            // Numbering restarts at 1 for every condition step.
                                            int subStepNr = 1;

                                            foreach (DataRow drConditions in dsConditions.Rows)
                                            {
                                                var specificationOne = drConditions["SpecificationOne"]?.ToString() ?? string.Empty;
                                                var specificationTwo = drConditions["SpecificationTwo"]?.ToString() ?? string.Empty;

                                                if (specificationOne.CaseInsensitiveContains("{packageshare}") ||
                                                    specificationTwo.CaseInsensitiveContains("{packageshare}"))
                                                {
                                                    shareInDeployStep = true;
                                                }

                                                drConditions["SpecificationOne"] = ReplacePackageTagWithSharePath(specificationOne, deployunit.SharePath);
                                                drConditions["SpecificationTwo"] = ReplacePackageTagWithSharePath(specificationTwo, deployunit.SharePath);

                                                string subSubKey = $"{subKey}\\Steps\\{orderNumber}\\{subStepNr}";
                                                if (!CreateRegistryKey(regServiceClass, deploymentLogging, subSubKey, deployunit.ShareUserName))
                                                {
                                                    return false;
                                                }

                                                foreach (DataColumn dcConditions in drConditions.Table.Columns)
                                                {
                                                    // DBNull is turned into an empty string explicitly
                                                    // here, matching what the step loop gets from
                                                    // ToString.
                                                    var keyValue = drConditions[dcConditions.ColumnName] == DBNull.Value ? string.Empty : drConditions[dcConditions.ColumnName].ToString().Trim();

                                                    // If the condition type is host OS, all the OS from the database will be added instead of the OS string.
                                                    if (dcConditions.ColumnName == "Value" && Utils.FixDbNull<int>(drConditions["ConditionTypeID"]) == 4)
                                                    {
                                                        // OSName is matched with LIKE, so the stored value
                                                        // can act as a pattern. All matching codes are
                                                        // joined with semicolons: two matches with codes X
                                                        // and Y give "X;Y", and no match gives an empty
                                                        // string.
                                                        using (DataTable dtOSCode = DB.Instance.ExecuteDataset("SELECT OSCode FROM tsysos WHERE OSName Like @osname", DB.Instance.NewDBParameter("@osname", keyValue)))
                                                        {
                                                            keyValue = string.Join(";", dtOSCode.AsEnumerable().Select(e => Utils.FixDbNull<string>(e["OSCode"])).ToList());
                                                        }
                                                    }

                                                    if (!SetRegistryKey(regServiceClass, deployunit, deploymentLogging, subSubKey, dcConditions.ColumnName, keyValue, deployunit.ShareUserName))
                                                    {
                                                        return false;
                                                    }
                                                }

                                                subStepNr++;
                                            } // end foreach (DataRow drConditions in dsConditions.Rows)
                                        }
                                    } // end using (DataTable dsConditions)
                                }

                                // end condition
                            } // end foreach (DataRow drSteps in dsPackageSteps.Rows)

                            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for drive mapping");
                            // mapdrive is written after all steps, because only then is it known
                            // whether any step or condition referenced the package share.
                            if (!SetRegistryKey(regServiceClass, deployunit, deploymentLogging, subKey, "mapdrive", shareInDeployStep ? "1" : "0", deployunit.ShareUserName))
                            {
                                return false;
                            }

                            // Prunes sibling package keys under the base whose TimeStamp is more
                            // than 30 days old. The key just written carries the current time, so
                            // it survives.
                            DeleteRegistryKeys(regServiceClass, "Software\\miletra\\Remote Deployment", "Software\\miletra\\Remote Deployment", true, dateTimeService);
                        }

                        // The zero-step case is checked only after all registry writes, so an
                        // empty package still leaves its key and options on the asset. This path
                        // never goes on to file transfer or scheduling.
                        if (dsPackageSteps.Rows.Count == 0)
                        {
                            // hasReturned keeps DeployPackage from logging its generic line over
                            // the message built here.
                            hasReturned = true;
                            deploymentLogging.Success = true;
                            deploymentLogging.Errorcode = 0;
                            deploymentLogging.Errormessage = string.Empty;

                            // With no steps, no shutdown option and no rescan there is nothing to
                            // carry out, so the deployment ends as a failure with code -1.
                            if (deployunit.ShutDown == 0 && !deployunit.Rescan)
                            {
                                deploymentLogging.Errorcode = -1;
                                deploymentLogging.Success = false;
                                deploymentLogging.Errormessage = "Deployment Ended. No Steps or options were found. ";
                                return false;
                            }

                            // Otherwise only the package options are acted on, through
                            // RescanOrShutdownAsset, which may set its own message. A message
                            // containing "Server Error" is kept; any other is replaced by
                            // "Executing the package options." followed by FailErrorMsg(0).
                            DeploymentProcessor.RescanOrShutdownAsset(deployunit, deploymentLogging, db, scanConfig);

                            if (!deploymentLogging.Errormessage.Contains("Server Error"))
                            {
                                deploymentLogging.Errormessage = "Executing the package options. " + DeploymentConfig.FailErrorMsg(0);
                            }

                            deploymentLogging.Errormessage = $"{deploymentLogging.Errormessage}. Credential: ({deployunit.CredShowName}). ShareCredential: ({deployunit.ShareUserName}).";
                            // This path returns false even after the options ran, so DeployPackage
                            // ends the deployment and writes the log instead of queuing it as in
                            // progress.
                            return false;
                        }

                        Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for file transfer");
                        // FileTransfer gets the local deployer path and the asset's root path. Its
                        // result, the deployer's file version, is stored on the package, and a
                        // blank result stops the deployment.
                        string fileVersion = DeploymentConfig.FileTransfer(new Service.Deployment.FileTransferModel
                        {
                            ThisScanningAsset = deployunit.ThisScanningAsset,
                            RootPath = rootPath,
                            LocalPackageShareFilePath = remoteDeploymentProPath,
                            FileName = deployerFileName,
                            DeploymentLogging = deploymentLogging,
                            Target = deployunit.ThisScanningAsset.ScanDestination,
                            CustomCred = null,
                            ScanConfig = scanConfig,
                            FolderConnecter = folderConnecter
                        });

                        if (string.IsNullOrWhiteSpace(fileVersion))
                        {
                            return false;
                        }
                        deployunit.Version = fileVersion;

                        // Scheduling is the last step, after the registry values are written and
                        // the file transfer reported a version. The task starts the deployer with
                        // the package Guid as its argument.
                        if (!ScheduleDeployment(deployunit, db, deploymentLogging, rootPath, deployerFileName, credStatus, dateTimeService))
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from WMI, the database, the registry helpers (which rethrow) or a
                // Regex timeout end up here. The service is reset, the exception is logged, and
                // control falls through to return false.
                deploymentLogging.Errormessage = $"Preliminary checks unexpectedly failed! Credential: ({deployunit.CredShowName}). ShareCredential: ({deployunit.ShareUserName}).";
                deploymentLogging.Success = false;
                DeploymentConfig.ServiceReset(deployunit, deploymentLogging, scanConfig);
                Logger.Info(deployunit.ThisScanningAsset, ex, "Deployment: ");
            }

            return false;
        }

        /// <summary>
        /// Writes ShutdownOption, ShutdownTime and Timeout as string values on the package key. The
        /// join with tsysPackageSteps yields one row per step, and each row writes the same three
        /// values again. A package with no steps yields no rows, so nothing is written and true is
        /// returned.
        /// </summary>
        private static bool WritePackageOptions(DeploymentPackage deployunit, DeploymentLogging deploymentLogging, ManagementClass regServiceClass, string subKey, string credential)
        {
            using (DataTable dtOptions = DB.Instance.ExecuteDataset("SELECT ShutdownOption, ShutdownTime, Timeout FROM tsysPackages p JOIN tsysPackageSteps s ON s.PackageID = p.PackageID WHERE p.PackageID = @PackageID", DB.Instance.NewDBParameter("@PackageID", deployunit.PackageID)))
            {
                foreach (DataRow drOptions in dtOptions.Rows)
                {
                    foreach (DataColumn dcOptions in drOptions.Table.Columns)
                    {
                        // DBNull is stored as an empty string; any other value is stored as
                        // trimmed text.
                        string keyValue = drOptions[dcOptions.ColumnName] == DBNull.Value ? string.Empty : drOptions[dcOptions.ColumnName].ToString().Trim();
                        if (!SetRegistryKey(regServiceClass, deployunit, deploymentLogging, subKey, dcOptions.ColumnName, keyValue, credential))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Creates the package key and writes its fixed values in the order Share, Check1, Check2,
        /// TimeStamp. The first failed write returns false, with the message already set by the
        /// helper. The permission setup between creation and the first write is best effort and
        /// cannot fail this method.
        /// </summary>
        private static bool CheckRegKey(DeploymentState2 deploymentState)
        {
            DeploymentPackage deployunit = deploymentState.GetDeploymentPackage();
            IScanConfig scanConfig = deploymentState.GetScanConfig();
            IDateTimeService dateTimeService = deploymentState.GetDateTimeService();
            DeploymentLogging deploymentLogging = deploymentState.GetDeploymentLogging();
            ManagementClass regServiceClass = deploymentState.GetManagementClass();
            string subKey = deploymentState.GetFirstText();
            string share2Pass = deploymentState.GetSecondText();
            string password = deploymentState.GetThirdText();

            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for Regkey");

            if (!CreateRegistryKey(regServiceClass, deploymentLogging, subKey, deployunit.ShareUserName))
            {
                return false;
            }

            // Runs right after the key is created, so the new ACL is in place before the encoded
            // credentials are written into the key.
            SetupRegistryPermissions(deployunit, subKey, scanConfig);

            // Trailing backslashes are trimmed, so \\srv\pkg\ is stored as \\srv\pkg.
            if (!SetRegistryKey(regServiceClass, deployunit, deploymentLogging, subKey, "Share", deployunit.SharePath.TrimEnd('\\'), deployunit.ShareUserName))
            {
                return false;
            }

            if (!SetRegistryKey(regServiceClass, deployunit, deploymentLogging, subKey, "Check1", share2Pass, deployunit.ShareUserName))
            {
                return false;
            }

            if (!SetRegistryKey(regServiceClass, deployunit, deploymentLogging, subKey, "Check2", password, deployunit.ShareUserName))
            {
                return false;
            }

            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for deployment cleanup");

            // This UTC time string is what DeleteRegistryKeys later parses to decide whether a
            // package key is older than 30 days.
            return SetRegistryKey(regServiceClass, deployunit, deploymentLogging, subKey, "TimeStamp", dateTimeService.GetUtcDateTime().ToString(), deployunit.ShareUserName);
        }

        /// <summary>
        /// Looks up the share for the asset, decodes its password and fills SharePath and
        /// ShareUserName on the package. Every failed check sets Success to false, adds a Share
        /// Error message and returns false. packageShare is always assigned, so the caller can read
        /// the decoded password after a true result.
        /// </summary>
        private static bool ComputeSharePath(DeploymentPackage deployunit, IDB db, IScanConfig scanConfig, DeploymentLogging deploymentLogging, out PackageShare packageShare)
        {
            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for share");

            packageShare = DeploymentConfig.GetShareName(deployunit.ThisScanningAsset.IpAddress, deployunit.ThisScanningAsset.AssetIdNumeric, db);
            // A password stored under a different encryption hash than the current one is rejected
            // before any decode attempt.
            if (packageShare.EncryptionHash != scanConfig.CredentialEncryptionHash)
            {
                deploymentLogging.Errormessage = "Share Error: Could not decrypt password.";
                deploymentLogging.Success = false;
                return false;
            }

            try
            {
                packageShare.Password = scanConfig.CredentialEncryption.DecodePassword(packageShare.Password, packageShare.EncryptionHash);
            }
            catch (Exception exception)
            {
                Logger.DBG(exception, "Could not decode share password");
                deploymentLogging.Errormessage = "Share Error: Invalid path.";
                deploymentLogging.Success = false;
                return false;
            }

            // Path and user name are copied onto the package before validation. The checks then
            // run in the order path, user name, password.
            deployunit.SharePath = packageShare.Path;
            deployunit.ShareUserName = packageShare.Username;

            if (string.IsNullOrEmpty(deployunit.SharePath))
            {
                deploymentLogging.Errormessage = "Share Error: Invalid path.";
                deploymentLogging.Success = false;
                return false;
            }

            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Valid share");

            if (string.IsNullOrEmpty(deployunit.ShareUserName))
            {
                deploymentLogging.Errormessage = "Share Error: Invalid username.";
                deploymentLogging.Success = false;
                return false;
            }

            // A local-account name such as .\admin gets its dot replaced by the host part of the
            // share path. \\fileserver\pkgs splits on backslash into "", "", "fileserver" and
            // "pkgs", so .\admin becomes fileserver\admin.
            if (deployunit.ShareUserName.StartsWith(@".\"))
            {
                try
                {
                    var sharePieces = deployunit.SharePath.Split('\\');
                    // Replace with a count of 1 changes only the leading dot. The pattern is
                    // escaped so the dot is literal, and the timeout bounds the match.
                    var regex = new Regex(Regex.Escape("."), RegexOptions.None, TimeSpan.FromMilliseconds(100.0));
                    deployunit.ShareUserName = regex.Replace(deployunit.ShareUserName, sharePieces[2], 1);
                }
                catch (Exception)
                {
                    // A share path with fewer than three backslash-separated pieces makes the
                    // index throw, and that case is reported as an invalid username.
                    deploymentLogging.Errormessage = @"Share Error: Invalid username. Please remove/replace '.\' with a computer name.";
                    deploymentLogging.Success = false;
                    return false;
                }
            }

            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Valid share username.");

            // Checked last, against the decoded value. An empty password fails even when path and
            // user name passed.
            if (string.IsNullOrEmpty(packageShare.Password))
            {
                deploymentLogging.Errormessage = "Share Error: Invalid password.";
                deploymentLogging.Success = false;
                return false;
            }

            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Valid share password.");
            return true;
        }

        /// <summary>
        /// Encodes the UTF-16 little-endian bytes of the text, so "ab" (61 00 62 00) becomes
        /// "YQBiAA==". This is the form in which the share credentials are written to the registry.
        /// A null input throws.
        /// </summary>
        private static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.Unicode.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Inverse of Base64Encode: decodes the Base64 and reads the bytes as UTF-16, so "YQBiAA=="
        /// gives "ab". Input that is not valid Base64 throws FormatException.
        /// </summary>
        public static string DecodeFromBase64(string encodedData)
        {
            byte[] encodedDataAsBytes = Convert.FromBase64String(encodedData);
            string? returnValue = System.Text.Encoding.Unicode.GetString(encodedDataAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Writes one string value under HKLM on the remote asset through
        /// StdRegProv.SetStringValue. A null result or a nonzero ReturnValue returns false, with an
        /// error naming the credential. An exception is logged and rethrown, so it reaches the
        /// catch in DoDeployments instead of becoming a false result.
        /// </summary>
        private static bool SetRegistryKey(ManagementClass regServiceClass, DeploymentPackage deployunit, DeploymentLogging deploymentLogging, string subKey, string valueName, string valueToSet, string credential)
        {
            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for registry key " + valueName);

            ManagementBaseObject? inParams = null;
            ManagementBaseObject? assistResult = null;

            try
            {
                inParams = regServiceClass.GetMethodParameters("SetStringValue");

                // Fill in input parameter values
                inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParams.SetPropertyValue("sSubKeyName", subKey);
                inParams.SetPropertyValue("sValueName", valueName);
                inParams.SetPropertyValue("sValue", valueToSet);

                // Execute the method
                assistResult = regServiceClass.InvokeMethod("SetStringValue", inParams, null);

                // ReturnValue is a WMI uint32, so it is unboxed as uint; 0 means the write
                // succeeded.
                if (!(assistResult != null && ((uint)assistResult.GetPropertyValue("ReturnValue")) == 0))
                {
                    deploymentLogging.Success = false;
                    deploymentLogging.Errormessage = "Could not write Remote Deployment registry key with credential " + credential;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, ex, "Error during check for registry key " + valueName);
                throw;
            }
            finally
            {
                // Both WMI objects are disposed on every path, including the rethrow.
                inParams?.Dispose();
                assistResult?.Dispose();
            }
        }

        /// <summary>
        /// Creates a subkey under HKLM through StdRegProv.CreateKey. It uses the same result check,
        /// error message pattern and log-and-rethrow handling as SetRegistryKey.
        /// </summary>
        private static bool CreateRegistryKey(ManagementClass regServiceClass, DeploymentLogging deploymentLogging, string subKey, string credential)
        {
            ManagementBaseObject? inParams = null;
            ManagementBaseObject? createKeyResult = null;

            try
            {
                inParams = regServiceClass.GetMethodParameters("CreateKey");

                // Fill in input parameter values
                inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParams.SetPropertyValue("sSubKeyName", subKey);

                // Execute the method
                createKeyResult = regServiceClass.InvokeMethod("CreateKey", inParams, null);
                if (!(createKeyResult != null && ((uint)createKeyResult.GetPropertyValue("ReturnValue")) == 0))
                {
                    deploymentLogging.Success = false;
                    deploymentLogging.Errormessage = "Could not create Remote Deployment registry key with credential " + credential;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, ex, "Error during check for registry key " + subKey);
                throw;
            }
            finally
            {
                inParams?.Dispose();
                createKeyResult?.Dispose();
            }
        }

        /// <summary>
        /// Recursively removes registry subtrees below subKey. With checkDate true, only direct
        /// children whose TimeStamp parses to a time more than 30 days before now (UTC) are
        /// removed; children without a readable TimeStamp are kept. Inside a removed child
        /// checkDate is false, so every descendant goes, children before their parent.
        /// </summary>
        private void DeleteRegistryKeys(ManagementClass regServiceClass, string subKey, string originalSubKey, bool checkDate, IDateTimeService dateTimeService)
        {
            using (ManagementBaseObject inParams = regServiceClass.GetMethodParameters("EnumKey"))
            {
                inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParams.SetPropertyValue("sSubKeyName", subKey);
                ManagementBaseObject? deleteKeyResult = null;
                try
                {
                    deleteKeyResult = regServiceClass.InvokeMethod("EnumKey", inParams, null);
                    // ReSharper disable once PossibleUnintendedReferenceComparison
                    if (deleteKeyResult?["sNames"] is Array)
                    {
                        foreach (string keyName in (string[])deleteKeyResult["sNames"])
                        {
                            if (checkDate)
                            {
                                var timeStamp = GetRegistryValue(regServiceClass, subKey + @"\" + keyName, "TimeStamp");
                                if (!string.IsNullOrWhiteSpace(timeStamp) && DateTime.TryParse(timeStamp, out DateTime date))
                                {
                                    // With now at day 40 the cutoff is day 10: a key stamped on
                                    // day 5 is removed, and one stamped on day 15 is kept.
                                    if (date < dateTimeService.GetUtcDateTime().AddDays(-30))
                                    {
                                        DeleteRegistryKeys(regServiceClass, subKey + @"\" + keyName, originalSubKey, false, dateTimeService);
                                    }
                                }
                            }
                            else
                            {
                                DeleteRegistryKeys(regServiceClass, subKey + @"\" + keyName, originalSubKey, false, dateTimeService);
                            }
                        }
                    }
                }
                finally
                {
                    deleteKeyResult?.Dispose();
                }
            }

            // After its children are handled, each key other than the starting one is deleted, so
            // the base key itself always stays in place.
            if (!string.Equals(subKey, originalSubKey, StringComparison.InvariantCultureIgnoreCase))
            {
                using (ManagementBaseObject inParams = regServiceClass.GetMethodParameters("DeleteKey"))
                {
                    ManagementBaseObject? deleteKeyResult = null;
                    try
                    {
                        inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                        inParams.SetPropertyValue("sSubKeyName", subKey);

                        deleteKeyResult = regServiceClass.InvokeMethod("DeleteKey", inParams, null);
                    }
                    finally
                    {
                        deleteKeyResult?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Reads a string value under HKLM through StdRegProv.GetStringValue. A missing value (null
        /// sValue) gives an empty string, while an exception is logged and rethrown.
        /// </summary>
        private static string GetRegistryValue(ManagementClass regServiceClass, string subKey, string valueName)
        {
            ManagementBaseObject? inParams = null;
            ManagementBaseObject? getValueResult = null;
            try
            {
                inParams = regServiceClass.GetMethodParameters("GetStringValue");
                inParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                inParams["sSubKeyName"] = subKey;
                inParams["sValueName"] = valueName;

                getValueResult = regServiceClass.InvokeMethod("GetStringValue", inParams, null);
                if (getValueResult != null && getValueResult.Properties["sValue"].Value != null)
                {
                    return getValueResult.Properties["sValue"].Value.ToString();
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, e, "Error during get value for registry key " + valueName);
                throw;
            }
            finally
            {
                inParams?.Dispose();
                getValueResult?.Dispose();
            }
        }

        /// <summary>
        /// Best effort. It is skipped when the asset is this server (names compared
        /// case-insensitively) or when impersonation yields no handle. Any exception is only
        /// logged, so deployment goes on with the key's existing ACL.
        /// </summary>
        private static void SetupRegistryPermissions(DeploymentPackage deployunit, string subKey, IScanConfig scanConfig)
        {
            try
            {
                if (String.Equals(deployunit.ThisScanningAsset.AssetName, scanConfig.ThisServer, StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }

                // The remote registry is opened under the thread's current identity, so the
                // deployment credentials are impersonated around that work.
                using (SafeAccessTokenHandle? handle = Token.Impersonate(deployunit.ThisScanningAsset, deployunit.UserName, deployunit.Password, LogSection.LS314_Deployment))
                {
                    if (handle == null)
                    {
                        return;
                    }

                    WindowsIdentity.RunImpersonated(handle, () => { SetupRegistryRights(deployunit, subKey); });
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, ex, "Could not change registry access rules for " + deployunit.ThisScanningAsset.ScanDestination);
            }
        }

        /// <summary>
        /// Opens HKLM on the scan destination through the remote registry API and rewrites the ACL
        /// of the package key. Inherited rules are cut off without being copied, then LocalSystem
        /// and Administrators get full control that subkeys inherit. A key that cannot be opened
        /// surfaces as an exception, which SetupRegistryPermissions logs.
        /// </summary>
        private static void SetupRegistryRights(DeploymentPackage deployunit, string subKey)
        {
            using (var key = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, deployunit.ThisScanningAsset.ScanDestination)
                                        .OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                var accessControl = key.GetAccessControl(AccessControlSections.All);

                // clear all other acccess rules      
                accessControl.SetAccessRuleProtection(true, false);

                // set that system is full control      
                InheritanceFlags inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                var sid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                accessControl.SetAccessRule(new RegistryAccessRule(sid, RegistryRights.FullControl,
                                        inheritanceFlags, PropagationFlags.None, AccessControlType.Allow));

                // set that administrators are full control      
                var sid2 = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                accessControl.SetAccessRule(new RegistryAccessRule(sid2, RegistryRights.FullControl,
                                        inheritanceFlags, PropagationFlags.None, AccessControlType.Allow));

                key.SetAccessControl(accessControl);
            }
        }

        /// <summary>
        /// Reads SystemRoot from the asset's registry and falls back to C:\Windows when the value
        /// is blank.
        /// </summary>
        private static string GetRootPath(DeploymentPackage deployunit, ManagementClass regServiceClass)
        {
            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for rootpath");
            string getRootPath = GetRegistryValue(regServiceClass, @"Software\Microsoft\Windows NT\CurrentVersion", "SystemRoot");
            if (!string.IsNullOrWhiteSpace(getRootPath))
            {
                return getRootPath;
            }
            return @"C:\Windows";
        }

        /// <summary>
        /// Copies its parameters into locals captured by the lambda and impersonates the deployment
        /// credentials. Under that identity it runs the first attempt of RegisterAndRunTask, with
        /// fallbackToSystem true and fullSystemfallback false. A null token handle fails the
        /// deployment with an impersonation error.
        /// </summary>
        private bool ScheduleDeployment(DeploymentPackage pu, IDB db, DeploymentLogging ds, string rootPath, string deployerFilename, string impersonationSetting, IDateTimeService dts)
        {
            DeploymentPackage deployunit = pu;
            IDB dbconn = db;
            DeploymentLogging deploymentLogging = ds;
            string remoteDeploymentProPath = rootPath;
            string deployExeFileName = deployerFilename;
            string credStatus = impersonationSetting;
            IDateTimeService dateTimeService = dts;

            Logger.LogSection(LogSection.LS313_PackageDeployerCheck, LogLevel.TRACE, deployunit.ThisScanningAsset, "Check for impersonation");

            bool returnValue;
            using (SafeAccessTokenHandle handle = Token.Impersonate(deployunit.ThisScanningAsset, deployunit.UserName, deployunit.Password, LogSection.LS314_Deployment))
            {
                if (handle == null)
                {
                    deploymentLogging.Success = false;
                    deploymentLogging.Errormessage = "Preliminary checks failed! Impersonation Error. Could not impersonate the user to schedule a task. " +
                                                     $"Credential: ({deployunit.CredShowName}). ShareCredential: ({deployunit.ShareUserName}).";
                    return false;
                }

                returnValue = WindowsIdentity.RunImpersonated(handle, () => RegisterAndRunTask(deployunit, dbconn, deploymentLogging, remoteDeploymentProPath, deployExeFileName, credStatus, dateTimeService, true, false));

                Token.RevertToSelfWrapper();
            }

            return returnValue;
        }

        /// <summary>
        /// Builds, registers and starts the scheduled task that launches the deployer on the asset.
        /// fallbackToSystem marks the first attempt. Exceptions while connecting or building the
        /// task go to HandleTaskServiceError, exceptions while registering go to
        /// FallbackRegisterTask, and either may call this method again with weaker settings.
        /// </summary>
        private bool RegisterAndRunTask(DeploymentPackage deployunit, IDB dbconn, DeploymentLogging deploymentLogging, string remoteDeploymentProPath, string deployExeFileName, string credStatus, IDateTimeService dateTimeService, bool fallbackToSystem, bool fullSystemfallback)
        {
            try
            {
                string commandString = Path.Combine(remoteDeploymentProPath, "LSDeployment", deployExeFileName);

                Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "Command: " + commandString);
                Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, $"Starting Task Creation => Destination: {deployunit.ThisScanningAsset.ScanDestination} " +
                                  $"user: {deployunit.UserName}{(deployunit.ThisScanningAsset.PartOfDomain ? " domain: " : " workgroup: ")}{deployunit.DomainName} " +
                                  $"IsPreWindowsVista: {deployunit.ThisScanningAsset.IsPreWindowsVista} (OS: {deployunit.ThisScanningAsset.WindowsVersion})");

                // Task Scheduler 2.0 is shipped with Windows Vista and later
                var taskServ = fallbackToSystem && deployunit.ExecutionMode == ExecutionMode.Password &&
                            !string.IsNullOrWhiteSpace(deployunit.UserName) && !string.IsNullOrWhiteSpace(deployunit.Password.SecureStringToString()) ?
                            new TaskScheduler.TaskService(deployunit.ThisScanningAsset.ScanDestination, deployunit.UserName,
                                deployunit.DomainName, deployunit.Password, deployunit.ThisScanningAsset.IsPreWindowsVista) :
                            new TaskScheduler.TaskService(deployunit.ThisScanningAsset.ScanDestination, null, null, password: null, deployunit.ThisScanningAsset.IsPreWindowsVista);
                // Only the first attempt in Password mode, with a non-blank user name and
                // password, passes credentials to the TaskService. Every other case passes nulls
                // and relies on the impersonated identity.
                using (taskServ)
                {
                    var taskDef = taskServ.NewTask();
                    var highestVersion = taskServ.HighestSupportedVersion;
                    // Task Scheduler 2.0 reports version 1.2. RunLevel and AllowDemandStart are
                    // set only on hosts at or above that version.
                    var highestVersionIsNewerOrEqualToTaskScheduler20 = highestVersion >= new System.Version(1, 2);

                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "Created Task as user: " + deployunit.UserName + " under domain: " + deployunit.DomainName);
                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, $"HighestSupportedVersion: {highestVersion.Major}.{highestVersion.Minor}");
                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "Connection: " + (taskServ.Connected ? "Connected" : "Disconnected"));

                    // Create and register the task
                    taskDef.Actions.Add(new TaskScheduler.ExecAction(commandString, deployunit.Guid, null));
                    // The action passes the package Guid, which also names this package's registry
                    // key, as the deployer's argument. The battery settings let the task start and
                    // keep running on battery power.
                    taskDef.Settings.DisallowStartIfOnBatteries = false;
                    taskDef.Settings.StopIfGoingOnBatteries = false;

                    if (highestVersionIsNewerOrEqualToTaskScheduler20)
                    {
                        taskDef.Principal.RunLevel = TaskScheduler.TaskRunLevel.Highest;
                        taskDef.Settings.AllowDemandStart = true;
                    }

                    // Cleanup recognises these tasks by the fixed Author. It reads Documentation,
                    // written here as the service time under the invariant culture, back as the
                    // creation time.
                    taskDef.RegistrationInfo.Description = deployunit.PackageName;
                    taskDef.RegistrationInfo.Author = "Miletra";
                    taskDef.RegistrationInfo.Documentation = dateTimeService.GetServiceDateTime().ToString();

                    try
                    {
                        // A false result from RegisterTask is final and already recorded; only
                        // exceptions lead to the fallback attempts.
                        if (!RegisterTask(deployunit, dbconn, deploymentLogging, deployExeFileName, credStatus, dateTimeService, taskServ, taskDef, fullSystemfallback))
                        {
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        return FallbackRegisterTask(deployunit, dbconn, deploymentLogging, remoteDeploymentProPath, deployExeFileName, dateTimeService, fallbackToSystem, e, fullSystemfallback);
                    }
                }
            }
            catch (Exception e)
            {
                return HandleTaskServiceError(deployunit, dbconn, deploymentLogging, remoteDeploymentProPath, deployExeFileName, dateTimeService, fallbackToSystem, e);
            }

            // Reached after registration and RunTask return normally. A task that RunTask could
            // not find still counts as success.
            return true;
        }

        /// <summary>
        /// Handles a failure to connect to or prepare the Task Scheduler. On the first attempt in
        /// Password mode with credentials, it retries once without passing them; otherwise it
        /// records a final error and notes when the asset is not in a domain.
        /// </summary>
        private bool HandleTaskServiceError(DeploymentPackage deployunit, IDB dbconn, DeploymentLogging deploymentLogging, string remoteDeploymentProPath, string deployExeFileName, IDateTimeService dateTimeService, bool fallbackToSystem, Exception e)
        {
            string errorMessage;
            if (deployunit.ExecutionMode == ExecutionMode.Password && fallbackToSystem &&
                !string.IsNullOrWhiteSpace(deployunit.UserName) && !string.IsNullOrWhiteSpace(deployunit.Password.SecureStringToString()))
            {
                errorMessage = "Task Service creation Error, will try again with system mode, exception=" + e.Message;
                Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, e, errorMessage);
                // The retry reason becomes credStatus for the next attempt, so a later
                // RegisterTask error text includes it.
                return RegisterAndRunTask(deployunit, dbconn, deploymentLogging, remoteDeploymentProPath, deployExeFileName, errorMessage, dateTimeService, fallbackToSystem: false, fullSystemfallback: false);
            }

            errorMessage = "Task Service Error. " + e.Message;
            if (!deployunit.ThisScanningAsset.PartOfDomain)
            {
                errorMessage += " This computer is not part of a domain.";
            }

            deploymentLogging.Success = false;
            // The reported mode is the package's own on the first attempt and System on any retry.
            deploymentLogging.Errormessage = $"Preliminary checks failed! {errorMessage} Credential: ({deployunit.CredShowName}). " +
                                             $"ShareCredential: ({deployunit.ShareUserName}). ExecutionMode ({(fallbackToSystem ? deployunit.ExecutionMode : ExecutionMode.System)}).";
            Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, e, errorMessage);
            return false;
        }

        /// <summary>
        /// Handles an exception from RegisterTask. In Password mode with credentials, a failed
        /// first attempt retries with fallbackToSystem false. If that retry also fails and
        /// DeploymentSystemFallback is 1, a third attempt runs with fullSystemfallback true and
        /// registers as system; if that fails too, the error is final. Other modes fail at once.
        /// </summary>
        private bool FallbackRegisterTask(DeploymentPackage deployunit, IDB dbconn, DeploymentLogging deploymentLogging, string remoteDeploymentProPath, string deployExeFileName, IDateTimeService dateTimeService, bool fallbackToSystem, Exception e, bool fullSystemFallback)
        {
            if (deployunit.ExecutionMode == ExecutionMode.Password &&
                !string.IsNullOrWhiteSpace(deployunit.UserName) && !string.IsNullOrWhiteSpace(deployunit.Password.SecureStringToString()))
            {
                if (fallbackToSystem)
                {
                    var fallbackMessage = "Failed to register package, will try again with system mode, exception=" + e.Message;
                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, e, fallbackMessage);
                    return RegisterAndRunTask(deployunit, dbconn, deploymentLogging, remoteDeploymentProPath, deployExeFileName, fallbackMessage, dateTimeService, fallbackToSystem: false, fullSystemfallback: false);
                }

                // The third attempt arrives with fullSystemFallback true, so this condition is
                // false and it falls through to the final error instead of retrying again.
                if (!fullSystemFallback && ConfigurationReader.GetIntSetting("DeploymentSystemFallback") == 1)
                {
                    var fallbackMessage = "Failed to register package, will try again with full system mode, exception=" + e.Message;
                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, e, fallbackMessage);
                    return RegisterAndRunTask(deployunit, dbconn, deploymentLogging, remoteDeploymentProPath, deployExeFileName, fallbackMessage, dateTimeService, fallbackToSystem: false, fullSystemfallback: true);
                }
            }

            var errorMessage = "Task Registering Error. " + e.Message;
            deploymentLogging.Success = false;
            deploymentLogging.Errormessage = $"Preliminary checks failed. {errorMessage} Credential: ({deployunit.CredShowName}). " +
                                             $"ShareCredential: ({deployunit.ShareUserName}). ExecutionMode ({(fallbackToSystem ? deployunit.ExecutionMode : ExecutionMode.System)}). ";
            Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, e, errorMessage);
            return false;
        }

        /// <summary>
        /// Registers the task under the package Guid and starts it, with the run identity chosen by
        /// ExecutionMode. Success ends with a cleanup of old deployment tasks. An unknown mode or a
        /// missing logged-on user returns false, with a message prefixed to credStatus.
        /// </summary>
        private bool RegisterTask(DeploymentPackage deployunit, IDB dbconn, DeploymentLogging deploymentLogging, string deployExeFileName, string credStatus, IDateTimeService dateTimeService, TaskScheduler.TaskService taskServ, TaskScheduler.TaskDefinition taskDef, bool fullSystemFallback)
        {
            switch (deployunit.ExecutionMode)
            {
                case ExecutionMode.ServiceAccount:
                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "ExecutionMode = LoggedOnUser");

                    using (var dbcon = DB.Instance.NewDbConnection())
                    {
                        DB.Instance.OpenConn(dbcon);
                        // GetLastLogon gets a fresh open connection along with dbconn. The asset's
                        // UserDomain and UserName read next are whatever it leaves there.
                        _logonManager.GetLastLogon(deployunit.ThisScanningAsset, dbcon, dbconn);
                    }

                    if (!string.IsNullOrWhiteSpace(deployunit.ThisScanningAsset.UserDomain) && !string.IsNullOrWhiteSpace(deployunit.ThisScanningAsset.UserName))
                    {
                        Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "Last logon found: " + deployunit.ThisScanningAsset.UserDomain + @"\" + deployunit.ThisScanningAsset.UserName);
                        // InteractiveToken runs the task in that user's session, so it runs only
                        // while the user is logged on.
                        taskDef.Principal.LogonType = TaskScheduler.TaskLogonType.InteractiveToken;
                        taskDef.Principal.UserId = deployunit.ThisScanningAsset.UserDomain + @"\" + deployunit.ThisScanningAsset.UserName;

                        taskServ.RootFolder.RegisterTaskDefinition(deployunit.Guid, taskDef);
                        RunTask(deployunit, taskServ);
                        break;
                    }

                    credStatus = "Task Schedule Error. No logged on user was found. " + credStatus;
                    deploymentLogging.Success = false;
                    deploymentLogging.Errormessage = $"Preliminary checks failed! {credStatus} Credential: ({deployunit.CredShowName}). " +
                                                     $"ShareCredential: ({deployunit.ShareUserName}).";

                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, credStatus);
                    return false;

                case ExecutionMode.System:
                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "ExecutionMode = ServiceAccount");
                    // Runs as the system account, with no password, using the ServiceAccount logon
                    // type.
                    taskServ.RootFolder.RegisterTaskDefinition(deployunit.Guid, taskDef, TaskScheduler.TaskCreation.CreateOrUpdate, "system", null, TaskScheduler.TaskLogonType.ServiceAccount, null);
                    RunTask(deployunit, taskServ);
                    break;

                case ExecutionMode.Password:
                    // The third fallback attempt lands here with fullSystemFallback true and is
                    // registered as system instead of with the stored password.
                    if (fullSystemFallback)
                    {
                        goto case ExecutionMode.System;
                    }

                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "ExecutionMode = Password");
                    // Registered with the stored user name and password, so the task runs as that
                    // account whether or not it is logged on.
                    taskServ.RootFolder.RegisterTaskDefinition(deployunit.Guid, taskDef, TaskScheduler.TaskCreation.CreateOrUpdate, deployunit.UserName, deployunit.Password.SecureStringToString(), TaskScheduler.TaskLogonType.Password, null);
                    RunTask(deployunit, taskServ);
                    break;

                default:
                    credStatus = "Task Schedule Error. No runtype was specified. " + credStatus;
                    deploymentLogging.Success = false;
                    deploymentLogging.Errormessage = $"Preliminary checks failed! {credStatus} Credential: ({deployunit.CredShowName}). " +
                                                     $"ShareCredential: ({deployunit.ShareUserName}).";

                    Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, credStatus);
                    return false;
            }

            // Old tasks are swept only after a successful registration, over the same Task
            // Scheduler connection.
            Cleanup(taskServ, dateTimeService, deployExeFileName, deployunit.ThisScanningAsset);
            return true;
        }

        /// <summary>
        /// Deletes finished deployment tasks from the root folder. A task qualifies when it has the
        /// fixed Author or its first action mentions LSDeployment\&lt;deployer file&gt;. It must
        /// also have last run more than a day ago, have no next run, and have a creation time
        /// before now. Failures are only logged and never change the deployment result.
        /// </summary>
        private static void Cleanup(TaskScheduler.TaskService taskScheduler, IDateTimeService dateTimeService, string deployExeFileName, IScanningAsset thisScanningAsset)
        {
            // Remove old tasks from package deployments
            try
            {
                string searchPath = Path.Combine("LSDeployment", deployExeFileName);
                var tasks = taskScheduler.RootFolder.GetTasks()?.Where((p) =>
                {
                    if (p != null)
                    {
                        if (p.Definition?.RegistrationInfo?.Author == "Miletra" || (p.Definition?.Actions.Count > 0 && p.Definition.Actions[0].ToString().Contains(searchPath)))
                        {
                            var lastRunTime = p.LastRunTime;
                            // NextRunTime equal to DateTime.MinValue means no further run is
                            // scheduled.
                            if (lastRunTime.AddDays(1) < dateTimeService.GetServiceDateTime() &&
                                p.NextRunTime == DateTime.MinValue)
                            {
                                // Creation time comes from Documentation when it parses; otherwise
                                // the registration date plus one day is compared, so the task must
                                // be over a day old. With no definition at all, the current time
                                // is used and the task is kept.
                                if (!DateTime.TryParse(p.Definition?.RegistrationInfo?.Documentation, out var creationTime))
                                {
                                    creationTime = p.Definition?.RegistrationInfo?.Date.AddDays(1) ?? dateTimeService.GetServiceDateTime();
                                }

                                return creationTime < dateTimeService.GetServiceDateTime();
                            }
                        }
                    }
                    return false;
                });
                if (tasks != null)
                {
                    foreach (var task in tasks)
                    {
                        Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, thisScanningAsset, $"Removed task with name {task.Name} and lastrun {task.LastRunTime} and next run {task.NextRunTime} and creation date {task.Definition?.RegistrationInfo?.Date}");
                        // Each matching task is deleted by name from the root folder; the filter
                        // is evaluated lazily as this loop runs.
                        taskScheduler.RootFolder.DeleteTask(task.Name, false);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, thisScanningAsset, e, "Cleanup finished deployments: something went wrong.");
            }
        }

        /// <summary>
        /// Looks the task up by the package Guid in the root folder only, without subfolders, and
        /// starts it. A missing task is logged and ignored.
        /// </summary>
        private static void RunTask(DeploymentPackage deployunit, TaskScheduler.TaskService taskScheduler)
        {
            var runTask = taskScheduler.FindTask(deployunit.Guid, false);
            if (runTask == null)
            {
                Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "Registering/Running Task Failed");
                return;
            }
            runTask.Run();
            Logger.LogSection(LogSection.LS314_Deployment, LogLevel.TRACE, deployunit.ThisScanningAsset, "Registering/Running Task Successful");
        }

        /// <summary>
        /// Expands the {packageshare} tag to the share path and flattens CRLF to spaces. The tag
        /// followed by a backslash, the tag followed by a slash, and the bare tag are tried in that
        /// order. Only the first form present is replaced, with every occurrence and its separator
        /// consumed. With share path \\srv\pkg\, {packageshare}\setup.exe gives
        /// \\srv\pkg\setup.exe.
        /// </summary>
        private static string ReplacePackageTagWithSharePath(string text, string sharePath)
        {
            string returnValue = text;

            if (text.CaseInsensitiveContains(@"{packageshare}\"))
            {
                // The doubled backslash in the pattern matches one literal backslash, and braces
                // not followed by digits are literal in .NET regex.
                returnValue = Regex.Replace(text, @"{packageshare}\\", sharePath, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100.0));
            }
            else if (text.CaseInsensitiveContains("{packageshare}/"))
            {
                returnValue = Regex.Replace(text, "{packageshare}/", sharePath, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100.0));
            }
            else if (text.CaseInsensitiveContains("{packageshare}"))
            {
                returnValue = Regex.Replace(text, "{packageshare}", sharePath, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100.0));
            }

            // Each CRLF becomes one space, so a two-line command "a" CRLF "b" becomes "a b"; a
            // lone LF is left as it is.
            return Regex.Replace(returnValue, "\r\n", " ", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100.0));
        }
    }
}
