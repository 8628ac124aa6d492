/*
 * Every ten seconds, once the first service run has finished, this job scans Chrome OS targets. It
 * first checks that this server has a cached entry, that no Network Discovery migration is
 * pending, and that the license grants access to features. For each cached target flagged to scan
 * now, it tries the target's credentials in turn until one validates and its scan succeeds. The
 * found devices are saved through the Chrome OS manager, with LogAsset handed over to record scan
 * history. Each target's outcome is then saved, bracketed by START and END scan-queue entries, and
 * the target cache is refreshed at the end.
 */
using System;
using System.Linq;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;
using Miletra.EF.Toolkit;
using Miletra.Scanning;
using Microsoft.EntityFrameworkCore;
using FeatureTogglesProvider = Miletra.FeatureToggles.FeatureTogglesProvider;

namespace PrineMex.Jobs
{
	/// <summary>
	/// Job that scans Chrome OS targets and saves the found devices as assets.
	/// </summary>
	/// <seealso cref="JobDefinition" />
	public sealed class ChromeOsScanningJob : JobDefinition
	{
		private readonly IFirstRunHelper _firstRunHelper;
		private readonly IScanProgress _scanProgress;
		private readonly IScanConfig _scanConfiguration;
		/// <summary>
		/// While true, Execute returns before any scan; Continue sets it back to false.
		/// </summary>
		private bool _keepRunning;
		/// <summary>
		/// Makes the license skip message appear once per stretch of unlicensed executions; it is
		/// cleared as soon as the license grants access again.
		/// </summary>
		private bool _loggedLicenseSkip;
		/// <summary>
		/// Set after the first-run wait completes, so later executions skip the wait.
		/// </summary>
		private bool _firstRunConnected;

		private readonly IChromeOsManager _chromeOsManger;
		private readonly IChromeOsScanningTargetRepository _chromeOsScanningTargetRepository;
		private readonly IScanHistory _scanHistory;
		private readonly IDateTimeService _dateTimeService;
		private readonly IAssetFactory _assetFactory;
		private readonly IDbContextFactory _dbContextFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChromeOsScanningJob" /> class.
		/// </summary>
		/// <param name="scanConfiguration">The scan configuration.</param>
		/// <param name="dbContextFactory">The data base context factory.</param>
		/// <param name="chromeOsMager">The chrome os manager.</param>
		/// <param name="chromeOsScanningTargetRepository">The chrome os scanning target repository.</param>
		/// <param name="scanHistory">The scan history.</param>
		/// <param name="dateTimeService">The date time service.</param>
		/// <param name="assetFactory">The asset factory.</param>
		/// <param name="firstRunHelper">The first-run helper.</param>
		/// <param name="scanProgress">The scan progress reporter.</param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public ChromeOsScanningJob(IScanConfig scanConfiguration, IDbContextFactory dbContextFactory, IChromeOsManager chromeOsMager, IChromeOsScanningTargetRepository chromeOsScanningTargetRepository, IScanHistory scanHistory, IDateTimeService dateTimeService, IAssetFactory assetFactory, IFirstRunHelper firstRunHelper, IScanProgress scanProgress)
			: base(interval: TimeSpan.FromSeconds(10))
		{
			this._firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
			this._scanProgress = scanProgress;
			this._scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
			this._dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
			this._chromeOsManger =
				chromeOsMager ?? throw new ArgumentNullException(nameof(chromeOsMager));
			this._chromeOsScanningTargetRepository = chromeOsScanningTargetRepository ??
				throw new ArgumentNullException(nameof(chromeOsScanningTargetRepository));
			this._scanHistory = scanHistory ?? throw new ArgumentNullException(nameof(scanHistory));
			this._dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			this._assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
		}

		/// <summary>
		/// Continues the execution of the job.
		/// </summary>
		public void Continue()
		{
			this._keepRunning = false;
		}

