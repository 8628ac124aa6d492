/*
 * Upgrades the SQL Server database schema to version 1500 by running numbered SQL scripts stored
 * as resources, splitting each one into batches on lines that hold only GO. UpgradeSqlServer reads
 * the stored version and hands anything older to PerformSqlServerUpgrade. When several servers
 * exist, that method first claims an update lock in TsysConfig, and it builds the base schema when
 * the database is empty. PerformUpgrades then runs each script above the stored version in
 * ascending order, together with C# data migrations tied to specific versions, and collects
 * new-feature notices and follow-up actions such as cloud resyncs. It releases the lock in a
 * finally block and recreates cloud triggers, and a license check follows for existing installs.
 * Separate entry points run feature-toggled migrations from disk, rerun the newest script, and do
 * a company-name backfill that a resync earlier in the upgrade marks as pending in shared state.
 */
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using PrineMex.BL.Mailing.Sanitizer;
using PrineMex.BL.Vmware;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.AlertMailing;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Lec;
using PrineMex.Domain.LocalInstallationNotifications;
using PrineMex.Domain.vCenter;
using PrineMex.Domain.WebUsers;
using PrineMex.IBL;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.AlertMailing;
using PrineMex.IDL.AutoUpdate;
using PrineMex.IDL.Base;
using PrineMex.IDL.Helpdesk;
using PrineMex.IDL.Lec;
using PrineMex.IDL.WebUsers;
using PrineMex.Logging;
using PrineMex.Syncer.Resync;
using PrineMex.Syncer.Triggers;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Hashing;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Sql;
using PrineMex.Utilities.Strings;
using Miletra.VCenterScanning.Domain;
using Service.Upgrade;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Activity = System.Diagnostics.Activity;
using IDatabaseSqlServerManager = PrineMex.LECServiceAgent.Interfaces.IBL.IDatabaseSqlServerManager;
using IEnterpriseServiceAgent = PrineMex.LECServiceAgent.Interfaces.ISA.IEnterpriseServiceAgent;
using IGraphQLClient = PrineMex.LECServiceAgent.Interfaces.ISA.IGraphQLClient;
using ILicense = PrineMex.Utilities.License.ILicense;
using IMultiregionManager = PrineMex.LECServiceAgent.Interfaces.IBL.IMultiregionManager;
using IScanConfig = PrineMex.BL.IScanConfig;
using LecReadInstallation = PrineMex.LECServiceAgent.Domain.Enterprise.LecReadInstallation;
using MultiregionConfig = PrineMex.LECServiceAgent.Domain.MultiregionConfig;
using NotificationCategory = PrineMex.Domain.Enums.LocalInstallationNotification.Category;
using NotificationCriticality = PrineMex.Domain.Enums.LocalInstallationNotification.Criticality;

internal sealed class UpgradeManager
{
	/// <summary>
	/// Read by MoveWindowsAccessGroupsToTable for the website-access group list, and by
	/// CheckLicense, which reads the install status and sets the NoLicense flag.
	/// </summary>
	private readonly ISystemConfigRepository iSystemConfigRepository;

	/// <summary>
	/// Used only by UpdateOtNotifications, to ask whether an OT install exists before it adds the
	/// general OT notification.
	/// </summary>
	private readonly ICloudSiteInstallationRepository iCloudSiteInstallationRepository;

	/// <summary>
	/// Written only by SetAutoUpdateType, which stores the type as 1 or 0.
	/// </summary>
	private readonly IAutoUpdateConfigRepository iAutoUpdateConfigRepository;

	private readonly IPepperRotator pepperRotator;

	/// <summary>
	/// Used by AddNonItDevicesPage, the follow-up action for script 1400's predecessor 1300, to add
	/// the page for every user.
	/// </summary>
	private readonly IWebTabManager webTabManager;

	/// <summary>
	/// Set by ResyncCompanyNames after script 1400's installation resync and consumed once by
	/// BackfillCompanyName. Because it is volatile, a read on another thread sees the latest write
	/// without extra locking.
	/// </summary>
	private volatile bool resyncCompanyNamePending;

	/// <summary>
	/// Every dependency is required. A null argument throws ArgumentNullException naming the
	/// parameter, so no later method has to null-check these fields.
	/// </summary>
	public UpgradeManager(
		ISystemConfigRepository systemConfigRepository,
		ICloudSiteInstallationRepository cloudSiteInstallationRepository,
		IAutoUpdateConfigRepository autoUpdateConfigRepository,
		IPepperRotator pepperRotator,
		IWebTabManager webTabManager)
	{
		this.iSystemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException("systemConfigRepository");
		this.iCloudSiteInstallationRepository = cloudSiteInstallationRepository ?? throw new ArgumentNullException("cloudSiteInstallationRepository");
		this.iAutoUpdateConfigRepository = autoUpdateConfigRepository ?? throw new ArgumentNullException("autoUpdateConfigRepository");
		this.pepperRotator = pepperRotator ?? throw new ArgumentNullException("pepperRotator");
		this.webTabManager = webTabManager ?? throw new ArgumentNullException("webTabManager");
	}

	/// <summary>
	/// Check if any upgrade for the database needs to be performed.
	/// </summary>
	public void UpgradeSqlServer(IDbConnection conn)
	{
		DB.Instance.OpenConnBreakingNetwork(conn);
		// GetDbSchemaVersion returns int.MaxValue when the read fails, so an unreadable version
		// skips the upgrade instead of running scripts against an unknown state. 1500 is the
		// target version, so a database at or past it is left alone.
		int dbSchemaVersion = GetDbSchemaVersion(conn);
		if (dbSchemaVersion == int.MaxValue || dbSchemaVersion >= 1500)
		{
			return;
		}

		// The upgrade runs inside a telemetry activity with sampling on and no extra tags. The
		// local function captures conn and the version read above, so Execute only supplies the
		// activity. The callee checks that activity for null before tagging it.
		string activityName = "PerformSqlServerUpgrade";
		Dictionary<string, object> additionalTags = null;
		bool useSampling = true;
		void executeAction(Activity activity)
		{
			PerformSqlServerUpgrade(conn, dbSchemaVersion, activity);
		}

		Telemetry.Instance.Execute(executeAction, additionalTags, useSampling, activityName);
	}

