/*
 * A background job that checks on each call whether VMware Workspace One UEM scanning may run,
 * then scans the targets flagged for immediate scanning. Execute applies the gates: first-run
 * wait, suspension, this server's cache entry, cloud migration and license. HandleTargets stops
 * early if asset creation should stop or nothing is flagged, and otherwise hands the flagged
 * targets to HandleCredentials. HandleCredentials tries each target's credentials through
 * HandleCredentialsPerTarget, where the first credential that yields organization groups has them
 * saved and ends the search. Every target handled there then has LastScanned set, ScanNow cleared
 * and its truncated error text saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.Helper;
using PrineMex.IBL.VMwareWorkspaceOneUem;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;

namespace PrineMex.Jobs;

public class VMwareWorkspaceOneUemScanningJob : JobDefinition
{
    private readonly IFirstRunHelper firstRunHelper;
    private readonly IScanConfig scanConfiguration;
    /// <summary>
    /// While true, Execute returns without scanning; Continue clears it.
    /// </summary>
    private bool isSuspended = false;
    /// <summary>
    /// Records that the license skip message was already logged, so it is written once per run of
    /// unlicensed calls; it is reset as soon as the license allows features again.
    /// </summary>
    private bool scannedWithoutUnlimitedAssetLicense = false;

    private readonly IVMwareWorkspaceOneUemManager vmwareWorkspaceOneUemManager;

    private readonly IVMwareWorkspaceOneUemScanningTargetRepository vmwareWorkspaceOneUemScanningTargetRepository;

    private readonly IDateTimeService dateTimeService;
    private readonly IDbContextFactory DbContextFactory;
    /// <summary>
    /// Makes Execute block on the first-run wait only until one wait has completed.
    /// </summary>
    private bool _hasWaitedForFirstRun = false;

    /// <summary>
    ///     Initializes a new instance of the <see cref="VMwareWorkspaceOneUemScanningJob" /> class.
    /// </summary>
    /// <param name="scanConfiguration">The scan configuration.</param>
    /// <param name="dbContextFactory">The factory for database contexts.</param>
    /// <param name="vmwareWorkspaceOneUemScanningTargetRepository">The repository for VMware Workspace One UEM scanning targets.</param>
    /// <param name="dateTimeService">The service for DateTime operations.</param>
    /// <param name="assetFactory">The asset factory; not used by this job.</param>
    /// <param name="vmwareWorkspaceOneUemManager">The manager for VMware Workspace One UEM operations.</param>
    public VMwareWorkspaceOneUemScanningJob(IScanConfig scanConfiguration, IDbContextFactory dbContextFactory,
        IVMwareWorkspaceOneUemManager vmwareWorkspaceOneUemManager, IVMwareWorkspaceOneUemScanningTargetRepository vmwareWorkspaceOneUemScanningTargetRepository,
        IDateTimeService dateTimeService,
        IAssetFactory assetFactory,
        IFirstRunHelper firstRunHelper)
        : base(TimeSpan.FromSeconds(10), null, true)
    {
        // Every stored dependency is required, so a null fails construction instead of the first
        // job run; the asset factory is accepted but never stored.
        this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
        this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
        DbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.vmwareWorkspaceOneUemManager = vmwareWorkspaceOneUemManager ?? throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemManager));
        this.vmwareWorkspaceOneUemScanningTargetRepository = vmwareWorkspaceOneUemScanningTargetRepository ?? throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemScanningTargetRepository));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    /// <summary>
    ///     Indicates that we can continue scanning.
    /// </summary>
    public void Continue()
    {
        isSuspended = false;
    }

    /// <summary>
    ///     This function is repeatedly called by the job thread.
    /// </summary>
    /// <param name="e">Required by the prototype of the execute method, but not used.</param>
    public override void Execute(JobExecutionResultEventArgs e)
    {
        if (!_hasWaitedForFirstRun)
        {
            // Wait blocks the job thread synchronously; if the task faults, the exception leaves
            // Execute before the flag is set, so the next call waits again.
            firstRunHelper.WaitForFirstRun().Wait();
            _hasWaitedForFirstRun = true;
        }

        // The job does nothing until the server cache holds an entry for this server, and it
        // retries on each later call.
        if (isSuspended || scanConfiguration.TsysAsServersCache.ThisServer == null)
        {
            return;
        }
        // Scanning is skipped only when the toggle is on and a migration configuration is also
        // present.
        if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMigrateToCloudEnabled &&
            scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
        {
            Logger.LogSection(LogSection.MIGRATE_TO_CLOUD, LogLevel.Info,
                "Skipping VMware Workspace One UEM (AirWatch) scanning due to migrating to Network Discovery.");
            return;
        }

        if (scanConfiguration.LicenseCache.License.HasAccessToFeatures())
        {
            scannedWithoutUnlimitedAssetLicense = false;
            HandleTargets();
        }
        else
        {
            if (!scannedWithoutUnlimitedAssetLicense)
            {
                Logger.LogSection(LogSection.LICENSE, LogLevel.Info,
                    "Skipping VMware Workspace One UEM (AirWatch) Scanning due to outdated unlimited asset license.");
                scannedWithoutUnlimitedAssetLicense = true;
            }
        }
    }

    /// <summary>
    ///     Handles the scanning targets.
    /// </summary>
    private void HandleTargets()
    {
        try
        {
            // The connection exists only for the stop check and is disposed before any scanning
            // starts.
            using (IDbConnection connection = DB.Instance.NewDbConnection())
            {
                DB.Instance.OpenConn(connection);
                if (scanConfiguration.ShouldStopAssetCreation(connection))
                {
                    // These early returns sit inside the try without a finally, so the "Ended"
                    // message below is not logged for them.
                    return;
                }
            }

            // Targets come from the cache rather than the database.
            IList<VMwareWorkspaceOneUemScanningTarget> targetsToHandle =
                scanConfiguration.VMwareWorkspaceOneUemScanningTargetCache.CachedItems;

            if (targetsToHandle.IsNullOrEmpty() || targetsToHandle.Count == 0)
            {
                return;
            }

            // Only targets that report IsScanNow are handled; for example, if three targets are
            // cached and one is flagged, one target is scanned.
            targetsToHandle = targetsToHandle.Where(e => e.IsScanNow()).ToList();
            if (targetsToHandle.Count == 0)
            {
                return;
            }

            Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Info, "ScanningJob: Trigger VMware Workspace One UEM (AirWatch) scanning");
            HandleCredentials(targetsToHandle);
            // Refreshes the cache after the saves, so the cleared ScanNow flags are seen on the
            // next call and the same targets are not scanned again.
            scanConfiguration.VMwareWorkspaceOneUemScanningTargetCache.ForceUpdate();
            Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Info, "VMware Workspace One UEM (AirWatch) scan completed.");
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Error, ex);
        }

        Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Info, "ScanningJob: Ended VMware Workspace One UEM (AirWatch) scanning");
    }

    private void HandleCredentials(IList<VMwareWorkspaceOneUemScanningTarget> targetsToHandle)
    {
        foreach (VMwareWorkspaceOneUemScanningTarget handleTarget in targetsToHandle)
        {
            // Clears the error from an earlier scan so only this scan's outcome is stored.
            handleTarget.ErrorText = String.Empty;
            List<ICredential> allCredentials =
                scanConfiguration.CredentialManager.GetCredentialsForVMwareWorkspaceOneUemTarget(handleTarget.Id)
                    .ToList();
            if (allCredentials.IsNullOrEmpty())
            {
                handleTarget.ErrorText = $"No credentials found";
                Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Error,
                    $"No credentials found for scanning target '{handleTarget.Id}'");
            }
            else
            {
                Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Info,
                    $"{allCredentials.Count} credential(s) found for scanning target '{handleTarget.Id}'");
                bool hasValidCredentials = false;
                var credentialSummary = new CredentialCheckSummary();
                // The helper returns true only when a credential produced organization groups that
                // were saved.
                hasValidCredentials = HandleCredentialsPerTarget(handleTarget, allCredentials, hasValidCredentials, credentialSummary);
                // The summary text is used only when the helper has not already set a specific
                // error, such as the connection failure message.
                if (!hasValidCredentials && string.IsNullOrWhiteSpace(handleTarget.ErrorText))
                {
                    handleTarget.ErrorText = credentialSummary.ToErrorText();
                    Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Error,
                        $"No valid or working credentials found for scanning target '{handleTarget.Id}': {credentialSummary.ToLogText()}");
                }
            }

            // The target is saved on every path, including when it has no credentials or only
            // failed ones, so ScanNow is cleared and the target is not retried on every call.
            using (var repositoryContext = new ContextManager(DbContextFactory))
            {
                handleTarget.LastScanned = dateTimeService.GetDatabaseDateTime();
                handleTarget.ScanNow = false;
                handleTarget.ErrorText = CredentialCheckSummary.Truncate(handleTarget.ErrorText);
                vmwareWorkspaceOneUemScanningTargetRepository.UpdateAndSave(handleTarget, repositoryContext.Context);
            }
        }
    }

    /// <summary>
    /// Tries the credentials in order and stops at the first one whose scan returns organization
    /// groups. Credentials that are skipped or fail are recorded in the summary for the error text.
    /// </summary>
    private bool HandleCredentialsPerTarget(VMwareWorkspaceOneUemScanningTarget handleTarget, List<ICredential> allCredentials, bool hasValidCredentials, CredentialCheckSummary credentialSummary)
    {
        foreach (ICredential credential in allCredentials)
        {
            // Incomplete credentials are recorded and skipped without any API call.
            string? missingData = CredentialCompleteness.DescribeMissingWorkspaceOneData(credential);
            if (missingData != null)
            {
                credentialSummary.AddEmptyResult(credential.DisplayName, missingData);
                Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Info,
                    $"Skipping credential '{credential.DisplayName}' for scanning target '{handleTarget.Id}': {missingData}");
                continue;
            }

            // A null display name or password becomes an empty string, so the credential can still
            // be built.
            var systemCredential = new SystemCredential(credential.DisplayName ?? string.Empty, credential.Username, credential.Password.SecureStringToString() ?? string.Empty)
            {
                ApiURL = credential.ApiURL,
                ApiKey = credential.ApiKey.SecureStringToString()
            };

            var credentialCheckResult = vmwareWorkspaceOneUemManager.IsValidCredential(systemCredential);

            // A failed request means the API itself could not be reached, so the remaining
            // credentials are not tried. The error text set here keeps HandleCredentials from
            // replacing it with the summary.
            if (credentialCheckResult == CredentialCheckResult.REQUEST_FAILED)
            {
                handleTarget.ErrorText = "Could not connect to the VMware Workspace One UEM (AirWatch) API.";
                break;
            }

            switch (credentialCheckResult)
            {
                case CredentialCheckResult.WORKING:
                // A METHOD_NOT_FOUND result is treated like WORKING, and the scan is still
                // attempted.
                case CredentialCheckResult.METHOD_NOT_FOUND:
                    try
                    {
                        // Builds the Basic authentication value as the Base64 of the UTF-8 bytes
                        // of "username:password"; for example, "user:pw" becomes "dXNlcjpwdw==".
                        string basicAuth = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(systemCredential.Username + ":" + systemCredential.Password));
                        VMwareWorkspaceOneUemScanResult scanResult = vmwareWorkspaceOneUemManager.ScanTarget(basicAuth, systemCredential.ApiURL, systemCredential.ApiKey);
                        // Accepted credentials with no organization groups count as an empty
                        // result, and the next credential is tried.
                        if (scanResult.OrganizationGroups.IsNullOrEmpty())
                        {
                            credentialSummary.AddEmptyResult(credential.DisplayName, "credentials accepted, but the scan returned no data");
                            continue;
                        }
                        using (var repositoryContext = DbContextFactory.Create())
                        {
                            // The saved groups replace the scanned ones on the result.
                            scanResult.OrganizationGroups = vmwareWorkspaceOneUemManager.SaveVMwareWorkspaceOneUemOrganizationGroups(scanResult.OrganizationGroups, repositoryContext);
                        }

                        hasValidCredentials = true;
                        return hasValidCredentials;
                    }
                    catch (VMwareWorkspaceOneUemException ex)
                    {
                        // Known UEM errors are logged by message only, while other exceptions
                        // below are logged in full. Both record the message and move on to the
                        // next credential.
                        credentialSummary.AddEmptyResult(credential.DisplayName, ex.Message);
                        Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Error, $"Exception during the handling of the credentials: '{ex.Message}'");
                        continue;
                    }
                    catch (Exception ex)
                    {
                        credentialSummary.AddEmptyResult(credential.DisplayName, ex.Message);
                        Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Error, ex);
                        continue;
                    }
                default:
                    // Any other check result is recorded as a failure; this break leaves only the
                    // switch, so the loop goes on to the next credential.
                    credentialSummary.AddFailure(credential.DisplayName, credentialCheckResult);
                    break;
            }
        }

        // Reached when every credential was tried or a request failed, so the value is still
        // false.
        return hasValidCredentials;
    }
}
