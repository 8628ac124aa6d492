/*
 * Serves the server side of agent uploads and agent registration. It parses multipart requests
 * into a RequestVariable, writes raw uploaded scans to disk, serves the Windows installer, and
 * turns JSON scan payloads from Linux or Mac agents into scanning assets. SaveLinuxOrMacScan
 * drives the main path: ParseLinuxOrMacScanData reads the shared result fields, picks the Linux or
 * Mac builder by ScanResultType, and SaveLinuxOrMacAsset then uses one database connection to
 * process the asset, link the echo asset record, store the agent credential and write fingerprint
 * data. The echo asset helpers wrap the injected repositories and work on whatever DbContext the
 * caller passes in, while GetEchoConfig builds agent configuration from the relay config, the
 * asset's group and a client version.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Miletra.EF.Toolkit;
using Miletra.Scanning;
using Miletra.Scanning.Linux;
using Miletra.Scanning.Linux.JSON;
using Miletra.Scanning.Mac;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.BL.Echo.Enums;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.Credentials;
using PrineMex.IDL.Echo;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.HttpMultipartParser;
using PrineMex.Utilities.Zipping;
using Newtonsoft.Json;
using EchoAsset = PrineMex.Domain.Echo.EchoAsset;
using PassiveScanning = Miletra.PassiveScanning;

namespace PrineMex.Echo
{
    /// <summary>
    /// EchoManager
    /// </summary>
    public class EchoManager : IEchoManager
    {
        /// <summary>
        /// These are injected collaborators. The constructor rejects null for each of them, so the
        /// methods below use them without null checks.
        /// </summary>
        private readonly IEchoAssetRepository _echoAssetRepository;
        private readonly IEchoGroupRepository _echoGroupRepository;
        private readonly IEchoRelayConfigRepository _echoRelayConfigRepository;
        private readonly ILsAgentConfigManager _lsAgentConfigManager;
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetFactory _assetFactory;
        private readonly IScannedCredentialsManager _scannedCredentialsManager;

        private readonly IScannedAssetRecognitionManager _scannedAssetRecognitionManager;
        /// <summary>
        /// The client folder is resolved one level above the application base directory. Both
        /// GetInstallerFile and GetEchoConfig build the Windows client path from it, and the
        /// backslashes in the string are literal.
        /// </summary>
        public readonly string EchoClientPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\Client\");

        /// <summary>
        /// Constructor
        /// </summary>
        public EchoManager(IEchoAssetRepository echoAssetRepository, IEchoGroupRepository echoGroupRepository, IEchoRelayConfigRepository echoRelayConfigRepository, ILsAgentConfigManager lsAgentConfigManager, IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService, IAssetFactory assetFactory,
                             IScannedCredentialsManager scannedCredentialsManager, IScannedAssetRecognitionManager scannedAssetRecognitionManager)
        {
            _echoAssetRepository = echoAssetRepository ?? throw new ArgumentNullException(nameof(echoAssetRepository));
            _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException(nameof(echoGroupRepository));
            _echoRelayConfigRepository = echoRelayConfigRepository ?? throw new ArgumentNullException(nameof(echoRelayConfigRepository));
            _lsAgentConfigManager = lsAgentConfigManager ?? throw new ArgumentNullException(nameof(lsAgentConfigManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
            _scannedCredentialsManager = scannedCredentialsManager ?? throw new ArgumentNullException(nameof(scannedCredentialsManager));
            _scannedAssetRecognitionManager = scannedAssetRecognitionManager ?? throw new ArgumentNullException(nameof(scannedAssetRecognitionManager));
        }
		/// <summary>
		/// Every JSON read in this class uses these settings. Null JSON values are applied rather
		/// than skipped, embedded type names are not honoured, and the three listed custom
		/// converters take part in deserializing the scan payloads.
		/// </summary>
		public static readonly JsonSerializerSettings JsonDeserializationSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Include, TypeNameHandling = TypeNameHandling.None, Converters = new List<Newtonsoft.Json.JsonConverter> { new SMBiosItemConverter(), new LinuxSMBiosInfoConverter(), new Miletra.Scanning.Converters.MacScanningConverter() } };
        /// <summary>
        /// This is the installer file name looked up inside EchoClientPath, both for download and
        /// for reading the Windows product version.
        /// </summary>
        public static readonly string WindowsClientName = "LsAgent-windows.exe";

        /// <summary>
        /// Reads the installer file from the specified folder.
        /// </summary>
        /// <param name="operatingSystem">Operating system of the installer to read</param>
        /// <returns>A compressed byte[] of the installer file read</returns>
        public byte[] GetInstallerFile(OperatingSystemFamily operatingSystem)
        {
            // Only a Windows installer is served. Any other family gets an empty array, not null.
            if (operatingSystem == OperatingSystemFamily.Windows)
            {
                // The whole installer is read into memory and compressed before it is returned to
                // the caller.
                return ZippingUtils.Compress(ReadFileBytes(Path.Combine(EchoClientPath, WindowsClientName)));
            }

            return Array.Empty<byte>();
        }

        /// <summary>
        /// Try to read the specified file.
        /// </summary>
        /// <returns>file converted to a byte array.</returns>
        private static byte[] ReadFileBytes(string path)
        {
            // The method returns null, not an empty array, when the file does not exist, so the
            // caller receives null in that case.
            byte[] bytes = null;

            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }

            return bytes;
        }

        /// <summary>
        /// Writes the buffered scan to file.
        /// </summary>
        public string WriteLsAgentScanToFile(string path, byte[] data, Guid assetId)
        {
            string filePath;
            try
            {
                // CreateDirectory does nothing when the folder already exists, so repeated uploads
                // to the same path do not fail here.
                Directory.CreateDirectory(path);
                // With a known asset key the file is named "{guid}.lsagent.txt". With Guid.Empty
                // it is plain "lsagent.txt", and WriteAllBytes replaces any existing file of that
                // name.
                string name = (assetId != Guid.Empty) ? $"{assetId}." : string.Empty;
                filePath = Path.Combine(path, $"{name}lsagent.txt");
                File.WriteAllBytes(filePath, data);
            }
            catch (Exception ex)
            {
                // Any failure in creating the folder or writing the file is logged. The caller
                // then gets an empty path instead of an exception.
                Logger.LogSection(LogSection.Echo, LogLevel.Information, $"Could not save scan to file: {ex.Message}. LsAgent AssetKey:{assetId}");
                filePath = string.Empty;
            }

            return filePath;
        }

        /// <summary>
        /// Save a linux or mac asset to the database.
        /// </summary>
        /// <param name="scanInfo">Mainly scan contents.</param>
        public void SaveLinuxOrMacScan(LsScanInfo scanInfo)
        {
            Logger.LogSection(LogSection.Echo, LogLevel.Information, $"Scanfile is in json format, deserializing... . LsAgent AssetKey:{scanInfo.AssetId}, Source: {LsAgentScanSourceMethods.GetDescription(scanInfo.AgentScanSource)}");
            // Parsing only builds the asset in memory, and the database is first touched in
            // SaveLinuxOrMacAsset. That step returns early when the out asset is null.
            var result = ParseLinuxOrMacScanData(scanInfo, out var assetFromScan);
            SaveLinuxOrMacAsset(assetFromScan, scanInfo, scanInfo.AgentScanSource, result);
        }

        /// <summary>
        /// Parse data and understand the OS so that it can be send to the right mapper.
        /// </summary>
        /// <param name="scanInfo">lssagent scan info.</param>
        /// <returns></returns>
        public ComputerScanResult ParseLinuxOrMacScanData(LsScanInfo scanInfo, out ScanningAsset scanningAsset)
        {
            // This first pass reads only the shared ComputerScanResult fields to learn the
            // operating system. The Linux and Mac builders then deserialize the same
            // DecompressedData again into their own result types.
            var baseResult = JsonConvert.DeserializeObject<ComputerScanResult>(scanInfo.DecompressedData, JsonDeserializationSettings);
            // Null and empty MAC entries are dropped, so a list of three entries with one empty
            // and one null keeps one. The payload must carry a MacAddresses array for the Where
            // call to run.
            baseResult.MacAddresses = new LinkedList<string>(baseResult.MacAddresses.Where(mac => !string.IsNullOrEmpty(mac)).ToList());
            // An unrecognised result type yields a null asset, which makes the later save step do
            // nothing. The base result is still returned.
            scanningAsset = baseResult.ScanResultType switch
            {
                ScanResultType.Linux => this.SaveLinuxAsset(baseResult, scanInfo, scanInfo.AgentScanSource),
                ScanResultType.Mac => this.SaveMacAsset(scanInfo, scanInfo.AgentScanSource),
                _ => null
            };
            return baseResult;
        }



        /// <summary>
        /// Despite the name, this only builds an asset in memory. It records the agent version,
        /// uses that version to choose between the current and the deprecated Linux JSON shape,
        /// maps the data onto the asset and fills the identity fields.
        /// </summary>
        private ScanningAsset SaveLinuxAsset(ComputerScanResult baseResult, LsScanInfo scanInfo, LsAgentScanSource uploadSource)
        {
            Logger.LogSection(LogSection.Echo, LogLevel.Information, $"Scanfile identified as Linux. LsAgent AssetKey:{scanInfo.AssetId}, Source: {LsAgentScanSourceMethods.GetDescription(scanInfo.AgentScanSource)}");
            var asset = _assetFactory.Create();
            var lsAgentVersion = baseResult.LsAgentVersion;
            asset.LsAgentVersion = lsAgentVersion;
            // Besides LsAgentVersion, the version is stored on one of two per-source fields,
            // depending on whether the upload came through a relay.
            if (uploadSource == LsAgentScanSource.LsAgentRelay)
            {
                asset.LsAgentVersionThroughRelay = lsAgentVersion;
            }
            else
            {
                asset.LsAgentVersionDirect = lsAgentVersion;
            }
            // Both results start as empty objects so the one not chosen is a non-null placeholder.
            // Only one of them is deserialized from the payload.
            var scanner = new LinuxScanResult();
            var deprecatedLinuxScanResult = new DeprecatedLinuxScanResult();
            // The version check reads the asset, so LsAgentVersion must already be set on it
            // before this call.
            bool newVersion = AgentVersionChecker.CheckAgentVersion(asset);
            if (newVersion)
            {
                scanner = JsonConvert.DeserializeObject<LinuxScanResult>(scanInfo.DecompressedData, JsonDeserializationSettings);
            }
            else
            {
                deprecatedLinuxScanResult = JsonConvert.DeserializeObject<DeprecatedLinuxScanResult>(scanInfo.DecompressedData, JsonDeserializationSettings);
            }

            // These values are fixed for every Linux agent upload, whatever the payload contains.
            asset.AssetType = AssetTypes.NixMachine;
            asset.ScanMethod = ScanMethod.Linux;
            asset.LsAgentScanSource = uploadSource;
            asset.LoginSucceeded = true;
            asset.NoSsh = true;
            // Both overloads return the asset that is used from here on. The steps below read
            // fields that the mapping filled.
            asset = newVersion ? LinuxScanMapper.MapLinuxScanResultToAsset(scanner, asset) : LinuxScanMapper.MapLinuxScanResultToAsset(deprecatedLinuxScanResult, asset);
            // The unique key depends on IpAddress or Mac, so it must be computed after mapping,
            // and the display name after that.
            asset.AssetUnique = GenerateAssetUniqueForAsset(asset);
            asset.AssetName = IpScanner.GetDisplayName(asset);
            // The manufacturer is looked up from the MAC only when mapping left it blank, so a
            // value from the payload is kept.
            if (!string.IsNullOrWhiteSpace(asset.Mac) && string.IsNullOrWhiteSpace(asset.Manufacturer))
            {
                asset.Manufacturer = DeviceScanHelpers.GetManufacturer(asset.Mac, _scanConfig);
            }
            return asset;
        }


        /// <summary>
        /// This builds a Mac asset in memory the same way as the Linux path, but with a single JSON
        /// shape and no version-based choice. The null-conditional reads let a null deserialization
        /// result leave the version fields null instead of throwing here.
        /// </summary>
        private ScanningAsset SaveMacAsset(LsScanInfo scanInfo, LsAgentScanSource uploadSource)
        {
            Logger.LogSection(LogSection.Echo, LogLevel.Information, $"Scanfile identified as Mac. LsAgent AssetKey:{scanInfo.AssetId}, Source: {LsAgentScanSourceMethods.GetDescription(scanInfo.AgentScanSource)}");
            MacScanResult scanner = JsonConvert.DeserializeObject<MacScanResult>(scanInfo.DecompressedData, JsonDeserializationSettings);
            var asset = _assetFactory.Create();
            asset.AssetType = AssetTypes.OsxMachine;
            asset.ScanMethod = ScanMethod.Linux;
            asset.LsAgentScanSource = uploadSource;
            asset.LsAgentVersion = scanner?.LsAgentVersion;
            if (uploadSource == LsAgentScanSource.LsAgentRelay)
            {
                asset.LsAgentVersionThroughRelay = scanner?.LsAgentVersion;
            }
            else
            {
                asset.LsAgentVersionDirect = scanner?.LsAgentVersion;
            }

            asset.LoginSucceeded = true;
            asset.NoSsh = true;
            asset = MacScanMapper.MapMacScanResultToAsset(scanner, asset);
            asset.AssetUnique = GenerateAssetUniqueForAsset(asset);
            if (!string.IsNullOrWhiteSpace(asset.Mac) && string.IsNullOrWhiteSpace(asset.Manufacturer))
            {
                asset.Manufacturer = DeviceScanHelpers.GetManufacturer(asset.Mac, _scanConfig);
            }

            return asset;
        }

        // ReSharper disable once CyclomaticComplexity
        private void SaveLinuxOrMacAsset(ScanningAsset asset, LsScanInfo scanInfo, LsAgentScanSource uploadSource, ComputerScanResult result)
        {
            // A null asset means the payload was neither Linux nor Mac, and nothing is written.
            if (asset == null)
            {
                return;
            }

            using (var conn = _db.NewDbConnection(_scanConfig.ConnectionString))
            {
                _db.OpenConn(conn);

                Logger.LogSection(LogSection.Echo, LogLevel.Information, $"Updating asset. LsAgent AssetKey:{scanInfo.AssetId}, Source: {LsAgentScanSourceMethods.GetDescription(scanInfo.AgentScanSource)}");
                var savedAsset = IpScanner.ProcessAsset(asset, conn, _dateTimeService, false, true, null, null);
                // scanInfo is updated here because LinkLsAgentAsset reads AssetUnique and
                // LsAgentVersion from it. Values from the saved record win, and the in-memory
                // asset is the fallback when ProcessAsset returns null.
                scanInfo.AssetUnique = savedAsset?.AssetUnique ?? asset.AssetUnique;
                scanInfo.LsAgentVersion = savedAsset?.LsAgentVersion ?? asset.LsAgentVersion;

                // AssetID is read from the in-memory asset after processing, and an empty value
                // skips linking. The credential and transmission steps below still run in that
                // case.
                if (string.IsNullOrEmpty(asset.AssetID))
                {
                    Logger.LogSection(LogSection.Echo, LogLevel.Information, $"No asset was created/updated. LsAgent AssetKey:{scanInfo.AssetId}, Source: {LsAgentScanSourceMethods.GetDescription(scanInfo.AgentScanSource)}");
                }
                else if (uploadSource != LsAgentScanSource.LsAgentScanProfileAsset)
                {
                    // Scan-profile uploads are never linked. For other sources, the context wraps
                    // the open connection so linking shares it, and AssetID, held as a string, is
                    // parsed as an int.
                    using var dbContext = new DatabaseContext(conn);
                    Logger.LogSection(LogSection.Echo, LogLevel.Information, $"Linking echoasset to asset with id {asset.AssetID}. LsAgent AssetKey:{scanInfo.AssetId}, Source: {LsAgentScanSourceMethods.GetDescription(scanInfo.AgentScanSource)}");
                    LinkLsAgentAsset(scanInfo, int.Parse(asset.AssetID), dbContext);
                    // This commits anything the repository calls left pending in the context
                    // before it is disposed at the end of this block.
                    dbContext.SaveChanges();
                }
                _scannedCredentialsManager.SaveCustomScannedCredential(asset, PrineMex.Domain.Constants.LsAgentUser, conn);
                SaveTransmissionData(asset, conn, result.ScanResultType);
            }
        }

        private void SaveTransmissionData(IScanningAsset asset, System.Data.IDbConnection con, ScanResultType assetType)
        {
            // Only Mac and Linux results map to a capture protocol. Any other type returns before
            // any recognition call is made.
            PassiveScanning.Domain.CaptureProtocol captureProtocol;
            switch (assetType)
            {
                case ScanResultType.Mac:
                    captureProtocol = PassiveScanning.Domain.CaptureProtocol.MacAgent;
                    break;
                case ScanResultType.Linux:
                    captureProtocol = PassiveScanning.Domain.CaptureProtocol.LinuxAgent;
                    break;
                default:
                    return;
            }
            // The steps run in order: fields are replaced from recognition, then the asset is sent
            // to recognition, then fingerprint data is written with the chosen protocol.
            _scannedAssetRecognitionManager.ReplaceFieldsFromRecognition(asset);
            _scannedAssetRecognitionManager.SendToRecognition(asset);
            IpScanner.UpdateFingerprintData(asset, con, captureProtocol);
        }

        // ReSharper disable once CyclomaticComplexity
        /// <summary>
        /// Generate unique asset id within the Miletra environment for scanning purposes.
        /// </summary>
        /// <param name="scanningAsset">Asset to generate the unique id for.</param>
        public string GenerateAssetUniqueForAsset(IScanningAsset scanningAsset)
        {
            string uniqueId;
            if (!string.IsNullOrEmpty(scanningAsset.IpAddress))
            {
                uniqueId = scanningAsset.IpAddress + "\\" + (string.IsNullOrWhiteSpace(_scanConfig.SiteId) ? "1" : _scanConfig.SiteId);
            }
            else if (!string.IsNullOrEmpty(scanningAsset.Mac))
            {
                uniqueId = scanningAsset.Mac;
            }
            else
            {
                uniqueId = Guid.NewGuid().ToString();
            }
            return uniqueId;
        }

        /// <summary>
        /// Check if the string is valid json by if the string starts and ends with a certain character.
        /// </summary>
        /// <param name="input">String that potentially has json format.</param>
        /// <returns></returns>
        public bool IsJson(string input)
        {
            // Only the first and last non-whitespace characters are checked, and nothing is
            // parsed. So "{x}" counts as JSON, while "{x" and plain text do not.
            input = input.Trim();
            return (input.StartsWith('{') && input.EndsWith('}')) || //For object
                   (input.StartsWith('[') && input.EndsWith(']')); //For array
        }

        /// <summary>
        /// Fill RequestVariable with values from the request.
        /// </summary>
        /// <param name="inputStream">Request input stream.</param>
        /// <param name="userHostAddress">Hostname of the request.</param>
        /// <returns>Variables that contain request information.</returns>
        public RequestVariable FillVariables(Stream inputStream, string userHostAddress)
        {
            // Action starts as None, so a request without an action parameter still yields a
            // usable object.
            RequestVariable vars = new RequestVariable
            {
                Action = RequestAction.None
            };

            try
            {
                var parser = new MultipartFormDataParser(inputStream);

                // Without an action, none of the other fields are read. The keys, client version,
                // OS and scan file keep their initial values.
                if (!parser.Parameters.ContainsKey(RequestParam.Action.ToString()))
                {
                    vars.Action = RequestAction.None;

                    Logger.DBG(userHostAddress);
                    Logger.DBG("No action parameter found while filling variables...");

                }
                else
                {
                    string actionString = parser.Parameters[RequestParam.Action.ToString()].Data;

                    // The match ignores case, and Enum.TryParse also accepts numeric strings. An
                    // unknown name gives Invalid, but the remaining fields are still filled.
                    if (Enum.TryParse(actionString, true, out RequestAction actionEnum))
                    {
                        vars.Action = actionEnum;
                    }
                    else
                    {
                        vars.Action = RequestAction.Invalid;

                        Logger.DBG(userHostAddress);
                        Logger.DBG("Not a valid action: " + actionString + " while filling variables...");
                    }

                    // A missing key gives Guid.Empty. A present but malformed value makes
                    // Guid.Parse throw, and the catch below logs and rethrows it.
                    vars.CompanyKey = GetStringFromRequest<Guid>(parser, RequestParam.Company);
                    vars.AssetKey = GetStringFromRequest<Guid>(parser, RequestParam.Asset);
                    vars.ClientVersion = GetStringFromRequest<string>(parser, RequestParam.ClientVersion);

                    var os = GetStringFromRequest<string>(parser, RequestParam.OperatingSystem);
                    // A missing or unrecognised OS value falls back to Windows.
                    vars.OperatingSystem = Enum.TryParse(os, true, out OperatingSystemFamily family) ? family : OperatingSystemFamily.Windows;

                    // Only the first file part named ScanFile is taken. Without one, ScanFile is
                    // left unset.
                    if (parser.Files.FindIndex(e => { return e.Name == RequestFile.ScanFile.ToString(); }) >= 0)
                    {
                        vars.ScanFile = parser.Files.Find(e => e.Name == RequestFile.ScanFile.ToString()).Data;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with a bare throw, which keeps the
                // original stack trace for the caller.
                Logger.LogSection(LogSection.Echo, LogLevel.Information, ex, $"Error filling LsAgent variables: {ex.Message}");
                throw;
            }

            return vars;
        }

        /// <summary>
        /// Fill a variable with data from the request.
        /// </summary>
        /// <typeparam name="T">Type of the variable to fill.</typeparam>
        /// <param name="parser">Multipart parser that contains the data that was posted.</param>
        /// <param name="parameter">Type of variable that needs to be fetched from the request.</param>
        /// <returns>The variable if it is succesfull, empty if it is not.</returns>
        public T GetStringFromRequest<T>(MultipartFormDataParser parser, RequestParam parameter)
        {
            // A null parser or an absent parameter returns default(T). That is null for string,
            // Guid.Empty for Guid, 0 for the numeric types and false for bool.
            if (parser is not null && parser.Parameters.ContainsKey(parameter.ToString()))
            {
                string valueString = null;

                valueString = parser.Parameters[parameter.ToString()].Data;

                object value = null;

                if (typeof(T) == typeof(string))
                {
                    value = valueString;
                }
                else if (typeof(T) == typeof(int))
                {
                    // The numeric and bool Parse calls throw on malformed text, and int, float and
                    // double parsing uses the current culture.
                    value = int.Parse(valueString);
                }
                else if (typeof(T) == typeof(float))
                {
                    value = float.Parse(valueString);
                }
                else if (typeof(T) == typeof(double))
                {
                    value = double.Parse(valueString);
                }
                else if (typeof(T) == typeof(bool))
                {
                    value = bool.Parse(valueString);
                }
                else if (typeof(T) == typeof(Guid))
                {
                    value = Guid.Parse(valueString);
                }
                else
                {
                    // Any other T throws InvalidCastException, but only when the parameter is
                    // present. An absent parameter still returns default(T).
                    throw new InvalidCastException();
                }

                // The boxed value matches T exactly, so this unboxing cast succeeds for every
                // supported type.
                return (T)value;
            }
            return default(T);
        }

        /// <summary>
        /// Fill the lsagent configuration object and return it.
        /// </summary>
        /// <returns></returns>
        public LsAgentConfig GetEchoConfig(Guid assetKey, OperatingSystemFamily operatingSystem)
        {
            // The context is created and disposed here. The relay config, the echo asset and its
            // group id are all read through it.
            using (IDbContext dbContext = new DatabaseContext())
            {
                // An unknown asset key is treated as a new asset. When the asset has no group
                // (Guid.Empty), the default group is used.
                var relayConfig = _echoRelayConfigRepository.GetEchoRelayConfig(dbContext, null);
                // Get LsAgent agent
                var lsAsset = _echoAssetRepository.FindById(assetKey, dbContext) ?? new EchoAsset { Id = assetKey };
                // Determine default group
                Guid groupId = lsAsset.EchoGroupID != Guid.Empty ? lsAsset.EchoGroupID : _echoGroupRepository.GetDefaultGroupId(dbContext);
                var clientFile = Path.Combine(EchoClientPath, WindowsClientName);
                //Support deprecated versions of the windows client
                var version = "7.0.20.1";
                // Mac and Linux get fixed version strings. Windows uses the installer's
                // ProductVersion when the file exists and otherwise keeps the initial fallback
                // string.
                switch (operatingSystem)
                {
                    case OperatingSystemFamily.Mac:
                        version = "10.4.2.1";
                        break;
                    case OperatingSystemFamily.Linux:
                        version = "10.2.0.0";
                        break;
                    case OperatingSystemFamily.Windows:
                        if (File.Exists(clientFile))
                        {
                            version = FileVersionInfo.GetVersionInfo(clientFile).ProductVersion;
                        }
                        break;
                }

                // Only the relay's AgentKey is taken from the relay config, together with the
                // resolved group and version.
                return _lsAgentConfigManager.CreateConfig(relayConfig.AgentKey, groupId, version);
            }
        }

        // ReSharper disable once CyclomaticComplexity
        /// <summary>
        /// Links a scanned computer to a LsAgent asset
        /// </summary>
        /// <param name="echoAssetInfo">Info about the echo asset, including the ID</param>
        /// <param name="assetId">The ID of the Miletra core asset that's linked to this LsAgent asset</param>
        /// <param name="dbContext">Database connection to use to save to database.</param>
        /// <returns>the linked asset</returns>
        [CLSCompliant(false)]
        public EchoAsset LinkLsAgentAsset(LsScanInfo echoAssetInfo, int assetId, IDbContext dbContext)
        {
            // The method returns null without touching the database when the scan carries no agent
            // key (Guid.Empty).
            EchoAsset linkedAsset = null;

            if (echoAssetInfo.AssetId != Guid.Empty)
            {
                // find EchoAsset matching scanned asset
                var existingEchoAsset = GetLsAgentAsset(echoAssetInfo.AssetId, dbContext);
                // On an existing record, each changed or missing field is patched and saved on its
                // own, so up to three UpdateAndSave calls can run. The result is the value from
                // the last call that ran, or the found record if none ran.
                if (existingEchoAsset != null)
                {
                    linkedAsset = existingEchoAsset;
                    // A null incoming version never clears the stored version.
                    if (echoAssetInfo.LsAgentVersion != null && existingEchoAsset.Version != echoAssetInfo.LsAgentVersion)
                    {
                        existingEchoAsset.Version = echoAssetInfo.LsAgentVersion;
                        linkedAsset = _echoAssetRepository.UpdateAndSave(existingEchoAsset, dbContext);
                    }

                    if (existingEchoAsset.AssetType == null)
                    {
                        existingEchoAsset.AssetType = echoAssetInfo.AssetType;
                        linkedAsset = _echoAssetRepository.UpdateAndSave(existingEchoAsset, dbContext);
                    }

                    // An AssetID that is already set is never replaced, even when the scan maps to
                    // a different core asset.
                    if (existingEchoAsset.AssetID == null)
                    {
                        existingEchoAsset.AssetID = assetId;
                        linkedAsset = _echoAssetRepository.UpdateAndSave(existingEchoAsset, dbContext);
                    }
                }
                else
                {
                    // find existing echo asset for main scan
                    existingEchoAsset = _echoAssetRepository.FindByAssetId(assetId, dbContext);
                    // If the core asset already has an echo record under another key, that record
                    // is removed, and its group and Created date carry over. For example, a new
                    // agent key reporting for core asset 42, whose old record sat in group G, gets
                    // a fresh record in G with the old Created date.
                    var echoGroupId = _echoGroupRepository.GetDefaultGroupId(dbContext);
                    if (existingEchoAsset != null)
                    {
                        echoGroupId = existingEchoAsset.EchoGroupID;
                        // remove old echo asset
                        _echoAssetRepository.RemoveAndSave(existingEchoAsset, dbContext);
                    }

                    // create new asset
                    var echoAssetCreated = existingEchoAsset?.Created ?? echoAssetInfo.ScanDate;
                    // New records start Activated, with LastChanged set to the scan date.
                    // ComputerUnique comes from scanInfo.AssetUnique, which SaveLinuxOrMacAsset
                    // fills before it calls this method.
                    var echoAsset = new EchoAsset
                    {
                        Created = echoAssetCreated,
                        EchoGroupID = echoGroupId,
                        Id = echoAssetInfo.AssetId,
                        ComputerUnique = echoAssetInfo.AssetUnique,
                        Status = EchoAssetStatus.Activated,
                        AssetID = assetId,
                        LastChanged = echoAssetInfo.ScanDate,
                        AssetType = echoAssetInfo.AssetType,
                        Version = echoAssetInfo.LsAgentVersion
                    };
                    linkedAsset = CreateLsAgentAsset(echoAsset, dbContext);
                }
            }
            return linkedAsset;
        }

        /// <summary>
        /// Create a new lsagent asset
        /// </summary>
        /// <param name="lsAgentAsset">An lsagent asset object with the same ID as the asset that registered</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public EchoAsset CreateLsAgentAsset(EchoAsset lsAgentAsset, IDbContext dbContext)
        {
            // Adding and saving happen in one repository call. The returned entity is what
            // LinkLsAgentAsset hands back.
            return _echoAssetRepository.AddAndSave(lsAgentAsset, dbContext);
        }


        /// <summary>
        /// Returns the lsagent corresponding to the ID provided
        /// </summary>
        /// <param name="echoAssetId">Echo Asset Id</param>
        /// <param name="dbContext">A connection to use if available</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public EchoAsset GetLsAgentAsset(Guid echoAssetId, IDbContext dbContext)
        {
            // The result of FindById is passed through unchanged. LinkLsAgentAsset and
            // GetEchoAssetStatus treat a null result as not found.
            return _echoAssetRepository.FindById(echoAssetId, dbContext);
        }

        /// <summary>
        /// Returns the current status of the echo asset with the given id.
        /// </summary>
        /// <param name="echoAssetId">Echo Asset Id</param>
        /// <param name="dbContext">A connection to use if available</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public EchoAssetStatus GetEchoAssetStatus(Guid echoAssetId, IDbContext dbContext)
        {
            // An unknown agent is reported as Activated. A disabled group overrides the asset's
            // own status, and otherwise the stored status is returned.
            EchoAssetStatus status = EchoAssetStatus.Activated;
            EchoAsset echoAsset = GetLsAgentAsset(echoAssetId, dbContext);
            if (echoAsset != null)
            {
                var assetGroup = _echoGroupRepository.FindById(echoAsset.EchoGroupID, dbContext);
                if (assetGroup.Status == EchoAssetGroupStatus.Disabled)
                {
                    status = EchoAssetStatus.Disabled;
                }
                else
                {
                    status = echoAsset.Status;
                }
            }

            return status;
        }

        /// <summary>
        /// Deletes an lsagent asset from the database.
        /// </summary>
        /// <param name="echoAssetId">Echo Asset Id</param>
        /// <param name="dbContext">A connection to use if available</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public void DeleteEchoAsset(Guid echoAssetId, IDbContext dbContext)
        {
            // The removal is committed right away with SaveChanges on the given context.
            _echoAssetRepository.RemoveById(echoAssetId, dbContext);
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Update an lsagent asset in the database
        /// </summary>
        /// <param name="lsAgentAsset">An lsagent asset object to replace the old one</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public void UpdateLsAgentAsset(EchoAsset lsAgentAsset, IDbContext dbContext)
        {
            // Only Version is copied from the passed object, and its other fields are ignored. An
            // Id with no stored record is skipped without an error.
            var echoAsset = _echoAssetRepository.FindById(lsAgentAsset.Id, dbContext);
            if (echoAsset is not null)
            {
                echoAsset.Version = lsAgentAsset.Version;
                _echoAssetRepository.UpdateAndSave(echoAsset, dbContext);

            }
        }
    }
}
