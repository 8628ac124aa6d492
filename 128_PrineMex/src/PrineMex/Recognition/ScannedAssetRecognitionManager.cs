/*
 * Copies device recognition data (model, brand, serial number, asset type and operating system)
 * onto a scanned device and its stored asset, and registers scanned devices as recognition
 * fingerprints. There are two entry paths: ReplaceFieldsFromRecognition works on a live
 * IScanningAsset, while ReplaceFieldsFromRecognitionForAssetRadar and ApplyRecognitionToAsset work
 * on a stored Asset. Each path runs the same three steps in order: model and manufacturer, then
 * type, then OS. Each step records in a shared fieldChanges dictionary the fields that recognition
 * changed, and that dictionary is returned. A field is overwritten only when it is not locked, and
 * only when it is empty or was last set by recognition (or, for serial numbers, by one of the
 * configured sources). Saves go through assetChangeTracker as deferred database actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.ChromeOs;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Mac;
using PrineMex.IDL.Recognition;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Recognition
{
	public partial class ScannedAssetRecognitionManager : IScannedAssetRecognitionManager
	{
		/// <summary>
		/// Coarse OS grouping used to compare what scanning found (GetLanOs) with the recognition
		/// OS name mapped through knownRecognizedOsses. Other is the result when neither the asset
		/// type nor any OS-specific table settles the family. IOS and Android exist only as
		/// possible mapped values, and no OS-specific table is written for them.
		/// </summary>
		private enum OsFamily
		{
			Other,
			Windows,
			Linux,
			Mac,
			ChromeOS,
			IOS,
			Android
		}

		/// <summary>
		/// Source of recognition lookups by asset id or by MAC address, and the target of
		/// fingerprint registration.
		/// </summary>
		private readonly IRecognitionManager recognitionManager;
		private readonly IDateTimeService dateTimeService;
		private readonly IDbContextFactory dbContextFactory;
		private readonly IAssetRepository assetRepository;
		private readonly IAssetCustomRepository assetCustomRepository;
		private readonly ILinuxSystemRepository linuxSystemRepository;
		private readonly IMacOsInfoRepository macOsInfoRepository;
		private readonly IChromeOsRepository chromeOsRepository;
		/// <summary>
		/// Used both to write change logs and to answer whether a field was last updated by a given
		/// source. The second use is what lets recognition overwrite its own earlier values but not
		/// values set by anything else.
		/// </summary>
		private readonly IAssetChangeTracker assetChangeTracker;
		private readonly ICatalogOsRepository catalogOsRepository;

		/// <summary>
		/// Asset types that both GetLanOs overloads classify as Windows.
		/// </summary>
		private readonly HashSet<AssetTypes> windowsTypes;
		/// <summary>
		/// Types for which model and manufacturer are overwritten whenever they are unlocked and
		/// recognition has a non-blank value, instead of only when they are empty or owned by
		/// recognition.
		/// </summary>
		private readonly HashSet<AssetTypes> assetsWithModelOrManufacturer;
		/// <summary>
		/// Current asset types that HandleType may replace with the recognized type without
		/// checking who set them.
		/// </summary>
		private readonly HashSet<AssetTypes> physicalDeviceTypes;
		/// <summary>
		/// Checked against the recognized type, not the current one. When recognition reports one
		/// of these types, HandleType leaves the asset type alone.
		/// </summary>
		private readonly HashSet<AssetTypes> assetsWithImmutableType;
		/// <summary>
		/// Maps a recognition OsName to its family. Names missing from the map are only logged as
		/// warnings, and no OS field changes.
		/// </summary>
		private readonly Dictionary<string, OsFamily> knownRecognizedOsses;
		/// <summary>
		/// Sources whose earlier serial-number writes recognition is allowed to replace. Model and
		/// manufacturer check the Recognition source only.
		/// </summary>
		private readonly AssetChangeSource[] assetChangeSources;

		/// <summary>
		/// Registers a scanned device as a fingerprint built from its id, names, address and one
		/// MAC entry. Devices with a non-positive numeric id return before anything is built.
		/// </summary>
		public void SendToRecognition(IScanningAsset myDevice)
		{
			if (myDevice != null && myDevice.AssetIdNumeric <= 0) return;
			Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Start of SendToRecognition for AssetID={myDevice?.AssetID}'");

			// Uses the device's Mac first, then the first entry of MacAddresses. The result can
			// still be null or empty.
			var macAddress = GetPrimaryMacAddress(myDevice);

			var fp = new Asset
			{
				Id = myDevice.AssetIdNumeric,
				Domain = myDevice?.Domain,
				AssetName = myDevice?.AssetName,
				FQDN = myDevice?.DNSName,
				IPAddress = myDevice?.IpAddress,
				Lastseen = dateTimeService.GetDatabaseDateTime()
			};

			fp.AssetMacAddresses.Add(new AssetMacAddress
			{
				Mac = macAddress,
				FoundByLastScanTypeBitmask = myDevice?.ScannedBy ?? 0
			});

			recognitionManager.AddAssetAsFingerPrintIfNotExists(fp);
		}

		/// <summary>
		/// The order of steps matters. The model step decides device-likeness from
		/// myDevice.AssetType before HandleType may change it. HandleOs runs after, so GetLanOs
		/// sees the type that recognition may have just set.
		/// </summary>
		public Dictionary<AssetField, AssetChangeSource> ReplaceFieldsFromRecognition(IScanningAsset myDevice, Dictionary<AssetField, AssetChangeSource> fieldChanges = null)
		{
			// A caller-supplied dictionary is filled in place and returned, so entries from
			// earlier steps survive.
			fieldChanges = fieldChanges ?? new Dictionary<AssetField, AssetChangeSource>();

			// The stored asset may be null for a device not yet saved. It then serves neither as
			// an id fallback nor as an OS source.
			var myDeviceAsset = assetRepository.GetAssetByAssetUnique(myDevice.AssetUnique);
			var assetId = GetCorrectNumericAssetId(myDevice, myDeviceAsset);
			var deviceRecognition = recognitionManager.GetRecognizedAsset(assetId);

			// With no recognition record for the resolved id, the dictionary is returned
			// unchanged.
			if (deviceRecognition == null) return fieldChanges;

			SetAssetModelAndManufacturer(myDevice, deviceRecognition, assetId, fieldChanges);
			HandleType(myDevice, deviceRecognition, assetId, fieldChanges);
			HandleOs(myDevice, deviceRecognition, myDeviceAsset, assetId, fieldChanges);

			return fieldChanges;
		}

		/// <summary>
		/// Looks up recognition by asset id first. If that finds nothing, it falls back to the
		/// primary MAC address. Without a MAC address nothing is changed.
		/// </summary>
		public Dictionary<AssetField, AssetChangeSource> ReplaceFieldsFromRecognitionForAssetRadar(Asset asset, Dictionary<AssetField, AssetChangeSource> fieldChanges = null)
		{
			fieldChanges = fieldChanges ?? new Dictionary<AssetField, AssetChangeSource>();
			if (asset == null) return fieldChanges;

			IRecognitionData deviceRecognition = recognitionManager.GetRecognizedAsset(asset.Id);
			if (deviceRecognition == null)
			{
				var primaryMac = GetPrimaryMacAddress(asset);
				if (string.IsNullOrEmpty(primaryMac))
				{
					Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"No MAC address found for AssetID={asset.Id}");
					return fieldChanges;
				}

				// The lookup by MAC can also return null. The check below then returns the
				// dictionary as it is.
				deviceRecognition = recognitionManager.GetRecognizedDevice(primaryMac);
			}

			if (deviceRecognition != null)
			{
				return ApplyRecognitionToAsset(asset, deviceRecognition, fieldChanges);
			}

			return fieldChanges;
		}

		/// <summary>
		/// Same three steps as the scanning path, but applied to a stored Asset. The model step
		/// uses the asset type as it stands before HandleType runs, and the OS step sees the type
		/// afterwards.
		/// </summary>
		public Dictionary<AssetField, AssetChangeSource> ApplyRecognitionToAsset(Asset asset, IRecognitionData recognition, Dictionary<AssetField, AssetChangeSource> fieldChanges = null)
		{
			fieldChanges = fieldChanges ?? new Dictionary<AssetField, AssetChangeSource>();
			if (asset == null || recognition == null) return fieldChanges;

			// This MAC string is used only in log messages. The chain relies on
			// GetPrimaryMacAddress returning null, not empty, so the recognition MAC or an empty
			// string can take over.
			var result = GetPrimaryMacAddress(asset) ?? recognition.MacAddress ?? string.Empty;

			SetAssetModelAndManufacturer(result, asset, recognition, fieldChanges);
			HandleType(result, asset, recognition, fieldChanges);
			HandleOs(result, recognition, asset, fieldChanges);

			return fieldChanges;
		}

		/// <summary>
		/// Prefers Asset.Mac, then the first AssetMacAddresses entry. An empty result becomes null,
		/// so Mac "" with a list holding "" yields null.
		/// </summary>
		private static string GetPrimaryMacAddress(Asset asset)
		{
			var primaryAssetMac = asset.Mac;
			if (string.IsNullOrEmpty(primaryAssetMac) && asset.AssetMacAddresses != null && asset.AssetMacAddresses.Count > 0)
			{
				primaryAssetMac = asset.AssetMacAddresses[0].Mac;
			}

			if (!string.IsNullOrEmpty(primaryAssetMac))
			{
				return primaryAssetMac;
			}

			return null;
		}

		/// <summary>
		/// Skips recognition data with an empty OsName. A name that maps to a known family is
		/// compared with the scanned family by HandleRecognitionToLanOs.
		/// </summary>
		private void HandleOs(IScanningAsset myDevice, IRecognitionData deviceRecognition, Asset myDeviceAsset, int assetId, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			if (!string.IsNullOrEmpty(deviceRecognition.OsName))
			{
				if (knownRecognizedOsses.ContainsKey(deviceRecognition.OsName))
				{
					// assetId is an int passed to an int? parameter, so the OS-table lookups in
					// GetLanOs always run here.
					var miletraOs = GetLanOs(myDevice, myDeviceAsset, assetId);
					var recognitionOs = knownRecognizedOsses[deviceRecognition.OsName];
					HandleRecognitionToLanOs(miletraOs, recognitionOs, deviceRecognition, myDevice, myDeviceAsset, assetId, fieldChanges);
				}
				else
				{
					Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.WARN, "The OS with name " + deviceRecognition.OsName + " could not be mapped to a known OS");
				}
			}
		}

		/// <summary>
		/// Branches are tried in order and the first match wins. Matching Windows, Linux, Mac or
		/// ChromeOS families update the generic OS fields, and all but Windows also fill the
		/// OS-specific table. Any other pairing, such as scan Linux with recognition Mac, is only
		/// logged.
		/// </summary>
		private void HandleRecognitionToLanOs(OsFamily miletraOs, OsFamily recognitionOs, IRecognitionData deviceRecognition, IScanningAsset myDevice, Asset myDeviceAsset, int? myDeviceAssetId, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			if (miletraOs == OsFamily.Windows && recognitionOs == OsFamily.Windows)
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Windows detected on both Miletra and Recognition data for asset '{myDeviceAsset.AssetUnique}'");
				UpdateOs(deviceRecognition, myDeviceAsset, fieldChanges);
			}
			else if (recognitionOs == OsFamily.Windows && myDeviceAsset?.Assettype == 0)
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Asset type is unknown but Windows was detected by Recognition data for asset '{myDeviceAsset.AssetUnique}'");
				// The type is switched and saved first so the calls below see the new type value.
				ChangeMiletraAssetTypeByRecognition(myDevice, myDeviceAsset, fieldChanges);
				// Model and manufacturer run again after the type change, this time keyed by the
				// stored asset's Id.
				SetAssetModelAndManufacturer(myDevice, deviceRecognition, myDeviceAsset.Id, fieldChanges);
				// UpdateOs now sees the (AssetTypes)(-1) type, so UpdateOsCode appends the version
				// and OverrideVersion consults the OS catalog.
				UpdateOs(deviceRecognition, myDeviceAsset, fieldChanges);
			}
			else if (miletraOs == OsFamily.Linux && recognitionOs == OsFamily.Linux)
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Linux detected on both Miletra and Recognition data for asset '{myDeviceAsset?.AssetUnique}'");
				UpdateOs(deviceRecognition, myDeviceAsset, fieldChanges);
				// The Linux table is written by id even when the stored asset is null, in which
				// case UpdateOs returned without changes.
				UpdateLinux(deviceRecognition, myDeviceAssetId, myDevice);
			}
			else if (miletraOs == OsFamily.Mac && recognitionOs == OsFamily.Mac)
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"MacOS detected on both Miletra and Recognition data for asset '{myDeviceAsset?.AssetUnique}'");
				UpdateOs(deviceRecognition, myDeviceAsset, fieldChanges);
				UpdateMac(deviceRecognition, myDeviceAssetId, myDevice);
			}
			else if (miletraOs == OsFamily.ChromeOS && recognitionOs == OsFamily.ChromeOS)
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"ChromeOS detected on both Miletra and Recognition data for asset '{myDeviceAsset?.AssetUnique}'");
				UpdateOs(deviceRecognition, myDeviceAsset, fieldChanges);
				UpdateChromeOs(deviceRecognition, myDeviceAssetId, myDevice);
			}
			else if (miletraOs == OsFamily.Other)
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Other OS detected on Miletra for asset '{myDeviceAsset?.AssetUnique}'");
				UpdateOs(deviceRecognition, myDeviceAsset, fieldChanges);
				// Windows, IOS, Android and Other recognitions have no case here and get only the
				// generic OS fields.
				switch (recognitionOs)
				{
					case OsFamily.Linux:
						UpdateLinux(deviceRecognition, myDeviceAssetId, myDevice);
						break;
					case OsFamily.Mac:
						UpdateMac(deviceRecognition, myDeviceAssetId, myDevice);
						break;
					case OsFamily.ChromeOS:
						UpdateChromeOs(deviceRecognition, myDeviceAssetId, myDevice);
						break;
				 }
			}
			else
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Mismatch between detected OS from miletra ({miletraOs}) and detected OS from Recognition data ({recognitionOs}) for asset '{myDeviceAsset.AssetUnique}'");
			}
		}

		/// <summary>
		/// Simpler rule than the scanning path: generic OS fields change only when the families
		/// match or the stored family is Other. No type switch happens and no OS-specific table is
		/// written.
		/// </summary>
		private void HandleOs(string result, IRecognitionData deviceRecognition, Asset myDeviceAsset, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			if (!string.IsNullOrEmpty(deviceRecognition.OsName))
			{
				if (knownRecognizedOsses.ContainsKey(deviceRecognition.OsName))
				{
					var miletraOs = GetLanOs(myDeviceAsset);
					var recognitionOs = knownRecognizedOsses[deviceRecognition.OsName];

					// Example: stored Linux with recognition Linux updates the fields; stored
					// Linux with recognition Mac is logged as a mismatch.
					if (miletraOs == recognitionOs || miletraOs == OsFamily.Other)
					{
						Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"OS match or Other detected for asset with MAC address '{result}': Miletra={miletraOs}, Recognition={recognitionOs}");
						UpdateOs(deviceRecognition, myDeviceAsset, fieldChanges);
					}
					else
					{
						Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Mismatch between detected OS from Miletra ({miletraOs}) and detected OS from Recognition data ({recognitionOs}) for asset with MAC address '{result}'");
					}
				}
				else
				{
					Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.WARN, "The OS with name " + deviceRecognition.OsName + " could not be mapped to a known OS");
				}
			}
		}

		/// <summary>
		/// Asset type is checked first. After that come database checks for an existing row in the
		/// ChromeOS, Linux, then Mac tables, each being one repository query. A null asset is
		/// Other.
		/// </summary>
		private OsFamily GetLanOs(Asset myDeviceAsset)
		{
			if (myDeviceAsset == null) return OsFamily.Other;
			if (windowsTypes.Contains(myDeviceAsset.Assettype)) return OsFamily.Windows;
			if (myDeviceAsset.Assettype == AssetTypes.LINUX) return OsFamily.Linux;
			if (myDeviceAsset.Assettype == AssetTypes.MAC) return OsFamily.Mac;
			if (myDeviceAsset.Assettype == AssetTypes.CHROME_OS) return OsFamily.ChromeOS;
			if (chromeOsRepository.Any(x => x.AssetId == myDeviceAsset.Id)) return OsFamily.ChromeOS;
			if (linuxSystemRepository.Any(x => x.AssetId == myDeviceAsset.Id)) return OsFamily.Linux;
			if (macOsInfoRepository.Any(x => x.AssetId == myDeviceAsset.Id)) return OsFamily.Mac;
			return OsFamily.Other;
		}

		/// <summary>
		/// Changes only the in-memory asset and records ASSET_TYPE. No save happens in this method.
		/// </summary>
		private void HandleType(string result, Asset myDeviceAsset, IRecognitionData recognitionResult, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			// Checked against the recognized type, so a recognition type listed as immutable
			// leaves any asset untouched.
			if (!IsHandlableAsset(recognitionResult.Type)) return;

			// Only an explicit true lock stops the change. A null or false lock lets it proceed.
			if (myDeviceAsset.AssetTypeLock == true) return;

			// Virtual machines keep their type while the medical protocols toggle is on.
			if (myDeviceAsset.Assettype == AssetTypes.VIRTUAL_MACHINE && FeatureTogglesProvider.IsMedicalProtocolsEnabled)
			{
				return;
			}

			var oldType = myDeviceAsset.Assettype;
			// Replacement is allowed when the current type is a physical-device type, or when
			// recognition set the type last time. Otherwise a type chosen elsewhere is kept.
			if (IsTypeChangeableToPhysicalDevice(myDeviceAsset.Assettype) || WasChangedByRecognition(myDeviceAsset.Id, AssetField.ASSET_TYPE))
			{
				myDeviceAsset.Assettype = recognitionResult.Type;
				myDeviceAsset.LastChanged = dateTimeService.GetDatabaseDateTime();
			}

			// Assigning the same type records nothing, so only real changes reach the change log.
			if (oldType != myDeviceAsset.Assettype)
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Recognition switched type from '{oldType}' to '{myDeviceAsset.Assettype}' for asset with MAC address '{result}' (AssetID={myDeviceAsset.Id})");
				fieldChanges[AssetField.ASSET_TYPE] = AssetChangeSource.Recognition;
			}
		}

		/// <summary>
		/// Returns early when recognition has no model, brand or serial. An asset with no
		/// AssetCustom row is left unchanged. The serial number uses the same ownership rule in
		/// both branches.
		/// </summary>
		private void SetAssetModelAndManufacturer(string result, Asset myDeviceAsset, IRecognitionData deviceRecognition, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			if (String.IsNullOrEmpty(deviceRecognition.Model) &&
				String.IsNullOrEmpty(deviceRecognition.Brand) &&
				String.IsNullOrEmpty(deviceRecognition.Serial))
				return;

			// The change tracker is called inside this using block because the deferred save uses
			// this context, which is disposed when the block ends.
			using (var dbContext = dbContextFactory.Create(457, "UpdateAssetCustomForAsset", "C:\\Users\\circleci\\project\\Service\\Recognition\\ScannedAssetRecognitionManager.cs"))
			{
				var assetCustom = assetCustomRepository.GetByAssetId(myDeviceAsset.Id, dbContext);
				if (assetCustom == null) return;
				var changed = false;

				if (IsDeviceLike(myDeviceAsset.Assettype))
				{
					// Device-like types overwrite an existing model regardless of who set it. The
					// check here uses IsNullOrWhiteSpace, so a whitespace-only model is skipped,
					// whereas HandleModel would accept it.
					if (assetCustom.ModelLock != true && !string.IsNullOrWhiteSpace(deviceRecognition.Model))
					{
						assetCustom.Model = deviceRecognition.Model;
						fieldChanges[AssetField.MODEL] = AssetChangeSource.Recognition;
						changed = true;
					}

					if (assetCustom.ManufacturerLock != true && !string.IsNullOrWhiteSpace(deviceRecognition.Brand))
					{
						assetCustom.Manufacturer = deviceRecognition.Brand;
						fieldChanges[AssetField.MANUFACTURER] = AssetChangeSource.Recognition;
						changed = true;
					}

					if (HandleSerialNumber(result, myDeviceAsset, deviceRecognition, assetCustom))
					{
						fieldChanges[AssetField.SERIAL_NUMBER] = AssetChangeSource.Recognition;
						changed = true;
					}
				}
				else
				{
					if (HandleModel(result, myDeviceAsset, deviceRecognition, assetCustom))
					{
						fieldChanges[AssetField.MODEL] = AssetChangeSource.Recognition;
						changed = true;
					}

					if (HandleManufacturer(result, myDeviceAsset, deviceRecognition, assetCustom))
					{
						fieldChanges[AssetField.MANUFACTURER] = AssetChangeSource.Recognition;
						changed = true;
					}

					if (HandleSerialNumber(result, myDeviceAsset, deviceRecognition, assetCustom))
					{
						fieldChanges[AssetField.SERIAL_NUMBER] = AssetChangeSource.Recognition;
						changed = true;
					}
				}

				if (changed)
				{
					// The save is passed as a delegate for the tracker to run. The whole
					// dictionary is passed along, including entries the caller added before this
					// step.
					Func<AssetCustom> dbAction = () => assetCustomRepository.UpdateAndSave(assetCustom, dbContext);
					assetChangeTracker.AddChangeLogForChangedAssetCustom(myDeviceAsset.Id, AssetChangeSource.Recognition, dbAction, fieldChanges);
				}
			}
		}

		/// <summary>
		/// Example: an empty model is filled; a model "X" last set by recognition is replaced; "X"
		/// set by anything else is kept. A lock or an empty recognition model returns false at
		/// once.
		/// </summary>
		private bool HandleModel(string result, Asset myDeviceAsset, IRecognitionData deviceRecognition, AssetCustom assetCustom)
		{
			if (assetCustom.ModelLock == true)
			{
				return false;
			}

			if (string.IsNullOrEmpty(deviceRecognition.Model))
			{
				return false;
			}

			if (!string.IsNullOrEmpty(assetCustom.Model) && !WasChangedByRecognition(myDeviceAsset.Id, AssetField.MODEL))
			{
				return false;
			}

			Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Recognition changed model from '{assetCustom.Model}' to '{deviceRecognition.Model}' for asset with MAC address '{result}' (AssetID={myDeviceAsset.Id})");
			assetCustom.Model = deviceRecognition.Model;
			assetCustom.Lastchanged = dateTimeService.GetDatabaseDateTime();
			return true;
		}

		/// <summary>
		/// Same rules as HandleModel, with the recognition Brand as the new manufacturer.
		/// </summary>
		private bool HandleManufacturer(string result, Asset myDeviceAsset, IRecognitionData deviceRecognition, AssetCustom assetCustom)
		{
			if (assetCustom.ManufacturerLock == true)
			{
				return false;
			}

			if (string.IsNullOrEmpty(deviceRecognition.Brand))
			{
				return false;
			}

			if (!string.IsNullOrEmpty(assetCustom.Manufacturer) && !WasChangedByRecognition(myDeviceAsset.Id, AssetField.MANUFACTURER))
			{
				return false;
			}

			Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Recognition changed manufacturer from '{assetCustom.Manufacturer}' to '{deviceRecognition.Brand}' for asset with MAC address '{result}' (AssetID={myDeviceAsset.Id})");
			assetCustom.Manufacturer = deviceRecognition.Brand;
			assetCustom.Lastchanged = dateTimeService.GetDatabaseDateTime();
			return true;
		}

		/// <summary>
		/// Same shape as HandleModel, but ownership is checked against every source in
		/// assetChangeSources, not only Recognition.
		/// </summary>
		private bool HandleSerialNumber(string result, Asset myDeviceAsset, IRecognitionData deviceRecognition, AssetCustom assetCustom)
		{
			if (assetCustom.SerialnumberLock == true)
			{
				return false;
			}

			if (string.IsNullOrEmpty(deviceRecognition.Serial))
			{
				return false;
			}

			if (!string.IsNullOrEmpty(assetCustom.Serialnumber) && !WasChangedBySources(myDeviceAsset.Id, AssetField.SERIAL_NUMBER, assetChangeSources))
			{
				return false;
			}

			Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Recognition changed serial number from '{assetCustom.Serialnumber}' to '{deviceRecognition.Serial}' for asset with MAC address '{result}' (AssetID={myDeviceAsset.Id})");
			assetCustom.Serialnumber = deviceRecognition.Serial;
			assetCustom.Lastchanged = dateTimeService.GetDatabaseDateTime();
			return true;
		}

		/// <summary>
		/// Sets the (AssetTypes)(-1) type and saves it right away through the tracker, unlike
		/// HandleType, which leaves saving to others.
		/// </summary>
		private void ChangeMiletraAssetTypeByRecognition(IScanningAsset myDevice, Asset myDeviceAsset, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			var oldAssetType = myDeviceAsset.Assettype;
			myDeviceAsset.Assettype = (AssetTypes)(-1);
			myDeviceAsset.LastChanged = dateTimeService.GetDatabaseDateTime();
			fieldChanges[AssetField.ASSET_TYPE] = AssetChangeSource.Recognition;
			assetChangeTracker.AddChangeLogForChangedAsset(myDeviceAsset.Id, AssetChangeSource.Recognition, () => assetRepository.UpdateAndSave(myDeviceAsset), fieldChanges);
			Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, myDevice, $"Recognition switched type from '{oldAssetType}' to '{myDeviceAsset.Assettype}' for asset being scanned '{myDeviceAsset.AssetUnique}'");
		}

		/// <summary>
		/// All three updates run, since each is its own if, and they share one save. The build,
		/// name and version entries are recorded separately.
		/// </summary>
		private void UpdateOs(IRecognitionData deviceRecognition, Asset myDeviceAsset, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			if (myDeviceAsset == null) return;
			var changed = false;

			if (UpdateOsBuild(deviceRecognition, myDeviceAsset))
			{
				fieldChanges[AssetField.OS_BUILD] = AssetChangeSource.Recognition;
				changed = true;
			}

			if (UpdateOsCode(deviceRecognition, myDeviceAsset))
			{
				fieldChanges[AssetField.OS_NAME] = AssetChangeSource.Recognition;
				changed = true;
			}

			if (OverrideVersion(deviceRecognition, myDeviceAsset))
			{
				fieldChanges[AssetField.OS_VERSION] = AssetChangeSource.Recognition;
				changed = true;
			}

			if (changed)
			{
				// Saves the whole asset object, so any in-memory type change made earlier on the
				// same object is stored as well.
				assetChangeTracker.AddChangeLogForChangedAsset(myDeviceAsset.Id, AssetChangeSource.Recognition, () => assetRepository.UpdateAndSave(myDeviceAsset), fieldChanges);
			}
		}

		/// <summary>
		/// Checks go family by family, with the scan type before the stored type within each
		/// family. So scan Linux with stored Windows returns Windows. ChromeOS is read from the
		/// scan type only, then the OS tables are queried.
		/// </summary>
		private OsFamily GetLanOs(IScanningAsset myDevice, Asset myDeviceAsset, int? myDeviceAssetId)
		{
			if (myDevice != null && windowsTypes.Contains(myDevice.AssetType)) return OsFamily.Windows;
			if (myDeviceAsset != null && windowsTypes.Contains(myDeviceAsset.Assettype)) return OsFamily.Windows;
			if (myDevice != null && myDevice.AssetType == AssetTypes.LINUX) return OsFamily.Linux;
			if (myDeviceAsset != null && myDeviceAsset.Assettype == AssetTypes.LINUX) return OsFamily.Linux;
			if (myDevice != null && myDevice.AssetType == AssetTypes.MAC) return OsFamily.Mac;
			if (myDeviceAsset != null && myDeviceAsset.Assettype == AssetTypes.MAC) return OsFamily.Mac;
			if (myDevice != null && myDevice.AssetType == AssetTypes.CHROME_OS) return OsFamily.ChromeOS;
			if (myDeviceAssetId.HasValue && chromeOsRepository.Any(x => x.AssetId == myDeviceAssetId)) return OsFamily.ChromeOS;
			if (myDeviceAssetId.HasValue && linuxSystemRepository.Any(x => x.AssetId == myDeviceAssetId)) return OsFamily.Linux;
			if (myDeviceAssetId.HasValue && macOsInfoRepository.Any(x => x.AssetId == myDeviceAssetId)) return OsFamily.Mac;
			return OsFamily.Other;
		}

		/// <summary>
		/// Example: AssetID "42" gives 42; "abc" with a stored asset of Id 7 gives 7; with neither,
		/// AssetIdNumeric is used. int.TryParse also accepts surrounding whitespace and a sign.
		/// </summary>
		private static int GetCorrectNumericAssetId(IScanningAsset myDevice, Asset myDeviceAsset)
		{
			int? parsedAssetId = null;
			if (int.TryParse(myDevice.AssetID, out var assetId))
			{
				parsedAssetId = assetId;
			}

			return parsedAssetId ?? myDeviceAsset?.Id ?? myDevice.AssetIdNumeric;
		}

		/// <summary>
		/// Negative and null ids are skipped, but 0 is allowed. OsRelease is only filled when empty
		/// and is never overwritten. If no row exists yet, a new one is created.
		/// </summary>
		private void UpdateLinux(IRecognitionData deviceRecognition, int? myDeviceAssetId, IHasLoggingDescription myDevice)
		{
			if (myDeviceAssetId == null) return;
			if (myDeviceAssetId <= -1) return;
			using (var dbContext = dbContextFactory.Create(663, "UpdateLinux", "C:\\Users\\circleci\\project\\Service\\Recognition\\ScannedAssetRecognitionManager.cs"))
			{
				var linuxSystem = linuxSystemRepository.FirstOrDefault(x => x.AssetId == myDeviceAssetId, dbContext);
				if (linuxSystem == null)
				{
					// ID matches that of Asset, but active.Asset.AssetType is not Linux (Miletra has not detected this asset as Linux)
					linuxSystem = new LinuxSystem
					{
						AssetId = myDeviceAssetId.Value
					};
				}

				// set the OS name
				if (string.IsNullOrEmpty(linuxSystem.OsRelease))
				{
					// Example: OsName "Ubuntu" with OsVersion "22.04" gives "Ubuntu 22.04". An
					// empty version leaves just the name.
					var newOsRelease = deviceRecognition.OsName;
					if (!string.IsNullOrEmpty(deviceRecognition.OsVersion))
					{
						newOsRelease = newOsRelease + " " + deviceRecognition.OsVersion;
					}

					linuxSystem.OsRelease = newOsRelease;
					linuxSystem.LastChanged = dateTimeService.GetDatabaseDateTime();
					// An Id of 0 marks a row not yet stored, which affects only the log wording.
					var desc = (linuxSystem.Id == 0) ? "Adding" : "Updating";
					Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, myDevice, $"{desc} LinuxSystem with OS release {newOsRelease}");
					linuxSystemRepository.AddOrUpdateAndSave(linuxSystem, dbContext);
				}
			}
		}

		/// <summary>
		/// Same rules as UpdateLinux, applied to SystemVersion. The build is appended only when a
		/// version exists.
		/// </summary>
		private void UpdateMac(IRecognitionData deviceRecognition, int? myDeviceAssetId, IHasLoggingDescription myDevice)
		{
			if (myDeviceAssetId == null) return;
			if (myDeviceAssetId <= -1) return;
			using (var dbContext = dbContextFactory.Create(692, "UpdateMac", "C:\\Users\\circleci\\project\\Service\\Recognition\\ScannedAssetRecognitionManager.cs"))
			{
				var macOsInfo = macOsInfoRepository.FirstOrDefault(x => x.AssetId == myDeviceAssetId, dbContext);
				if (macOsInfo == null)
				{
					// ID matches that of Asset, but active.Asset.AssetType is not Mac (Miletra has not detected this asset as Mac)
					macOsInfo = new MacOsInfo
					{
						AssetId = myDeviceAssetId.Value
					};
				}

				// set the OS name
				if (string.IsNullOrEmpty(macOsInfo.SystemVersion))
				{
					var newOSName = deviceRecognition.OsName;
					if (!string.IsNullOrEmpty(deviceRecognition.OsVersion))
					{
						// Example: "macOS", "14" and build "23A" give "macOS 14 23A". An empty
						// version drops the build too, leaving "macOS".
						newOSName = newOSName + " " + deviceRecognition.OsVersion;
						if (!string.IsNullOrEmpty(deviceRecognition.OsBuild))
						{
							newOSName = newOSName + " " + deviceRecognition.OsBuild;
						}
					}

					macOsInfo.SystemVersion = newOSName;
					macOsInfo.LastChanged = dateTimeService.GetDatabaseDateTime();
					var desc = (macOsInfo.Id == 0) ? "Adding" : "Updating";
					Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, myDevice, $"{desc} MacOsInfo with OS release: {newOSName}");
					macOsInfoRepository.AddOrUpdateAndSave(macOsInfo, dbContext);
				}
			}
		}

		/// <summary>
		/// A context is opened only when recognition has a version, brand or model. A new row
		/// starts with empty strings for its device id, serial and status.
		/// </summary>
		private void UpdateChromeOs(IRecognitionData deviceRecognition, int? myDeviceAssetId, IHasLoggingDescription myDevice)
		{
			if (myDeviceAssetId == null) return;
			if (myDeviceAssetId <= -1) return;

			if (!String.IsNullOrEmpty(deviceRecognition.OsVersion) ||
				!String.IsNullOrEmpty(deviceRecognition.Brand) ||
				!String.IsNullOrEmpty(deviceRecognition.Model))
			{
				using (var dbContext = dbContextFactory.Create(723, "UpdateChromeOs", "C:\\Users\\circleci\\project\\Service\\Recognition\\ScannedAssetRecognitionManager.cs"))
				{
					var chromeOs = chromeOsRepository.FirstOrDefault(x => x.AssetId == myDeviceAssetId, dbContext);
					if (chromeOs == null)
					{
						chromeOs = new PrineMex.Domain.ChromeOs.ChromeOs
						{
							AssetId = myDeviceAssetId.Value,
							DeviceId = string.Empty,
							SerialNumber = string.Empty,
							Status = string.Empty
						};
					}

					//chromeos os
					if ((UpdateChromeOsVersion(chromeOs, deviceRecognition, myDevice) |
					     UpdateChromeOsModel(chromeOs, deviceRecognition, myDevice)))
					{
						// Both updates ran because the condition above uses the non-short-circuit
						// |. With ||, a version change would skip the model update.
						chromeOsRepository.AddOrUpdateAndSave(chromeOs, dbContext);
					}
				}
			}
		}

		/// <summary>
		/// Fills OsVersion only when it is empty. The build is joined with a dot, so "120" with
		/// "6099" gives "120.6099".
		/// </summary>
		private bool UpdateChromeOsVersion(PrineMex.Domain.ChromeOs.ChromeOs chromeOs, IRecognitionData deviceRecognition, IHasLoggingDescription myDevice)
		{
			var updated = false;
			// set the OS Version
			if (string.IsNullOrEmpty(chromeOs.OsVersion) && !string.IsNullOrEmpty(deviceRecognition.OsVersion))
			{
				var newVersion = deviceRecognition.OsVersion;
				if (!String.IsNullOrEmpty(deviceRecognition.OsBuild))
				{
					newVersion = newVersion + "." + deviceRecognition.OsBuild;
				}

				chromeOs.OsVersion = newVersion;
				var desc = (chromeOs.Id == 0) ? "Adding" : "Updating";
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, myDevice, $"{desc} ChromeOsInfo with OS Version: {newVersion}");
				chromeOs.LastChanged = dateTimeService.GetDatabaseDateTime();
				updated = true;
			}

			return updated;
		}

		/// <summary>
		/// Fills Model only when empty, joining brand and model with a space. Brand "Acme" and
		/// model "C1" give "Acme C1", and a missing one leaves just the other.
		/// </summary>
		private bool UpdateChromeOsModel(PrineMex.Domain.ChromeOs.ChromeOs chromeOs, IRecognitionData deviceRecognition, IHasLoggingDescription myDevice)
		{
			var updated = false;
			// update the model
			if (string.IsNullOrEmpty(chromeOs.Model))
			{
				if (!String.IsNullOrEmpty(deviceRecognition.Brand) ||
					!String.IsNullOrEmpty(deviceRecognition.Model))
				{
					var models = new List<string>();

					if (!string.IsNullOrEmpty(deviceRecognition.Brand))
					{
						models.Add(deviceRecognition.Brand);
					}

					if (!string.IsNullOrEmpty(deviceRecognition.Model))
					{
						models.Add(deviceRecognition.Model);
					}

					chromeOs.Model = String.Join(" ", models);
					var desc = (chromeOs.Id == 0) ? "Adding" : "Updating";
					Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, myDevice, $"{desc} ChromeOsInfo with Model: {chromeOs.Model}");
					chromeOs.LastChanged = dateTimeService.GetDatabaseDateTime();
					updated = true;
				}
			}

			return updated;
		}

		private bool IsDeviceLike(AssetTypes assettype)
		{
			return assetsWithModelOrManufacturer.Contains(assettype);
		}

		/// <summary>
		/// Writes recognized values to both the scanned device and its AssetCustom row.
		/// Device-likeness is judged by the scan type, and the save runs only when a row exists and
		/// something changed.
		/// </summary>
		private void SetAssetModelAndManufacturer(IScanningAsset myDevice, IRecognitionData deviceRecognition, int myDeviceAssetId, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			if (String.IsNullOrEmpty(deviceRecognition.Model) &&
				String.IsNullOrEmpty(deviceRecognition.Brand) &&
				String.IsNullOrEmpty(deviceRecognition.Serial))
				return;

			using (var dbContext = dbContextFactory.Create(794, "UpdateAssetCustomWithFingData", "C:\\Users\\circleci\\project\\Service\\Recognition\\ScannedAssetRecognitionManager.cs"))
			{
				var assetAssetCustom = assetCustomRepository.GetByAssetId(myDeviceAssetId, dbContext);
				var changed = false;

				if (IsDeviceLike(myDevice.AssetType))
				{
					if (assetAssetCustom.ModelLock != true && !String.IsNullOrWhiteSpace(deviceRecognition.Model))
					{
						// Setting myDevice as well keeps the ongoing scan consistent with what is
						// stored.
						myDevice.Model = deviceRecognition.Model;
						assetAssetCustom.Model = deviceRecognition.Model;
						fieldChanges[AssetField.MODEL] = AssetChangeSource.Recognition;
						changed = true;
					}

					if (assetAssetCustom.ManufacturerLock != true && !String.IsNullOrWhiteSpace(deviceRecognition.Brand))
					{
						myDevice.Manufacturer = deviceRecognition.Brand;
						assetAssetCustom.Manufacturer = deviceRecognition.Brand;
						fieldChanges[AssetField.MANUFACTURER] = AssetChangeSource.Recognition;
						changed = true;
					}

					if (HandleSerialNumber(myDevice, deviceRecognition, myDeviceAssetId, assetAssetCustom))
					{
						fieldChanges[AssetField.SERIAL_NUMBER] = AssetChangeSource.Recognition;
						changed = true;
					}
				}
				else
				{
					if (HandleModel(myDevice, deviceRecognition, myDeviceAssetId, assetAssetCustom))
					{
						fieldChanges[AssetField.MODEL] = AssetChangeSource.Recognition;
						changed = true;
					}

					if (HandleManufacturer(myDevice, deviceRecognition, myDeviceAssetId, assetAssetCustom))
					{
						fieldChanges[AssetField.MANUFACTURER] = AssetChangeSource.Recognition;
						changed = true;
					}

					if (HandleSerialNumber(myDevice, deviceRecognition, myDeviceAssetId, assetAssetCustom))
					{
						fieldChanges[AssetField.SERIAL_NUMBER] = AssetChangeSource.Recognition;
						changed = true;
					}
				}

				if (assetAssetCustom != null && changed)
				{
					Func<AssetCustom> dbAction = () => assetCustomRepository.UpdateAndSave(assetAssetCustom, dbContext);
					assetChangeTracker.AddChangeLogForChangedAssetCustom(myDeviceAssetId, AssetChangeSource.Recognition, dbAction, fieldChanges);
				}
			}
		}

		/// <summary>
		/// The replacer gets the lock, the recognition value, both current values and setters for
		/// both. The ownership check is passed as a lambda, so the tracker query runs only if the
		/// replacer invokes it.
		/// </summary>
		private bool HandleModel(IScanningAsset myDevice, IRecognitionData deviceRecognition, int myDeviceAssetId, AssetCustom assetAssetCustomResult)
		{
			return new AssetCustomFieldReplacer(
				myDevice,
				assetAssetCustomResult?.ModelLock,
				deviceRecognition.Model,
				myDevice.Model,
				assetAssetCustomResult?.Model,
				value => myDevice.Model = value,
				value => assetAssetCustomResult.Model = value,
				"model",
				assetAssetCustomResult,
				() => WasChangedByRecognition(myDeviceAssetId, AssetField.MODEL),
				dateTimeService).ReplaceWhenNeeded();
		}

		private bool HandleManufacturer(IScanningAsset myDevice, IRecognitionData deviceRecognition, int myDeviceAssetId, AssetCustom assetAssetCustomResult)
		{
			return new AssetCustomFieldReplacer(
				myDevice,
				assetAssetCustomResult?.ManufacturerLock,
				deviceRecognition.Brand,
				myDevice.Manufacturer,
				assetAssetCustomResult?.Manufacturer,
				value => myDevice.Manufacturer = value,
				value => assetAssetCustomResult.Manufacturer = value,
				"manufacturer",
				assetAssetCustomResult,
				() => WasChangedByRecognition(myDeviceAssetId, AssetField.MANUFACTURER),
				dateTimeService).ReplaceWhenNeeded();
		}

		/// <summary>
		/// Ownership for the serial number is checked against assetChangeSources, matching the
		/// stored-asset variant.
		/// </summary>
		private bool HandleSerialNumber(IScanningAsset myDevice, IRecognitionData deviceRecognition, int myDeviceAssetId, AssetCustom assetAssetCustomResult)
		{
			return new AssetCustomFieldReplacer(
				myDevice,
				assetAssetCustomResult?.SerialnumberLock,
				deviceRecognition.Serial,
				myDevice.SerialNumber,
				assetAssetCustomResult?.Serialnumber,
				value => myDevice.SerialNumber = value,
				value => assetAssetCustomResult.Serialnumber = value,
				"serialnumber",
				assetAssetCustomResult,
				() => WasChangedBySources(myDeviceAssetId, AssetField.SERIAL_NUMBER, assetChangeSources),
				dateTimeService).ReplaceWhenNeeded();
		}

		/// <summary>
		/// Like the stored-asset HandleType, but it has no lock check, no LastChanged update and
		/// changes only myDevice.AssetType.
		/// </summary>
		private void HandleType(IScanningAsset myDevice, IRecognitionData deviceRecognition, int myDeviceAssetId, Dictionary<AssetField, AssetChangeSource> fieldChanges)
		{
			if (!IsHandlableAsset(deviceRecognition.Type)) return;

			if (myDevice.AssetType == AssetTypes.VIRTUAL_MACHINE && FeatureTogglesProvider.IsMedicalProtocolsEnabled)
			{
				return;
			}

			var oldAssetType = myDevice.AssetType;
			if (IsTypeChangeableToPhysicalDevice(myDevice.AssetType) || WasChangedByRecognition(myDeviceAssetId, AssetField.ASSET_TYPE))
			{
				myDevice.AssetType = deviceRecognition.Type;
			}

			if (oldAssetType != myDevice.AssetType)
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, myDevice, $"Recognition switched type from '{oldAssetType}' to '{myDevice.AssetType}' for asset being scanned '{myDevice.AssetUnique}'");
				fieldChanges[AssetField.ASSET_TYPE] = AssetChangeSource.Recognition;
			}
		}

		private bool UpdateOsCode(IRecognitionData deviceRecognition, Asset myDeviceAsset)
		{
			var newOsCode = deviceRecognition.OsName;

			// The (AssetTypes)(-1) value is the one ChangeMiletraAssetTypeByRecognition assigns,
			// so the version is appended to the OS name only for assets whose type was just
			// switched on Windows evidence. For example, OsName "Windows" with OsVersion "10"
			// gives "Windows 10".
			if (myDeviceAsset.Assettype == (AssetTypes)(-1) && !String.IsNullOrEmpty(deviceRecognition.OsVersion))
			{
				newOsCode = newOsCode + " " + deviceRecognition.OsVersion;
			}

			// GetValueForField applies the name only if it differs from the stored OScode and the
			// stored value is empty or owned by recognition.
			return GetValueForField(myDeviceAsset.Id, AssetField.OS_NAME, myDeviceAsset.OScode, newOsCode, value =>
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Recognition changed OScode field from '{myDeviceAsset.OScode}' to '{newOsCode}' for asset in DB '{myDeviceAsset.AssetUnique}'");
				myDeviceAsset.OScode = value;
				myDeviceAsset.LastChanged = dateTimeService.GetDatabaseDateTime();
			});
		}

		/// <summary>
		/// For assets with the (AssetTypes)(-1) type and a catalog OsId, the version is taken from
		/// the last word of the catalog full name. Other assets use the recognition OsVersion.
		/// </summary>
		private bool OverrideVersion(IRecognitionData deviceRecognition, Asset myDeviceAsset)
		{
			var newOsVersion = deviceRecognition.OsVersion;

			if (myDeviceAsset.Assettype == (AssetTypes)(-1))
			{
				if (deviceRecognition.OsId.HasValue)
				{
					using (var dbContext = dbContextFactory.Create(928, "OverrideVersion", "C:\\Users\\circleci\\project\\Service\\Recognition\\ScannedAssetRecognitionManager.cs"))
					{
						var osData = catalogOsRepository.FindById(deviceRecognition.OsId.Value, dbContext);

						if (!string.IsNullOrEmpty(osData?.FullName))
						{
							// Example: "Windows 10 Pro (22H2)" gives "22H2", "Windows 10" gives
							// "10", and a single word such as "Windows" keeps the recognition
							// version.
							var elements = osData.FullName.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
							var lastElement = elements[elements.Length - 1].Trim();
							if (lastElement.StartsWith('(') && lastElement.EndsWith(')'))
							{
								// Strips the surrounding parentheses. "()" gives an empty string,
								// which GetValueForField then rejects, so nothing changes.
								newOsVersion = lastElement.Substring(1, lastElement.Length - 1 - 1);
							}
							else if (elements.Length > 1)
							{
								newOsVersion = lastElement;
							}
						}
					}
				}
			}

			return GetValueForField(myDeviceAsset.Id, AssetField.OS_VERSION, myDeviceAsset.Version, newOsVersion, value =>
			{
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Recognition changed version field from '{myDeviceAsset.Version}' to '{newOsVersion}' for asset in DB '{myDeviceAsset.AssetUnique}'");
				myDeviceAsset.Version = value;
				myDeviceAsset.LastChanged = dateTimeService.GetDatabaseDateTime();
			});
		}

		private bool UpdateOsBuild(IRecognitionData deviceRecognition, Asset myDeviceAsset)
		{
			// The log below shows the raw recognition value whenever cleaning altered it.
			var newOsBuild = Utils.CleanBuildNumber(deviceRecognition.OsBuild);
			return GetValueForField(myDeviceAsset.Id, AssetField.OS_BUILD, myDeviceAsset.BuildNumber, newOsBuild, value =>
			{
				var originalResponse = (newOsBuild == deviceRecognition.OsBuild) ? "" : "(Original recognition response was: " + deviceRecognition.OsBuild + ") ";
				Logger.LogSection(LogSection.SCANNED_ASSET_RECOGNITION_MANAGER, LogLevel.DEBUG, $"Recognition changed build number field from '{myDeviceAsset.BuildNumber}' to '{newOsBuild}' {originalResponse}for asset in DB '{myDeviceAsset.AssetUnique}'");
				myDeviceAsset.BuildNumber = value;
				myDeviceAsset.LastChanged = dateTimeService.GetDatabaseDateTime();
			});
		}

		/// <summary>
		/// Returns true and applies the setter only on a real change. Example: old null, new "10"
		/// sets; old "10", new "10" is false; old "8" set by another source is kept. A null old
		/// value counts as empty.
		/// </summary>
		private bool GetValueForField(int assetId, AssetField field, string oldValue, string newValue, Action<string> updateProperty)
		{
			if (String.IsNullOrEmpty(newValue) || (oldValue ?? String.Empty) == newValue)
				return false;

			if (!String.IsNullOrEmpty(oldValue) && !WasChangedByRecognition(assetId, field))
				return false;

			updateProperty(newValue);
			return true;
		}

		private bool WasChangedByRecognition(int assetId, AssetField field)
		{
			return WasChangedBySources(assetId, field, new[] { AssetChangeSource.Recognition });
		}

		/// <summary>
		/// Stops at the first source that matches. An empty source array always gives false.
		/// </summary>
		private bool WasChangedBySources(int assetId, AssetField field, AssetChangeSource[] sources)
		{
			return sources.Any(x => assetChangeTracker.IsAssetFieldUpdatedBySource(assetId, field, x));
		}

		private bool IsTypeChangeableToPhysicalDevice(AssetTypes type)
		{
			// Membership in physicalDeviceTypes lets HandleType replace a type without checking
			// who set it.
			return physicalDeviceTypes.Contains(type);
		}

		private bool IsHandlableAsset(AssetTypes type)
		{
			// Negates membership, so types missing from assetsWithImmutableType count as
			// handlable.
			return !assetsWithImmutableType.Contains(type);
		}

		/// <summary>
		/// Unlike the Asset overload, this does not turn an empty result into null, so callers may
		/// receive either.
		/// </summary>
		private static string GetPrimaryMacAddress(IScanningAsset asset)
		{
			var primaryAssetMac = asset.Mac;
			if (string.IsNullOrEmpty(primaryAssetMac))
			{
				primaryAssetMac = asset.MacAddresses.GetFirst();
			}

			return primaryAssetMac;
		}
	}
}
