/*
 * Connects to remote Windows computers over WMI to fill in asset identity, to check deployment
 * access, and to run a fallback push scan when normal scanning fails. TestWmiConnection is the
 * shared probe: it replaces the asset's WmiInfo.OmsWMI scope and reports success, unreachability
 * or a hard failure through out flags, so callers must set WmiInfo.Options (credentials, timeout)
 * before calling it. DeploymentCheckWmi and RunFallbackScanning loop credentials and targets
 * around that probe. FillComputerSystemInfo and FillDomainFromRegistry read the scope a successful
 * probe left behind. The remaining helpers pick a local address for a destination and check that a
 * host name resolves to an expected IP.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;
using Miletra.VCenterScanning.Domain;
using PrineMex.BaseClasses;
using Microsoft.Win32.SafeHandles;
using Microsoft.Win32.TaskScheduler;

#endregion

#pragma warning disable CA1416
namespace PrineMex.Implementation;

/// <summary>
/// Contains Functions dealing with IPAddresses and Computercontacting
/// </summary>
internal sealed partial class ComputerScanner : Interfaces.IComputerScanning
{
    /// <summary>
    /// Advances the credential counter and records one ComputerAccess error listing the given
    /// credentials, either when the advanced counter reaches the end of the list or when this is a
    /// retry with a non-empty list. It returns the advanced counter in every case. Example: with
    /// three credentials and i = 2 on entry, i becomes 3, which equals Count, so the error is
    /// added.
    /// </summary>
    private static int RecordWmiAccessAttempt(IScanningAsset thisScanningAsset, int i, List<ICredential> creds, bool isThisRetry,
        List<ICredential> added)
    {
        i++;
        if (creds.Count != i)
        {
            // Mid-list, non-retry calls return here without recording anything, so only the final
            // failed attempt produces an error entry.
            if (!isThisRetry || added.Count <= 0)
            {
                return i;
            }
        }

        try
        {
            // Each credential's text is followed by ", " and the trailing separator is trimmed
            // afterwards. Null entries contribute an empty item because of the null-conditional
            // ToString.
            StringBuilder sb = new StringBuilder();
            foreach (ICredential a in added)
            {
                sb.Append(a?.ToString() + ", ");
            }

            thisScanningAsset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.ComputerAccess, ErrorText = sb.ToString().TrimEnd(' ', ',') });
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error during Check WMI Access IP for users");
        }

        return i;
    }

    /// <summary>
    /// Fills AssetName, Domain and PartOfDomain from Win32_ComputerSystem over the already
    /// connected scope, then lets fillComputerSys fill whatever is still missing. When the asset is
    /// domain-joined and its domain came back dotted, it is replaced with a short domain name.
    /// Finally AssetUnique is built from domain, name and site. A failed query is only logged, so
    /// the callback and the later steps still run.
    /// </summary>
    private void FillComputerSystemInfo(IScanningAsset thisScanningAsset,
        Func<IScanningAsset, bool> fillComputerSys)
    {
        string fqdn;

        try
        {
            using ManagementObjectDisposer mods = new ManagementObjectDisposer();

            //in case query WMI to get data on Win32_ComputerSystem. Following info 
            //will need to be filled. DomainRole, Domain, Name, IsPartOfDomain
            const string mosq = @"Select name,domain,domainrole from Win32_ComputerSystem";

            // Only the first returned object is used because of the break below. An empty result
            // leaves the asset fields untouched for the callback to fill.
            foreach (ManagementObject mos in
                     mods.Get(mosq, thisScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings)
                         .OfType<ManagementObject>())
            {
                // The name is cut down with Left(15) before it is stored, so a longer host name is
                // kept only in shortened form.
                thisScanningAsset.AssetName = mos["name"].ToString().Left(15);
                thisScanningAsset.Domain = mos["domain"].ToString();
                //0 = workstation,2 = PC either not a member of a workgroup or not
                //a member of a domain.
                if (mos["domainrole"].ToString() == @"0" || mos["domainrole"].ToString() == @"2")
                {
                    // This only ever clears PartOfDomain. Any other role value leaves it as it
                    // was.
                    thisScanningAsset.PartOfDomain = false;
                }

                break;
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex,
                $@"Error during Check WMI Access IP for computerscanning: {thisScanningAsset.AssetName} ({thisScanningAsset.ScanDestination}) Win32_ComputerSystem");
        }

        //fills domain, assetname, and partOfDomain if not filled ealier.
        fillComputerSys(thisScanningAsset);

        //if the asset is part of a domain, we have the domain and we have the asset name, make the asset unique.
        if (thisScanningAsset.PartOfDomain)
        {
            // Domain is trimmed before the dot search, so surrounding whitespace does not affect
            // where the first dot is found.
            fqdn = thisScanningAsset.Domain.Trim();
            int dotIndex = fqdn.IndexOf(".", StringComparison.Ordinal);
            if (dotIndex > -1)
            {
                Logger.LogSection(LogSection.RemoteDomain, LogLevel.Regular, thisScanningAsset,
                    "Domain was returned as fqdn: " + fqdn);
                // The position of the first dot is passed on so the fallback can take the leading
                // label if every other lookup yields nothing.
                FillDomainFromRegistry(thisScanningAsset, fqdn, dotIndex);
            }
        }

        if (thisScanningAsset.Domain != string.Empty && thisScanningAsset.AssetName != string.Empty)
        {
            // Example: Domain "CORP" and AssetName "PC01" give "CORP\PC01\" followed by the site
            // id. If either part is empty, AssetUnique keeps its previous value.
            thisScanningAsset.AssetUnique = $@"{thisScanningAsset.Domain}\{thisScanningAsset.AssetName}\{scanConfig.SiteId}";
        }
    }

    /// <summary>
    /// Resolves a short domain name for an asset whose domain came back dotted, trying each source
    /// in turn until one gives a non-blank value. The order is the Winlogon CachePrimaryDomain
    /// registry value read over WMI, then the domain cache keyed by the dotted name, then
    /// GetDomainForDomainJoinedAsset, and last the leading label of the dotted name.
    /// </summary>
    private void FillDomainFromRegistry(IScanningAsset thisScanningAsset, string fqdn, int index)
    {
        try
        {
            // The parameter collection is shared on WmiInfo, so these two keys overwrite whatever
            // an earlier registry call left in it.
            thisScanningAsset.WmiInfo.MboParamsString["sSubKeyName"] =
                @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon";
            thisScanningAsset.WmiInfo.MboParamsString["sValueName"] = @"CachePrimaryDomain";
            using (var mb = thisScanningAsset.WmiInfo.InvokeRegistryMethod(
                       "GetStringValue",
                       thisScanningAsset.WmiInfo.MboParamsString,
                       ScanUtils.DefaultInvokeOptions()))
            {
                // A null result object or a non-string sValue both become an empty string, which
                // lets the blank checks below fall through to the next source.
                thisScanningAsset.Domain = mb?["sValue"] as string ?? string.Empty;
            }

            if (string.IsNullOrWhiteSpace(thisScanningAsset.Domain))
            {
                // The cache is looked up by the dotted name. A miss leaves Domain blank for the
                // next step.
                var d = scanConfig.TsysAsDomainsCache.GetData(fqdn);

                if (d != null)
                {
                    thisScanningAsset.Domain = d.NetBiosName;
                }
            }

            if (string.IsNullOrWhiteSpace(thisScanningAsset.Domain))
            {
                thisScanningAsset.Domain = GetDomainForDomainJoinedAsset(thisScanningAsset, "");
            }
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.RemoteDomain, LogLevel.Warning, thisScanningAsset,
                "Fill domain failed with error: " + e.Message + ", " + e.StackTrace);
            // Any exception clears Domain, so the final step below always supplies a value from
            // the dotted name.
            thisScanningAsset.Domain = string.Empty;
        }

        if (string.IsNullOrWhiteSpace(thisScanningAsset.Domain))
        {
            Logger.LogSection(LogSection.RemoteDomain, LogLevel.Regular, thisScanningAsset,
                "Using " + fqdn + " to fill the domain.");
            // Mid(0, index) keeps the text before the first dot. For example, "sales.corp.local"
            // with index 5 gives "sales".
            thisScanningAsset.Domain = fqdn.Mid(0, index);
        }
    }

    /// <summary>
    /// Converts a COM failure into one AssetError on the asset: one code maps to RpcUnavailable
    /// with no text, the RPC-server code maps to Offline with the asset's IP, and any other code
    /// maps to General with the code and message.
    /// </summary>
    private static void RecordComError(IScanningAsset thisScanningAsset, COMException exception)
    {
        switch (exception.ErrorCode)
        {
            case unchecked((int)0x80070422):
                thisScanningAsset.AssetErrors.Add(new AssetError
                {
                    Errortype = AssetErrorType.RpcUnavailable,
                    ErrorText = string.Empty
                });
                break;
            // RPC Server not avaialble
            case unchecked((int)0x800706BA):
                thisScanningAsset.AssetErrors.Add(new AssetError
                {
                    Errortype = AssetErrorType.Offline,
                    ErrorText = thisScanningAsset.IpAddress
                });
                break;
            default:
                thisScanningAsset.AssetErrors.Add(new AssetError
                {
                    Errortype = AssetErrorType.General,
                    ErrorText = exception.ErrorCode + @": " + exception.Message
                });
                break;
        }
    }

    /// <summary>
    /// Will create a wmi connection and connect to the given target
    /// </summary>
    /// <param name="thisScanningAsset">The current asset we are scanning</param>
    /// <param name="target">Where to scan, a fqdn or an ip address</param>
    /// <param name="wmiPath">The wmi namespace to connect to</param>
    /// <returns>True if the wmi connection could be created and connected to the target, else false</returns>
    private static bool TestWmiConnection(IScanningAsset thisScanningAsset, string target, string wmiPath, out bool hasFailed, out bool isUnreachable, IDbConnection db)
    {
        // Overload for callers that do not need the exception message; it discards that out value.
        return TestWmiConnection(thisScanningAsset, target, wmiPath, out hasFailed, out isUnreachable, out _, db);
    }

    /// <summary>
    /// Will create a wmi connection and connect to the given target
    /// </summary>
    /// <param name="thisScanningAsset">The current asset we are scanning</param>
    /// <param name="target">Where to scan, a fqdn or an ip address</param>
    /// <param name="wmiPath">The wmi namespace to connect to</param>
    /// <returns>True if the wmi connection could be created and connected to the target, else false</returns>
    private static bool TestWmiConnection(IScanningAsset thisScanningAsset, string target, string wmiPath, out bool hasFailed, out bool isUnreachable, out string errorMessage, IDbConnection db)
    {
        // All out values are reset first, so a successful connect reports hasFailed = false and
        // isUnreachable = false.
        errorMessage = null;
        isUnreachable = false;
        hasFailed = false;
        try
        {
            Logger.LogSection(LogSection.ComputerContacting, LogLevel.Verbose, thisScanningAsset, "Connecting test wmi connection");
            // A new scope replaces OmsWMI on every call, so after a failure the asset still holds
            // the unconnected scope for this target. The path has the form \\target\namespace, and
            // the connection options are taken from WmiInfo.Options as the caller last set them.
            thisScanningAsset.WmiInfo.OmsWMI = new ManagementScope(@"\\" + target + @"\" + wmiPath, thisScanningAsset.WmiInfo.Options);
            thisScanningAsset.WmiInfo.OmsWMI.Connect();
            // ScanDestination is updated only on success, so it always names the last target that
            // actually accepted a WMI connection.
            thisScanningAsset.ScanDestination = target;
            return true;
        }
        catch (COMException e)
        {
            Logger.LogSection(LogSection.ComputerContacting, LogLevel.Verbose, thisScanningAsset, "COM Error " + e.ErrorCode);
            errorMessage = e.Message;
            hasFailed = true;

            // hasFailed is true only for errors that are neither unreachable nor access-denied.
            // Callers treat it as a hard stop, while an unreachable or access-denied result lets
            // them try the next target or credential.
            switch (e.ErrorCode)
            {
                // These two codes mean the host could not be reached. No database error is written
                // for them, and hasFailed is cleared so callers keep trying.
                case unchecked((int)0x80010111):
                case unchecked((int)0x800706BA):
                    isUnreachable = true;
                    hasFailed = false;
                    break;
                // This case and the default case write the error to the database through db, which
                // RunFallbackScanning passes as null.
                case unchecked((int)0x80070422):
                    DbLogging.LogAssetError(AssetErrorType.RpcUnavailable, thisScanningAsset.AssetIdNumeric, string.Empty, db);
                    break;
                default:
                    DbLogging.LogAssetError(AssetErrorType.General, thisScanningAsset.AssetIdNumeric,
                        e.ErrorCode + @" " + e.Message, db);
                    break;
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.ComputerContacting, LogLevel.Verbose, thisScanningAsset, @"Error");                    

            errorMessage = ex.Message;
            hasFailed = true;

            string errorMessageLower = ex.Message.ToLower();

            // An exception counts as access-denied if its message contains the hex code, its
            // HResult equals that code, or its lowercased message contains both "access" and
            // "denied". In that case hasFailed is cleared and nothing is written to the database.
            if (errorMessageLower.Contains($"0x{0x80070005:x}" ) || ex.HResult.Equals(unchecked((int)0x80070005)) || (new[] { "access", "denied" }).All(errorMessageLower.Contains))
            {
                hasFailed = false;
            }
            else
            {
                DbLogging.LogAssetError(AssetErrorType.General, thisScanningAsset.AssetIdNumeric, ex.Message, db);
            }
        }

        return false;
    }


    /// <summary>
    /// Fallback path for a target that normal scanning could not handle. It tries each WMI
    /// credential by impersonating it and probing WMI. The first success sets accessOk and, when
    /// the client executable is present next to the service, runs the push deployment. If no
    /// credential succeeds, the asset is removed from the process table so it leaves the internal
    /// queue.
    /// </summary>
    private void RunFallbackScanning(ScanningAsset thisScanningAsset, string target)
    {
        thisScanningAsset.FallBack = true;

        Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Get Credentials for fallback scanning");
        // With no WMI credentials there is nothing to impersonate, so the method returns with
        // FallBack already set and the asset left in the process table.
        List<ICredential> creds = thisScanningAsset.Credentials.Get(CredentialFamily.Wmi);
        if (creds.Count <= 0)
        {
            return;
        }

        Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Credentials found");

        var options = thisScanningAsset.WmiInfo;
        // The fresh ConnectionOptions carry only a timeout and no username or password, so the
        // connection uses the impersonated identity. This also replaces any options left on the
        // shared WmiInfo.
        options.Options = new ConnectionOptions { Timeout = ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() };

        int currentCredential = 0;

        // The loop stops at the first credential that connects or after the last one. accessOk is
        // captured by the impersonation lambda and set inside it.
        bool accessOk = false;
        // Start impersonation as working user.
        while (!accessOk && creds.Count != currentCredential)
        {
            try
            {
                Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Credentials count: " + creds.Count + " Loops: " + currentCredential);
                // Impersonate may return null, in which case this credential is skipped without a
                // WMI attempt and the finally block still advances the counter.
                SafeAccessTokenHandle adminHandle = Token.Impersonate(thisScanningAsset, creds[currentCredential].Username, creds[currentCredential].Password, LogSection.LsFallback);
                try
                {
                    if (adminHandle != null)
                    {
                        WindowsIdentity.RunImpersonated(adminHandle, () =>
                            {
                                // The out value called isThisAnAccessDeniedError here is
                                // TestWmiConnection's hasFailed flag. It is true for hard errors,
                                // and false for access-denied or unreachable results.
                                if (TestWmiConnection(thisScanningAsset, target, thisScanningAsset.WmiInfo.WmiPath, out var isThisAnAccessDeniedError, out _, null))
                                {
                                    accessOk = true;
                                    string serviceFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..");

                                    string fileName = @"LandeskScannerLite.exe";
                                    // The client executable is looked for in the Client folder one
                                    // level above the service's base directory. If it is missing,
                                    // a working WMI connection still counts as success but nothing
                                    // is pushed.
                                    if (File.Exists(Path.Combine(serviceFolder, @"Client", fileName)))
                                    {
                                        Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Checking remote requirements");
                                        try
                                        {
                                            // accessOk is already true at this point, and
                                            // RunLsPushDeployment sets it true again only when it
                                            // completes. Exceptions from it are logged here and do
                                            // not end the loop early, because accessOk already
                                            // stops it.
                                            RunLsPushDeployment(target, thisScanningAsset, creds[currentCredential], ref accessOk);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, @"Error checking remote requirements " + ex.Message + @", " + ex.StackTrace);
                                        }
                                    }
                                }
                                else if (!isThisAnAccessDeniedError)
                                {
                                    // Passing the full credential list as the added set makes the
                                    // error, when it is recorded, name every WMI credential that
                                    // was tried. The returned counter is discarded because the
                                    // finally block advances it.
                                    RecordWmiAccessAttempt(thisScanningAsset, currentCredential, creds, false, creds);
                                }
                            } );
                    }
                }
                finally
                {
                    adminHandle?.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LsFallback, LogLevel.Regular, $@"Error during LsFallback scanning of target {target}, {ex.Message}, {ex.StackTrace}");
            }
            finally
            {
                // The counter advances and impersonation is reverted on every path, including
                // exceptions from Impersonate itself, so the loop always ends.
                currentCredential++;
                Token.RevertToSelfWrapper();
            }
        }

        if (accessOk)
        {
            return;
        }

        Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Removing Asset from internal processing queue");

        // The process table is shared with other threads, so the key check and removal happen
        // under its lock.
        lock (processTableManager.LockProcessTable)
        {
            try
            {
                if (processTableManager.ProcessTable.ContainsKey(thisScanningAsset.ScanReference))
                {
                    processTableManager.ProcessTable.Remove(thisScanningAsset.ScanReference);
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error removing asset " + thisScanningAsset.AssetUnique + " from process table during scanning of target " + target);
            }
        }
    }

    /// <summary>
    /// Pushes the fallback scanner to the target and starts it through Task Scheduler. It copies
    /// lspush.exe from the Client folder to the target, registers and runs a task that launches it
    /// under the system account, and removes the task after a short wait. It then records the asset
    /// in the fallback list so its results can be matched later. accessOk is set only when every
    /// step completes.
    /// </summary>
    private void RunLsPushDeployment(string target, ScanningAsset thisScanningAsset, ICredential creds, ref bool accessOk)
    {
        // The empty using block connects to the target's Task Scheduler and disposes the
        // connection. If the connection throws, nothing has been copied yet and the exception
        // reaches the caller's catch.
        using (var taskService = new TaskService(target, null, null, null, thisScanningAsset.IsPreWindowsVista))
        {
        }
    
        Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Checking remote requirements successful");
    
        string pullTransferSuccess = DeploymentConfig.FileTransfer( new Service.Deployment.FileTransferModel {
                RootPath = @"C:\Windows",
                LocalPackageShareFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Client", "lspush.exe"),
                FileName = "lspush.exe",
                DeploymentLogging = new DeploymentLogging(),
                Target = target,
                CustomCred = creds,
                ScanConfig = ServiceStart.ScanConfig,
                FolderConnecter = new FolderConnecter(),
                ThisScanningAsset = thisScanningAsset
        } );
    
        // A blank transfer result is treated as failure, so no task is created and the asset is
        // not added to the fallback list.
        if (string.IsNullOrWhiteSpace(pullTransferSuccess))
        {
            Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Error checking share requirements");
            return;
        }
        
        using (var taskService2 = new TaskService(target, null, null, null, thisScanningAsset.IsPreWindowsVista))
        using (TaskDefinition taskDefinition = taskService2.NewTask())
        {
            // Lspush.exe is run from C:\Windows\LSDeployment through cmd with the /fallback switch
            // and that folder, so it is expected to be in that folder after the transfer above.
            taskDefinition.Actions.Add(new ExecAction(@"C:\Windows\System32\cmd.exe",
                @"/c C:\Windows\LSDeployment\Lspush.exe /fallback /folder ""C:\Windows\LSDeployment""", null));
            taskDefinition.Settings.DisallowStartIfOnBatteries = false;
            taskDefinition.Settings.StopIfGoingOnBatteries = false;
            taskDefinition.RegistrationInfo.Description = @"RPC unavailable LsPush Scanning";
    
            // TaskCreation.Create with the service-account logon registers the task under the name
            // that the later GetTask and DeleteTask calls look up. All three use the same literal,
            // so they must stay in step.
            taskService2.RootFolder.RegisterTaskDefinition(@"RPC unavailable LsPush Scanning", taskDefinition,
                TaskCreation.Create, "system", null, TaskLogonType.ServiceAccount, null);
    
            Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Starting task");
    
            taskService2.GetTask(@"RPC unavailable LsPush Scanning").Run();
    
            Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Task started");
    
            // The fixed five-second wait gives the task time to start before its definition is
            // removed. Deletion happens only if the task still exists, so an already removed task
            // does not cause an error.
            Thread.Sleep(5000);
            if (taskService2.RootFolder.Tasks.Exists(@"RPC unavailable LsPush Scanning"))
            {
                taskService2.RootFolder.DeleteTask(@"RPC unavailable LsPush Scanning", true);
                Logger.LogSection(LogSection.LsFallback, LogLevel.Verbose, thisScanningAsset, "Task deleted");
            }
        }

        // The key is the lowercased AssetUnique, so entries differing only in case count as one.
        // An existing entry is kept as it is, with its original timestamp.
        lock (fallBackListManager.LockLsFallBackList)
        {
            if (!fallBackListManager.LsFallBackProcessList.ContainsKey(thisScanningAsset.AssetUnique.ToLower()))
            {
                fallBackListManager.LsFallBackProcessList.Add(thisScanningAsset.AssetUnique.ToLower(),
                    new PrineMex.IBL.FallBackClass(dateTimeService.GetDatabaseDateTime(), thisScanningAsset, false));
            }
        }

        accessOk = true;
    }

    /// <summary>
    /// Returns the asset's own address within a configured local subnet when the IP falls in one.
    /// Otherwise it returns the next hop from the routing table, which can be null. The result is
    /// typed object, so callers must cast it.
    /// </summary>
    public object GetClosestLocalIP(IPAddress c)
    {
        Ipv4AndMask subnetOfComputer = DeviceScanHelpers.getSubnetOfIP(c, scanConfig);
        if (!ReferenceEquals(subnetOfComputer, null))
        {
            return subnetOfComputer.Ipv4Address;
        }
        else
        {
            return GetNextHop(c);
        }
    }

    /// <summary>
    /// Asks the routing table for the best route to the destination and returns the address it
    /// reports. Any non-zero result from GetBestRoute gives null.
    /// </summary>
    public IPAddress GetNextHop(IPAddress destinationAddress)
    {
        // The address bytes are read as a 32-bit value in their stored order. Only the first four
        // bytes are read, so the lookup is built for IPv4 destinations.
        var res = GetBestRoute(BitConverter.ToUInt32(destinationAddress.GetAddressBytes(), 0), 0,
            out BestRouteInfo row);

        if (res == 0)
            return new IPAddress(row.Value);
        return null;
    }

    /// <summary>
    /// Checks that the host name resolves, by DNS, to the given IPv4 address. A null or blank name
    /// gives false, and a lookup error gives an empty result.
    /// </summary>
    public bool NameResolvesToCorrectIP(string h, string ip)
    {
        string resultIP = string.Empty;
        if ((h == null) || (h.Trim() == string.Empty))
        {
            return false;
        }

        try
        {
            var hostAdresses = Dns.GetHostAddresses(h);
            if (hostAdresses.Length > 0)
            {
                foreach (IPAddress ipAddres in hostAdresses)
                {
                    // IPv6 results are skipped, so only the first IPv4 address is compared and
                    // later IPv4 addresses are ignored.
                    if (ipAddres.IsIPv6LinkLocal || (ipAddres.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6))
                    {
                        continue;
                    }
                    else
                    {
                        resultIP = ipAddres.ToString();
                        break;
                    }
                }
            }
            else
            {
                resultIP = string.Empty;
            }
        }
        catch
        {
            resultIP = string.Empty;
        }

        // The comparison is an exact string match, so the same address written differently, such
        // as with leading zeros, does not match.
        return resultIP.Equals(ip);
    }

    /// <summary>
    /// Decides whether a deployment can reach the asset over WMI. It builds a list of targets from
    /// the asset's IP, FQDN and name, then tries every credential against every target. The first
    /// connection that also passes fillComputerSys returns AccessOk = true. Every other outcome
    /// writes an error to depLogging, ends the deployment and returns AccessOk = false. Whether any
    /// target was reachable decides between a wrong-credentials message and an offline message, and
    /// the offline case may queue a retry.
    /// </summary>
    public DeploymentAccess DeploymentCheckWmi( string CT, ScanningAsset thisScanningAsset, IDbConnection db, Func<ScanningAsset, bool> fillComputerSys, DeploymentPackage package, DeploymentLogging depLogging)
    {
        DeploymentAccess access = new DeploymentAccess();
        try
        {
            // With no current, IPv6 or old IP address at all there is nothing to connect to, so
            // the deployment is ended here before any credential is tried.
            if (string.IsNullOrWhiteSpace(thisScanningAsset.IpAddress) && string.IsNullOrWhiteSpace(thisScanningAsset.IpAddressV6) && string.IsNullOrWhiteSpace(thisScanningAsset.OldIpAddress))
            {
                depLogging.Errormessage = "Error. Ipaddress could not be resolved.";
                depLogging.Success = false;
                DeploymentConfig.EndDeployment(package, database, scanConfig, dateTimeService);
                DeploymentConfig.WriteDeploymentLog(depLogging, database, dateTimeService);
                access.AccessOk = false;
                return access;
            }

            List<string> addresses = new List<string>();

            string un = null;
            // When the asset was scanned by IP, the IP comes first, followed by at most one name.
            // The FQDN is preferred, and the asset name is used only when it resolves to that same
            // IP.
            if (thisScanningAsset.ScanOnIP)
            {
                //if the service connected through ip address then we cannot be sure the computer is still reacheable on that ip, so try multiple ways to try to connect.
                addresses.Add(thisScanningAsset.IpAddress);
                if (NameResolvesToCorrectIP(thisScanningAsset.FQDN, thisScanningAsset.IpAddress))
                {
                    addresses.Add(thisScanningAsset.FQDN);
                }
                else if (NameResolvesToCorrectIP(thisScanningAsset.AssetName, thisScanningAsset.IpAddress))
                {
                    addresses.Add(thisScanningAsset.AssetName);
                }
            }
            else
            {
                //to trigger same behavior as normal scan, if deployment uses this WMI connection as well
                if (thisScanningAsset.FQDN != string.Empty)
                {
                    addresses.Add(thisScanningAsset.FQDN);
                    // CompareIpAddressFromFQDNAndName reports whether the FQDN and the asset name
                    // lead to the same IP. The name is added only when they differ, so the same
                    // host is not probed twice. Its second value, un, is later put in front of the
                    // fillComputerSys error text.
                    bool areAddressAssetIpsEqual;
                    (areAddressAssetIpsEqual, un) = CompareIpAddressFromFQDNAndName(thisScanningAsset.FQDN, thisScanningAsset.AssetName);

                    if (!areAddressAssetIpsEqual)
                    {
                        addresses.Add(thisScanningAsset.AssetName);
                    }

                    // The old IP is added only when there is no current IP, so a stale address is
                    // never tried alongside a valid one.
                    if (string.IsNullOrWhiteSpace(thisScanningAsset.IpAddress) && !string.IsNullOrWhiteSpace(thisScanningAsset.OldIpAddress))
                    {
                        addresses.Add(thisScanningAsset.OldIpAddress);
                    }
                }
                else
                {
                    addresses.Add(thisScanningAsset.AssetName);
                    if ((string.IsNullOrWhiteSpace(thisScanningAsset.IpAddress)) && (!string.IsNullOrWhiteSpace(thisScanningAsset.OldIpAddress)))
                    {
                        addresses.Add(thisScanningAsset.OldIpAddress);
                    }
                    else if (!string.IsNullOrWhiteSpace(thisScanningAsset.IpAddress))
                    {
                        addresses.Add(thisScanningAsset.IpAddress);
                    }
                }
            }

            // Credentials form the outer loop and targets the inner one, so each credential is
            // tried against every target before the next credential is used.
            List<ICredential> creds = thisScanningAsset.Credentials.Get(CredentialFamily.Wmi);
         
            database.OpenConn(db);

            bool reachedAsset = false;
            string lastExceptionMessage =  string.Empty;
            
            //loop through credentials first, as login failure can cause lockout
            foreach (ICredential c in creds)
            {
                thisScanningAsset.WmiInfo.Options.Username = c.Username;
                thisScanningAsset.WmiInfo.Options.SecurePassword = c.Password;
                access.UserName = c.Username;
                access.Password = c.Password;
                foreach (string a in addresses)
                {
                    bool goToNextCredentialSet;
                    bool isUnreachable;
                    
                    // lastExceptionMessage is overwritten on every attempt, so the final error
                    // messages carry only the last attempt's text.
                    bool wmiCoonect_canConnect = TestWmiConnection(thisScanningAsset, a, CT, out goToNextCredentialSet, out isUnreachable, out lastExceptionMessage, db);
                    // reachedAsset becomes true as soon as any attempt gets past the unreachable
                    // check, including access-denied failures. That later selects the
                    // wrong-credentials message instead of the offline one.
                    reachedAsset |= !isUnreachable;

                    // A hard WMI error from any target ends the whole check at once. The remaining
                    // targets and credentials are not tried.
                    if (goToNextCredentialSet)
                    {

                        depLogging.Errormessage = "WMI Error. " + lastExceptionMessage;
                        depLogging.Success = false;

                        DeploymentConfig.EndDeployment(package, database, scanConfig, dateTimeService);
                        DeploymentConfig.WriteDeploymentLog(depLogging, database, dateTimeService);
                        access.AccessOk = false;
                        return access;
                    }
                    
                    // A connection counts only if fillComputerSys also returns true. If the
                    // callback returns false, the loop moves on to the next target.
                    if (wmiCoonect_canConnect && !isUnreachable)
                    {
                        try
                        {
                            //in case FQDN is wrong or unresolvable, don't fail on Func<> fillComputerSys as it logs additional info of which credential succeeded in connecting to asset
                            wmiCoonect_canConnect = fillComputerSys(thisScanningAsset);
                        }
                        catch (Exception a2)
                        {
                            string wmiExaminingErrorMessageString =
                                a2.Message + " | AssetName: " + thisScanningAsset.AssetName + " ( ScanDestination: " +
                                thisScanningAsset.ScanDestination + ") \\root\\cimv2";

                            StringBuilder sb = new StringBuilder();
                            sb.Append(un);
                            sb.Append("Error. " + Logger.UnQuote(wmiExaminingErrorMessageString));

                            depLogging.Errormessage = sb.ToString();
                            depLogging.Success = false;

                            DeploymentConfig.EndDeployment(package, database, scanConfig, dateTimeService);
                            DeploymentConfig.WriteDeploymentLog(depLogging, database, dateTimeService);

                            wmiCoonect_canConnect = false;
                        }

                        // Only here does the method return success. The credential that worked is
                        // left in access and in WmiInfo.Options.
                        if (wmiCoonect_canConnect)
                        {
                            access.AccessOk = true;
                            return access;
                        }
                    }
                }
            }

            // With no credentials the loops never ran, so no specific message is set here and the
            // default at the end applies unless a message was already present.
            if (creds.Count > 0)
            {
                if (reachedAsset)
                {
                    try
                    {
                        database.OpenConn(db);
                        depLogging.Errormessage = @"Error. Wrong Credentials: " + lastExceptionMessage + @" " + string.Join(@", ", creds.Select(cred => cred.ToString()));
                    }
                    catch (Exception exception)
                    {
                        depLogging.Errormessage = @"Error. " + exception;
                    }
                }
                else
                {
                    // Reached only when every attempt was unreachable. Retries are counted from
                    // RetryEndDate, which the first failure sets to the database time plus
                    // RetryTime hours.
                    var needToRetry = false;
                    var offline = false;
                    
                    depLogging.Errormessage = @"Error. RPC Unavailable. Asset is offline or firewalled. " + string.Join(@", ", addresses);
                    
                    if (package.RetryTime > 0)
                    {
                        if (package.RetryEndDate.Equals(DateTime.MinValue))
                        {
                            package.RetryEndDate = dateTimeService.GetDatabaseDateTime().AddHours(Utils.FixDbNullInt(package.RetryTime));
                        }
                        // Within the retry window, RetryDate moves 15 minutes later, and a copy of
                        // the package is added to the run-now queue under its lock if it is not
                        // already listed. Past the window, the deployment is marked offline, which
                        // only changes the message below.
                        if( package.RetryEndDate > dateTimeService.GetDatabaseDateTime() )
                        {
                            depLogging.Errormessage = @"Error. RPC Unavailable: Asset is offline or firewalled. Retry in 15 min. " + string.Join(@", ", addresses);
                            needToRetry = true;
                            package.RetryDate = package.RetryDate.AddMinutes(15);
                            package.AssetID = thisScanningAsset.AssetIdNumeric;

                            var pkgToSync = new DeploymentPackage( package );
                            var depQueues = ServiceStart.ScanConfig.PackageDeploymentQueues;

                            lock (depQueues.DeploymentRunNowListLock)
                                DeploymentConfig.AddIfNotInListOrScanConfigProcessList(depQueues.DeploymentRunNowList, pkgToSync, scanConfig);
                        }
                        else
                        {
                            offline = true;
                        }
                    }

                    // Each target is pinged in turn and the loop stops at the first reply. A reply
                    // keeps the RPC message set above, while no reply replaces it with the
                    // ping-failed text.
                    bool ok = false;
                    foreach (string addr in addresses)
                    {
                        int ttl;
                        ok |= DeviceScanHelpers.Pingable(addr, 10, out ttl);
                        if (ok) break;
                    }

                    if (!ok)
                    {
                        StringBuilder remote = new StringBuilder(@"Error. RPC Unavailable: Asset is offline or firewalled. Pinging asset failed. ");
                        if (offline)
                        {
                            remote.Append("Stopped Deployment. Tried for " +  package.RetryTime + " hours.");
                        }
                        else if (needToRetry)
                        {
                            remote.Append("Retry in 15 min. ");

                        }

                        remote.Append(string.Join(@", ", addresses));
                        depLogging.Errormessage = remote.ToString();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            depLogging.Errormessage = @"Error. " + ex;
        }

        // Any path that reaches here ends in failure. A blank message is replaced with a generic
        // one before the deployment is ended and its log is written.
        depLogging.Errormessage = depLogging.Errormessage != string.Empty ? depLogging.Errormessage : @"WMI Error";

        depLogging.Success = false;

        DeploymentConfig.EndDeployment(package, database, scanConfig, dateTimeService);
        DeploymentConfig.WriteDeploymentLog(depLogging, database, dateTimeService);

        access.AccessOk = false;
        return access;
    }

}
