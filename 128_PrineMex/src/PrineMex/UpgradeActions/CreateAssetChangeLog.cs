/*
 * Upgrade step that writes initial change-log entries for assets already known to device
 * recognition. Execute checks the license first, and CreateInitialAssetChangeLogs then checks that
 * this server has asset recognition enabled. CreateAssetChangeLogForExistingAssets loads the
 * assets, handles them in batches of 1000 and matches each asset to its recognition row by MAC
 * address. Both inner levels catch and log errors, so Execute always reaches its completion log.
 */
using System;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IDL;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;

namespace PrineMex.UpgradeActions;

using System.Collections.Generic;

public class CreateAssetChangeLog : ICreateAssetChangeLog, IUpgradeAction
{
	private readonly IAssetRepository assetRepository;

	private readonly IDeviceRecognitionRepository deviceRecognitionRepository;

	private readonly IAssetChangeTracker assetChangeTracker;

	private readonly IDbContextFactory contextFactory;

	private readonly IScanConfig scanConfig;

	public CreateAssetChangeLog(IAssetRepository assetRepository, IDeviceRecognitionRepository deviceRecognitionRepository, IAssetChangeTracker assetChangeTracker, IDbContextFactory contextFactory, IScanConfig scanConfig)
	{
		this.assetRepository = assetRepository ?? throw new ArgumentNullException("assetRepository");
		this.deviceRecognitionRepository = deviceRecognitionRepository ?? throw new ArgumentNullException("deviceRecognitionRepository");
		this.assetChangeTracker = assetChangeTracker ?? throw new ArgumentNullException("assetChangeTracker");
		this.contextFactory = contextFactory ?? throw new ArgumentNullException("contextFactory");
		this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
	}

	public void Execute(string version)
	{
		Logger.AlwaysLogSection(LogSection.AssetChangeLog, LogLevel.Debug, $"Upgraded from version {version} to {scanConfig.ServiceVersion} - going to create initial AssetChangeLogs");
		if (scanConfig.LicenseCache.License.HasAccessToFeatures())
		{
			CreateInitialAssetChangeLogs();
		}
		else
		{
			Logger.LogSection(LogSection.AssetChangeLog, LogLevel.Debug, "License does not allow recognition - skipping creation of AssetChangeLogs");
		}
		Logger.AlwaysLogSection(LogSection.AssetChangeLog, LogLevel.Debug, $"Upgraded from version {version} to {scanConfig.ServiceVersion} - finished creating AssetChangeLogs");
	}

	private void CreateInitialAssetChangeLogs()
	{
		try
		{
			// The flag is read from the cached server list.
			if (scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition)
			{
				CreateAssetChangeLogForExistingAssets();
				return;
			}
			Logger.AlwaysLogSection(LogSection.AssetChangeLog, LogLevel.Debug, "No AssetChangeLog creation as this server is not configured as recognition server");
		}
		catch (Exception ex)
		{
			Logger.AlwaysLogSection(LogSection.AssetChangeLog, LogLevel.Error, "Error while creating initial AssetChangeLogs", null, ex);
		}
	}

	public void CreateAssetChangeLogForExistingAssets()
	{
		try
		{
			using var contextManager = new ContextManager(contextFactory);
			contextManager.DisableChangeDetection();
			List<Asset> assetsWithDeviceRecognition = assetRepository.GetAssetsWithDeviceRecognition(contextManager.Context);
			foreach (var item in SplitIntoBatches(assetsWithDeviceRecognition, 1000))
			{
				// One query per batch fetches the recognition rows for all MAC addresses in that
				// batch.
				IList<DeviceRecognition> list = deviceRecognitionRepository.FindByMacAddresses((from e in item
					select e.Mac).ToList(), contextManager.Context);
				foreach (var item2 in item)
				{
					// First throws if no fetched row has this asset's MAC. The catch below then
					// logs the error, and the remaining batches are skipped.
					assetChangeTracker.CreateChangeLogsForExistingAsset(item2, list.First((DeviceRecognition e) => e.MacAddress == item2.Mac), contextManager.Context);
				}
				// Because changes are saved per batch, batches already saved stay in the database
				// if a later batch fails.
				contextManager.SaveChanges();
			}
		}
		catch (Exception ex)
		{
			Logger.AlwaysLogSection(LogSection.AssetChangeLog, LogLevel.Fatal, "Error creating AssetChangeLogs for Existing Assets", null, ex);
		}
	}

	/// <summary>
	/// Consumes its input: assets are moved out of e until e is empty. With 2500 assets and i =
	/// 1000, the result is batches of 1000, 1000 and 500. An empty list yields no batches.
	/// </summary>
	private static List<List<Asset>> SplitIntoBatches(List<Asset> e, int i)
	{
		List<List<Asset>> list = new List<List<Asset>>();
		while (e.Count > 0)
		{
			int num = ((e.Count > i) ? i : e.Count);
			list.Add(e.GetRange(0, num));
			e.RemoveRange(0, num);
		}
		return list;
	}
}