		/// <summary>
		/// Executes this job once per interval.
		/// </summary>
		/// <param name="e">The <see cref="JobExecutionResultEventArgs" /> instance containing the event data.</param>
		public override void Execute(JobExecutionResultEventArgs e)
		{
			// Wait for the single first-service-run cycle to finish before any scan starts.
			if (!this._firstRunConnected)
			{
				// Blocks the job thread until the first-run task finishes; a failure in that task
				// surfaces from Wait as an AggregateException.
				this._firstRunHelper.WaitForFirstRun().Wait();
				this._firstRunConnected = true;
			}

			// Stops when the job is held or when no cached server entry exists for this machine.
			if (this._keepRunning || this._scanConfiguration.TsysAsServersCache.ThisServer == null)
			{
				return;
			}

			// The migration check applies only when the cloud migration toggle is on; then any
			// non-null MigrateToNetworkDiscovery value skips the scan.
			if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
			{
				if (this._scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
				{
					Logger.LogSection(LogSection.TSYSASSETS_TRIGGER, LogLevel.INFO,
						string.Format("Skipping {0} scanning due to migrating to Network Discovery.", "Chrome OS"));
					return;
				}
			}

			if (this._scanConfiguration.LicenseCache.License.HasAccessToFeatures())
			{
				// Cleared so that a later loss of feature access logs the skip message again.
				this._loggedLicenseSkip = false;
				this.ScanTargets();
			}
			else
			{
				if (!this._loggedLicenseSkip)
				{
					Logger.LogSection(LogSection.ASSETCREATION_LICENSING, LogLevel.INFO, "Skipping Chrome OS Scanning due to outdated unlimited asset license.");
					this._loggedLicenseSkip = true;
				}
			}
		}

		/// <summary>
		/// Scans Chrome OS devices.
		/// </summary>
		private void ScanTargets()
		{
			// The connection exists only to ask ShouldStopAssetCreation and is disposed before
			// scanning starts, so the scan does not hold it open.
			using (var conn = DB.Instance.NewDbConnection())
			{
				DB.Instance.OpenConn(conn);
				if (this._scanConfiguration.ShouldStopAssetCreation(conn))
				{
					return;
				}
			}

			try
			{
				var scanTargets = this._scanConfiguration.ChromeOsScanningTargetCache.CachedItems;
				if (scanTargets.IsNullOrEmpty() || scanTargets.Count == 0)
				{
					return;
				}

				// Reassigns to a filtered list, so the next count covers only targets due now; an
				// empty result ends the run without logging the trigger message.
				scanTargets = scanTargets.Where(e => e.IsScanNow()).ToList();

				if (scanTargets.Count == 0)
				{
					return;
				}

				Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.INFO, "ScanningJob: Trigger Chrome OS scanning");

				foreach (var scanTarget in scanTargets)
				{
					// Each target gets its own queue id, so the START here and the END in finally
					// refer to the same entry. If an exception escapes a target, END still runs,
					// but the outer catch ends the whole loop and the cache refresh is skipped.
					var queueId = Guid.NewGuid().ToString();
					try
					{
						this._scanProgress.ProcessScanQueueDbOnly(ScanProgressType.CHROMEOS, ScannedBy.TSYSAPI_AAD, null,
							queueId, DbAction.START);

						// Cleared first, so a stale message from an earlier scan is not kept when
						// this scan succeeds.
						scanTarget.ErrorText = string.Empty;
						var credentials =
							this._scanConfiguration.CredentialManager.GetCredentialsForChromeOsTarget(scanTarget.Id)
								.ToList();

						// A target without credentials still reaches the save below, getting
						// LastScanned set and ScanNow cleared with this error text.
						if (credentials.IsNullOrEmpty())
						{
							scanTarget.ErrorText = "No credentials found";
							Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.ERROR,
								$"No credentials found for scanning target '{scanTarget.Id}'");
						}
						else
						{
							Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.INFO,
								$"{credentials.Count} credential(s) found for scanning target '{scanTarget.Id}'");

							// Becomes true only when a credential both validates and has its scan
							// results saved without an exception.
							var anyPasswordMatched = false;
							var credentialSummary = new CredentialCheckSummary();

							foreach (var nextCredential in credentials)
							{
								// Credentials lacking required data are skipped without any API
								// call, and the reason goes into the summary.
								var missingCredentialData =
									CredentialCompleteness.DescribeMissingChromeOsData(nextCredential);
								if (missingCredentialData != null)
								{
									credentialSummary.AddEmptyResult(nextCredential.DisplayName, missingCredentialData);
									Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.INFO,
										$"Skipping credential '{nextCredential.DisplayName}' for scanning target '{scanTarget.Id}': {missingCredentialData}");
									continue;
								}

								// The secure password and JSON key are turned into plain strings
								// for the manager calls; a null password becomes an empty string.
								var systemCredential = new SystemCredential(
									nextCredential.DisplayName ?? string.Empty,
									nextCredential.Username,
									nextCredential.Password.SecureStringToString() ?? string.Empty)
								{
									JsonKey = nextCredential.JsonKey.SecureStringToString()
								};

								var validCredential = this._chromeOsManger.IsValidCredential(systemCredential);
								// A connection error stops the loop, because the remaining
								// credentials use the same API. The error text it sets also keeps
								// the summary text below from replacing it.
								if (validCredential == CredentialCheckResult.CONNECTION_ERROR)
								{
									scanTarget.ErrorText = "Could not connect to the Google API.";
									break;
								}
								// Any other non-success result is recorded, and the next
								// credential is tried.
								if (validCredential != CredentialCheckResult.SUCCESS)
								{
									credentialSummary.AddFailure(nextCredential.DisplayName, validCredential);
									continue;
								}

								try
								{
									// ToList materializes the results before saving, so errors
									// raised while enumerating them land in this catch.
									var results = this._chromeOsManger.ScanTarget(systemCredential.Username,
										systemCredential.JsonKey).ToList();
									this._chromeOsManger.SaveChromeOsDevices(results, LogAsset);
									anyPasswordMatched = true;
									// Stops at the first credential whose scan and save both
									// succeed.
									break;
								}
								catch (Exception ex)
								{
									// A validated credential whose scan throws is recorded as an
									// empty result, and the next credential is still tried.
									credentialSummary.AddEmptyResult(nextCredential.DisplayName, ex.Message);
									Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.ERROR, ex);
								}
							}

							// The summary text is used only when nothing worked and no connection
							// error was set. For example, one credential missing data and one
							// rejected produce an error text that covers both.
							if (!anyPasswordMatched && string.IsNullOrWhiteSpace(scanTarget.ErrorText))
							{
								scanTarget.ErrorText = credentialSummary.ToErrorText();
								Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.ERROR,
									$"No valid or working credentials found for scanning target '{scanTarget.Id}': {credentialSummary.ToLogText()}");
							}
						}

