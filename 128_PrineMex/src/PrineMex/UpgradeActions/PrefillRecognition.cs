/*
 * Upgrade step that seeds recognition fingerprints from assets and asset radar devices not yet in
 * recognition. Execute runs only when the license grants features. It first makes sure some server
 * has asset recognition enabled, switching on the current server if none does and reloading the
 * server cache. It then prefills if this server is a recognition server. The two phases have
 * separate try/catch blocks, so a failure while enabling is logged and prefilling is still
 * attempted. PrefillFrom gives each source its own context and calls SaveChanges once.
 */
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IBL;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;
using System.Collections.Generic;

namespace PrineMex.UpgradeActions;

using System;

public class PrefillRecognition : IPrefillRecognition, IUpgradeAction
{
	private readonly IAssetManager assetManager;

	private readonly IAssetRadarDeviceRepository assetRadarDeviceRepository;

	private readonly IRecognitionManager recognitionManager;

	private readonly IDbContextFactory contextFactory;

	private readonly IScanConfig scanConfig;

	private readonly IAsServerRepository asServerRepository;

	public PrefillRecognition(IAssetManager assetManager, IRecognitionManager recognitionManager, IDbContextFactory contextFactory, IScanConfig scanConfig, IAsServerRepository asServerRepository, IAssetRadarDeviceRepository assetRadarDeviceRepository)
	{
		this.assetManager = assetManager ?? throw new ArgumentNullException("assetManager");
		this.assetRadarDeviceRepository = assetRadarDeviceRepository ?? throw new ArgumentNullException("assetRadarDeviceRepository");
		this.recognitionManager = recognitionManager ?? throw new ArgumentNullException("recognitionManager");
		this.contextFactory = contextFactory ?? throw new ArgumentNullException("contextFactory");
		this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
		this.asServerRepository = asServerRepository ?? throw new ArgumentNullException("asServerRepository");
	}

	public void Execute(string version)
	{
		Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, $"Upgraded from version {version} to {scanConfig.ServiceVersion} - going to prefill recognition");
		if (scanConfig.LicenseCache.License.HasAccessToFeatures())
		{
			// This must run first. PrefillRecognitionData reads this server's flag from the cache
			// that ReloadAsServerCache refreshes, so a server enabled just now prefills in the
			// same run.
			EnableAtLeastOneServerOnUpgrade();
			PrefillRecognitionData();
		}
		else
		{
			Logger.LogSection(LogSection.Recognition, LogLevel.Debug, "License does not allow recognition - abort recognition prefill");
		}
		Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, $"Upgraded from version {version} to {scanConfig.ServiceVersion} - finished recognition prefill");
	}

	private void EnableAtLeastOneServerOnUpgrade()
	{
		try
		{
			Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, "Making sure that at least one server has recognition enabled after upgrade");
			using var contextManager = new ContextManager(contextFactory);
			EnableAtLeastOneServerOnUpgrade(contextManager);
		}
		catch (Exception ex)
		{
			Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Error, "Error while enabling recognition on at least one server", null, ex);
		}
	}

	private void EnableAtLeastOneServerOnUpgrade(ContextManager contextManager)
	{
		// The check covers all servers, not just this one. If any server has recognition enabled,
		// nothing is changed.
		if (!asServerRepository.HasAnyServerAssetRecognitionEnabled(contextManager.Context))
		{
			Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, "No server has recognition enabled. Enabling current server");
			AsServer asServerByServerName = asServerRepository.GetAsServerByServerName(scanConfig.ThisServer, contextManager.Context);
			// If no server row matches this server's name, nothing is enabled and no log line says
			// so.
			if (asServerByServerName != null)
			{
				asServerRepository.UpdateMultipleConfigProperties(asServerByServerName, new Dictionary<string, object> {["EnableAssetRecognition"] = (object)true}, contextManager.Context);
				// The cache is reloaded so that later reads of TsysAsServersCache see the new
				// flag.
				ReloadAsServerCache();
				Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, "The current server has been enabled");
			}
		}
		else
		{
			Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, "A server has recognition enabled. No need for further actions.");
		}
	}

	private void ReloadAsServerCache()
	{
		// Uses DB.Instance with the configured connection string instead of the injected context
		// factory. The connection is disposed as soon as the cache update returns.
		using var dbConnection = DB.Instance.NewDbConnection(scanConfig.ConnectionString, 94, "ReloadAsServerCache", "C:\\Users\\circleci\\project\\Service\\UpgradeActions\\PrefillRecognition.cs");
        scanConfig.TsysAsServersCache.Update(dbConnection);
    }

    private void PrefillRecognitionData()
	{
		try
		{
			if (scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition)
			{
				// Both sources share one try block, so an exception while prefilling assets also
				// skips the asset radar devices.
				PrefillFromAssets();
				PrefillFromAssetRadarDevices();
			}
			else
			{
				Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, "No recognition prefill as this server is not configured as recognition server");
			}
		}
		catch (Exception ex)
		{
			Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Error, "Error while prefilling recognition", null, ex);
		}
	}

	private void PrefillFromAssets()
	{
		PrefillFrom("assets", GetAssets, PrefillAssets);
	}

	private void PrefillFromAssetRadarDevices()
	{
		PrefillFrom("asset radar devices", GetAssetRadarDevices, PrefillAssetRadarDevices);
	}

	/// <summary>
	/// getEntitiesFunc loads the pending entities and prefillAction queues their fingerprints
	/// without saving. A single SaveChanges then writes them all. The mapping argument is used only
	/// in log text.
	/// </summary>
	private void PrefillFrom<T>(string mapping, Func<IDbContext, IList<T>> getEntitiesFunc, Action<IList<T>, IDbContext> prefillAction)
	{
		using var contextManager = new ContextManager(contextFactory);
		contextManager.DisableChangeDetection();
		IList<T> list = getEntitiesFunc(contextManager.Context);
		// An empty source logs a message and skips both the prefill call and SaveChanges.
		if (list.Count > 0)
		{
			Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, $"Start prefilling {list.Count} recognition fingerprints from {mapping}.");
			prefillAction(list, contextManager.Context);
			// Saves once per source, so a failure here loses everything queued for this source. A
			// previous source's save still stands.
			contextManager.Context.SaveChanges();
			Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, "Saved all queued recognition fingerprints from " + mapping + ".");
		}
		else
		{
			Logger.AlwaysLogSection(LogSection.Recognition, LogLevel.Debug, "No " + mapping + " found that needed recognition prefill");
		}
	}

	private IList<Asset> GetAssets(IDbContext context)
	{
		return assetManager.GetAssetsNotYetAddedToRecognition(context);
	}

	private void PrefillAssets(IList<Asset> entities, IDbContext context)
	{
		recognitionManager.AddAssetsAsFingerPrintWithoutSave(entities, context);
	}

	private IList<AssetRadarDevice> GetAssetRadarDevices(IDbContext context)
	{
		return assetRadarDeviceRepository.GetAssetRadarDevicesNotYetAddedToRecognition(context);
	}

	private void PrefillAssetRadarDevices(IList<AssetRadarDevice> entities, IDbContext context)
	{
		recognitionManager.AddAssetRadarDevicesAsFingerPrintWithoutSave(entities, context);
	}
}
