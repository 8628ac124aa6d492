/*
 * Scans a XenServer host through the Citrix client and records the outcome through the Citrix
 * manager. ScanXenserver adds a scan-queue entry, loads the stored pool for the device, and, when
 * the device is unknown or was stored as master, tries each Citrix credential through Ping until
 * one succeeds, reports not-master or is auto-banned. The final result picks which manager call
 * records the pool. A stored master that now reports not-master sends the work to
 * FindMasterAndSavePool, which probes the other hosts' interfaces for the new master. The queue
 * entry is removed in a finally block whatever happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Citrix;
using PrineMex.Domain.Credentials;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lan;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.Citrix;
using PrineMex.IDL;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.Strings;

namespace PrineMex
{
	/// <summary>
	/// This class handles all functionality related to scanning citrix servers.
	/// </summary>
	public sealed class CitrixScanning : ICitrixScanning
	{
		private readonly IScanConfig scanConfig;
		private readonly ICitrixManager citrixManager;
		private readonly IDbContextFactory dbContextFactory;
		private readonly ICitrixClient citrixClient;
		private readonly IScanProgress scanProgress;

		public CitrixScanning(
			IScanConfig scanConfig,
			ICitrixManager citrixManager,
			IDbContextFactory dbContextFactory,
			ICitrixClient citrixClient,
			IScanProgress scanProgress)
		{
			this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
			this.citrixManager = citrixManager ?? throw new ArgumentNullException("citrixManager");
			this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
			this.citrixClient = citrixClient ?? throw new ArgumentNullException("citrixClient");
			this.scanProgress = scanProgress;
		}

		/// <summary>
		/// Scan 1 XenServer
		/// </summary>
		public void ScanXenserver(IScanningAsset myDevice, PrineMex.Utilities.Credentials.KeyRing credentials)
		{
			Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, myDevice, "Starting Xen Management API scan.");
			using (IDbContext dbContext = dbContextFactory.Create(43))
			{
				Enums.CitrixConnectionResult citrixConnectionResult;
				CitrixPool citrixPool;
				CitrixHost thisAsset;
				List<string> triedCredentials;
				// The same GUID is used for the insert below and the delete in the finally block,
				// so exactly this scan's queue entry is removed.
				Guid myGuid = Guid.NewGuid();

				try
				{
					scanProgress.ProcessScanQueueDbOnly(ScanProgressType.Citrix, ScannedBy.Citrix, null, myGuid.ToString(), DbAction.Insert);
					List<ICredential> credentialsForCitrix = credentials.Get(CredentialType.Citrix);

					citrixPool = citrixManager.GetOldPool(myDevice.AssetID, myDevice.Mac, myDevice.IpAddress, dbContext);
					// Null when no pool is stored for this device or no host in it has the
					// device's MAC.
					thisAsset = citrixPool?.GetHostsByMac(myDevice.Mac).FirstOrDefault();
					string ipOfMaster = "";
					triedCredentials = new List<string>();
					// A device stored as a non-master pool member is not probed, and nothing is
					// recorded for it.
					if (thisAsset == null || thisAsset.IsMaster)
					{
						// Starting as GeneralException means an empty credential list falls
						// through to SetPoolLastTried or CannotCreatePool.
						var ping = new Tuple<Enums.CitrixConnectionResult, CitrixPool>(Enums.CitrixConnectionResult.GeneralException, null);
						foreach (ICredential cd in credentialsForCitrix)
						{
							Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, myDevice, "Xen Management API scan started with credential: '" + cd.DisplayName + "'.");
							ping = Ping(myDevice.IpAddress, cd.Username, MyStrings.SecureStringToString(cd.Password));
							if (ping.Item1 == Enums.CitrixConnectionResult.Success)
							{
								Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, myDevice, "Xen Management API scan successful.");
								ipOfMaster = myDevice.IpAddress;
							}

							if (ping.Item1 == Enums.CitrixConnectionResult.WrongCredentials)
							{
								Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, myDevice, "Xen Management API scan: unable to connect with credential: '" + cd.DisplayName + "'.");
								// Credentials collected here are passed on to SetPoolLastTried or
								// CannotCreatePool when no connection succeeds.
								triedCredentials.Add(cd.DisplayName);
							}

							// WrongCredentials and other failures move on to the next credential,
							// so after the loop ping holds the last result tried.
							if (ping.Item1 == Enums.CitrixConnectionResult.NotMaster ||
								ping.Item1 == Enums.CitrixConnectionResult.Success ||
								ping.Item1 == Enums.CitrixConnectionResult.AutoBan)
							{
								break;
							}
						}

						// The flag is true when the asset-type exclusion data has an entry for 72
						// and is only passed through to SavePool.
						bool hasAssetTypeExcludeCity72 = scanConfig.TsysAssetTypeExclude.GetData(72) != null;

						if (ping.Item1 == Enums.CitrixConnectionResult.Success)
						{
							citrixManager.SavePool(citrixPool, ping.Item2, ipOfMaster, scanConfig.ThisServer, scanConfig.ServiceVersion, scanConfig.TsysIPLocations, hasAssetTypeExcludeCity72, dbContext);
						}
						else if (ping.Item1 == Enums.CitrixConnectionResult.NotMaster)
						{
							// A stored master answering NotMaster means mastership moved within
							// the pool; an unknown device answering NotMaster is recorded through
							// NoMaster. int.Parse throws on a non-numeric AssetID, which the catch
							// below absorbs.
							if (thisAsset != null && thisAsset.IsMaster)
							{
								FindMasterAndSavePool(citrixManager, citrixPool, myDevice, scanConfig.ThisServer, scanConfig.ServiceVersion, scanConfig.TsysIPLocations, hasAssetTypeExcludeCity72, dbContext);
							}
							else
							{
								citrixManager.NoMaster(int.Parse(myDevice.AssetID), dbContext);
							}
						}
						else if (ping.Item1 == Enums.CitrixConnectionResult.AutoBan)
						{
							citrixManager.RefreshPoolLastTried(citrixPool, dbContext);
							citrixManager.IncompleteScan(myDevice.AssetIdNumeric, dbContext);
						}
						else if (citrixPool != null)
						{
							citrixManager.SetPoolLastTried(citrixPool, dbContext, triedCredentials);
						}
						else
						{
							citrixManager.CannotCreatePool(int.Parse(myDevice.AssetID), dbContext, triedCredentials);
						}
					}
				}
				catch (Exception generalException)
				{
					// Messages containing this text are logged only at debug level; every other
					// exception is logged at info. Exceptions are never rethrown.
					if (generalException.Message.Contains("Multiplicity constraint violated"))
					{
						Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, myDevice, generalException.Message);
					}
					else
					{
						Logger.Info(generalException, "Error during scan xenserver");
					}
				}
				finally
				{
					scanProgress.ProcessScanQueueDbOnly(ScanProgressType.Citrix, ScannedBy.Citrix, null, myGuid.ToString(), DbAction.Delete);
				}
			}
			Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, myDevice, "Ending Xen Management API scan.");
		}

		/// <summary>
		/// Uses the database date as the scan start time and the global MAC blacklist filter. The
		/// pool is returned only on Success and is null otherwise, so callers can test Item2.
		/// </summary>
		private Tuple<Enums.CitrixConnectionResult, CitrixPool> Ping(string ipAddress, string username, string password)
		{
			DateTime startDateTime = DB.Instance.GetDBDate();
			CitrixPool scannedCitrixPool = citrixClient.ScanCitrix(ipAddress, username, password, ServiceStart.ScanConfig.MacAddressBlackListFilter, startDateTime, out Enums.CitrixConnectionResult result);
			if (result != Enums.CitrixConnectionResult.Success)
			{
				return new Tuple<Enums.CitrixConnectionResult, CitrixPool>(result, null);
			}
			return new Tuple<Enums.CitrixConnectionResult, CitrixPool>(result, scannedCitrixPool);
		}

		/// <summary>
		/// Hosts flagged as master have the flag cleared and are skipped; every other host is
		/// probed interface by interface with the Citrix credentials found for that interface's IP
		/// and MAC. A Success marks the host as master and records its IP.
		/// </summary>
		private void FindMasterAndSavePool(ICitrixManager citrixManager, CitrixPool myAssetCitrixPool, IScanningAsset myDevice, string currentServer, string serviceVersion, ITsysIpLocations tsysIPLocations, bool hasAssetTypeExcludeCity72, IDbContext dbContext)
		{
			Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, myDevice, "Xen Management API: looking for the pool master.");
			Tuple<Enums.CitrixConnectionResult, CitrixPool> ping = new Tuple<Enums.CitrixConnectionResult, CitrixPool>(Enums.CitrixConnectionResult.GeneralException, null);
			string ipOfMaster = string.Empty;
			List<string> triedCredentials = new List<string>();
			foreach (CitrixHost citrixHost in myAssetCitrixPool.Hosts)
			{
				if (citrixHost.IsMaster)
				{
					citrixHost.IsMaster = false;
				}
				else
				{
					foreach (CitrixPhysicalInterface citrixPhysicalInterface in citrixHost.PhysicalInterfaces)
					{
						foreach (ICredential cd in scanConfig.CredentialManager.GetAllCredentialsForIp(citrixPhysicalInterface.Ip, LogSection.CitrixScanning, citrixPhysicalInterface.Mac).Get(CredentialType.Citrix))
						{
							ping = Ping(citrixPhysicalInterface.Ip, cd.Username, MyStrings.SecureStringToString(cd.Password));
							if (ping.Item1 == Enums.CitrixConnectionResult.Success)
							{
								citrixHost.IsMaster = true;
								ipOfMaster = citrixPhysicalInterface.Ip;
							}

							if (ping.Item1 == Enums.CitrixConnectionResult.WrongCredentials)
							{
								triedCredentials.Add(cd.DisplayName);
							}

							// The credential and interface loops stop on Success, NotMaster or
							// AutoBan, but the host loop stops only on Success or AutoBan, so a
							// NotMaster answer moves on to the next host.
							if (ping.Item1 == Enums.CitrixConnectionResult.NotMaster || ping.Item1 == Enums.CitrixConnectionResult.Success)
							{
								break;
							}
							else if (ping.Item1 == Enums.CitrixConnectionResult.AutoBan)
							{
								break;
							}
						}
						if (ping.Item1 == Enums.CitrixConnectionResult.NotMaster || ping.Item1 == Enums.CitrixConnectionResult.Success)
						{
							break;
						}
						else if (ping.Item1 == Enums.CitrixConnectionResult.AutoBan)
						{
							break;
						}
					}
					if (ping.Item1 == Enums.CitrixConnectionResult.Success)
					{
						break;
					}
					else if (ping.Item1 == Enums.CitrixConnectionResult.AutoBan)
					{
						break;
					}
				}
			}

			// Item2 is non-null only after a Success. An empty Hosts list leaves the
			// GeneralException start value, which ends in SetPoolLastTried.
			if (ping.Item1 == Enums.CitrixConnectionResult.AutoBan)
			{
				citrixManager.RefreshPoolLastTried(myAssetCitrixPool, dbContext);
				citrixManager.IncompleteScan(myDevice.AssetIdNumeric, dbContext);
			}
			else if (ping.Item2 != null)
			{
				citrixManager.SavePool(myAssetCitrixPool, ping.Item2, ipOfMaster, currentServer, serviceVersion, tsysIPLocations, hasAssetTypeExcludeCity72, dbContext);
			}
			else
			{
				citrixManager.SetPoolLastTried(myAssetCitrixPool, dbContext, triedCredentials);
			}
		}

		/// <summary>
		/// Delegates to the manager's overload keyed by IP address, which needs no stored pool
		/// object.
		/// </summary>
		public void SetPoolLastTried(string ipAddress, IDbContext dbContext)
		{
			citrixManager.SetPoolLastTried(ipAddress, dbContext);
		}
	}
}