						// Each target is saved at once in its own context, so targets already
						// processed keep their result even if a later one throws.
						using (var contextManager = new ContextManager(_dbContextFactory))
						{
							scanTarget.LastScanned = this._dateTimeService.GetDatabaseDateTime();
							scanTarget.ScanNow = false;
							// ErrorText is passed through CredentialCheckSummary.Truncate before
							// it is written.
							scanTarget.ErrorText = CredentialCheckSummary.Truncate(scanTarget.ErrorText);
							this._chromeOsScanningTargetRepository.UpdateAndSave((scanTarget), contextManager.Context);
						}
					}
					finally
					{
						this._scanProgress.ProcessScanQueueDbOnly(ScanProgressType.CHROMEOS, ScannedBy.TSYSAPI_AAD, null,
							queueId, DbAction.END);
					}
				}

				// Refreshes the cached targets once all of them are saved; this step is not
				// reached when an exception reaches the catch below.
				this._scanConfiguration.ChromeOsScanningTargetCache.ForceUpdate();
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.ERROR, ex);
			}

			// Logged after the catch too, but not after the early returns above.
			Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.INFO, "ScanningJob: Ended Chrome OS scanning");
		}

		/// <summary>
		/// Logs the asset scan.
		/// </summary>
		/// <param name="asset">The asset.</param>
		/// <param name="method">The method.</param>
		/// <param name="methodDescription">The method description.</param>
		/// <param name="context">The context.</param>
		private void LogAssetScan(PrineMex.Domain.Asset asset, ScanMethod method, string methodDescription,
			IDbContext context)
		{
			var scan = this._assetFactory.Create();
			scan.AssetID = asset.Id.ToString();
			scan.ScanMethod = method;
			scan.ScanMethodDescription = string.IsNullOrEmpty(methodDescription) ? string.Empty : methodDescription;
			// Uses the asset's Lasttried time when present, otherwise the database time.
			scan.LoggedOn = asset.Lasttried ?? this._dateTimeService.GetDatabaseDateTime();

			// The context must be an Entity Framework Core DbContext for this cast; its underlying
			// connection is handed to LogScan.
			this._scanHistory.LogScan(scan, ((DbContext)context).Database.GetDbConnection());
		}

		/// <summary>
		/// Logs the Chrome OS asset.
		/// </summary>
		/// <param name="asset">The asset.</param>
		/// <param name="context">The context.</param>
		private void LogAsset(PrineMex.Domain.Asset asset, IDbContext context)
		{
			// Chrome OS scans carry no method description, so an empty string is passed.
			this.LogAssetScan(asset, ScanMethod.CHROMEOS, string.Empty, context);
		}
	}
}
