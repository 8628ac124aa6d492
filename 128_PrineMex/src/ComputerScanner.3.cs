/*
 * Runs the individual scan steps for one Windows asset: a Hyper-V check, last logon, activation,
 * MAC recognition, WMI and registry sections, and certificate and driver scans. Nearly every step
 * first checks asset.StopScanning or asset.OkToScan for its section name, so one earlier failure
 * or a section that is not due skips the work. Steps take the scanning asset and an open
 * IDbConnection and write their results through manager objects or the shared database field. The
 * certificate scan tries each token credential in turn under Windows impersonation until one run
 * succeeds. The driver scan builds a single WMI target, with the first token credential unless the
 * asset is this server, and reuses it for every driver section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Miletra.Scanning.Extensions;
using PrineMex.Utilities.Strings;

internal sealed partial class ComputerScanner : PrineMex.Interfaces.IComputerScanning
{
	/// <summary>
	/// Hyper-V is considered only when the asset is Vista or later with a WindowsProductType other
	/// than 1, or when WindowsVersion is 62 or higher; any other asset is just logged and skipped.
	/// </summary>
	private void ProcessHyperVScan(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		if ((asset.IsVistaOrLater && asset.WindowsProductType != 1) || (int)asset.WindowsVersion >= 62)
		{
			// Interval settings for scan item 85 decide whether the section runs at all and how
			// many wait days apply.
			var @interval = this.scanConfig.TsysWaitTime.GetData(85);
			// Any mode other than Forced or Normal turns the section off, so the method returns
			// before opening a database context.
			if (interval.Mode != PrineMex.Domain.Enums.ScanItemMode.Forced && interval.Mode != PrineMex.Domain.Enums.ScanItemMode.Normal)
			{
				return;
			}

			// The context is disposed at the end of the method, after ScanHyperVIfDue has used it
			// for the wait-time check.
			using var @database = new PrineMex.DL.DatabaseContext(conn);
			{
				this.ScanHyperVIfDue(asset, conn, interval, database);
			}
		}
		else
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Features, PrineMex.Logging.LogLevel.Info, asset, "Windows version cannot be a HyperV: " + asset.WindowsVersion.ToString() + ", Type: " + asset.WindowsProductType.ToString());
		}
	}

	/// <summary>
	/// Looks up the last logged-on user only when the asset carries no user name and was not
	/// reached through the FeaturesLastUser method. A null UserName does not equal string.Empty and
	/// so skips the lookup.
	/// </summary>
	private void ScanLastLogon(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		if (asset.UserName == string.Empty && asset.ScanMethod != PrineMex.Utilities.BaseClasses.ScanMethod.FeaturesLastUser)
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Init, PrineMex.Logging.LogLevel.Info, asset, "Getting last logon");
			this.logonManager.GetLastLogon(asset, conn, this.database);
		}
	}

	/// <summary>
	/// Covers the Windows, FeaturesLastUser and FeaturesLastProcess scan methods. ActivateAsset
	/// covers every other method, so with MakeActive(true) set, exactly one of the two calls
	/// MakeAssetActive.
	/// </summary>
	private void MakeAssetActiveIfNeeded(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		if (this.scanConfig.MakeActive(true)
			&& (asset.ScanMethod == PrineMex.Utilities.BaseClasses.ScanMethod.Windows || asset.ScanMethod == PrineMex.Utilities.BaseClasses.ScanMethod.FeaturesLastUser
			|| asset.ScanMethod == PrineMex.Utilities.BaseClasses.ScanMethod.FeaturesLastProcess))
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Init, PrineMex.Logging.LogLevel.Info, asset, "Making active");
			MakeAssetActive(asset, conn);
		}
	}

	/// <summary>
	/// A null, empty or whitespace AssetID counts as a failed initialization and is logged before
	/// false is returned.
	/// </summary>
	private bool IsAssetInitialized(
		@PrineMex.Domain.Scanning.ScanningAsset asset)
	{
		if (string.IsNullOrWhiteSpace(asset.AssetID))
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Init, PrineMex.Logging.LogLevel.Info, asset, "Init failed");
			return false;
		}

		return true;
	}

	private void ResolveAssetFqdn(
		@PrineMex.Domain.Scanning.ScanningAsset asset)
	{
		// Only an exactly empty FQDN is resolved, and only for domain members; a null FQDN is left
		// as it is.
		if (asset.FQDN == string.Empty && asset.PartOfDomain)
		{
			asset.FQDN = this.activeDirectory.GetComputerFqdn(asset, PrineMex.Logging.LogSection.Init);
		}
	}

	/// <summary>
	/// Agent-scanned assets always scan Hyper-V; other methods scan only when IsScanNow reports the
	/// wait days have passed for the given mode.
	/// </summary>
	private void ScanHyperVIfDue(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn,
		@PrineMex.Domain.ScannedItemInterval interval,
		@PrineMex.DL.DatabaseContext database)
	{
		if (asset.ScanMethod == PrineMex.Utilities.BaseClasses.ScanMethod.Agent || this.assetManager.IsScanNow(asset.AssetIdNumeric, 
			interval.WaitDays, 
			interval.Mode, 
			PrineMex.Logging.LogSection.Features, 
			_context: database))
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Features, PrineMex.Logging.LogLevel.Info, asset, "Scanning HyperV");
			// Hyper-V logs are collected only when ScanHyperV reports success.
			if (this.hypervScanning.ScanHyperV(asset, conn))
			{
				ScanHyperVLogs(asset, "HYPERVLOG", conn);
			}
		}
		else
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Features, PrineMex.Logging.LogLevel.Info, asset, "No scanning to be done (no wait time exceeded).");
		}
	}

	/// <summary>
	/// Loads the per-section last-scan times that later OkToScan checks can rely on.
	/// </summary>
	private void FillLastScannedTimes(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		try
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Init, PrineMex.Logging.LogLevel.Info, asset, "Filling last scanned");
			using var database = new PrineMex.DL.DatabaseContext(conn);
			asset.SectionLastScannedTimes = this.assetManager.GetLastScannedTimes(asset.AssetIdNumeric, _context: database);
		}
		catch (System.Exception ex)
		{
			PrineMex.Logging.Logger.Info(asset, ex, "Error during do normal scan");
		}
	}

	/// <summary>
	/// Assets without a usable MAC are skipped.
	/// </summary>
	private void RecognizeAssetByMac(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		if (string.IsNullOrWhiteSpace(asset.Mac))
		{
			return;
		}

		// The unknown-device entry is removed and recognition is run before the Mac column is
		// stored on the asset row.
		this.DeleteUnknownDevice(asset, conn);
		this.assetRecognition.SendToRecognition(asset);
		// The MAC and numeric asset ID are passed as parameters instead of being concatenated into
		// the SQL text.
		this.database.ExecuteNonQuery("UPDATE tblAssets SET Mac=@mac WHERE AssetID=@assetId", 
			this.database.NewDBParameter(ParameterName: "@mac", Value: asset.Mac), 
			this.database.NewDBParameter(ParameterName: "@assetId", Value: asset.AssetIdNumeric));
	}

	private void ScanCompSysProd(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.wmiScanningManager.LSCompsysprod(asset, "COMPSYSPROD", conn);
		}
	}

	private void ScanCompSystem(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.wmiScanningManager.LSCompSystem(asset, "COMPSYSTEM", conn);
		}
	}

	/// <summary>
	/// The counterpart of MakeAssetActiveIfNeeded for every scan method outside Windows,
	/// FeaturesLastUser and FeaturesLastProcess, and it logs nothing.
	/// </summary>
	private void ActivateAsset(
		@PrineMex.Domain.Scanning.ScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		if (this.scanConfig.MakeActive(true) && (asset.ScanMethod != PrineMex.Utilities.BaseClasses.ScanMethod.Windows && asset.ScanMethod != PrineMex.Utilities.BaseClasses.ScanMethod.FeaturesLastUser && asset.ScanMethod != PrineMex.Utilities.BaseClasses.ScanMethod.FeaturesLastProcess))
		{
			MakeAssetActive(asset, conn);
		}
	}

	private void ScanVproAmt(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			PrineMex.VproAmt.VproAmt.GetVproAMT(asset, conn);
		}
	}

	private void ScanUptime(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		// Unlike its neighbours, uptime also requires the UPTIME section to be due.
		if (!asset.StopScanning && asset.OkToScan("UPTIME"))
		{
			this.wmiScanningManager.LSUptime(asset, conn);
		}
	}

	private void ScanEventLog(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.eventLogScanning.LsEventLog(asset, "EVENTLOG", conn);
		}
	}

	/// <summary>
	/// Two separate StopScanning checks are used, so a monitor scan that sets StopScanning also
	/// prevents the serial number step.
	/// </summary>
	private void ScanMonitorAndSerialNumber(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.monitorScanner.RunAssetScan(asset, "MONITOR", conn);
		}
		
		if (!asset.StopScanning)
		{
			this.hardwareSoftwareScanner.ProcessAsset(asset, "SERIALNUMBER", conn);
		}
	}

	/// <summary>
	/// Reads the remote profile and Program Files locations, but only when at least one of the
	/// FILES, SERIALNUMBER or SOFTWARE sections is due.
	/// </summary>
	private void ScanRemoteVariables(@PrineMex.Domain.Scanning.ScanningAsset asset)
	{
		if (!asset.OkToScan("FILES")
			&& !asset.OkToScan("SERIALNUMBER")
			&& !asset.OkToScan("SOFTWARE"))
		{
			return;
		}

		// ProgramData is read only on Vista or later; on older systems it keeps whatever value it
		// already had.
		if (asset.IsVistaOrLater)
		{
			asset.ProgramData = this.registryScanning.GetRemoteVariable(asset, PrineMex.Utilities.RegHive.HKLM, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\ProfileList", "ProgramData");
			asset.AllUsersProfile = this.registryScanning.GetRemoteVariable(asset, PrineMex.Utilities.RegHive.HKLM, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\ProfileList", "ProfilesDirectory");
		}
		else
		{
			// On older systems the %SystemDrive% placeholder is replaced with the asset's
			// SystemDrive followed by "$". Any other environment placeholder stays unexpanded.
			asset.AllUsersProfile = this.registryScanning.GetRemoteVariable(asset, PrineMex.Utilities.RegHive.HKLM, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\ProfileList", "ProfilesDirectory").Replace("%SystemDrive%", asset.SystemDrive + "$");
		}

		asset.Programfiles = this.registryScanning.GetRemoteVariable(asset, PrineMex.Utilities.RegHive.HKLM, "SOFTWARE\\Microsoft\\Windows\\CurrentVersion", "ProgramFilesDir");
		
		// The x86 Program Files path is read only on 64-bit assets; otherwise ProgramfilesX86 is
		// not touched.
		if (asset.Is64Bit)
		{
			asset.ProgramfilesX86 = this.registryScanning.GetRemoteVariable(asset, PrineMex.Utilities.RegHive.HKLM, "SOFTWARE\\Microsoft\\Windows\\CurrentVersion", "ProgramFilesDir (x86)");
		}
	}

	private void ScanIeBhos(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.registryScanning.LSIEBHO(asset, "IEBHO", conn);
		}
	}

	private void ScanIeBars(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.registryScanning.LSIEBars(asset, "IEBARS", conn);
		}
	}

	private void ScanIeExtensions(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.registryScanning.LSIEExtensions(asset, "IEEXT", conn);
		}
	}

	private void ScanIeActiveX(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.registryScanning.LSIEActiveX(asset, "IEACTIVEX", conn);
		}
	}

	private void ScanUsbDevices(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.wmiScanningManager.LSUSBDevices(asset, "USBDEVICES", conn);
		}
	}

	private void ScanIfWindows10(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		// Only OS codes beginning with "10.0" have their OS version refreshed.
		if (!asset.StopScanning && asset.OScode.StartsWith("10.0"))
		{
			UpdateOsVersion(asset, conn);
		}
	}

	private void ScanSoftware(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.hardwareSoftwareScanner.CleanupAsset(asset, "SOFTWARE", conn);
		}
	}

	private void ScanRegistry(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.registryScanning.LSRegistry(asset, "REGISTRY", conn);
		}
	}

	private void ScanFeatures(@PrineMex.Domain.Scanning.ScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (!asset.StopScanning)
		{
			this.wmiScanningManager.LSFeature(asset, "FEATURES", conn);
		}
	}

	/// <summary>
	/// Queues the asset for after-scan deployment only when it was not scanned by the
	/// AgentAssetService method, is not already in the queue, and at least one after-scan
	/// deployment exists.
	/// </summary>
	private void QueueDeploymentAfterScan(@PrineMex.Domain.Scanning.ScanningAsset asset)
	{
		if (asset.ScanMethod == PrineMex.Utilities.BaseClasses.ScanMethod.AgentAssetService)
		{
			return;
		}

		var package = ServiceStart.Repositories2.PackageDeploymentQueues;
		if (package.AfterScanDeployQueue.Contains(asset.AssetID))
		{
			return;
		}

		var flag = false;
		// Only the count check on DeploymentAfterScanList takes DeploymentAfterScanListLock; the
		// Contains check above and the Enqueue below run outside it.
		lock (package.DeploymentAfterScanListLock)
		{
			flag = package.DeploymentAfterScanList.Count > 0;
		}

		if (!flag)
		{
			return;
		}

		PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Init,
			PrineMex.Logging.LogLevel.Info, asset, "Adding to deploymentqueue");
		package.AfterScanDeployQueue.Enqueue(asset.AssetID);
	}

	private void ScanCertificatesImpersonated(@PrineMex.Domain.Scanning.IScanningAsset asset, @System.Data.IDbConnection conn)
	{
		if (asset.StopScanning)
		{
			return;
		}

		if (!asset.OkToScan("CERTIFICATES"))
		{
			return;
		}

		// credentialIndex walks the token credentials, hasExecuted ends the loop after one
		// successful scan, and errorRecorded keeps the network-path error from being recorded more
		// than once.
		var credentialIndex = 0;
		var hasExecuted = false;
		var errorRecorded = false;
		var tokenCredentials = asset.Credentials.Get(PrineMex.Utilities.Credentials.CredentialFamily.Token);
		// With no token credentials the method returns before UpdateLastScan, so the section's
		// last-scan time is not changed.
		if (tokenCredentials.Count <= 0)
		{
			return;
		}

		// The start time is taken from the database clock before any attempt, so the recorded last
		// scan marks when the work began.
		var scanStartTime = this.dateTimeService.GetDatabaseDateTime();
		// Credentials are tried in order until one succeeds. For example, with three credentials,
		// where the first throws UnauthorizedAccessException and the second succeeds, the loop
		// stops with credentialIndex at 2 and the third is never used.
		while (!hasExecuted && tokenCredentials.Count != credentialIndex)
		{
			try
			{
				using var tokenHandle = PrineMex.BaseClasses.Token.Impersonate(
					asset,
					tokenCredentials[credentialIndex].Username,
					tokenCredentials[credentialIndex].Password,
					PrineMex.Logging.LogSection.Certificates);
				// A null token skips this credential; the finally block still advances the index
				// and reverts, so the loop cannot stall.
				if (tokenHandle == null)
				{
					continue;
				}

				// The lambda reads credentialIndex while it runs, which is before the finally
				// block increments it, so it scans with the same credential that was impersonated.
				System.Security.Principal.WindowsIdentity.RunImpersonated(tokenHandle, () => this.ScanWindowsCertificates(asset, tokenCredentials[credentialIndex], ref hasExecuted));
			}
			catch (UnauthorizedAccessException ex)
			{
				PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Warn, asset, ex, "Invalid credentials or insufficient permissions to scan the asset with asset id " + asset.AssetID + ".");
			}
			catch (System.Security.SecurityException ex)
			{
				PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Warn, asset, ex, "Invalid credentials or insufficient permissions to scan the asset with asset id " + asset.AssetID + ".");
			}
			catch (System.IO.IOException ex)
			{
				HandleCertificateIOException(asset, ex, ref errorRecorded);
			}
			catch (Exception ex)
			{
				PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Warn, asset, ex, "An unexpected error occurred while scanning Windows certificates.");
			}
			finally
			{
				credentialIndex++;
				PrineMex.BaseClasses.Token.RevertToSelfWrapper();
			}
		}

		// Runs whether or not any credential succeeded, once at least one was available.
		asset.UpdateLastScan("CERTIFICATES", scanStartTime, conn, this.database);
	}

	/// <summary>
	/// Scans certificates under the current impersonation, tags each location with the numeric
	/// asset ID, and saves them. hasExecuted becomes true only after the save completes.
	/// </summary>
	private void ScanWindowsCertificates(
		@PrineMex.Domain.Scanning.IScanningAsset asset,
		@PrineMex.Utilities.Credentials.ICredential credential,
		ref bool hasExecuted)
	{
		PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Info, asset, "Starting Windows certificate scan.");
		List<PrineMex.Domain.CertificateScanning.Certificate> certificates;
		try
		{
			// ToList runs the scan to completion here, so a failure surfaces inside this try and
			// leaves hasExecuted false, which lets the caller try the next credential.
			certificates = this.certificateScanning.ScanCertificates(asset, credential).ToList();
		}
		catch (Exception ex)
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Warn, "An error occurred while trying to retrieve the certificate(s): " + ex.Message);
			hasExecuted = false;
			return;
		}

		foreach (var cl in certificates.SelectMany(certificate => certificate.Locations))
		{
			cl.AssetId = asset.AssetIdNumeric;
		}

		// Per-certificate logging is built only when Info is enabled for Certificates. Each
		// identifying field goes through DataEncryption.Encrypt before it reaches the log.
		if (PrineMex.Logging.Logger.ShouldBeLogged(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Info))
		{
			var dataEnc = new PrineMex.Utilities.Encryption.DataEncryption();
			var totalCount = 0;
			foreach (var certificate in certificates)
			{
				foreach (var certificateLocation in certificate.Locations)
				{
					PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Info, asset, $"Certificate Folder: {dataEnc.Encrypt(certificateLocation.Folder)} - Thumbprint: {dataEnc.Encrypt(certificate.Thumbprint)} - Serial: {dataEnc.Encrypt(certificate.Serial)} - Subject: {dataEnc.Encrypt(certificate.SubjectName)} - Issuer: {dataEnc.Encrypt(certificate.IssuerName)} was scanned.");
					// totalCount counts locations, not certificates, so one certificate found in
					// two folders adds 2.
					totalCount++;
				}
			}

			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Info, asset, $"Total scanned certificates: {totalCount}.");
		}

		// An exception from the save is not caught here; it propagates to the caller's handlers
		// with hasExecuted still false.
		this.certificateScanning.SaveCertificatesForAsset(asset.AssetIdNumeric, certificates);

		PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Info, asset, "Finished Windows certificate scan.");
		hasExecuted = true;
	}

	/// <summary>
	/// Records at most one "No information found" asset error for a missing network path, however
	/// many credentials hit it. Every IOException is still logged at Warn.
	/// </summary>
	private void HandleCertificateIOException(
		@PrineMex.Domain.Scanning.IScanningAsset asset,
		@System.IO.IOException exception,
		ref bool ranOnce)
	{
		// The match is a case-insensitive substring test on the exception message text.
		if (exception.Message.CaseInsensitiveContains("The network path was not found"))
		{
			if (!ranOnce)
			{
				var assetError = new PrineMex.Utilities.BaseClasses.AssetError
				{
					AssetId = asset.AssetIdNumeric,
					Errortype = PrineMex.Utilities.BaseClasses.AssetErrorType.NoInformationWasFound,
					ErrorText = "No information found",
				};
				this.assetErrorManager.Add(assetError);
				// ranOnce is the caller's errorRecorded flag, so later credentials that fail the
				// same way only log.
				ranOnce = true;
			}

			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Warn, asset, exception, "An error occurred while scanning Windows certificates for the asset with asset id " + asset.AssetID + ": cannot read System Certificates from the registry.");
			return;
		}

		PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Certificates, PrineMex.Logging.LogLevel.Warn, asset, exception, "An unexpected error occurred while scanning Windows certificates.");
	}

	/// <summary>
	/// Builds one WMI target for the asset and passes it to each driver section scan in turn. Any
	/// exception is logged, and the temporary SecureString and the key ring's LAPS credentials are
	/// disposed on every exit path.
	/// </summary>
	private void ScanWindowsDrivers(
		@PrineMex.Domain.Scanning.IScanningAsset asset,
		@System.Data.IDbConnection conn)
	{
		SecureString? secureTmpPassword = null;
		PrineMex.Utilities.Credentials.KeyRing? keyRing = null;
		try
		{
			if (asset.StopScanning)
			{
				return;
			}

			var scanningTarget = new PrineMex.Domain.DriverScanning.WmiScanningTarget
			{
				AssetId = asset.AssetIdNumeric,
				AssetName = asset.AssetName,
				AssetUnique = asset.AssetUnique,
				IpAddress = asset.IpAddress
			};
			// When the asset is the server itself, no credentials are attached and the target
			// keeps an unset user name and password.
			if (!this.scanConfig.ThisServer.CaseInsensitiveEquals(asset.AssetName))
			{
				keyRing = this.scanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, true, PrineMex.Logging.LogSection.Drivers);
				// Token credentials are converted to plain SystemCredential values, with a null
				// display name, user name or password becoming an empty string.
				var tokenCredentials = keyRing.Get(PrineMex.Utilities.Credentials.CredentialFamily.Token)
					.Select(tc => new PrineMex.Domain.SystemCredential(
						tc.DisplayName ?? string.Empty, 
						tc.Username ?? string.Empty, 
						tc.Password == null ? string.Empty : tc.Password.SecureStringToString())).ToList();

				// Only the first token credential is used; any further ones are ignored.
				scanningTarget.UserName = tokenCredentials.FirstOrDefault()?.Username;
				// The password is held in secureTmpPassword as well as on the target, so the
				// finally block can dispose it.
				secureTmpPassword = (tokenCredentials.FirstOrDefault()?.Password).StringToSecureString();
				scanningTarget.Password = secureTmpPassword;
			}
			this.ScanSystemDrivers(asset, scanningTarget, conn);
			this.ScanPnpSignedDrivers(asset, scanningTarget, conn);
			this.ScanPrinterDrivers(asset, scanningTarget, conn);
			return;
		}
		catch (Exception ex)
		{
			PrineMex.Logging.Logger.Error("ScanWindowsDrivers: Error occurred while scanning Windows drivers.", ex);
		}
		finally
		{
			secureTmpPassword?.Dispose();
			keyRing?.DisposeLapsCredentials();
		}
	}

	/// <summary>
	/// Scans system drivers and then their PnP entities. The two halves are separate tries, so a
	/// failure in one is handed to HandleConnectionError and does not stop the other.
	/// </summary>
	private void ScanSystemDrivers(
		@PrineMex.Domain.Scanning.IScanningAsset asset,
		@PrineMex.Domain.DriverScanning.WmiScanningTarget scanningTarget,
		@System.Data.IDbConnection conn)
	{
		// The whole method, including the last-scan update, is skipped when SYSTEMDRIVERS is not
		// due.
		if (!asset.OkToScan("SYSTEMDRIVERS"))
		{
			return;
		}
		
		var startDateTime = this.dateTimeService.GetDatabaseDateTime();

		try
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info, asset, "Starting system driver scan.");
			// ToList finishes the WMI scan before the old rows are removed, so a scan failure
			// leaves the previously stored drivers in place.
			var driversScanned = this.driverScanningManager.ScanSystemDrivers(scanningTarget).ToList();
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info, asset, $"{driversScanned.Count} system drivers found.");
			if (PrineMex.Logging.Logger.ShouldBeLogged(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info))
			{
				foreach (var driver in driversScanned)
				{
					PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info, asset, "System driver " + driver.SystemDriverUni.Name
						+ " was scanned.");
				}
			}
			
			// Existing rows for the asset ID are deleted before the new set is saved, which
			// replaces the stored list instead of appending to it.
			this.driverScanningManager.RemoveOldSystemDriversByAssetId(scanningTarget.AssetId);
			this.driverScanningManager.SaveSystemDrivers(driversScanned, asset);
		}
		catch (Exception ex)
		{
			// Both halves report errors under the same "SYSTEMDRIVERS" section name.
			this.scanningBase.HandleConnectionError(ex, asset, "SystemDrivers".ToUpperInvariant(), conn);
		}
		try
		{
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info, asset, "Starting system drivers pnp entities scan.");
			var driversPnpScanned = this.driverScanningManager.ScanSystemDriverPnPEntities(scanningTarget).ToList();
			PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info, asset, $"{driversPnpScanned.Count} system drivers pnp entities found.");
			if (PrineMex.Logging.Logger.ShouldBeLogged(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info))
			{
				foreach (var driverPnp in driversPnpScanned)
				{
					PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info, asset, "System driver pnp entity " + driverPnp.Name
						+ " was scanned. " + (string.IsNullOrWhiteSpace(driverPnp.DeviceId) ? "No device id found." : "Device id: " + driverPnp.DeviceId + "."));
				}
			}

			// As with the drivers, the old PnP entity rows for the asset are replaced only after a
			// scan that succeeded.
			this.driverScanningManager.RemoveOldSystemDriverPnpEntitiesByAssetId(scanningTarget.AssetId);
			this.driverScanningManager.SaveSystemDriversPnpEntities(asset, driversPnpScanned);
		}
		catch (Exception ex)
		{
			this.scanningBase.HandleConnectionError(ex, asset, "SystemDrivers".ToUpperInvariant(), conn);
		}
		// The last-scan time is updated even when one or both halves failed, using the start time
		// captured before scanning.
		asset.UpdateLastScan("SYSTEMDRIVERS", startDateTime, conn, this.database);
		PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Drivers, PrineMex.Logging.LogLevel.Info, asset, "Finished system driver scan.");
	}
}