	/// <summary>
	/// Check if any upgrade for the database needs to be performed.
	/// </summary>
	private void PerformSqlServerUpgrade(IDbConnection conn, int schemaVersion, Activity otelActivity)
	{
		// Tags the activity with the source and target schema versions. For example, an upgrade
		// from 1400 records FromSchema 1400 and ToSchema 1500.
		if (otelActivity is not null)
		{
			otelActivity.AddTag("FromSchema", schemaVersion);
			otelActivity.AddTag("ToSchema", 1500);
		}
		// Counts the rows in tsysASServers, or returns 0 when that table does not exist yet. The
		// count query therefore never fails on a fresh or very old database.
		int serverCount = Utils.FixDbNullInt(DB.Instance.ExecuteScalarBreakingNetwork(conn, "IF (OBJECT_ID (N'tsysASServers', N'U') IS NOT NULL) SELECT COUNT(1) FROM tsysASServers ELSE SELECT 0", true));
		// The lock is taken only when the schema is above 133 and more than one server is
		// registered. The same flag is passed to PerformUpgrades as
		// redirectingOutsideScanningServers, so only a run that took the lock clears it in that
		// method's finally block.
		bool multipleServers = schemaVersion > 133 && serverCount > 1;
		if (multipleServers)
		{
			int updatedRows;
			bool first = true;
			// Claims the lock by writing this server's name into ServerCurrentlyUpdating when the
			// column is empty or already holds this server. Zero updated rows mean another server
			// holds the lock, so the loop sleeps 5 seconds and tries again, with no retry limit.
			// The first pass skips the sleep. For example, server B waits here until server A's
			// PerformUpgrades sets the column back to NULL.
			do
			{
				if(first == false) Thread.Sleep(5000);
				first = false;

				//Retry here if it fails, as the database can restart during the upgrade.
				updatedRows = DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE TsysConfig SET ServerCurrentlyUpdating=@ServerCurrentlyUpdating WHERE ServerCurrentlyUpdating IS NULL OR ServerCurrentlyUpdating=@ServerCurrentlyUpdating", DB.Instance.NewDBParameter("@ServerCurrentlyUpdating", ServiceStart.ScanConfig.ThisServer));
			}
			while (updatedRows <= 0);
		}
		// A version of 0 means TsysConfig or its Schemaversion column is missing, which is treated
		// as an empty database that needs the full base schema.
		if (schemaVersion == 0)
		{
			// IsNewInstall is shared scan configuration. It is read further down by
			// PerformUpgrades, RunUpgradeScripts, ExecuteUpgrade600, AddNonItDevicesPage and
			// CheckLicense. This class only ever sets it to true.
			ServiceStart.ScanConfig.IsNewInstall = true;
			//if the database is empty, we need to create all the tables and procedures first
			if (DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT DB_NAME()").Rows.Count > 0)
			{
				// Tables are created before views, then procedures, then seed data, because each
				// step builds on the previous one. Each helper logs and swallows its own error, so
				// a failed step does not stop the ones after it. The version then becomes 20, so
				// the numbered scripts start above the base schema.
				CreateTableOrViewForNewInstall(conn, "tables");
				CreateTableOrViewForNewInstall(conn, "views");
				CreateProceduresForNewInstall(conn);
				PopulateData(conn);
				schemaVersion = 20;
			}
			else
			{
				// If DB_NAME() returns no row, the method stops before any numbered script or
				// license check runs.
				Logger.Info("Could not get the current database name. Skipping upgrade.");
				return;
			}
		}
		// Upgrades from the current version to 1500. multipleServers tells PerformUpgrades whether
		// it has a lock to release.
		PerformUpgrades(schemaVersion, 1500, multipleServers, conn, ServiceStart.ScanConfig.IsNewInstall);
		// The license check runs only after all scripts and follow-up actions, and it returns at
		// once for a new install.
		CheckLicense(conn, ServiceStart.ScanConfig.IsNewInstall);
	}

	/// <summary>
	/// Checks if autoupdate is enabled or not and updates the database accordingly.
	/// </summary>
	/// <param name="enabled">Indicates if autoupdate is enabled or not.</param>
	/// <param name="conn">An open database connection.</param>
	internal void SetAutoUpdateType(bool enabled, IDbConnection conn)
	{
		// Does nothing unless the auto-update feature toggle is on. Otherwise it stores type 1 for
		// enabled and 0 for disabled through a context that wraps the caller's connection.
		if (!FeatureTogglesProvider.IsAutoUpdateEnabled)
		{
			return;
		}
		using DatabaseContext dbContext = new DatabaseContext(conn);
		iAutoUpdateConfigRepository.UpdateType(enabled ? 1 : 0, (IDbContext)(object)dbContext);
	}

	/// <summary>
	/// Runs the populatedata resource as seed data for a new install. A missing resource is a no-op
	/// in ExecuteResource, and errors are logged and not rethrown.
	/// </summary>
	private static void PopulateData(IDbConnection conn)
	{
		try
		{
			ExecuteResource(LocalizedStrings.GetResourceManager().GetObject("populatedata"), "Populate Data", conn);
		}
		catch (Exception ex)
		{
			_ = ex;
			Exception e = ex;
			Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, "Error populating data"), e);
		}
	}

	/// <summary>
	/// Runs the procedures resource after the tables and views exist. Failures are only logged, so
	/// PopulateData still runs.
	/// </summary>
	private static void CreateProceduresForNewInstall(IDbConnection conn)
	{
		try
		{
			ExecuteResource(LocalizedStrings.GetResourceManager().GetObject("procedures"), "Add Procedures", conn);
		}
		catch (Exception ex)
		{
			_ = ex;
			Exception e = ex;
			Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, "Error creating procedures"), e);
		}
	}

	/// <summary>
	/// componentName is both the resource key and part of the log name. For example, tables loads
	/// the tables resource and logs the step as "Create tables".
	/// </summary>
	private static void CreateTableOrViewForNewInstall(IDbConnection conn, string componentName)
	{
		try
		{
			ExecuteResource(LocalizedStrings.GetResourceManager().GetObject(componentName), "Create " + componentName, conn);
		}
		catch (Exception ex)
		{
			_ = ex;
			Exception e = ex;
			Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, "Error creating " + componentName.ToLowerInvariant()), e);
		}
	}

	/// <summary>
	/// Performs the upgrades sql steps.
	/// </summary>
	private void PerformUpgrades(int dbVersion, int currentVersion, bool redirectingOutsideScanningServers, IDbConnection conn, bool isNewInstall)
	{
		// Exits from inside the try, including the returns when no script is found or the schema
		// check fails, still pass through the finally block. They skip RecreateCloudTriggers,
		// however, because that call follows the try statement.
		try
		{
			List<NewFeature> list = new List<NewFeature>();
			// Holds only scripts numbered above dbVersion and at most currentVersion, keyed by
			// number so they enumerate in ascending order. For example, dbVersion 1300 yields
			// upgradescript1400 and upgradescript1500.
			SortedDictionary<int, UpgradeScript> sortedDictionary = GetUpgradeScripts(dbVersion, currentVersion);
			if (sortedDictionary.Count == 0)
			{
				Logger.Info("Could not find any upgrade script.");
				return;
			}

			try
			{
				// The query returns 1 when the miletrauser schema exists and 2 after creating it.
				// Any other result leaves PerformUpgrades before truncation and scripts run,
				// though the finally block still releases the lock. An exception here is only
				// logged, and the upgrade continues.
				switch (Utils.FixDbNullInt(DB.Instance.ExecuteScalarBreakingNetwork(conn, "IF EXISTS (SELECT * FROM sys.schemas WHERE name = 'miletrauser')\r\n\t\t\t\t\t\t\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\t\t\t\t\t\tSELECT 1\r\n\t\t\t\t\t\t\t\t\t\t\t\tEND\r\n\t\t\t\t\t\t\t\t\t\t\tELSE\r\n\t\t\t\t\t\t\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\t\t\t\t\t\tEXEC('CREATE SCHEMA miletrauser')\r\n\t\t\t\t\t\t\t\t\t\t\t\tSELECT 2\r\n\t\t\t\t\t\t\t\t\t\t\t\tEND", false)))
				{
					case 1:
						Logger.Info("Schema 'miletrauser' already exists, skipping creation.");
						break;
					case 2:
						Logger.Info("Schema 'miletrauser' did not exist and is created.");
						break;
					default:
						Logger.Info("Could not validate schema 'miletrauser'.");
						return;
				}
			}
			catch (Exception e)
			{
				Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, "Unexpected Error during evaluation of miletrauser schema."), e);
			}

			Logger.Info("Start truncating database during upgrade.");
			// Frees space by clearing log tables, only when the database is near its size limit,
			// before any script runs.
			TruncateDatabase(conn);
			Logger.Info("End truncating database during upgrade.");
			// Collects the keys of scripts whose SQL ran without throwing. RunExtraUpgradeScripts
			// runs follow-up actions only for these keys, in the order they ran.
			List<int> scriptIdsPerformingDownloadFilesAfterInstall = new List<int>();
			RunUpgradeScripts(conn, isNewInstall, sortedDictionary, scriptIdsPerformingDownloadFilesAfterInstall, list);
			// Saves the features gathered from all scripts in one pass, after every script has run
			// and before the follow-up actions.
			AddNewFeaturesForAdmins(list, conn);
			RunExtraUpgradeScripts(scriptIdsPerformingDownloadFilesAfterInstall, isNewInstall, conn);
		}
		finally
		{
			if (redirectingOutsideScanningServers)
			{
				// Releases the lock claimed in PerformSqlServerUpgrade so servers waiting in that
				// loop can proceed. This statement does not pass conn.
				DB.Instance.ExecuteNonQuery("UPDATE TsysConfig SET ServerCurrentlyUpdating=NULL");
			}

			// Resets the deadlock priority of the session on conn to NORMAL on every exit path.
			DB.Instance.ExecuteNonQuery(conn, "SET DEADLOCK_PRIORITY NORMAL");
		}

		// Always passes false, so an upgrade only recreates triggers where a cloud configuration
		// exists and never drops them.
		RecreateCloudTriggers(false);
	}

	/// <summary>
	/// Recreates the cloud database triggers when a cloud configuration exists, otherwise drops them on request.
	/// </summary>
	public void RecreateCloudTriggers(bool dropTriggersWithoutCloudConfiguration)
	{
		// Reads the first cloud configuration through a short-lived context. If one exists, the
		// change-tracking triggers are recreated from the connection string. If none exists and
		// the caller asked for it, the method drops the triggers, clears change tracking and
		// deletes cloud ids on a fresh connection, in that order. Any error is logged, not thrown.
		try
		{
			Logger.Info("Verifying whether there is already a cloud configuration.");
			ICloudConfigurationRepository cloudConfigurationRepository = PrineMex.DiContainer.GetInstance<ICloudConfigurationRepository>();
			CloudConfiguration cloudConfig;
			using (DatabaseContext dbContext = new DatabaseContext(297, "RefreshCloudTriggers", "C:\\Users\\circleci\\project\\Service\\Upgrade\\UpgradeManager.cs"))
			{
				cloudConfig = ((IGenericRepository<CloudConfiguration>)(object)cloudConfigurationRepository).FirstOrDefault((IDbContext)(object)dbContext);
			}
			IDatabaseSqlServerManager databaseSqlServerManager = PrineMex.DiContainer.GetInstance<IDatabaseSqlServerManager>();
			if (cloudConfig is null)
			{
				Logger.Info("No cloud configuration found.");
				if (dropTriggersWithoutCloudConfiguration)
				{
					Logger.Info("Dropping cloud database triggers.");
					// Opens its own connection, separate from the one the upgrade uses. It is
					// disposed once the three cleanup calls finish.
					using (IDbConnection dbConnection = DB.Instance.NewDbConnection(309, "RefreshCloudTriggers", "C:\\Users\\circleci\\project\\Service\\Upgrade\\UpgradeManager.cs"))
					{
						dbConnection.Open();
						databaseSqlServerManager.DropChangeTrackingTriggers(dbConnection);
						databaseSqlServerManager.ClearChangeTracking(dbConnection);
						databaseSqlServerManager.DeleteCloudIds(dbConnection);
					}
				}
			}
			else
			{
				Logger.Info("Recreating the database triggers because the Service has been upgraded.");
				databaseSqlServerManager.CreateChangeTrackingTriggers(DB.Instance.ConnectionString);
			}
		}
		catch (Exception ex)
		{
			_ = ex;
			Exception e = ex;
			Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, "Something went wrong during the recreate of the database triggers."), e);
		}
	}

	/// <summary>
	/// Walks the scripts in ascending key order. Before each one it rereads the stored schema
	/// version from the database and skips any key at or below it. For example, with a stored
	/// version of 1400, keys 1400 and 1450 are skipped and key 1500 runs. The version read before a
	/// script is what ExecuteUpgradeSpecificSql receives.
	/// </summary>
	private void RunUpgradeScripts(IDbConnection conn, bool isNewInstall, SortedDictionary<int, UpgradeScript> upgradeSqls, List<int> scriptIdsPerformingDownloadFilesAfterInstall, List<NewFeature> newFeatures)
	{
		foreach (KeyValuePair<int, UpgradeScript> item in upgradeSqls)
		{
			int key = item.Key;
			int dbSchemaVersion = GetDbSchemaVersion(conn);
			if (key <= dbSchemaVersion)
			{
				continue;
			}
			// Runs extra steps before the script; for script 20 these drop database triggers and
			// recreate views.
			PreUpgradeScriptExecutionActions(conn, key);

			try
			{
				// A failing script is logged and not added to the follow-up list, but the loop
				// goes on to the post actions, the data migration and the next script.
				ExecuteResource(item.Value.GetScriptContent(), "upgradescript" + key, conn);
				scriptIdsPerformingDownloadFilesAfterInstall.Add(key);
			}
			catch (Exception e)
			{
				Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, $"Error executing upgrade script {"upgradescript"}{key}."), e);
			}

			// Runs after the script whether it succeeded or failed; for script 20 this upgrades
			// the report views.
			PostUpgradeScriptExecutionActions(conn, key);

			try
			{
				// The C# data migration for this key runs even if the script itself threw. Its
				// errors are caught separately below.
				ExecuteUpgradeSpecificSql(conn, dbSchemaVersion, key);
				// New-feature notices and the iframe rewrite apply only to existing installs and
				// keys above 229. UpdateDatabaseOnExistingInstallations therefore runs once for
				// each such key that is reached.
				if (!isNewInstall && key > 229)
				{
					List<NewFeature> collection = GetNewFeatures(key, conn);
					if (!((IEnumerable<NewFeature>)collection).IsNullOrEmpty())
					{
						newFeatures.AddRange(collection);
					}
					UpdateDatabaseOnExistingInstallations(conn);
				}
			}
			catch (Exception e)
			{
				Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, $"Error executing extra upgrade script {"upgradescript"}{key}."), e);
			}
		}
	}

	/// <summary>
	/// Maps a script number to the data migration that follows that script's SQL. Numbers without a
	/// case do nothing. Each helper works directly on conn and runs after that version's tables
	/// exist.
	/// </summary>
	private static void ExecuteUpgradeSpecificSql(IDbConnection conn, int dbVersion, int upgradeScript)
	{
		switch (upgradeScript)
		{
			case 75:
				MovePermanentScanItemExclusionsToTable(conn);
				break;
			case 110:
				MovePermanentScanItemExclusionsToTable2(conn);
				AddEmailAccountsToMailConfig(conn);
				break;
			case 126:
				MoveAggregateGroupsToTable(conn);
				break;
			case 129:
				MoveApplicationFamiliesToTable(conn);
				break;
			case 144:
				TransformKnowledgebaseMessage(conn);
				break;
			case 154:
				FillEmailAliasesTable(conn);
				break;
			case 161:
				AddNetworkDevicesToVmAssets(conn);
				break;
			case 201:
				// Script 201 grants AddBitlockerPermissions through the role manager, using a
				// context wrapped around the upgrade connection.
				IRoleManager roleManager = PrineMex.DiContainer.GetInstance<IRoleManager>();
				using (DatabaseContext dbContext2 = new DatabaseContext(conn))
				{
					roleManager.AddBitlockerPermissions((IDbContext)(object)dbContext2);
				}
				break;
		}
	}

	/// <summary>
	/// Only script 20 has post-script work, which rebuilds the report views on the upgrade
	/// connection.
	/// </summary>
	private static void PostUpgradeScriptExecutionActions(IDbConnection conn, int upgradeScriptId)
	{
		if (upgradeScriptId == 20)
		{
			ReportViewUpgrader.UpgradeReportViews(conn, true);
			ReportViewUpgrader.UpgradeReportViews(conn, true);
		}
	}

	/// <summary>
	/// Only script 20 has pre-script work: it drops database triggers and recreates views before
	/// that script's SQL runs.
	/// </summary>
	private static void PreUpgradeScriptExecutionActions(IDbConnection conn, int upgradeScriptId)
	{
		if (upgradeScriptId == 20)
		{
			ReportViewUpgrader.DropDatabaseTriggers(conn, true);
			ReportViewUpgrader.RecreateViews(conn, true);
		}
	}

	/// <summary>
	/// Runs follow-up actions for scripts that executed in this upgrade, in the order they ran.
	/// Each action's exception is logged with its script id, so one failure does not block the
	/// rest. Several ids call ResyncAllToCloud, so an upgrade that runs 600, 1075, 1150 and 1160
	/// resyncs up to four times.
	/// </summary>
	private void RunExtraUpgradeScripts(List<int> executedScriptIds, bool isNewInstall, IDbConnection conn)
	{
		foreach (int scriptId in executedScriptIds)
		{
			try
			{
				switch (scriptId)
				{
					case 550:
						AddGmailNotification();
						break;
					case 600:
						ExecuteUpgrade600(isNewInstall, conn);
						break;
					case 1000:
						UpdateOtNotifications(conn);
						break;
					case 1075:
						ResyncCloudAfterUpgrade();
						break;
					case 1150:
					case 1160:
						ResyncAllToCloud();
						break;
					case 1300:
						AddNonItDevicesPage(isNewInstall, conn);
						break;
					case 1400:
						ResyncCompanyNames(conn);
						break;
				}
			}
			catch (Exception e)
			{
				Logger.Error($"Error during extra script {scriptId}", e);
			}
		}
	}

	private void UpdateOtNotifications(IDbConnection conn)
	{
		// The SQL repository counts cloud configurations, and the notification manager handles
		// both the delete and the add below.
		SqlRepository sqlRepository = new SqlRepository();
		ILocalInstallationNotificationManager notificationManager = PrineMex.DiContainer.GetInstance<ILocalInstallationNotificationManager>();
		using DatabaseContext dbContext = new DatabaseContext(conn);
		// Removes the cloud-only OT notification by passing a notification with its field values.
		notificationManager.DeleteLocalInstallationNotification(new LocalInstallationNotification
		{
			Criticality = NotificationCriticality.Information,
			Icon = "PLC_32x32.png",
			Title = "OT assets in Miletra Cloud",
			KbUrl = "https://www.miletra.example/knowledgebase/link-with-cloud/",
			IsDismissable = true,
			PermissionId = 5,
			Category = NotificationCategory.Cloud,
			Description = "Operational technology (OT) assets are exclusive to Miletra Cloud. Link your installation with a Cloud site and check it out!"
		}, (IDbContext)(object)dbContext);
		// Adds the general OT notification only when no cloud configuration exists and no OT
		// install is recorded.
		if (sqlRepository.GetCloudConfigurationCount(DB.Instance, conn) == 0 && !iCloudSiteInstallationRepository.GetHasOtInstall((IDbContext)(object)dbContext))
		{
			notificationManager.AddAndSave(new LocalInstallationNotification
			{
				Criticality = NotificationCriticality.Information,
				Icon = "PLC_32x32.png",
				Title = "OT assets",
				KbUrl = "https://community.miletra.example/t5/miletra-ot/link-ot-hub-with-miletra-sites/ta-p/65968|||https://community.miletra.example/t5/miletra-ot/link-ot-hub-with-miletra-on-premises/ta-p/70777",
				CustomKbUrlTitle = "Cloud info|||On-premises info",
				IsDismissable = true,
				PermissionId = 5,
				Category = NotificationCategory.General,
				Description = "Operation Technology (OT) assets can now be linked to either Miletra Sites or Miletra On-premises."
			}, (IDbContext)(object)dbContext);
		}
	}

	/// <summary>
	/// Existing installs first convert scan interval modes and move the website-access AD groups
	/// into their table. New installs skip both. Either way, a cloud resync follows.
	/// </summary>
	private void ExecuteUpgrade600(bool isNewInstall, IDbConnection conn)
	{
		if (!isNewInstall)
		{
			UpdateScanItemIntervalModes(conn);
			MoveWindowsAccessGroupsToTable(conn);
		}
		ResyncAllToCloud();
	}

	/// <summary>
	/// Follow-up action for script 1075. It only forwards to ResyncAllToCloud.
	/// </summary>
	private void ResyncCloudAfterUpgrade()
	{
		ResyncAllToCloud();
	}

	/// <summary>
	/// Adds a dismissable warning notification about Gmail settings, but only when UsesGmail finds
	/// a Gmail server in some account or mail configuration.
	/// </summary>
	private void AddGmailNotification()
	{
		if (!UsesGmail())
		{
			return;
		}
		PrineMex.DiContainer.GetInstance<ILocalInstallationNotificationManager>().AddAndSave(new LocalInstallationNotification
		{
			Criticality = NotificationCriticality.Warning,
			Category = NotificationCategory.General,
			Icon = "gmail.png",
			Title = "Review your Gmail configuration after security changes by Google!",
			KbUrl = "https://www.miletra.example/knowledgebase/gmail-configuration",
			IsDismissable = true,
			PermissionId = 5
		}, (IDbContext)null);
	}

	/// <summary>
	/// Skipped for new installs. Errors are logged here, so the catch in RunExtraUpgradeScripts
	/// never sees them.
	/// </summary>
	private void AddNonItDevicesPage(bool isNewInstall, IDbConnection conn)
	{
		if (isNewInstall)
		{
			return;
		}
		try
		{
			using DatabaseContext dbContext = new DatabaseContext(conn);
			webTabManager.AddNonItDevicesPageForAllUsers((IDbContext)(object)dbContext);
		}
		catch (Exception e)
		{
			Logger.Error("Error adding Non-IT devices page for all users", e);
		}
	}

	/// <summary>
	/// Blocks on async calls to read this server's partial cloud configuration, and does a full
	/// resync only when one exists and allows syncing. Without a configuration nothing is sent.
	/// </summary>
	private void ResyncAllToCloud()
	{
		ICloudConfigurationRepository cloudConfigurationRepository = PrineMex.DiContainer.GetInstance<ICloudConfigurationRepository>();
		IScanConfig scanConfig = PrineMex.DiContainer.GetInstance<IScanConfig>();
		IResyncService resyncService = PrineMex.DiContainer.GetInstance<IResyncService>();
		CloudConfiguration cloudConfiguration = cloudConfigurationRepository.GetPartialCloudConfiguration(DB.Instance.ConnectionString, scanConfig.ThisServer).GetAwaiter().GetResult();
		if (cloudConfiguration is null || !cloudConfiguration.CanSyncToCloud)
		{
			return;
		}
		resyncService.ResyncAll(DB.Instance.ConnectionString, false, false).GetAwaiter().GetResult();
	}

	/// <summary>
	/// Resyncs only installation entities, under the same cloud-configuration condition as
	/// ResyncAllToCloud. The pending flag is set only after that resync returns, so a skipped or
	/// failed resync leaves BackfillCompanyName with nothing to do.
	/// </summary>
	private void ResyncCompanyNames(IDbConnection conn)
	{
		ICloudConfigurationRepository cloudConfigurationRepository = PrineMex.DiContainer.GetInstance<ICloudConfigurationRepository>();
		IScanConfig scanConfig = PrineMex.DiContainer.GetInstance<IScanConfig>();
		IResyncService resyncService = PrineMex.DiContainer.GetInstance<IResyncService>();
		CloudConfiguration cloudConfiguration = cloudConfigurationRepository.GetPartialCloudConfiguration(DB.Instance.ConnectionString, scanConfig.ThisServer).GetAwaiter().GetResult();
		if (cloudConfiguration is null || !cloudConfiguration.CanSyncToCloud)
		{
			return;
		}
		resyncService.ResyncEntityType(DB.Instance.ConnectionString, RootEntity.Installation).GetAwaiter().GetResult();
		resyncCompanyNamePending = true;
	}

	/// <summary>
	/// Clears the flag before doing any work, so each pending backfill is attempted at most once in
	/// this process, even if it fails or returns early. Errors are logged, not thrown.
	/// </summary>
	internal void BackfillCompanyName(IDbConnection conn)
	{
		if (!resyncCompanyNamePending)
		{
			return;
		}
		resyncCompanyNamePending = false;
		try
		{
			ICloudConfigurationRepository cloudConfigurationRepository = PrineMex.DiContainer.GetInstance<ICloudConfigurationRepository>();
			IScanConfig scanConfig = PrineMex.DiContainer.GetInstance<IScanConfig>();
			CloudConfiguration cloudConfiguration = cloudConfigurationRepository.GetPartialCloudConfiguration(DB.Instance.ConnectionString, scanConfig.ThisServer).GetAwaiter().GetResult();
			if (cloudConfiguration is null || !cloudConfiguration.CanSyncToCloud)
			{
				return;
			}
			ApplyCompanyNameBackfill(cloudConfiguration, conn, scanConfig);
		}
		catch (Exception e)
		{
			Logger.Error("Error during the company name backfill", e);
		}
	}

	/// <summary>
	/// Fetches the installation record through a GraphQL client created for the multiregion edge
	/// URL. The client is disposed right after the read. The method skips when there is no
	/// multiregion config, the read fails (its error messages are logged), the company name is
	/// empty, or no stored configuration exists. Otherwise it writes only CompanyName and marks the
	/// cloud configuration cache for refresh.
	/// </summary>
	internal static void ApplyCompanyNameBackfill(CloudConfiguration cloudConfiguration, IDbConnection conn, IScanConfig scanConfig)
	{
		MultiregionConfig multiregionConfig = PrineMex.DiContainer.GetInstance<IMultiregionManager>().GetConfig();
		if (multiregionConfig is null)
		{
			Logger.Info("Skipping the company name backfill: the multiregion config is unavailable.");
			return;
		}
		IEnterpriseServiceAgent enterpriseServiceAgent = PrineMex.DiContainer.GetInstance<IEnterpriseServiceAgent>();
		LecReadInstallation installation;
		using (IGraphQLClient client = enterpriseServiceAgent.CreateClient(multiregionConfig.EdgeGraphQLUrl, scanConfig))
		{
			installation = enterpriseServiceAgent.ReadInstallation(client, cloudConfiguration, true);
		}
		if (!installation.RequestResult)
		{
			Logger.Info("Skipping the company name backfill: could not read the installation. " + string.Join("; ", installation.ErrorMessages));
			return;
		}
		if (string.IsNullOrEmpty(installation.CompanyName))
		{
			return;
		}
		using DatabaseContext dbContext = new DatabaseContext(conn);
		ICloudConfigurationRepository cloudConfigurationRepository = PrineMex.DiContainer.GetInstance<ICloudConfigurationRepository>();
		CloudConfiguration storedConfiguration = cloudConfigurationRepository.GetCloudConfiguration((IDbContext)(object)dbContext, scanConfig.ThisServer);
		if (storedConfiguration is null)
		{
			return;
		}
		Dictionary<string, object> changedProperties = new Dictionary<string, object>
		{
			{ "CompanyName", installation.CompanyName }
		};
		// The dictionary names the single property to change, so the other stored configuration
		// values stay untouched.
		cloudConfigurationRepository.UpdateMultipleConfigProperties(storedConfiguration, changedProperties, (IDbContext)(object)dbContext);
		PrineMex.DiContainer.GetInstance<ISystemUpdateRepository>().UpdateCacheItems((IDbContext)(object)dbContext, SystemUpdate.CloudConfiguration);
	}

	/// <summary>
	/// Changes every scanned-item interval whose mode is Default to Interval. The whole set is then
	/// saved, unchanged rows included, in one call.
	/// </summary>
	private void UpdateScanItemIntervalModes(IDbConnection conn)
	{
		using DatabaseContext dbContext = new DatabaseContext(conn);
		IScannedItemIntervalRepository repository = PrineMex.DiContainer.GetInstance<IScannedItemIntervalRepository>();
		IQueryable<ScannedItemInterval> intervals = ((IGenericRepository<ScannedItemInterval>)repository).GetDbSet((IDbContext)(object)dbContext);
		foreach (ScannedItemInterval interval in intervals)
		{
			if (interval.Mode == ScanItemMode.Default)
			{
				interval.Mode = ScanItemMode.Interval;
			}
		}
		((IRepositoryBase<ScannedItemInterval>)repository).UpdateAndSaveMultiple(intervals.ToList(), (IDbContext)(object)dbContext);
	}

	/// <summary>
	/// Case-sensitive substring test for "gmail" in each account's incoming and outgoing server and
	/// in each mail configuration's SMTP server. Any single match makes the result true, and the
	/// loops do not stop early.
	/// </summary>
	private bool UsesGmail()
	{
		bool usesGmail = false;
		IEmailAccountRepository emailAccountRepository = PrineMex.DiContainer.GetInstance<IEmailAccountRepository>();
		IMailConfigRepository mailConfigRepository = PrineMex.DiContainer.GetInstance<IMailConfigRepository>();
		List<EmailAccount> emailAccounts = ((IGenericRepository<EmailAccount>)emailAccountRepository).GetAllAsNoTracking((IDbContext)null).ToList();
		List<MailConfig> mailConfigs = ((IGenericRepository<MailConfig>)mailConfigRepository).GetAllAsNoTracking((IDbContext)null).ToList();
		foreach (EmailAccount emailAccount in emailAccounts)
		{
			if (emailAccount.ServerIncoming.Contains("gmail") || emailAccount.ServerOutgoing.Contains("gmail"))
			{
				usesGmail = true;
			}
		}
		foreach (MailConfig mailConfig in mailConfigs.Where((MailConfig config) => config.SmtpServer.Contains("gmail")))
		{
			usesGmail = true;
		}
		return usesGmail;
	}

	/// <summary>
	/// Decides whether to clear log tables. This only happens on engine edition 4, which SQL Server
	/// reports for Express, when the version string maps to a size cap and less than 300 MB of that
	/// cap is free. Any error while probing leaves truncate false, so nothing is cleared.
	/// </summary>
	private static void TruncateDatabase(IDbConnection conn)
	{
		bool truncate = false;
		try
		{
			DataTable editionTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT d.engine_edition , maxsize = CASE WHEN engine_edition = 4 THEN CASE WHEN d.sversion_name LIKE '%2014%' THEN 10 WHEN d.sversion_name LIKE '%2012%' THEN 10 WHEN d.sversion_name LIKE '%2008 R2%' THEN 10 WHEN d.sversion_name LIKE '%2008%' THEN 4 WHEN d.sversion_name LIKE '%2005%' THEN 4 END ELSE -1 END FROM (SELECT sversion_name = SUBSTRING(v.ver, 0, CHARINDEX('-', v.ver) - 1) , engine_edition = SERVERPROPERTY('EngineEdition') , edition = SERVERPROPERTY('Edition') , server_name = SERVERPROPERTY('ServerName') FROM (SELECT ver = @@VERSION) v ) d");
			if (editionTable.Rows.Count > 0 && editionTable.Rows[0]["engine_edition"].ToString() == "4")
			{
				// The cap is multiplied by 1024 to match the file sizes, which the second query
				// reports in MB (size/128 turns 8 KB pages into MB). An unmapped version yields
				// NULL, which becomes 0 and skips the check.
				long maxSize = (editionTable.Rows[0]["maxsize"] as int?).GetValueOrDefault() * 1024;
				if (maxSize > 0L)
				{
					DataTable filesTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT name AS 'File Name' , physical_name AS 'Physical Name' , size/128 AS 'Size',size/128.0 - CAST(FILEPROPERTY(name, 'SpaceUsed') AS int)/128.0 AS 'Available'FROM sys.database_files;");
					long usedSize = 0L;
					// Used size is the sum of file sizes minus their free space. For example, with
					// a cap of 10 → 10240 and files of 10000 MB with 50 MB free, used is 9950 and
					// the headroom is 290, which is at most 300, so the tables are truncated. With
					// 100 MB free the headroom is 340 and nothing is cleared.
					foreach (DataRow fileRow in filesTable.Rows)
					{
						usedSize += Convert.ToInt32(fileRow["Size"].ToString());
						usedSize -= Convert.ToInt32(Math.Truncate((decimal)fileRow["Available"]));
					}
					if (maxSize - usedSize <= 300L)
					{
						truncate = true;
					}
				}
			}
		}
		catch (Exception e)
		{
			Logger.Error("Error during make free space in database", e);
		}
		if (!truncate)
		{
			return;
		}
		// The three child log tables are truncated first. SQL Server refuses TRUNCATE on a table
		// referenced by a foreign key, so the three constraints pointing at the message table are
		// dropped before that table is truncated.
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "TRUNCATE TABLE [tblNtlog]");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "TRUNCATE TABLE [tblWindowsClusterLog]");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "TRUNCATE TABLE [tblHyperVLog]");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblNtlog] DROP CONSTRAINT [FK_tblntlog_tblntlogmessage]");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblWindowsClusterLog] DROP CONSTRAINT [FK_tblWindowsClusterLog_tblNtlogMessage]");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblHyperVLog] DROP CONSTRAINT [FK_tblHyperVLog_tblNtlogMessage]");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "TRUNCATE TABLE tblntlogmessage");
		// Each dropped constraint is added back WITH NOCHECK and then enabled, so the cleared
		// tables end up with the same foreign keys as before.
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblNtlog] WITH NOCHECK ADD CONSTRAINT [FK_tblntlog_tblntlogmessage] FOREIGN KEY([MessageID]) REFERENCES [tblNtlogMessage] ([MessageID]) NOT FOR REPLICATION");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblNtlog] CHECK CONSTRAINT [FK_tblntlog_tblntlogmessage]");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblWindowsClusterLog] WITH NOCHECK ADD CONSTRAINT [FK_tblWindowsClusterLog_tblNtlogMessage] FOREIGN KEY([EventMessageId]) REFERENCES [tblNtlogMessage] ([MessageID]) NOT FOR REPLICATION");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblWindowsClusterLog] CHECK CONSTRAINT [FK_tblWindowsClusterLog_tblNtlogMessage]");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblHyperVLog] WITH NOCHECK ADD CONSTRAINT [FK_tblHyperVLog_tblNtlogMessage] FOREIGN KEY([EventMessageId]) REFERENCES [tblNtlogMessage] ([MessageID]) NOT FOR REPLICATION");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblHyperVLog] CHECK CONSTRAINT [FK_tblHyperVLog_tblNtlogMessage]");
	}

	/// <summary>
	/// Returns 0 when TsysConfig or its Schemaversion column is missing. It returns int.MaxValue
	/// when the query throws, a value that UpgradeSqlServer treats as "do not upgrade". retryCount
	/// is passed by reference to the executing call.
	/// </summary>
	private static int GetDbSchemaVersion(IDbConnection conn)
	{
		int schemaVersion;
		int retryCount = 0;
		try
		{
			schemaVersion = Utils.FixDbNullInt(DB.Instance.ExecuteScalarBreakingNetwork(conn, "IF (OBJECT_ID (N'TsysConfig', N'U') IS NOT NULL AND EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'Schemaversion' AND Object_ID = OBJECT_ID (N'TsysConfig', N'U'))) SELECT Schemaversion FROM TsysConfig ELSE SELECT 0", ref retryCount, true), 20);
		}
		catch (Exception e)
		{
			Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, "Could not get the current schema version of the database."), e);
			schemaVersion = int.MaxValue;
		}
		return schemaVersion;
	}

	/// <summary>
	/// Removes comments, then splits the text on lines that are exactly GO after trimming, in any
	/// case, and runs each non-empty batch in order. The text after the last GO runs as a final
	/// batch. For example, "A\nGO\nGO\nB" runs A, skips the empty batch and runs B. A null resource
	/// does nothing, and execution errors propagate to the caller.
	/// </summary>
	private static void ExecuteResource(object resource, string updateName, IDbConnection conn)
	{
		if (resource == null)
		{
			return;
		}
		StringBuilder statement = new StringBuilder();
		Logger.Info("Starting update: " + updateName);
		using (StringReader reader = new StringReader(SqlUtils.RemoveComments(resource.ToString(), false, false)))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				if (string.Equals(line.Trim(), "GO", StringComparison.InvariantCultureIgnoreCase))
				{
					string query = statement.ToString().Trim();
					if (query.Length > 0)
					{
						DB.Instance.ExecuteUpgradeQueryBreakingNetwork(conn, query);
					}
					statement.Clear();
				}
				else
				{
					statement.AppendLine(line);
				}
			}
		}
		string lastQuery = statement.ToString().Trim();
		if (lastQuery.Length > 0)
		{
			DB.Instance.ExecuteUpgradeQueryBreakingNetwork(conn, lastQuery);
		}
	}

	private static SortedDictionary<int, UpgradeScript> GetUpgradeScripts(int dbVersion, int currentVersion)
	{
		SortedDictionary<int, UpgradeScript> upgradeScripts = new SortedDictionary<int, UpgradeScript>();
		// Scans the resource set for the current UI culture, falling back to parent cultures. Keys
		// look like upgradescriptN, where N must parse as an integer inside the range. Two keys
		// that parse to the same N would make Add throw.
		foreach (DictionaryEntry entry in LocalizedStrings.GetResourceManager().GetResourceSet(CultureInfo.CurrentUICulture, true, true))
		{
			string resourceName = entry.Key.ToString();
			if (resourceName.StartsWith("upgradescript") && int.TryParse(resourceName.Replace("upgradescript", "").Trim(), out int scriptVersion) && scriptVersion > dbVersion && scriptVersion <= currentVersion)
			{
				upgradeScripts.Add(scriptVersion, new UpgradeScript(resourceName, entry.Value));
			}
		}
		return upgradeScripts;
	}

	/// <summary>
	/// Rewrites each exclusion as one row per server. For every row in the snapshot, it deletes all
	/// rows with that asset name and then inserts one row per server with the row's comment.
	/// Because the snapshot is read first, the newly inserted rows are not processed again.
	/// </summary>
	private static void MovePermanentScanItemExclusionsToTable(IDbConnection conn)
	{
		DataTable dataTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT * FROM TsysDonotscan");
		try
		{
			foreach (DataRow row in dataTable.Rows)
			{
				DB.Instance.ExecuteNonQuery(conn, "DELETE FROM TsysDonotscan WHERE Assetname=@Assetname", DB.Instance.NewDBParameter("@Assetname", row["Assetname"]));
				using DataTable serversTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT Servername FROM tsysASServers");
				foreach (DataRow serverRow in serversTable.Rows)
				{
					DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO TsysDonotscan (ServerName, Assetname, Comment) values (@ServerName,@Assetname,@Comment)", DB.Instance.NewDBParameter("@ServerName", serverRow["ServerName"]), DB.Instance.NewDBParameter("@Assetname", row["Assetname"]), DB.Instance.NewDBParameter("@Comment", row["Comment"]));
				}
			}
		}
		finally
		{
			dataTable?.Dispose();
		}
	}

	/// <summary>
	/// Inserts exactly one tsysMailConfig row from the server settings. It copies the first server
	/// that sends alert reports or event alerts, or the first server if none does. An empty server
	/// table inserts nothing.
	/// </summary>
	private static void MovePermanentScanItemExclusionsToTable2(IDbConnection conn)
	{
		using DataTable dataTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT * FROM tsysASServers");
		bool mailConfigAdded = false;
		if (dataTable.Rows.Count > 0)
		{
			foreach (DataRow row in dataTable.Rows)
			{
				// The flags are compared as the text "True", so only boolean true values from the
				// row count.
				if (row["SendAlertreports"].ToString() == "True" || row["SendEventAlerts"].ToString() == "True")
				{
					DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO tsysMailConfig (ServerName, SMTPserver, SMTPport, SMTPFrom, SMTPFromDisplay, SMTPAuthenticate, SMTPUsername, SMTPPassword, SendAlertReports, SendEventAlerts, SMTPUseSSL)  VALUES (@ServerName,@SMTPserver, @SMTPport, @SMTPFrom, @SMTPFromDisplay, @SMTPAuthenticate, @SMTPUsername, @SMTPPassword, @SendAlertReports, @SendEventAlerts, @SMTPUseSSL)", DB.Instance.NewDBParameter("@ServerName", row["ServerName"]), DB.Instance.NewDBParameter("@SMTPserver", row["SMTPserver"]), DB.Instance.NewDBParameter("@SMTPport", row["SMTPport"]), DB.Instance.NewDBParameter("@SMTPFrom", row["SMTPFrom"]), DB.Instance.NewDBParameter("@SMTPFromDisplay", row["SMTPFromDisplay"]), DB.Instance.NewDBParameter("@SMTPAuthenticate", row["SMTPAuthenticate"]), DB.Instance.NewDBParameter("@SMTPUsername", row["SMTPUsername"]), DB.Instance.NewDBParameter("@SMTPPassword", row["SMTPPassword"]), DB.Instance.NewDBParameter("@SendAlertReports", row["SendAlertReports"]), DB.Instance.NewDBParameter("@SendEventAlerts", row["SendEventAlerts"]), DB.Instance.NewDBParameter("@SMTPUseSSL", row["SMTPUseSSL"]));
					mailConfigAdded = true;
					break;
				}
			}

			DataRow dataRow = dataTable.Rows[0];
			if (!mailConfigAdded)
			{
				DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO tsysMailConfig (ServerName,SMTPserver,SMTPport, SMTPFrom,SMTPFromDisplay,SMTPAuthenticate,SMTPUsername,SMTPPassword,SendAlertReports,SendEventAlerts, SMTPUseSSL)  VALUES (@ServerName,@SMTPserver, @SMTPport, @SMTPFrom, @SMTPFromDisplay, @SMTPAuthenticate, @SMTPUsername, @SMTPPassword, @SendAlertReports, @SendEventAlerts, @SMTPUseSSL)", DB.Instance.NewDBParameter("@ServerName", dataRow["ServerName"]), DB.Instance.NewDBParameter("@SMTPserver", dataRow["SMTPserver"]), DB.Instance.NewDBParameter("@SMTPport", dataRow["SMTPport"]), DB.Instance.NewDBParameter("@SMTPFrom", dataRow["SMTPFrom"]), DB.Instance.NewDBParameter("@SMTPFromDisplay", dataRow["SMTPFromDisplay"]), DB.Instance.NewDBParameter("@SMTPAuthenticate", dataRow["SMTPAuthenticate"]), DB.Instance.NewDBParameter("@SMTPUsername", dataRow["SMTPUsername"]), DB.Instance.NewDBParameter("@SMTPPassword", dataRow["SMTPPassword"]), DB.Instance.NewDBParameter("@SendAlertReports", dataRow["SendAlertReports"]), DB.Instance.NewDBParameter("@SendEventAlerts", dataRow["SendEventAlerts"]), DB.Instance.NewDBParameter("@SMTPUseSSL", dataRow["SMTPUseSSL"]));
			}
		}
	}

	/// <summary>
	/// Sets MultipleServersUseDefaultEncryptionKey to true when at most one server exists and false
	/// otherwise. For example, 0 or 1 servers give true and 2 gives false.
	/// </summary>
	private static void AddEmailAccountsToMailConfig(IDbConnection conn)
	{
		int serverCount = Utils.FixDbNullInt(DB.Instance.ExecuteScalarBreakingNetwork(conn, "SELECT COUNT(1) FROM tsysASServers", true));
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE TsysConfig SET MultipleServersUseDefaultEncryptionKey = @MultipleServersUseDefaultEncryptionKey", DB.Instance.NewDBParameter("@MultipleServersUseDefaultEncryptionKey", serverCount <= 1));
	}

	/// <summary>
	/// Turns the member lists of the legacy web roles into tsysRoles, tsysRolePermissions and
	/// tsysRoleMembers rows. Nothing happens unless at least one role lists members. Afterwards it
	/// adds a shared role that every non-anonymous web user joins.
	/// </summary>
	private static void MoveAggregateGroupsToTable(IDbConnection conn)
	{
		// The base permission set that every converted role and the shared role start from.
		int[] agentRoles = new int[24]
		{
			19, 20, 21, 23, 24, 26, 27, 28, 29, 30,
			31, 32, 33, 34, 35, 36, 37, 38, 39, 40,
			41, 42, 46, 49
		};

		DataTable dataTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT AuthID, AuthMembers, AuthDescription FROM tsysWebRoles");
		bool hasMembers = false;
		foreach (DataRow row in dataTable.Rows)
		{
			if (!string.IsNullOrWhiteSpace(Utils.FixDbNull<string>(row["AuthMembers"])))
			{
				hasMembers = true;
				break;
			}
		}

		if (!hasMembers)
		{
			return;
		}

		// Loads every web user except the two unauthenticated placeholder accounts, which are
		// filtered by name.
		DataTable usersTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT Username FROM tsysWebUsers WHERE username <> '.\\Unauthenticated' AND username <> '..\\Unauthenticated'");
		List<string> webUsers = new List<string>();
		FillWebUsers(usersTable, webUsers);
		// Each role-specific set starts with permission 1, so every converted role gets it in
		// addition to the base set.
		int[] viewBasicActions = new int[2] { 1, 8 };
		int[] viewAdvancedActions = new int[2] { 1, 9 };
		int[] rescanComputers = new int[2] { 1, 11 };
		int[] editData = new int[2] { 1, 7 };
		int[] editReports = new int[2] { 1, 15 };
		int[] addComments = new int[2] { 1, 12 };
		int[] addDocs = new int[2] { 1, 13 };
		int[] editConfiguration = new int[5] { 1, 2, 3, 4, 5 };
		int[] editLicenses = new int[3] { 1, 14, 44 };
		int[] wakeOnLan = new int[2] { 1, 10 };
		int[] executeDatabasescripts = new int[6] { 1, 2, 3, 4, 5, 6 };
		int[] deployment = new int[2] { 1, 17 };
		int[] globalTabs = new int[2] { 1, 16 };
		int[] extraAssetManagementPermissions = new int[2] { 1, 47 };
		HandleWebroles(new HandleWebrolesModel
		{
			UpgradeSqlConnection = conn,
			Webroles = dataTable,
			WebUsers = webUsers,
			AgentRoles = agentRoles,
			ViewBasicActions = viewBasicActions,
			ViewAdvancedActions = viewAdvancedActions,
			RescanComputers = rescanComputers,
			EditData = editData,
			EditReports = editReports,
			AddComments = addComments,
			AddDocs = addDocs,
			EditConfiguration = editConfiguration,
			EditLicenses = editLicenses,
			WakeOnLan = wakeOnLan,
			ExecuteDatabasescripts = executeDatabasescripts,
			Deployment = deployment,
			GlobalTabs = globalTabs
		});
		// Returns the key of the role with this name, given both a select and an insert statement
		// for it.
		int assetManagementGroupId = DB.Instance.GetUniqueKeyBreakingNetwork(conn, "SELECT * FROM tsysRoles WHERE Name=@n", "INSERT INTO tsysRoles (Name) VALUES (@n)", DB.Instance.NewDBParameter("@n", "Asset Management 5.x"));
		List<int> list = new List<int>(agentRoles);
		list.AddRange(extraAssetManagementPermissions);
		// The shared role receives the base set plus permissions 1 and 47, and all web users join
		// it, but only when there are web users to assign.
		if (webUsers.Count > 0)
		{
			AssignPermissionsToGroup(conn, list, assetManagementGroupId);
			AssignWebUsersToGroup(conn, webUsers, assetManagementGroupId);
		}
	}

	/// <summary>
	/// Skips blank names and trims the rest. Each user gets a membership row and has its htblusers
	/// Roleid set to this role.
	/// </summary>
	private static void AssignWebUsersToGroup(IDbConnection conn, List<string> webUsers, int assetManagementGroupId)
	{
		foreach (string webUser in webUsers)
		{
			if (!string.IsNullOrWhiteSpace(webUser))
			{
				DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO tsysRoleMembers (RoleID, Member) VALUES (@RoleID, @Member)", DB.Instance.NewDBParameter("@RoleID", assetManagementGroupId), DB.Instance.NewDBParameter("@Member", webUser.Trim()));
				DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE htblusers SET Roleid=@Roleid WHERE name=@name", DB.Instance.NewDBParameter("@Roleid", assetManagementGroupId), DB.Instance.NewDBParameter("@name", webUser.Trim()));
			}
		}
	}

	/// <summary>
	/// Inserts one permission row per id, with no duplicate check, so the caller's list decides the
	/// final set.
	/// </summary>
	private static void AssignPermissionsToGroup(IDbConnection conn, List<int> newList, int newId)
	{
		foreach (int item in newList)
		{
			DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO tsysRolePermissions (RoleID, PermissionID) VALUES (@RoleID, @PermissionID)", DB.Instance.NewDBParameter("@RoleID", newId), DB.Instance.NewDBParameter("@PermissionID", item));
		}
	}

	/// <summary>
	/// For each legacy role, AuthMembers is split on commas, and an empty list falls back to all
	/// web users. AddPermissions appends the role's extra ids to a fresh copy of the base set. A
	/// role that it rejects is skipped. Otherwise a role named after AuthDescription gets those
	/// permissions and the trimmed, non-blank members. For example, AuthID 4 yields the 24 base ids
	/// plus 1 and 11, which is 26 rows.
	/// </summary>
	private static void HandleWebroles(HandleWebrolesModel webrolesModel)
	{
		IDbConnection conn = webrolesModel.UpgradeSqlConnection;
		DataTable webroles = webrolesModel.Webroles;
		List<string> webUsers = webrolesModel.WebUsers;
		int[] agentRoles = webrolesModel.AgentRoles;
		int[] viewBasicActions = webrolesModel.ViewBasicActions;
		int[] viewAdvancedActions = webrolesModel.ViewAdvancedActions;
		int[] rescanComputers = webrolesModel.RescanComputers;
		int[] editData = webrolesModel.EditData;
		int[] editReports = webrolesModel.EditReports;
		int[] addComments = webrolesModel.AddComments;
		int[] addDocs = webrolesModel.AddDocs;
		int[] editConfiguration = webrolesModel.EditConfiguration;
		int[] editLicenses = webrolesModel.EditLicenses;
		int[] wakeOnLan = webrolesModel.WakeOnLan;
		int[] executeDatabasescripts = webrolesModel.ExecuteDatabasescripts;
		int[] deployment = webrolesModel.Deployment;
		int[] globalTabs = webrolesModel.GlobalTabs;
		foreach (DataRow row in webroles.Rows)
		{
			string[] members = (Utils.FixDbNull<string>(row["AuthMembers"]) ?? "").Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
			if (members.Length == 0)
			{
				members = webUsers.ToArray();
			}

			int authId = Utils.FixDbNullInt(row["AuthID"]);
			string authDescription = Utils.FixDbNull<string>(row["AuthDescription"]);
			List<int> permissions = new List<int>(agentRoles);
			AddPermissionsModel addPermissionsModel = new AddPermissionsModel
			{
				Id = authId,
				Permissions = permissions,
				ViewBasicActions = viewBasicActions,
				ViewAdvancedActions = viewAdvancedActions,
				RescanComputers = rescanComputers,
				EditData = editData,
				EditReports = editReports,
				AddComments = addComments,
				AddDocs = addDocs,
				EditConfiguration = editConfiguration,
				EditLicenses = editLicenses,
				WakeOnLan = wakeOnLan,
				ExecuteDatabasescripts = executeDatabasescripts,
				Deployment = deployment,
				GlobalTabs = globalTabs,
			};
			// A true result means skip this role. That covers AuthID 1 and every id without a
			// case.
			if (!AddPermissions(addPermissionsModel))
			{
				int roleId = DB.Instance.GetUniqueKeyBreakingNetwork(conn, "SELECT * FROM tsysRoles WHERE Name=@n", "INSERT INTO tsysRoles (Name) VALUES (@n)", DB.Instance.NewDBParameter("@n", authDescription));
				foreach (int item in permissions)
				{
					DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO tsysRolePermissions (RoleID, PermissionID) VALUES (@RoleID, @PermissionID)", DB.Instance.NewDBParameter("@RoleID", roleId), DB.Instance.NewDBParameter("@PermissionID", item));
				}

				foreach (string usermember in members)
				{
					if (!string.IsNullOrWhiteSpace(usermember))
					{
						DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO tsysRoleMembers (RoleID, Member) VALUES (@RoleID, @Member)", DB.Instance.NewDBParameter("@RoleID", roleId), DB.Instance.NewDBParameter("@Member", usermember.Trim()));
					}
				}
			}
		}
	}

	/// <summary>
	/// Appends each non-blank user name in row order. Names are added as read, and trimming happens
	/// later in AssignWebUsersToGroup.
	/// </summary>
	private static void FillWebUsers(DataTable usersFromWebUsers, List<string> webusers)
	{
		foreach (DataRow row in usersFromWebUsers.Rows)
		{
			string userName = Utils.FixDbNull<string>(row["Username"]);
			if (!string.IsNullOrWhiteSpace(userName))
			{
				webusers.Add(userName);
			}
		}
	}

	/// <summary>
	/// Appends the permission set for the given AuthID to the list it receives and returns false,
	/// meaning the role is created. For 1 and for ids with no case (13, 14, 15 and any above 17),
	/// it returns true and the list is left unchanged.
	/// </summary>
	private static bool AddPermissions(AddPermissionsModel permissionsModel)
	{
		int id = permissionsModel.Id;
		List<int> permissions = permissionsModel.Permissions;
		int[] viewBasicActions = permissionsModel.ViewBasicActions;
		int[] viewAdvancedActions = permissionsModel.ViewAdvancedActions;
		int[] rescanComputers = permissionsModel.RescanComputers;
		int[] editData = permissionsModel.EditData;
		int[] editReports = permissionsModel.EditReports;
		int[] addComments = permissionsModel.AddComments;
		int[] addDocs = permissionsModel.AddDocs;
		int[] editConfiguration = permissionsModel.EditConfiguration;
		int[] editLicenses = permissionsModel.EditLicenses;
		int[] wakeOnLan = permissionsModel.WakeOnLan;
		int[] executeDatabasescripts = permissionsModel.ExecuteDatabasescripts;
		int[] deployment = permissionsModel.Deployment;
		int[] globalTabs = permissionsModel.GlobalTabs;
		switch (id)
		{
			case 1:
				return true;
			case 2:
				permissions.AddRange(viewBasicActions);
				break;
			case 3:
				permissions.AddRange(viewAdvancedActions);
				break;
			case 4:
				permissions.AddRange(rescanComputers);
				break;
			case 5:
				permissions.AddRange(editData);
				break;
			case 6:
				permissions.AddRange(editReports);
				break;
			case 7:
				permissions.AddRange(addComments);
				break;
			case 8:
				permissions.AddRange(addDocs);
				break;
			case 9:
				permissions.AddRange(editConfiguration);
				break;
			case 10:
				permissions.AddRange(editLicenses);
				break;
			case 11:
				permissions.AddRange(wakeOnLan);
				break;
			case 12:
				permissions.AddRange(executeDatabasescripts);
				break;
			case 16:
				permissions.AddRange(deployment);
				break;
			case 17:
				permissions.AddRange(globalTabs);
				break;
			default:
				return true;
		}

		return false;
	}

	/// <summary>
	/// Remaps permission ids inside three named roles: Deployment 12→17, Add docs 9→13, GlobalTabs
	/// 12→16. Each update filters by role name, so the order of the three statements does not
	/// change the result.
	/// </summary>
	private static void MoveApplicationFamiliesToTable(IDbConnection conn)
	{
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tsysRolePermissions SET PermissionID = 17 WHERE PermissionID = 12 AND RoleID IN (SELECT RoleID FROM tsysRoles WHERE Name = 'Deployment')");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tsysRolePermissions SET PermissionID = 13 WHERE PermissionID = 9 AND RoleID IN (SELECT RoleID FROM tsysRoles WHERE Name = 'Add docs')");
		DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tsysRolePermissions SET PermissionID = 16 WHERE PermissionID = 12 AND RoleID IN (SELECT RoleID FROM tsysRoles WHERE Name = 'GlobalTabs')");
	}

	/// <summary>
	/// Rewrites every knowledge-base message with its sanitized HTML, one update per row keyed by
	/// kbid.
	/// </summary>
	private static void TransformKnowledgebaseMessage(IDbConnection conn)
	{
		foreach (DataRow row in DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT kbid, message FROM htblknowledgebase").Rows)
		{
			DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE htblknowledgebase SET message = @message WHERE kbid = @kbid", DB.Instance.NewDBParameter("@message", HtmlSanitizer.SanitizeHtml(row["message"].ToString())), DB.Instance.NewDBParameter("@kbid", row["kbid"]));
		}
	}

	/// <summary>
	/// Splits each account's aliases on semicolons, dropping empty pieces but not trimming. For
	/// example, "a@x;;b@x" inserts two rows, and " b@x" keeps its leading space.
	/// </summary>
	private static void FillEmailAliasesTable(IDbConnection conn)
	{
		foreach (DataRow row in DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT accountid, aliases, displayname FROM htblemailaccounts").Rows)
		{
			string[] aliases = row["aliases"].ToString().Split(new string[1] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string email in aliases)
			{
				DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT htblemailaccountaliases (accountid, email, displayname) VALUES (@accountid, @email, @displayname)", DB.Instance.NewDBParameter("@accountid", row["accountid"]), DB.Instance.NewDBParameter("@email", email), DB.Instance.NewDBParameter("@displayname", row["displayname"]));
			}
		}
	}

	/// <summary>
	/// Handles assets of type 18 that have VMware info not marked as vCenter. Their network rows
	/// move to the host, each disk gets a new datastore, the info is retyped as VmwareHost, and the
	/// guests are linked or created. Finally all guest MACs are trimmed and uppercased. One try
	/// covers everything, so an error stops the remaining assets and is only logged.
	/// </summary>
	private static void AddNetworkDevicesToVmAssets(IDbConnection conn)
	{
		try
		{
			using DataTable dataTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT AssetID, lastchanged, lasttried FROM tblAssets WHERE Assettype = 18");
			foreach (DataRow item in dataTable.Rows)
			{
				int assetId = Utils.FixDbNullInt(item["AssetID"]);
				DataTable vmwareInfoTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT VmwareID, Version FROM tblVmwareInfo WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetId));
				if (vmwareInfoTable.Rows.Count == 0)
				{
					continue;
				}

				string version = Utils.FixDbNull<string>(vmwareInfoTable.Rows[0]["Version"]);
				// A version mentioning vcenter, in any case, is skipped, so only host records are
				// converted.
				if (!string.IsNullOrWhiteSpace(version) && version.ToLowerInvariant().Contains("vcenter"))
				{
					continue;
				}

				int vmwareId = Utils.FixDbNullInt(vmwareInfoTable.Rows[0]["VmwareID"]);
				DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareNetwork SET AssetId = null, HostID=@HostID, NetworkType=@NetworkType WHERE AssetID=@AssetID", DB.Instance.NewDBParameter("@AssetID", assetId), DB.Instance.NewDBParameter("@NetworkType", NetworkType.IP), DB.Instance.NewDBParameter("@HostID", vmwareId));
				foreach (DataRow row in DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT DiskID FROM tblVmwareDisk WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetId)).Rows)
				{
					// Inserts a new accessible datastore for each disk and points the disk at it
					// instead of the asset.
					int datastoreId = DB.Instance.ExecuteInsertBreakingNetwork(conn, "INSERT INTO tblVmwareDatastores(HostID, Accessible) VALUES (@HostID, 1)", DB.Instance.NewDBParameter("@HostID", vmwareId));
					DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareDisk SET DatastoreID=@DatastoreID, AssetID=null WHERE DiskID=@DiskID", DB.Instance.NewDBParameter("@DatastoreID", datastoreId), DB.Instance.NewDBParameter("@DiskID", row["DiskID"]));
				}

				DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareInfo SET AssetType=@AssetType WHERE VmwareID=@VmwareID", DB.Instance.NewDBParameter("@AssetType", AssetTypes.VmwareHost), DB.Instance.NewDBParameter("@VmwareID", vmwareId));
				DateTime lastSeen = Utils.FixDbNullDateTime(item["lastchanged"]);
				DateTime lastTried = Utils.FixDbNullDateTime(item["lasttried"]);
				AddVirtualMachineToAssetGroup(lastSeen, lastTried, vmwareId, assetId, conn);
			}

			using DataTable guestNetworkTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT GuestNetworkID, MacAddress FROM tblVmwareGuestNetwork");
			if (guestNetworkTable.Rows.Count <= 0)
			{
				return;
			}

			foreach (DataRow guestNetworkRow in guestNetworkTable.Rows)
			{
				string mac = guestNetworkRow["MacAddress"].ToString();
				if (!string.IsNullOrWhiteSpace(mac))
				{
					DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareGuestNetwork SET MacAddress=@MacAddress WHERE GuestNetworkID=@GuestNetworkID", DB.Instance.NewDBParameter("@MacAddress", mac.Trim().ToUpperInvariant()), DB.Instance.NewDBParameter("@GuestNetworkID", guestNetworkRow["GuestNetworkID"]));
				}
			}
		}
		catch (Exception ex)
		{
			_ = ex;
			Exception e = ex;
			Logger.Error("Error during upgrade oid vmware data: " + ExceptionExtension.GetInnermostExceptionMessage(e, ""), e);
		}
	}

	/// <summary>
	/// Loads the VMware guests recorded for the asset and passes them on with the host id. An asset
	/// without guests is left as is.
	/// </summary>
	private static void AddVirtualMachineToAssetGroup(DateTime lastSeen, DateTime lastTried, int hostId, int assetId, IDbConnection conn)
	{
		DataTable dataTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT GuestID, Name, lastchanged, Memory FROM tblVmwareGuest WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetId));
		if (dataTable.Rows.Count == 0)
		{
			return;
		}

		AddMachineWithDiskInfoToAssetGroup(lastSeen, lastTried, hostId, conn, dataTable);
	}

	/// <summary>
	/// Decides per guest. If any of its MACs matches an existing asset, the guest is linked to the
	/// first match and that asset's type (NetworkDevice when blank). If it has no MACs, the guest
	/// row is deleted. Otherwise a new asset is created in asset group 0 and linked. Each guest has
	/// its own catch, which logs at info level, so one failure does not stop the others.
	/// </summary>
	private static void AddMachineWithDiskInfoToAssetGroup(DateTime lastSeen, DateTime lastTried, int hostId, IDbConnection conn, DataTable table)
	{
		using DatabaseContext databaseContext = new DatabaseContext(conn);
		IAssetRepository assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();
		IAssetMacAddressRepository assetMacAddressRepository = RepositoryBuilder.GetRepository<IAssetMacAddressRepository>();
		IAssetGroupRepository assetGroupRepository = RepositoryBuilder.GetRepository<IAssetGroupRepository>();
		AssetGroup assetGroupById = assetGroupRepository.GetAssetGroupById(0, (IDbContext)(object)databaseContext);
		IIndirectScanRepository indirectScanRepository = RepositoryBuilder.GetRepository<IIndirectScanRepository>();
		IAssetCustomRepository assetCustomRepository = RepositoryBuilder.GetRepository<IAssetCustomRepository>();
		VmwareGuestManager vmwareGuestManager = new VmwareGuestManager((IScanConfig)ServiceStart.ScanConfig, assetMacAddressRepository, assetRepository, indirectScanRepository, assetCustomRepository, PrineMex.DiContainer.GetInstance<IEchoGroupManager>());
		foreach (DataRow row in table.Rows)
		{
			try
			{
				DataTable macTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT MacAddress FROM tblVmwareGuestNetwork WHERE GuestID = @GuestID", DB.Instance.NewDBParameter("@GuestID", row["GuestID"]));
				bool handled = false;
				if (macTable.Rows.Count > 0)
				{
					// Builds one parameter per MAC and an IN list from their names. For example,
					// two MACs give "@mac0, @mac1".
					DbParameter[] macParameters = macTable.AsEnumerable().Select((DataRow arg, int j) => DB.Instance.NewDBParameter($"@mac{j}", arg.Field<string>("MacAddress"))).ToArray();
					string pDBNames = string.Join(", ", ((IEnumerable<DbParameter>)macParameters).Select((DbParameter e) => e.ParameterName));
					DataTable matchedAssetsTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT tblAssetMacAddress.AssetID AS AssetID, tblAssets.Assettype AS Assettype FROM tblAssetMacAddress\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tINNER JOIN tblAssets ON tblAssetMacAddress.AssetID = tblAssets.AssetID\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tWHERE tblAssetMacAddress.Mac IN (" + pDBNames + ")", macParameters);
					if (matchedAssetsTable.Rows.Count > 0)
					{
						int matchedAssetId = Utils.FixDbNullInt(matchedAssetsTable.Rows[0]["AssetID"]);
						DataTable assetTypeTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT Assettype FROM tblAssets WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", matchedAssetId));
						DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareGuest SET AssetID=@AssetID, HostID=@HostID, MacAddress=@MacAddress, AssetType=@AssetType WHERE GuestID=@GuestID", DB.Instance.NewDBParameter("@AssetID", matchedAssetId), DB.Instance.NewDBParameter("@HostID", hostId), DB.Instance.NewDBParameter("@MacAddress", macTable.Rows[0]["MacAddress"].ToString().Trim().ToUpperInvariant()), DB.Instance.NewDBParameter("@AssetType", string.IsNullOrEmpty(assetTypeTable.Rows[0]["Assettype"].ToString()) ? AssetTypes.NetworkDevice : assetTypeTable.Rows[0]["Assettype"]), DB.Instance.NewDBParameter("@GuestID", row["GuestID"]));
						handled = true;
					}
				}
				else
				{
					handled = true;
					DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "DELETE FROM tblVmwareGuest WHERE GuestID=@GuestID", DB.Instance.NewDBParameter("@GuestID", row["GuestID"]));
				}

				if (handled)
				{
					continue;
				}

				VirtualMachine virtualMachine = new VirtualMachine();
				List<VmwareGuestNetwork> networkDevices = new List<VmwareGuestNetwork>();
				// Fills the network devices and the guest MAC before the asset is built, because
				// CreateVirtualAsset reads the MAC for Mac and AssetUnique.
				AddVirtualMachineNetworkDevice(conn, macTable, networkDevices, virtualMachine);
				Asset asset = CreateVirtualAsset(row, assetGroupById, lastSeen, lastTried, virtualMachine);
				virtualMachine.Asset = asset;
				vmwareGuestManager.UpdateVmMacAddresses(virtualMachine, (IDbContext)(object)databaseContext);
				((IRepositoryBase<AssetGroup>)assetGroupRepository).UpdateAndSave(assetGroupById, (IDbContext)(object)databaseContext);
				int id = ((IRepositoryBase<Asset>)assetRepository).AddOrUpdateAndSave(asset, (IDbContext)(object)databaseContext).Id;
				DB.Instance.ExecuteNonQuery(conn, "UPDATE tblVmwareGuest SET AssetID=@AssetID, HostID=@HostID, MacAddress=@MacAddress, AssetType=@AssetType WHERE GuestID=@GuestID", DB.Instance.NewDBParameter("@AssetID", id), DB.Instance.NewDBParameter("@HostID", hostId), DB.Instance.NewDBParameter("@MacAddress", asset.Mac ?? string.Empty), DB.Instance.NewDBParameter("@AssetType", AssetTypes.NetworkDevice), DB.Instance.NewDBParameter("@GuestID", row["GuestID"]));
			}
			catch (Exception ex)
			{
				_ = ex;
				Exception e = ex;
				Logger.Info("Upgrade - VM: " + e.Message + " " + e.StackTrace);
			}
		}
	}

	/// <summary>
	/// Adds an uppercased network device for each non-blank MAC that does not equal an existing
	/// asset's AssetUnique. The comparison is exact and case-sensitive. The guest's MacAddress ends
	/// up as the last MAC added.
	/// </summary>
	private static void AddVirtualMachineNetworkDevice(IDbConnection conn, DataTable macs, List<VmwareGuestNetwork> guestNetworks, VirtualMachine currentGuest)
	{
		if (macs.Rows.Count <= 0)
		{
			return;
		}

		DbParameter[] macParameters = macs.AsEnumerable().Select((DataRow arg, int j) => DB.Instance.NewDBParameter($"@mac{j}", arg.Field<string>("MacAddress"))).ToArray();
		string pDBNames = string.Join(", ", ((IEnumerable<DbParameter>)macParameters).Select((DbParameter e) => e.ParameterName));
		DataTable dataTable = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT AssetUnique FROM tblAssets WHERE Mac IN (" + pDBNames + ")", macParameters);
		foreach (DataRow row in macs.Rows)
		{
			if (dataTable.Rows.Count > 0 && dataTable.AsEnumerable().Any((DataRow e) => e.Field<string>("AssetUnique") == row["MacAddress"]?.ToString()))
			{
				continue;
			}

			string mac = Utils.FixDbNull<string>(row["MacAddress"]);
			if (!string.IsNullOrWhiteSpace(mac))
			{
				guestNetworks.Add(new VmwareGuestNetwork
				{
					Mac = mac.ToUpperInvariant()
				});
				currentGuest.MacAddress = mac.ToUpperInvariant();
			}
		}

		currentGuest.NetworkDevices = guestNetworks;
	}

	/// <summary>
	/// Builds a network-device asset for a guest, with first seen equal to last seen and one empty
	/// custom record. AssetUnique is the uppercased MAC, or "upgrade" plus a new GUID when there is
	/// no MAC, so it is never empty. The asset is also added to the group's Assets.
	/// </summary>
	private static Asset CreateVirtualAsset(DataRow guestRow, AssetGroup group, DateTime lastSeen, DateTime lastTried, VirtualMachine guest)
	{
		Asset asset = new Asset
		{
			Assettype = AssetTypes.NetworkDevice,
			AssetTypeLock = false,
			Scanserver = ServiceStart.ScanConfig.ThisServer,
			ServiceVersion = ServiceStart.ScanConfig.ServiceVersion,
			Lastseen = lastSeen,
			Firstseen = lastSeen,
			Lasttried = lastTried,
			AssetName = Utils.FixDbNull<string>(guestRow["Name"]),
			AssetCustom = new List<AssetCustom>
			{
				new AssetCustom()
			},
			ManualMAC = false,
			Mac = guest.GetMacAddress,
			LastChanged = Utils.FixDbNullDateTime(guestRow["lastchanged"]),
			LocationID = -1,
			Memory = Utils.FixDbNull<decimal>(guestRow["Memory"]),
			AssetUnique = (!string.IsNullOrWhiteSpace(guest.GetMacAddress) ? guest.GetMacAddress.ToUpperInvariant() : ("upgrade" + Guid.NewGuid().ToString()))
		};
		group.Assets.Add(asset);
		return asset;
	}

	/// <summary>
	/// Returns the fixed notices tied to script 231, 290, 300, 530, 550 or 750, and an empty list
	/// for any other number. For 550, the second notice is added only when Windows agent assets
	/// exist.
	/// </summary>
	private List<NewFeature> GetNewFeatures(int upgradeScript, IDbConnection conn)
	{
		List<NewFeature> list = new List<NewFeature>();
		switch (upgradeScript)
		{
			case 231:
				list.Add(new NewFeature
				{
					Id = 1,
					Name = "Silent Miletra install",
					Icon = "Silent-Install-Icon.png",
					Link = "https://www.miletra.example/knowledgebase/miletra-silent-install/",
					Version = "8.0",
					IsGated = false,
				});
				
				list.Add(new NewFeature
				{
					Id = 2,
					Name = "MIB Browser",
					Icon = "MIB-Browser-Icon.png",
					Link = "https://www.miletra.example/knowledgebase/mib-browser/",
					Version = "8.0",
					IsGated = true,
				});
				list.Add(new NewFeature
				{
					Id = 3,
					Name = "Asset Radar",
					Icon = "Asset-Radar-Icon.png",
					Link = "https://www.miletra.example/knowledgebase/asset-radar/",
					Version = "8.0",
					IsGated = true
				});
				break;
			case 290:
				list.Add(new NewFeature
				{
					Id = 4,
					Name = "Credential-free Device Recognition",
					Icon = "Asset-Recognition-Icon.png",
					Link = "https://www.miletra.example/knowledgebase/credential-free-device-recognition/",
					Version = "8.2",
					IsGated = true,
					PermissionId = 2
				});
				break;
			case 300:
				list.Add(new NewFeature
				{
					Id = 5,
					Name = "Microsoft Cloud Service",
					Icon = "MicrosoftCloudService32.png",
					Link = "https://www.miletra.example/knowledgebase/creating-microsoft-cloud-services-application/",
					Version = "8.3",
					IsGated = true
				});
				break;
			case 530:
				list.Add(new NewFeature
				{
					Id = 11,
					Icon = "aws48.png",
					Name = "Support for multiple AWS account in the same region",
					Link = "https://www.miletra.example/knowledgebase/how-to-scan-an-aws-cloud-environment/",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0",
				});
				list.Add(new NewFeature
				{
					Id = 12,
					Icon = "Info.png",
					Name = "Windows certificates scanning",
					Link = "https://www.miletra.example/knowledgebase/windows-computer-certificates/",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0"
				});
				list.Add(new NewFeature
				{
					Id = 13,
					Icon = "Info.png",
					Name = "Microsoft Store Apps scanning",
					Link = "https://www.miletra.example/knowledgebase/microsoft-store-apps/",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0"
				});
				list.Add(new NewFeature
				{
					Id = 14,
					Icon = "services.png",
					Name = "Windows drivers scanning",
					Link = "https://www.youtube.com/watch?v=KXZUEx_7GTo",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0"
				});
				list.Add(new NewFeature
				{
					Id = 15,
					Icon = "linux48.png",
					Name = "Improved Linux scanning: custom file and directory scanning, users and groups, extra software",
					Link = "https://www.miletra.example/knowledgebase/how-to-scan-linux-computers/",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0",
				});
				list.Add(new NewFeature
				{
					Id = 16,
					Icon = "domain.gif",
					Name = "LDAPS support for Active Directory scanning",
					Link = "https://www.miletra.example/knowledgebase/ldaps/",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0",
				});
				list.Add(new NewFeature
				{
					Id = 17,
					Icon = "azureAd16.png",
					Name = "Microsoft Entra ID (Azure Active Directory) users and groups scanning",
					Link = "https://www.miletra.example/knowledgebase/azure-active-directory/",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0",
				});
				list.Add(new NewFeature
				{
					Id = 18,
					Icon = "Info.png",
					Name = "Extended monitor data",
					Link = "https://content.miletra.example/EDSVideo",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0",
				});
				list.Add(new NewFeature
				{
					Id = 19,
					Icon = "Info.png",
					Name = "Windows rename detection without MAC address",
					Link = "https://www.miletra.example/knowledgebase/windows-rename-detection/",
					PermissionId = 5,
					IsGated = false,
					Version = "10.0.0",
				});
				break;
			case 550:
				list.Add(new NewFeature
				{
					Id = 20,
					Icon = "Info.png",
					Name = "Welcome to the new menu layout",
					Link = "https://www.miletra.example/knowledgebase/old-new-ui/",
					MenuLink = "configuration/WebUsers/",
					PermissionId = 5,
					IsGated = false,
					Version = "10.2.0"
				});
				using (DatabaseContext databaseContext = new DatabaseContext(conn))
				{
					if (PrineMex.DiContainer.GetInstance<IAssetRepository>().DoAnyLsAgentWindowsAssetsExist((IDbContext)(object)databaseContext))
					{
						list.Add(new NewFeature
						{
							Id = 21,
							Icon = "LsAgent-Icon-32x32.png",
							Name = "Control auto-update for Windows LsAgent assets",
							Description = "Auto-update for Windows LsAgent assets can now be configured per group. Click the button below to configure their auto-update behavior.",
							Link = string.Empty,
							MenuLink = "Scanning/Echo/",
							PermissionId = 55,
							IsGated = false,
							Version = "10.2.0"
						});
					}
				}
				break;
			case 750:
				list.Add(new NewFeature
				{
					Id = 22,
					Icon = "activedirectory.png",
					Name = "Active Directory Local Administrative Password Solution (LAPS)",
					Description = "Configure your AD LAPS credential.",
					Link = "https://community.miletra.example/t5/scanning-your-network/scan-a-windows-computer-with-laps/ta-p/66295",
					MenuLink = "Scanning/Credentials/",
					PermissionId = 3,
					IsGated = false,
					Version = "10.4.0"
				});
				break;
		}

		return list;
	}

	/// <summary>
	/// Saves each notice through one context. If an exception occurs while conn is open, it is
	/// logged and the loop ends. If conn is not open, the method waits 5 minutes and tries the
	/// whole list again, with no retry limit. An empty list exits after one pass.
	/// </summary>
	private static void AddNewFeaturesForAdmins(List<NewFeature> newFeatures, IDbConnection conn)
	{
		bool featuresCreated = false;
		do
		{
			try
			{
				INewFeatureRepository repository = RepositoryBuilder.GetRepository<INewFeatureRepository>();
				
				using (DatabaseContext databaseContext = new DatabaseContext(conn))
				{
					foreach (NewFeature newFeature in newFeatures)
					{
						((IRepositoryBase<NewFeature>)repository).AddAndSave(newFeature, (IDbContext)(object)databaseContext);
					}
					featuresCreated = true;
				}
			}
			catch (Exception ex)
			{
				_ = ex;
				Exception e = ex;
				if (conn.State == ConnectionState.Open)
				{
					Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, "Exception during creation of new features"), e);
					featuresCreated = true;
				}
				else
				{
					Logger.Error("Could not connect to the database, retrying in 5 minutes.", e);
					Thread.Sleep((int)TimeSpan.FromMinutes(5.0).TotalMilliseconds);
					continue;
				}
			}
		}
		while (!featuresCreated);
	}

	/// <summary>
	/// Loads the iframe tab controls and keeps those whose state contains the filtered domain
	/// substring. It then sorts each into delete or update and applies the deletes and then the
	/// updates through a second context.
	/// </summary>
	private static void UpdateDatabaseOnExistingInstallations(IDbConnection conn)
	{
		List<WebTabControl> iframeControls = null;
		IWebTabControlRepository repository = RepositoryBuilder.GetRepository<IWebTabControlRepository>();

		using (DatabaseContext dbContext = new DatabaseContext(conn))
		{
			iframeControls = repository.GetIFrameControls((IDbContext)(object)dbContext);
		}

		if (((IEnumerable<WebTabControl>)iframeControls).IsNullOrEmpty())
		{
			return;
		}

		// Only iframe controls whose state mentions miletra.example are rewritten; all others are
		// left alone.
		iframeControls = iframeControls.Where((WebTabControl controlWithIFrame) => controlWithIFrame.State.CaseInsensitiveContains("miletra.example")).ToList();
		if (((IEnumerable<WebTabControl>)iframeControls).IsNullOrEmpty())
		{
			return;
		}

		// The two fixed keys are the only buckets the per-control overload writes to.
		Dictionary<string, List<WebTabControl>> dictionary = new Dictionary<string, List<WebTabControl>>
		{
			["delete"] = new List<WebTabControl>(),
			["update"] = new List<WebTabControl>()
		};
		foreach (WebTabControl tabControlWithIframe in iframeControls)
		{
			UpdateDatabaseOnExistingInstallations(dictionary, tabControlWithIframe);
		}

		using DatabaseContext dbContext2 = new DatabaseContext(conn);
		foreach (WebTabControl item in dictionary["delete"])
		{
			repository.RemoveIFrameControlById(item.Id, (IDbContext)(object)dbContext2);
		}

		foreach (WebTabControl item2 in dictionary["update"])
		{
			repository.UpdateIFrameControl(item2, (IDbContext)(object)dbContext2);
		}
	}

	/// <summary>
	/// Parses the control's stored state XML. If any of url, height, title, daily or urls is
	/// missing, the control is left unchanged. urls is split on semicolons with empty entries kept,
	/// so positions survive the rejoin.
	/// </summary>
	private static void UpdateDatabaseOnExistingInstallations(Dictionary<string, List<WebTabControl>> tabControlsToHandle, WebTabControl tabControlWithIframe)
	{
		if (tabControlWithIframe.StateAsXElement == null)
		{
			return;
		}
		XElement stateAsXElement = tabControlWithIframe.StateAsXElement;
		string[] urls;
		string mainUrl = stateAsXElement.Element("url")?.Value;
		string height = stateAsXElement.Element("height")?.Value;
		string title = stateAsXElement.Element("title")?.Value;
		string daily = stateAsXElement.Element("daily")?.Value;
		urls = stateAsXElement.Element("urls")?.Value.Split(';');
		if (mainUrl == null || height == null || title == null || daily == null || urls == null)
		{
			return;
		}

		// Blanks, in place, every list entry that contains the domain substring before any
		// decision is made.
		RemoveLsWebsitesFromUrls(urls);
		// The replacement keeps the original id and placement. Only State is rebuilt, and only in
		// the branches that keep the control.
		WebTabControl item = new WebTabControl
		{
			Id = tabControlWithIframe.Id,
			TabId = tabControlWithIframe.TabId,
			ControlId = tabControlWithIframe.ControlId,
			RowId = tabControlWithIframe.RowId,
			ColumnId = tabControlWithIframe.ColumnId
		};
		// An external main URL is kept, and only the miletra.example entries in the list are
		// cleared.
		if (!mainUrl.CaseInsensitiveContains("miletra.example"))
		{
			item.State = CreateTabControlStateXElement(mainUrl, height, title, daily, string.Join(";", urls)).ToString();
			tabControlsToHandle["update"].Add(item);
			return;
		}

		// If the list is now all blank, or only one non-empty entry remains and it still mentions
		// miletra.example, the whole control is deleted.
		if (Array.TrueForAll(urls, string.IsNullOrWhiteSpace) || ((IEnumerable<string>)urls).Count((string id) => !string.IsNullOrEmpty(id)) == 1 && urls.ContainsSubstring("miletra.example"))
		{
			tabControlsToHandle["delete"].Add(item);
			return;
		}

		string url = string.Empty;
		for (int i = 0; i < urls.Length; i++)
		{
			if (!((IEnumerable<char>)urls[i]).IsNullOrEmpty())
			{
				url = urls[i];
				urls[i] = string.Empty;
				break;
			}
		}

		item.State = CreateTabControlStateXElement(url, height, title, daily, string.Join(";", urls)).ToString();
		tabControlsToHandle["update"].Add(item);
	}

	/// <summary>
	/// Blanks, in place, each entry containing the domain substring, ignoring case. A null or empty
	/// array is left as is.
	/// </summary>
	private static void RemoveLsWebsitesFromUrls(string[] urls)
	{
		if (((IEnumerable<string>)urls).IsNullOrEmpty())
		{
			return;
		}

		for (int i = 0; i < urls.Length; i++)
		{
			if (urls[i].CaseInsensitiveContains("miletra.example"))
			{
				urls[i] = string.Empty;
			}
		}
	}

	/// <summary>
	/// Rebuilds the state element with its five children in a fixed order. These are the same names
	/// the parser reads.
	/// </summary>
	private static XElement CreateTabControlStateXElement(string url, string height, string title, string daily, string urlsConcatenated)
	{
		return new XElement(
			"state",
			new XElement("url", url),
			new XElement("height", height),
			new XElement("title", title),
			new XElement("daily", daily),
			new XElement("urls", urlsConcatenated)
		);
	}

	/// <summary>
	/// Run development scripts that have a feature toggle and were not executed during a CI/CD build.
	/// </summary>
	/// <param name="conn">An open database connection.</param>
	public static void RunGatedMigrations(IDbConnection conn)
	{
		// Does nothing when no feature toggle is enabled or the Gated-Migrations folder under the
		// application's base directory is missing.
		List<FeatureToggle> allEnabledFeatureToggles = FeatureTogglesProvider.GetAllEnabledFeatureToggles();
		if (allEnabledFeatureToggles.Count == 0)
		{
			return;
		}

		DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "scripts", "Gated-Migrations"));
		if (!directoryInfo.Exists)
		{
			Logger.DBG("Path to the 'Gated-Migrations' folder doesn't exist (" + directoryInfo.FullName + ").");
			return;
		}

		IGatedMigrationRepository repository = PrineMex.DiContainer.GetInstance<IGatedMigrationRepository>();
		List<GatedMigration> list = new List<GatedMigration>();
		using (DatabaseContext dbContext = new DatabaseContext(conn))
		{
			// Loads the migrations already recorded, so scripts run before are filtered out below.
			List<GatedMigration> executedMigrations = ((IGenericRepository<GatedMigration>)(object)repository).GetAllAsNoTracking((IDbContext)(object)dbContext)?.ToList();
			if (!((IEnumerable<GatedMigration>)executedMigrations).IsNullOrEmpty())
			{
				list.AddRange(executedMigrations);
			}
		}

		IEnumerable<UpgradeScript> enumerable = GetUnFilteredGatedMigrationScriptsFromDirectory(directoryInfo, allEnabledFeatureToggles, list);
		foreach (UpgradeScript item in enumerable)
		{
			string scriptFileName = item.GetScriptName();
			try
			{
				// A script is recorded only after it runs without error, under its file name
				// without .sql. A failing script is logged and not recorded, so it is tried again
				// on the next call.
				ExecuteResource(item.GetScriptContent(), scriptFileName, conn);
				Logger.Info("Executed the development script with file name '" + scriptFileName + "'.");
				using (DatabaseContext dbContext2 = new DatabaseContext(conn))
				{
					((IRepositoryBase<GatedMigration>)repository).AddAndSave(new GatedMigration
					{
						FeatureToggle = scriptFileName.Substring(0, scriptFileName.Length - ".sql".Length)
					}, (IDbContext)(object)dbContext2);
				}
				Logger.Info("Added the feature toggle to tsysGatedMigrations.");
			}
			catch (Exception ex)
			{
				_ = ex;
				Exception e = ex;
				Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e, "Error executing a development script: " + scriptFileName + "."), e);
			}
		}
	}

	/// <summary>
	/// Returns .sql files whose name without the extension matches an enabled toggle key, ignoring
	/// case, and is not yet recorded. For example, MyToggle.sql runs when toggle "mytoggle" is on.
	/// An error while reading a file stops the scan and returns the scripts collected so far.
	/// </summary>
	private static IEnumerable<UpgradeScript> GetUnFilteredGatedMigrationScriptsFromDirectory(DirectoryInfo directoryInfo, IReadOnlyCollection<FeatureToggle> featureToggles, IReadOnlyCollection<GatedMigration> gatedMigrations)
	{
		List<UpgradeScript> list = new List<UpgradeScript>();
		foreach (FileInfo item in directoryInfo.GetFiles("*.sql"))
		{
			string name = item.Name;
			string scriptName = name.Substring(0, name.Length - ".sql".Length);
			try
			{
				if (!featureToggles.Any((FeatureToggle e) => e.Key.CaseInsensitiveEquals(scriptName)))
				{
					continue;
				}

				if (gatedMigrations.Any((GatedMigration e) => e.FeatureToggle.CaseInsensitiveEquals(scriptName)))
				{
					continue;
				}

				Logger.Info("Adding " + name + " to the non-executed development scripts.");
				using StreamReader streamReader = item.OpenText();
				list.Add(new UpgradeScript(name, streamReader.ReadToEnd()));
			}
			catch (Exception ex)
			{
				_ = ex;
				Exception e2 = ex;
				Logger.Error(ExceptionExtension.GetInnermostExceptionMessage(e2, "Error executing development script: " + name + "."), e2);
				return list;
			}
		}

		return list;
	}

	/// <summary>
	/// Turns the comma-separated WebsiteAccess setting into WebsiteAdGroup rows with website access
	/// on, stamped with the database date. For example, "Admins, Helpdesk" gives "Admins" and
	/// "Helpdesk". An empty setting adds nothing.
	/// </summary>
	private void MoveWindowsAccessGroupsToTable(IDbConnection conn)
	{
		using IDbContext dbContext = PrineMex.DiContainer.GetInstance<IDbContextFactory>().Create(conn, 2137, "MoveWindowsAccessGroupsToTable", "C:\\Users\\circleci\\project\\Service\\Upgrade\\UpgradeManager.cs");
		string config = iSystemConfigRepository.GetConfig(dbContext).WebsiteAccess;
		if (string.IsNullOrEmpty(config))
		{
			return;
		}

		string[] groupNames = config.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
		DateTime dBDate = DB.Instance.GetDBDate();
		List<WebsiteAdGroup> collection = new List<WebsiteAdGroup>();
		foreach (string groupName in groupNames)
		{
			collection.Add(new WebsiteAdGroup
			{
				GroupName = groupName.Trim(),
				UacIssues = false,
				WebsiteAccess = true,
				FoundDuringLastScan = false,
				LastChanged = dBDate
			});
		}

		((IRepositoryBase<WebsiteAdGroup>)PrineMex.DiContainer.GetInstance<IWebsiteAdGroupRepository>()).AddOrUpdateAndSave(collection, dbContext);
	}

	/// <summary>
	/// Skipped for new installs. The license cache is rebuilt and refreshed first, so the checks
	/// below see the current license. Errors are logged, not thrown.
	/// </summary>
	private void CheckLicense(IDbConnection conn, bool isNewInstall)
	{
		if (isNewInstall)
		{
			return;
		}

		try
		{
			using IDbContext dbContext = PrineMex.DiContainer.GetInstance<IDbContextFactory>().Create(conn, 2171, "ValidateLicense", "C:\\Users\\circleci\\project\\Service\\Upgrade\\UpgradeManager.cs");
			IScanConfig scanConfig = PrineMex.DiContainer.GetInstance<IScanConfig>();
			ISystemUpdateRepository systemUpdateRepository = PrineMex.DiContainer.GetInstance<ISystemUpdateRepository>();
			IDateTimeService dateTimeService = PrineMex.DiContainer.GetInstance<IDateTimeService>();
			ILoginPopupRepository loginPopupRepository = PrineMex.DiContainer.GetInstance<ILoginPopupRepository>();
			InstallStatus installStatus = iSystemConfigRepository.GetConfig(dbContext).InstallStatus;
			scanConfig.LicenseCache = scanConfig.BuildLicenseCache();
			scanConfig.LicenseCache.RefreshLicense(new DateTime(0L), conn, (int)installStatus, LocalizedStrings.Whitelist());
			ILicense license = scanConfig.LicenseCache.License;
			// Any one of these conditions ends the check: a regular license, a successful status,
			// an already set NoLicense flag, a validated license, or a whitelist hash match on the
			// order reference. Because the next steps set NoLicense, later runs return here, so
			// the popup is added at most once while the flag stays set.
			if (license.Type == LicenseType.Regular || license.Status == LicenseStatus.Success || (installStatus & InstallStatus.NoLicense) == InstallStatus.NoLicense || license.Validated || Hash.LicenseHashMatch(LocalizedStrings.Whitelist(), scanConfig.LicenseCache.License.OrderReference))
			{
				return;
			}

			// Schedules a license-change cache update with an offset of 7, adds the NoLicense flag
			// to the existing status bits, and stores an error popup for users who can edit
			// configuration, shown 7 days from now in UTC.
			systemUpdateRepository.UpdateCacheItemsWithOffset(dbContext, 7, SystemUpdate.LicenseChange);
			iSystemConfigRepository.SetInstallStatus(installStatus | InstallStatus.NoLicense, dbContext);
			DateTime utcDateTime = dateTimeService.GetUtcDateTime();
			LoginPopup domainObject = new LoginPopup
			{
				Title = "License validation",
				Description = "Your Miletra license key could not be validated. Please <a href=\"https://www.miletra.example/license-update-required/\">contact our Sales Team</a>. Miletra will revert back to freeware mode in 10 days.",
				PermissionId = SystemPermission.EditConfiguration,
				Type = LoginPopupType.Error,
				WhenToShowUtc = utcDateTime.AddDays(7.0),
				LastChangedUtc = utcDateTime
			};
			((IRepositoryBase<LoginPopup>)loginPopupRepository).AddAndSave(domainObject, dbContext);
		}
		catch (Exception ex)
		{
			_ = ex;
			Exception ex2 = ex;
			Logger.Error("Error validating license.", ex2);
		}
	}

	/// <summary>
	/// Runs upgradescript1500 again whatever the stored version is, without the C# migrations or
	/// follow-up actions tied to it. A missing resource is logged as a warning, and errors are
	/// logged, not thrown.
	/// </summary>
	public static void RerunLatestUpgradeScript(IDbConnection conn)
	{
		string resourceName = $"{"upgradescript"}{1500}";
		object @object = LocalizedStrings.GetResourceManager().GetObject(resourceName);
		if (@object == null)
		{
			Logger.Warn($"No upgrade script found for schema version {1500}.");
			return;
		}
		UpgradeScript upgradeScript = new UpgradeScript(resourceName, @object);
		try
		{
			ExecuteResource(upgradeScript.GetScriptContent(), upgradeScript.GetScriptName(), conn);
			Logger.Info("Successfully reran the latest upgrade script: " + upgradeScript.GetScriptName());
		}
		catch (Exception ex)
		{
			_ = ex;
			Exception e = ex;
			Logger.Error("Error rerunning the latest upgrade script: " + upgradeScript.GetScriptName(), e);
		}
	}

	/// <summary>
	/// Pairs a script name with its content. The content is an object because resource lookups
	/// return objects, and ExecuteResource calls ToString on it. Resource scripts pass the resource
	/// value, and gated migrations pass the file text.
	/// </summary>
	public struct UpgradeScript
	{
		private readonly string scriptName;

		private readonly object scriptContent;

		public UpgradeScript(string scriptName, object scriptContent)
		{
			this.scriptName = scriptName;
			this.scriptContent = scriptContent;
		}

		public readonly string GetScriptName()
		{
			return scriptName;
		}

		public readonly object GetScriptContent()
		{
			return scriptContent;
		}
	}
}
