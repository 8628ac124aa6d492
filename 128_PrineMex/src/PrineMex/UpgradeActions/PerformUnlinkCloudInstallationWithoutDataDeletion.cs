/*
 * Upgrade step that unlinks this scan server from its cloud installation if it has one, then logs
 * whether the unlink worked. When the server has no cloud configuration, it logs that and returns
 * without unlinking.
 */
using PrineMex.BL;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Interfaces.IBL;

namespace PrineMex.UpgradeActions;

using System;

public class PerformUnlinkCloudInstallationWithoutDataDeletion : IPerformUnlinkCloudInstallationWithoutDataDeletion, IUpgradeAction
{
	private readonly ICloudApiManager cloudApiManager;

	private readonly ICloudUnlinkingManager cloudUnlinkingManager;

	private readonly IScanConfig scanConfig;

	public PerformUnlinkCloudInstallationWithoutDataDeletion(ICloudApiManager cloudApiManager, ICloudUnlinkingManager cloudUnlinkingManager, IScanConfig scanConfig)
	{
		this.cloudApiManager = cloudApiManager ?? throw new ArgumentNullException("cloudApiManager");
		this.cloudUnlinkingManager = cloudUnlinkingManager ?? throw new ArgumentNullException("cloudUnlinkingManager");
		this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
	}

	public void Execute(string version)
	{
		// The server is identified by scanConfig.ThisServer both for the configuration lookup and
		// for the unlink.
		if (cloudApiManager.GetCloudConfiguration(scanConfig.ThisServer) == null)
		{
			Logger.AlwaysLogSection(LogSection.Cloud, LogLevel.Debug, $"Upgraded from version {version} to {scanConfig.ServiceVersion} - current scan server has no active cloud configuration");
			return;
		}
		Logger.AlwaysLogSection(LogSection.Cloud, LogLevel.Debug, $"Upgraded from version {version} to {scanConfig.ServiceVersion} with existing cloud installation - going to unlink the installation");
		// Unlink reports success as a boolean. A false result is only logged, not raised, and
		// exceptions from either manager call are not caught here.
		bool flag = cloudUnlinkingManager.Unlink(scanConfig.ThisServer);
		Logger.AlwaysLogSection(LogSection.Cloud, LogLevel.Debug, flag ? $"Unlinking after upgrade from version {version} to {scanConfig.ServiceVersion} successful." : $"Unlinking after upgrade from version {version} to {scanConfig.ServiceVersion} failed.");
	}
}
