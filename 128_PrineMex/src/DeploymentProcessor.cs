/*
 * Runs remote package deployments: a polling loop takes packages from a shared priority queue
 * whose keys are due times in ticks. Each due package is copied and handed to the task handler as
 * a worker. The worker polls the target asset's registry over WMI for a result that the deployment
 * writes under a key named after the package Guid. Without a result it re-queues the package for
 * another slice of the timeout. With a result, or after 20 loops, it kills any leftover deployment
 * process, deletes the scheduled task, rescans or shuts down the asset, ends the deployment and
 * writes the log. The queue, its process list and their two locks live in
 * scanConfig.PackageDeploymentQueues and are shared with the workers that re-queue packages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrineMex;
using PrineMex.BaseClasses;
using PrineMex.Deployment;
using Microsoft.Win32.TaskScheduler;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using Task = System.Threading.Tasks.Task;

internal static class DeploymentProcessor
{
    /// <summary>
    /// Resolved once from the DI container when the class is first used; every worker task built by
    /// RunPackageDetails goes through this single handler.
    /// </summary>
    private static readonly ITaskHandler taskHandler = DiContainer.GetInstance<ITaskHandler>();

    /// <summary>
    /// Package process runs in the background and checks if the asset in the reply queue have the correct timing for executing the deployment.
    /// </summary>
    public static async Task StartDeploymentQueue(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        // Sets the invariant culture on this thread so that the string formatting and conversions
        // done here do not depend on the server's regional settings.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            // The queue and the process list are shared with worker tasks that add packages back,
            // so every access below takes the matching lock.
            var packageDeploymentQueues = scanConfig.PackageDeploymentQueues;
            // Read once under the list lock before the loop starts.
            int threadCounter;
            lock (packageDeploymentQueues.PackageProcessListLock)
                threadCounter = packageDeploymentQueues.PackageProcessList.Count;
            while (threadCounter > 0)
            {
                // The key is the due time in database-clock ticks and the value is the package; a
                // null peek result is skipped.
                KeyValuePair<long, DeploymentPackage>? kvp;
                lock (packageDeploymentQueues.DeploymentProcessPriorityQueueLock)
                    kvp = packageDeploymentQueues.DeploymentProcessPriorityQueue.Peek();
                if (kvp != null)
                {
                    // A package is due once its key is not later than the current database time.
                    // For example, a key set 5 seconds ahead is 50,000,000 ticks greater than now,
                    // so it is not popped until those ticks have passed.
                    if (kvp.Value.Key - dateTimeService.GetDatabaseDateTime().Ticks <= 0)
                    {
                        // Peek and Pop are done under separate lock blocks. The peek only decides
                        // whether to pop.
                        lock (packageDeploymentQueues.DeploymentProcessPriorityQueueLock)
                            kvp = packageDeploymentQueues.DeploymentProcessPriorityQueue.Pop();
                        var deploymentPackage = kvp.Value.Value;
                        if (deploymentPackage is not null)
                        {
                            Logger.LogSection(LogSection.Database, LogLevel.Debug,
                                $"Guid: {deploymentPackage.Guid}  Name: {deploymentPackage.PackageName}  Asset: {deploymentPackage.ThisScanningAsset.AssetName}  " +
                                $"Share path: {deploymentPackage.SharePath}  Active threads: {scanConfig.DeploymentThreads}  " +
                                $"Active loops: {deploymentPackage.Loops}");
                            // The package is removed from the process list before its worker
                            // starts, and the worker adds it back if it has to be polled again.
                            lock (packageDeploymentQueues.PackageProcessListLock)
                                if (packageDeploymentQueues.PackageProcessList.Contains(deploymentPackage))
                                    packageDeploymentQueues.PackageProcessList.Remove(deploymentPackage);

                            RunPackageDetails(db, scanConfig, dateTimeService, deploymentPackage);
                        }
                    }
                }
                // A 10 ms pause between polls keeps the loop from spinning on an empty or
                // not-yet-due queue.
                await Task.Delay(10);
            }
        }
        catch (Exception ex)
        {
            // Any exception leaves the loop, and it is only logged at debug level.
            Logger.LogSection(LogSection.Database, LogLevel.Debug, ex, "Deployment process: ");
        }
    }

    /// <summary>
    /// Builds the worker for one due package and passes it to the shared task handler without
    /// starting it here.
    /// </summary>
    private static void RunPackageDetails(
        IDB db,
        IScanConfig scanConfig,
        IDateTimeService dateTimeService,
        DeploymentPackage deploymentPackageOriginal)
    {
        // The worker gets a new DeploymentPackage built from the dequeued one, and this new
        // instance is what a retry re-queues.
        var deploymentPackage = new DeploymentPackage(deploymentPackageOriginal);
        var task = new Task(() =>
        {
            // The async process is blocked on inside the Task body, so the Task the handler
            // receives completes only when the whole pass is done.
            RunPackageProcess(deploymentPackage, db, scanConfig, dateTimeService).GetAwaiter().GetResult();
        });
        taskHandler.AddTask(task);
    }

    /// <summary>
    /// The package process to run and monitors the steps of the package.
    /// </summary>
    private static async Task RunPackageProcess(DeploymentPackage deploymentPackage, IDB db, IScanConfig scanConfig,
        IDateTimeService dateTimeService)
    {
        // Worker tasks can run on any pool thread, so the invariant culture is set again here.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        var deploymentLogging = new DeploymentLogging();
        // Both parameter objects are disposed in the outer finally, whichever branch created them.
        ManagementBaseObject? methodParams = null;
        ManagementBaseObject? timeoutMethodParams = null;
        // The defaults -2 and step 0 are what ProcessResult and the log receive when the asset
        // never wrote Errorcode or LastStepID; -2 is reported as "No return code".
        var errorcode = -2;
        var resultMessage = new StringBuilder("Result: ");
        object step = 0;
        var successful = false;
        // Version is cleared on every pass, so a version is only logged when the asset's registry
        // supplies one in this pass.
        deploymentPackage.Version = string.Empty;
        try
        {
            try
            {
                Logger.LogSection(LogSection.General, LogLevel.Information,
                    $"Start worker thread for assetID '{deploymentPackage.ThisScanningAsset.AssetID}'. " +
                    $"Deployment thread counter: {scanConfig.DeploymentThreads}", LoggingType.Database);
                deploymentLogging.AssetID = Convert.ToInt32(deploymentPackage.ThisScanningAsset.AssetID);
                deploymentLogging.Errorcode = 0;
                deploymentLogging.LastStepID = 0;
                deploymentLogging.PackageID = deploymentPackage.PackageID;
                deploymentLogging.TypeID = Convert.ToInt32(DeploymentConfig.Type.Installation);
                deploymentLogging.Servername = scanConfig.ThisServer;
                deploymentLogging.Ipaddress = deploymentPackage.ThisScanningAsset.IpAddress;
                deploymentLogging.Guid = deploymentPackage.Guid;
                deploymentLogging.Version = deploymentPackage.Version;
                deploymentLogging.Errormessage =
                    $"Preliminary checks complete! Initializing. Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";
                deploymentLogging.Success = true;
                deploymentLogging.IsVisible = deploymentPackage.IsVisible;
                deploymentLogging.PackageScheduleID = deploymentPackage.PackageScheduleID;
                deploymentLogging.Executor = deploymentPackage.Executor;
                deploymentLogging.ScheduleName = deploymentPackage.ScheduleName;
                deploymentLogging.Destination = deploymentPackage.Destination;
                deploymentLogging.RunMode = (int)deploymentPackage.ExecutionMode;

                // The "Initializing" log row is written only on the first pass (Loops 0);
                // re-queued passes skip it.
                if (deploymentPackage.Loops < 1)
                {
                    Logger.LogSection(LogSection.Database, LogLevel.Debug, deploymentLogging.Errormessage);
                    DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, dateTimeService);
                }

                // The per-deployment registry key under HKEY_LOCAL_MACHINE holds the Success,
                // Errorcode, LastStepID, Errormessage and Version values read below.
                var keyPath = @"SOFTWARE\miletra\Remote Deployment\" + deploymentPackage.Guid;

                // Registry values are read through StdRegProv in root\default. The second scope
                // below, root\cimv2, is used only to find and terminate the deployment process on
                // timeout.
                using var managementScopeDisposer = new ManagementScopeDisposer("\\\\" +
                                                    DeploymentConfig.ProcessScanDestination(
                                                        deploymentPackage.ThisScanningAsset.ScanDestination,
                                                        scanConfig.ThisServer) + @"\root\default",
                                                    deploymentPackage.ThisScanningAsset.WmiInfo.Options);

                var path = new ManagementPath("StdRegProv");
                managementScopeDisposer.Scope.Connect();

                using var managementScopeDisposer2 = new ManagementScopeDisposer("\\\\" +
                                                     DeploymentConfig.ProcessScanDestination(
                                                         deploymentPackage.ThisScanningAsset.ScanDestination,
                                                         scanConfig.ThisServer) + @"\root\cimv2",
                                                     deploymentPackage.ThisScanningAsset.WmiInfo.Options);

                // Passes with Loops 0 to 19 poll for a result. Each miss re-queues the package
                // with Loops + 1, so the twenty-first pass (Loops 20) takes the timeout branch.
                if (deploymentPackage.Loops < 20)
                {
                    // try to get success key to see if done in limited time
                    using var managementClassChecker = new ManagementClass(managementScopeDisposer.Scope, path, null);
                    // The same parameter object is reused for every read below, and only
                    // sValueName is changed between calls.
                    methodParams = managementClassChecker.GetMethodParameters("GetStringValue");
                    methodParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                    methodParams["sSubKeyName"] = keyPath;
                    methodParams["sValueName"] = "Success";
                    object? successValue;
                    using (var managementBaseObject2 = managementClassChecker.InvokeMethod("GetStringValue", methodParams, null))
                    {
                        successValue = managementBaseObject2?.Properties["sValue"]?.Value;
                    }
                    // A missing Success value means the deployment has not finished. A present
                    // value, even "0", means a result exists and the deployment is closed out.
                    if (successValue != null)
                    {
                        try
                        {
                            try
                            {
                                // The registry string is turned into an int and then into a bool,
                                // so "1" gives true, "0" gives false, and a non-numeric value
                                // throws into the catch below.
                                successful = Convert.ToBoolean(Convert.ToInt32(successValue));
                                // Waits two seconds before the remaining values are read.
                                await Task.Delay(2000);

                                methodParams["sValueName"] = "Errorcode";
                                // If the value is blank, the current -2 is kept.
                                errorcode = GetRegistryInt(managementClassChecker, methodParams, errorcode);

                                methodParams["sValueName"] = "LastStepID";
                                step = GetRegistryString(managementClassChecker, methodParams, step?.ToString());

                                methodParams["sValueName"] = "Errormessage";
                                using (var managementBaseObject4 = managementClassChecker.InvokeMethod("GetStringValue", methodParams, null))
                                {
                                    // ProcessResult runs only when an Errormessage value exists.
                                    // Otherwise resultMessage stays at "Result: ".
                                    var errormessage = managementBaseObject4?.Properties["sValue"].Value;
                                    if (errormessage is not null)
                                        ProcessResult(deploymentPackage, errorcode, step, resultMessage, errormessage, successful);
                                }

                                methodParams["sValueName"] = "Version";
                                deploymentPackage.Version =
                                    GetRegistryString(managementClassChecker, methodParams, deploymentPackage.Version);

                                var result = resultMessage.ToString();
                                // The run counts as successful only if Success was true and the
                                // composed message does not contain "stop(failure)" in any letter
                                // case.
                                deploymentLogging.Success = !result.CaseInsensitiveContains("stop(failure)") && successful;

                                // When the last reported step equals the package's step count on
                                // success, the step is logged as DBNull instead of a number.
                                if (Convert.ToInt32(step) == deploymentPackage.StepCount && successful)
                                    step = DBNull.Value;

                                deploymentLogging.Errorcode = errorcode;
                                deploymentLogging.Errormessage = result;
                                deploymentLogging.LastStepID = step;
                                deploymentLogging.Version = deploymentPackage.Version;

                                // The teardown order is the same in every exit path. Removing the
                                // task and rescanning or shutting down can append text to
                                // Errormessage, and the log row written last carries that text.
                                RemoveScheduledTaskCheckImpersonation(deploymentPackage, deploymentLogging);

                                RescanOrShutdownAsset(deploymentPackage, deploymentLogging, db, scanConfig);

                                DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);

                                DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, dateTimeService);
                            }
                            catch (Exception ex)
                            {
                                // Partial results are still logged. The exception text is appended
                                // to whatever resultMessage already holds.
                                resultMessage.Append(ex.Message);
                                Logger.LogSection(LogSection.Database, LogLevel.Debug, ex,
                                    "Error getting the result from the asset.");
                                deploymentLogging.Errorcode = errorcode;
                                deploymentLogging.Success = successful;
                                deploymentLogging.Errormessage = resultMessage.ToString();
                                // Unlike the success path, the step is always logged as a number
                                // here. A non-numeric step throws from this line out to the outer
                                // catch.
                                deploymentLogging.LastStepID = Convert.ToInt32(step);
                                deploymentLogging.Version = deploymentPackage.Version;

                                RemoveScheduledTaskCheckImpersonation(deploymentPackage, deploymentLogging);

                                RescanOrShutdownAsset(deploymentPackage, deploymentLogging, db, scanConfig);

                                DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);

                                DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, dateTimeService);
                            }
                        }
                        finally
                        {
                            // ServiceReset runs whether the result was processed or failed.
                            DeploymentConfig.ServiceReset(deploymentPackage, deploymentLogging, scanConfig);
                        }
                    }
                    else
                    {
                        // No result yet. The package is re-queued to be checked again after one
                        // twentieth of its timeout.
                        deploymentPackage.Loops++;
                        var expireDate = dateTimeService.GetDatabaseDateTime();
                        // Dividing by 20d keeps fractions. For example, Timeout 600 gives 30
                        // seconds per wait, and with 20 re-queues the polling spans about the full
                        // 600 seconds.
                        expireDate = expireDate.AddSeconds(deploymentPackage.Timeout / 20d);
                        var expireTicks = expireDate.Ticks;
                        var deploymentProcessPriorityQueue = scanConfig.PackageDeploymentQueues.DeploymentProcessPriorityQueue;
                        lock (scanConfig.PackageDeploymentQueues.DeploymentProcessPriorityQueueLock)
                            deploymentProcessPriorityQueue.Add(expireTicks, deploymentPackage);

                        lock (scanConfig.PackageDeploymentQueues.PackageProcessListLock)
                        {
                            // Adding the package back to the process list is guarded against
                            // duplicates.
                            if (!scanConfig.PackageDeploymentQueues.PackageProcessList.Contains(deploymentPackage))
                                scanConfig.PackageDeploymentQueues.PackageProcessList.Add(deploymentPackage);
                        }
                    }
                }
                else
                {
                    // Timeout branch: the package has been polled 20 times without a result.
                    try
                    {
                        try
                        {
                            path = new ManagementPath("StdRegProv");
                            // Connects again because this path builds its own ManagementClass and
                            // parameter object, which is stored in timeoutMethodParams for
                            // disposal in the outer finally.
                            managementScopeDisposer.Scope.Connect();
                            using (var managementClassChecker2 = new ManagementClass(managementScopeDisposer.Scope, path, null))
                            {
                                timeoutMethodParams = managementClassChecker2.GetMethodParameters("GetStringValue");
                                timeoutMethodParams["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                                timeoutMethodParams["sSubKeyName"] = keyPath;
                                timeoutMethodParams["sValueName"] = "Version";
                                deploymentPackage.Version =
                                    GetRegistryString(managementClassChecker2, timeoutMethodParams, deploymentPackage.Version);

                                try
                                {
                                    timeoutMethodParams["sValueName"] = "LastStepID";
                                    // A failure reading LastStepID is ignored, and step keeps its
                                    // prior value (0 unless set earlier).
                                    step = GetRegistryString(managementClassChecker2, timeoutMethodParams, step?.ToString());
                                }
                                catch
                                {
                                }
                            }

                            // Appends the timeout and kill outcome to resultMessage, which becomes
                            // the logged message just below.
                            KillProcess(managementScopeDisposer2.Scope, deploymentPackage, resultMessage);

                            // -1 marks a timeout in the log, and the run is never counted as
                            // successful on this path.
                            deploymentLogging.Errorcode = -1;
                            deploymentLogging.Success = false;
                            deploymentLogging.Errormessage = resultMessage.ToString();
                            deploymentLogging.LastStepID = Convert.ToInt32(step);
                            deploymentLogging.Version = deploymentPackage.Version;

                            RemoveScheduledTaskCheckImpersonation(deploymentPackage, deploymentLogging);

                            RescanOrShutdownAsset(deploymentPackage, deploymentLogging, db, scanConfig);

                            DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);

                            DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, dateTimeService);
                        }
                        catch (Exception ex)
                        {
                            // If the timeout handling itself throws, a fixed timeout message
                            // replaces whatever resultMessage held.
                            deploymentLogging.Errorcode = -1;
                            deploymentLogging.Success = false;
                            deploymentLogging.Errormessage =
                                $"Package timeout reached! Package probably did NOT execute correctly. Verification of deployment needed! Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";
                            deploymentLogging.LastStepID = Convert.ToInt32(step);
                            deploymentLogging.Version = deploymentPackage.Version;

                            RemoveScheduledTaskCheckImpersonation(deploymentPackage, deploymentLogging);

                            RescanOrShutdownAsset(deploymentPackage, deploymentLogging, db, scanConfig);

                            DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);

                            DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, dateTimeService);
                            Logger.LogSection(LogSection.Database, LogLevel.Debug, ex,
                                "Error during exception of worker thread of package process: " + deploymentLogging.Errormessage);
                        }
                    }
                    finally
                    {
                        DeploymentConfig.ServiceReset(deploymentPackage, deploymentLogging, scanConfig);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure not caught above, such as a WMI connection error, is bundled into a
                // DeploymentState so that HandleWorkerException can retry or finish the package.
                var deploymentState = new DeploymentState();
                deploymentState.SetPackage(deploymentPackage);
                deploymentState.SetDatabase(db);
                deploymentState.SetScanConfig(scanConfig);
                deploymentState.SetDateTimeService(dateTimeService);
                deploymentState.SetError(ex);
                deploymentState.SetLogging(deploymentLogging);
                // errorcode travels through SetStep/GetStep and step through SetResult/GetResult,
                // and HandleWorkerException reads them back with the same pairing.
                deploymentState.SetStep(errorcode);
                deploymentState.SetSucceeded(successful);
                deploymentState.SetResult(step);
                // The root\cimv2 path is carried as the message so that the final attempt can open
                // its own scope to kill the process.
                deploymentState.SetMessage("\\\\" +
                                           DeploymentConfig.ProcessScanDestination(
                                               deploymentPackage.ThisScanningAsset.ScanDestination,
                                               scanConfig.ThisServer) + @"\root\cimv2");
                deploymentState.SetWmiOptions(deploymentPackage.ThisScanningAsset.WmiInfo.Options);
                deploymentState.SetLogBuffer(resultMessage);
                HandleWorkerException(deploymentState);
            }
        }
        finally
        {
            // Disposes the WMI parameter objects on every exit path, including the re-queue path.
            methodParams?.Dispose();
            timeoutMethodParams?.Dispose();
            Logger.LogSection(LogSection.General, LogLevel.Information,
                $"End worker thread for assetID '{deploymentPackage.ThisScanningAsset.AssetID}'. Deployment thread counter: {scanConfig.DeploymentThreads}",
                LoggingType.Database);
        }
    }

    /// <summary>
    /// Handles an error of the worker thread: the package is queued again, or after the last loop the deployment is ended.
    /// </summary>
    private static void HandleWorkerException(DeploymentState deploymentState)
    {
        // Unpacks what RunPackageProcess stored. errorcode comes from GetStep and step from
        // GetResult.
        var deploymentPackage = deploymentState.GetPackage();
        var db = deploymentState.GetDatabase();
        var scanConfig = deploymentState.GetScanConfig();
        var dateTimeService = deploymentState.GetDateTimeService();
        var error = deploymentState.GetError();
        var deploymentLogging = deploymentState.GetLogging();
        var errorcode = deploymentState.GetStep();
        var successful = deploymentState.GetSucceeded();
        var step = deploymentState.GetResult();
        var resultMessage = deploymentState.GetLogBuffer();
        Logger.LogSection(LogSection.Database, LogLevel.Debug, error, "Deploymentprocess: ");
        // The retry rule matches the polling branch: below 20 loops the package is re-queued after
        // Timeout/20 seconds, and otherwise the deployment is closed out as a timeout.
        if (deploymentPackage.Loops < 20)
        {
            deploymentPackage.Loops++;
            var expireDate = dateTimeService.GetDatabaseDateTime();
            expireDate = expireDate.AddSeconds(deploymentPackage.Timeout / 20d);
            var expireTicks = expireDate.Ticks;
            var packageDeploymentQueues = scanConfig.PackageDeploymentQueues;
            lock (packageDeploymentQueues.DeploymentProcessPriorityQueueLock)
                packageDeploymentQueues.DeploymentProcessPriorityQueue.Add(expireTicks, deploymentPackage);

            lock (packageDeploymentQueues.PackageProcessListLock)
                packageDeploymentQueues.PackageProcessList.Add(deploymentPackage);
        }
        else
        {
            deploymentLogging.Errorcode = errorcode;
            deploymentLogging.Success = successful;
            // The error message is fixed before KillProcess runs, so text that KillProcess appends
            // to resultMessage is not part of this log row.
            deploymentLogging.Errormessage =
                $"Package timeout reached! The required registry key wasn't found. {error.Message}. " +
                $"Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).";
            // A non-numeric step makes this conversion throw, and that exception is not caught
            // here.
            deploymentLogging.LastStepID = Convert.ToInt32(step);
            deploymentLogging.Version = deploymentPackage.Version;

            RemoveScheduledTaskCheckImpersonation(deploymentPackage, deploymentLogging);

            // Opens the root\cimv2 scope from the path and options stored in the DeploymentState.
            using var managementScopeDisposer =
                new ManagementScopeDisposer(deploymentState.GetMessage(), deploymentState.GetWmiOptions());
            KillProcess(managementScopeDisposer.Scope, deploymentPackage, resultMessage);

            RescanOrShutdownAsset(deploymentPackage, deploymentLogging, db, scanConfig);

            DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);

            DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, dateTimeService);

            // ServiceReset is called directly here because this path has no finally block around
            // the teardown.
            DeploymentConfig.ServiceReset(deploymentPackage, deploymentLogging, scanConfig);
            Logger.LogSection(LogSection.Database, LogLevel.Debug, error,
                "Error during package loops bigger than 20 of worker thread of package process: " + deploymentLogging.Errormessage);
        }
    }

    /// <summary>
    /// Process the command line exit code
    /// </summary>
    private static void ProcessResult(DeploymentPackage deploymentPackage, int errorCode, object step,
        StringBuilder resultMessage, object errormessage, bool success)
    {
        // Builds the human-readable result from the asset's Errorcode and Errormessage. The
        // message may contain a "{0}" placeholder that is filled according to the code.
        switch (errorCode)
        {
            case -2:
                // The command for the reported step is looked up so it can be shown when the run
                // failed. A missing step leaves the command null, and no "Command:" line is added.
                deploymentPackage.CommandDic.TryGetValue(Convert.ToInt32(step), out var command);
                // Line breaks are removed, and "{0}" is replaced with the stuck-step text. For
                // example, "Failed: {0}" with step 3 becomes "Failed: No return code. Package was
                // stuck at step #3.".
                resultMessage.Append(
                    $"{errormessage.ToString().Replace("\r\n", string.Empty).Replace("{0}", $"No return code. Package was stuck at step #{step}.")} " +
                    $"Credential: ({deploymentPackage.CredShowName}).{(!string.IsNullOrWhiteSpace(command) && !success ? "\r\nCommand: " + command : string.Empty)}");
                Logger.LogSection(LogSection.Database, LogLevel.Debug,
                    $"Error -2 in worker thread of package process: {resultMessage}");
                break;
            // The -3 and -4 messages are fixed texts, and the asset's Errormessage is ignored.
            case -3:
                resultMessage.Append(
                    $"Uninstalling software: The specified software (name/version) was not found. " +
                    $"Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).");
                Logger.LogSection(LogSection.Database, LogLevel.Debug,
                    $"Error -3 in worker thread of package process: {resultMessage}");
                break;
            case -4:
                resultMessage.Append(
                    $"Error executing the command: The specified file was blocked by Windows because it was flagged as coming from an unknown source. " +
                    $"Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).");
                Logger.LogSection(LogSection.Database, LogLevel.Debug,
                    $"Error -4 in worker thread of package process: {resultMessage}");
                break;
            default:
                // Any other code, including 0, fills "{0}" with the text that
                // DeploymentConfig.FailErrorMsg gives for that code, followed by a period.
                deploymentPackage.CommandDic.TryGetValue(Convert.ToInt32(step), out var command1);
                // A blank or whitespace-only Errormessage adds nothing to the result.
                if (!string.IsNullOrEmpty(errormessage.ToString().Trim()))
                    resultMessage.Append(
                        $"{errormessage.ToString().Replace("\r\n", string.Empty).Replace("{0}", DeploymentConfig.FailErrorMsg(Convert.ToInt32(errorCode)).Replace("\r\n", string.Empty) + ".")} " +
                        $"Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}). " +
                        $"{(!string.IsNullOrWhiteSpace(command1) && !success ? "\r\nCommand: " + command1 : string.Empty)}");

                // The debug entry is skipped when the asset's message reports "stop(success)" in
                // any letter case.
                if (!errormessage.ToString().ToLowerInvariant().Contains("stop(success)"))
                    Logger.LogSection(LogSection.Database, LogLevel.Debug,
                        $"Error in worker thread of package process: {resultMessage}");
                break;
        }
    }

    /// <summary>
    /// The registry value out of management class object.
    /// </summary>
    private static string GetRegistryString(ManagementClass managementClass, ManagementBaseObject methodParams,
        string defaultValue)
    {
        // Calls StdRegProv.GetStringValue with the prepared parameters and returns sValue as text.
        // If the value is absent or null, the caller's default is returned.
        var managementBaseObject = managementClass.InvokeMethod("GetStringValue", methodParams, null);
        try
        {
            if (managementBaseObject is not null && managementBaseObject.Properties["sValue"].Value is not null)
                return managementBaseObject.Properties["sValue"].Value.ToString();
        }
        finally
        {
            // The returned WMI object is disposed in the finally block, so it is released even on
            // the early return.
            managementBaseObject?.Dispose();
        }

        return defaultValue;
    }

    /// <summary>
    /// The registry value out of management class object.
    /// </summary>
    private static int GetRegistryInt(ManagementClass managementClass, ManagementBaseObject methodParams,
        int? defaultValue)
    {
        // Reads a registry string and converts it to an int. A blank or missing value gives the
        // default, or 0 when the default is null.
        var managementBaseObject =
            managementClass.InvokeMethod("GetStringValue", methodParams, null);
        try
        {
            if (!string.IsNullOrWhiteSpace(managementBaseObject?.Properties["sValue"].Value?.ToString()))
                return Convert.ToInt32(managementBaseObject.Properties["sValue"].Value);
        }
        finally
        {
            managementBaseObject?.Dispose();
        }

        return defaultValue ?? 0;
    }

    /// <summary>
    /// The asset is rescanned or shut down depending on the configuration.
    /// </summary>
    public static bool RescanOrShutdownAsset(DeploymentPackage package, DeploymentLogging deploymentLogging, IDB db,
        IScanConfig scanConfig)
    {
        ManagementBaseObject? methodParams = null;
        try
        {
            // A null package does nothing and still returns true.
            if (package is not null)
            {
                // A rescan takes priority over a direct shutdown. The shutdown settings are passed
                // to the rescan service instead.
                if (package.Rescan)
                {
                    using var idbConnection = db.NewDbConnection(scanConfig.ConnectionString);
                    db.OpenConn(idbConnection);
                    AssetRescanService.ScanAssetById(Convert.ToInt32(package.ThisScanningAsset.AssetID),
                        ScanMethod.RemoteDeployment, true, idbConnection, package.ShutDown, package.ShutDownTime,
                        PerformanceMetrics.All);
                }
                else if (package.ShutDown != 0)
                {
                    // ShutDown 1 powers off and any other non-zero value restarts. For example,
                    // ShutDown 2 with ShutDownTime 60 gives "shutdown /r /f /t 60".
                    var shutdownCommand = package.ShutDown == 1
                        ? $"shutdown /s /f /t {package.ShutDownTime}"
                        : $"shutdown /r /f /t {package.ShutDownTime}";
                    // The asset counts as the local server when its name equals ThisServer,
                    // ignoring case.
                    var isLocalHost = string.Equals(package.ThisScanningAsset.AssetName, scanConfig.ThisServer,
                        StringComparison.InvariantCultureIgnoreCase);
                    var fullScopePath = "\\\\" +
                                        DeploymentConfig.ProcessScanDestination(
                                            package.ThisScanningAsset.ScanDestination,
                                            scanConfig.ThisServer) + @"\ROOT\CIMV2";
                    // For the local server, the asset's shared WMI options are changed in place,
                    // and the scope below is then built without those options.
                    if (isLocalHost)
                    {
                        package.ThisScanningAsset.WmiInfo.Options.Impersonation = ImpersonationLevel.Impersonate;
                        package.ThisScanningAsset.WmiInfo.Options.Authentication = AuthenticationLevel.Default;
                        package.ThisScanningAsset.WmiInfo.Options.EnablePrivileges = true;
                    }

                    using var managementScopeDisposer = isLocalHost
                        ? new ManagementScopeDisposer(fullScopePath)
                        : new ManagementScopeDisposer(fullScopePath, package.ThisScanningAsset.WmiInfo.Options);

                    var path = new ManagementPath("Win32_Process");
                    using var managementClass = new ManagementClass(managementScopeDisposer.Scope, path, null);
                    using var managementClass2 = new ManagementClass("Win32_ProcessStartup");
                    // The startup class is attached to the connected scope before it is passed as
                    // ProcessStartupInformation.
                    managementScopeDisposer.Scope.Connect();
                    managementClass2.Scope = managementScopeDisposer.Scope;
                    managementClass2["CreateFlags"] = 0x01000000;
                    methodParams = managementClass.GetMethodParameters("Create");
                    methodParams["CommandLine"] = shutdownCommand;
                    methodParams["ProcessStartupInformation"] = managementClass2;
                    // The shutdown runs as a new process created through Win32_Process.Create. The
                    // returned object is only disposed, and its return value is not checked.
                    using var managementBaseObject = managementClass.InvokeMethod("Create", methodParams, null);
                }
            }
        }
        catch (Exception ex)
        {
            // A failure is added to the log message, and the caller sees false.
            deploymentLogging.Errormessage = deploymentLogging.Errormessage +
                                             "Server Error. Couldn't rescan or shutdown the asset. " + ex.Message + ".";
            return false;
        }
        finally
        {
            methodParams?.Dispose();
        }

        return true;
    }

    /// <summary>
    /// Runs GetResultFromTask under the asset credentials. An empty string means no error was
    /// found, and any other string is a ready-made error fragment for the timeout message.
    /// </summary>
    private static string GetResultFromTaskCheckImpersonation(DeploymentPackage package)
    {
        try
        {
            using var safeAccessTokenHandle = Token.Impersonate(
                package.ThisScanningAsset, package.UserName, package.Password, LogSection.Deployment);
            if (safeAccessTokenHandle is not null)
            {
                var errorResult = WindowsIdentity.RunImpersonated(safeAccessTokenHandle,
                    () => GetResultFromTask(package));
                // A non-empty task result is returned at once.
                if (errorResult != string.Empty)
                    return errorResult;
            }
            else
            {
                // A null token means impersonation failed. The task is then not queried, and this
                // message is returned instead.
                return " Task Error: Couldn't impersonate the user to check the task result";
            }
            Token.RevertToSelfWrapper();
        }
        catch (Exception ex)
        {
            return "Task Running Error: " + ex.Message;
        }

        return string.Empty;
    }

    /// <summary>
    /// Gets the last result of the scheduled task on the asset.
    /// </summary>
    private static string GetResultFromTask(DeploymentPackage package)
    {
        // Connects to the Task Scheduler on the scan destination. No explicit user is given, so
        // the connection uses the identity the caller is impersonating.
        using var taskService = new TaskService(package.ThisScanningAsset.ScanDestination, null, null, password: null,
            package.ThisScanningAsset.IsPreWindowsVista);
        // The scheduled task is named after the package Guid. If it is missing, or its last result
        // is 0, an empty string is returned.
        if (taskService.RootFolder.Tasks.Exists(package.Guid))
        {
            var lastResult = taskService.GetTask(package.Guid).LastTaskResult;
            if (lastResult != 0)
                return " Task Error: " + DeploymentConfig.FailErrorMsg(lastResult);
        }

        return string.Empty;
    }

    /// <summary>
    /// Deletes the scheduled task
    /// </summary>
    private static void RemoveScheduledTaskCheckImpersonation(DeploymentPackage package, DeploymentLogging deploymentLogging)
    {
        // The lambda below runs under the impersonated identity and receives these locals.
        var tempPackage = package;
        var tempLogging = deploymentLogging;
        try
        {
            using var safeAccessTokenHandle = Token.Impersonate(
                tempPackage.ThisScanningAsset, tempPackage.UserName, tempPackage.Password, LogSection.Deployment);
            if (safeAccessTokenHandle is not null)
            {
                WindowsIdentity.RunImpersonated(safeAccessTokenHandle,
                    () =>
                    {
                        RemoveScheduledTask(tempPackage, tempLogging);
                    });
            }
            else
            {
                // A failed impersonation leaves the task in place and notes this in the log
                // message.
                tempLogging.Errormessage += " Couldn't impersonate the user to delete a task."; 
            }
            Token.RevertToSelfWrapper();
        }
        catch (Exception)
        {
            // Any exception is reduced to a fixed note in the log message.
            tempLogging.Errormessage += " Scheduled task couldn't be removed. ";
        }
    }

    /// <summary>
    /// Remove the scheduled task
    /// </summary>
    private static void RemoveScheduledTask(DeploymentPackage package, DeploymentLogging deploymentLogging)
    {
        try
        {
            // Uses the same connection settings as GetResultFromTask. The caller is expected to
            // already be impersonating the asset credentials.
            using var taskService = new TaskService(package.ThisScanningAsset.ScanDestination, null, null, password: null,
                package.ThisScanningAsset.IsPreWindowsVista);
            Logger.LogSection(LogSection.Database, LogLevel.Debug, package.ThisScanningAsset,
                "Accessing task service successful.");
            if (taskService.RootFolder.Tasks.Exists(package.Guid))
            {
                // A LastRunTime of DateTime.MinValue means the task never ran, and that is noted
                // before the task is deleted.
                if (taskService.GetTask(package.Guid).LastRunTime == DateTime.MinValue)
                    deploymentLogging.Errormessage += " Schedule didn't run before timeout.";
                taskService.RootFolder.DeleteTask(package.Guid);
            }
            else
            {
                // A missing task is noted but is not treated as an error.
                deploymentLogging.Errormessage += " Scheduled Task not present.";
            }
        }
        catch (Exception ex)
        {
            deploymentLogging.Errormessage += ex.Message;
        }
    }

    /// <summary>
    /// If the deployment command is still open after timeout, this process will be killed on the target asset.
    /// </summary>
    private static void KillProcess(ManagementScope scope, DeploymentPackage deploymentPackage,
        StringBuilder errorMessageBuilder)
    {
        // The LIKE pattern selects processes whose name starts with "remotedeployment_x" and ends
        // with ".exe". The doubled % behaves like a single wildcard.
        var parentQuery = "SELECT handle FROM Win32_Process Where Name like 'remotedeployment_x%%.exe'";
        try
        {
            using var processParentsDisposer = new ManagementObjectDisposer();
            var parentProcesses = processParentsDisposer.Get(parentQuery, scope, null);

            // Stays true only when no matching process is running. In that case the scheduled
            // task's last result is reported instead.
            var normalExit = true;

            foreach (ManagementObject process in parentProcesses.OfType<ManagementObject>())
            {
                normalExit = false;
                // Queries the same process by its own id to read its command line.
                var query =
                    $"SELECT handle, Commandline FROM Win32_Process WHERE ProcessId = {process["Handle"]}";

                using var processChildrenDisposer = new ManagementObjectDisposer();
                var childProcesses = processChildrenDisposer.Get(query, scope, null);
                // match stays true when the process is not running this package's Guid. A "Failed"
                // note is then appended for that process.
                var match = true;
                foreach (ManagementObject childProcess in childProcesses.OfType<ManagementObject>())
                {
                    // The command line is split on spaces, and the second token is compared with
                    // the Guid. For example, "a.exe 1234 /x" gives the tokens a.exe, 1234 and /x,
                    // and "1234" is compared.
                    var commandString = childProcess["CommandLine"].ToString().Split(' ');

                    if (commandString.Length <= 1 || commandString[1] != deploymentPackage.Guid)
                        continue;

                    // Only the process whose second command-line token equals this package's Guid
                    // is terminated.
                    childProcess.InvokeMethod("Terminate", null);
                    errorMessageBuilder.Append("Package timeout reached. Stopping deployment executable: Successful. ");
                    errorMessageBuilder.Append(
                        $"Timeout: ({deploymentPackage.Timeout}sec). Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).");
                    Logger.LogSection(LogSection.Database, LogLevel.Debug, errorMessageBuilder.ToString());
                    match = false;
                }

                if (match)
                {
                    errorMessageBuilder.Append("Package timeout reached. Stopping deployment executable: Failed. ");
                    errorMessageBuilder.Append(
                        $"Timeout: ({deploymentPackage.Timeout}sec). Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).");
                    Logger.LogSection(LogSection.Database, LogLevel.Debug, errorMessageBuilder.ToString());
                }
            }

            // No deployment process was running, so the reason for the timeout is taken from the
            // scheduled task's last result, or reported as "Unknown last result" when there is
            // none.
            if (normalExit)
            {
                var result = GetResultFromTaskCheckImpersonation(deploymentPackage);
                errorMessageBuilder.Append(
                    $"Package timeout reached. {(string.IsNullOrWhiteSpace(result) ? "Unknown last result" : result)}. " +
                    $"Timeout: ({deploymentPackage.Timeout}Sec). Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).");
                Logger.LogSection(LogSection.Database, LogLevel.Debug, errorMessageBuilder.ToString());
            }
        }
        catch (Exception ex)
        {
            // Query or terminate failures are added to the same builder, so the caller still logs
            // a message.
            errorMessageBuilder.Append(
                $"Stopping deployment executable after timeout({deploymentPackage.Timeout}sec): Failed. " +
                $"{ex.Message}. Credential: ({deploymentPackage.CredShowName}). ShareCredential: ({deploymentPackage.ShareUserName}).");
            Logger.LogSection(LogSection.Database, LogLevel.Debug, ex, errorMessageBuilder.ToString());
        }
    }
}
