-- AutoUpdate (134): the tsys* tables its update round reads and writes (EF mappings in 134 Persistence/Mapping and its
-- raw SQL). The network discovery migration tables are not here (that job is not run on this machine).
CREATE TABLE IF NOT EXISTS TsysConfig (
  Config VARCHAR(50) NOT NULL PRIMARY KEY,
  SchemaVersion INT NULL,
  InstallationMode INT NOT NULL DEFAULT 0,
  LicenseKey VARCHAR(4000) NULL,
  AssetState VARCHAR(200) NULL,
  Firstrun BIT NOT NULL DEFAULT 1,
  -- web console (20-web.sql)
  ServerCurrentlyUpdating VARCHAR(255) NULL, adminlogin BIT NOT NULL DEFAULT 1, banner VARCHAR(4000) NOT NULL DEFAULT '',
  showbanner BIT NOT NULL DEFAULT 0, ForceHttps BIT NOT NULL DEFAULT 0, MigrateToNetworkDiscovery DATETIME NULL,
  updatecheck BIT NOT NULL DEFAULT 0, senddata BIT NOT NULL DEFAULT 0, showrolechanges BIT NOT NULL DEFAULT 0,
  LastUpdateCheck DATETIME NULL,
  ExtendedDisplayScanning BIT NOT NULL DEFAULT 0, -- configuration/ScanningSetupGeneral (WR-11)
  WolPort INT NOT NULL DEFAULT 9, Qrcodehostname VARCHAR(300) NOT NULL DEFAULT '', -- wake-on-LAN port (scanning service), the host QR codes name; configuration/AssetPages (WR-11)
  AlertReportRefresh INT NOT NULL DEFAULT 5, -- minutes between reloads of the report dashboard widget, -1 never (W6)
  Reportrefresh INT NOT NULL DEFAULT 5, assetdashboard BIT NOT NULL DEFAULT 1, AutoAdjustColor BIT NOT NULL DEFAULT 1, -- WR-4: report totals refresh (minutes, -1 never), asset page compliance, report colours (configuration/Reports)
  -- scanning service start (30-service.sql): credential encryption, deployment paths
  UseFileEncryption BIT NOT NULL DEFAULT 0, EncryptionVersion INT NOT NULL DEFAULT 0, DefaultSharePassword VARCHAR(1000) NULL,
  DefaultShareKeyHash INT NULL, ActionPath VARCHAR(1000) NULL, DefaultPackageShare VARCHAR(1000) NULL,
  -- scanning service (SystemConfigRepository): install status flags (NoLicense), web access groups (comma-separated), negotiated terms
  InstallStatus INT NOT NULL DEFAULT 0, WebsiteAccess VARCHAR(4000) NULL, NegotiatedTerms INT NULL,
  -- the service version the upgrade actions last ran for (UpgradeActionManager); NULL on a fresh install
  UpgradeActionsVersion VARCHAR(50) NULL,
  DoNotShrinkLogFiles TINYINT(1) NOT NULL DEFAULT 0, -- the database server page's log shrink option, stored inverted (WR-9)
  -- privacy options (WR-9): the scanning server that gathers metrics, when metrics were last sent and what was sent (JSON list)
  MetricsScanServer VARCHAR(60) NULL, MetricsLastSent DATETIME NULL, MetricsLastSentData LONGTEXT NULL
);
-- the configuration row of a fresh install (key 'LSW', as the console reads it): the schema version the scanning service upgrades to (128), built-in admin allowed,
-- the install's key (AssetState: a GUID, as setup writes it; the service's InitLsAgentData parses it)
INSERT IGNORE INTO TsysConfig (Config, SchemaVersion, ServerCurrentlyUpdating, AssetState) VALUES ('LSW', 1500, '', UUID());
-- WR-11: the asset pages configuration (configuration/AssetPages) reads and writes these settings under their older table name
CREATE OR REPLACE VIEW tblReporting AS SELECT Config, ActionPath AS Actionpath, WolPort AS WOLPort, Qrcodehostname FROM TsysConfig;

CREATE TABLE IF NOT EXISTS tsysASServers (
  ServerName VARCHAR(60) NOT NULL PRIMARY KEY,
  EnableProxy BIT NULL,
  ProxyName VARCHAR(100) NULL,
  ProxyPort INT NULL,
  EnableProxyAuth BIT NULL,
  ProxyLogin VARCHAR(255) NULL,
  ProxyPassword VARCHAR(1000) NULL,
  ProxyDomain VARCHAR(255) NULL,
  ProxyTimeout INT NULL,
  ProxyPasswordKeyHash INT NULL,
  Version VARCHAR(50) NOT NULL,
  ListenPort NUMERIC(18,0) NOT NULL DEFAULT 9524,
  -- scanning service registration (ServerConfigSync): threads, mail server, domain, user, IP range, asset radar (0 off, 1 auto, 2 on)
  ConcurrentThreads INT NULL, IPScanThreads INT NULL, MaxDeploymentThreads INT NULL, Mailserver BIT NOT NULL DEFAULT 0,
  IsDomain BIT NOT NULL DEFAULT 0, CurrentUser VARCHAR(300) NULL, CurrentDomain VARCHAR(300) NULL, CurrentDnsDomain VARCHAR(300) NULL,
  StartRange VARCHAR(50) NULL, EndRange VARCHAR(50) NULL, IsAssetRadarEnabled INT NOT NULL DEFAULT 1, IsFirstServer BIT NOT NULL DEFAULT 0,
  ServiceLastPolled DATETIME NULL,
  -- web console asset radar pages (WR-13): compatibility check result, actions asked of the service, packet forwarding options
  IsAssetRadarCompatible BIT NULL, AssetRadarCompatibleLastScanned DATETIME NULL, CheckAssetRadarCompatibilityNow BIT NOT NULL DEFAULT 0,
  InstallAssetRadarDriverNow BIT NOT NULL DEFAULT 0, SupportDhcpRelay BIT NOT NULL DEFAULT 0, SupportGre BIT NOT NULL DEFAULT 0,
  SupportUdpTunnel BIT NOT NULL DEFAULT 0, CreateAssetsFromForwardedPackets BIT NOT NULL DEFAULT 0, TriggerIpScanForForwardedPackets BIT NOT NULL DEFAULT 0,
  -- scanning service (30-service.sql): uplink seed (start) and the cleanup settings CleanupService reads per server
  NumberOfDevicesToSetInterfaceAsUplink INT NULL, EncryptionKeyHash INT NULL,
  DELCOMPDAYS INT NOT NULL DEFAULT 0, DELDEPLOYMENTLOGDAYS INT NOT NULL DEFAULT 0, DELEVENTDAYS INT NOT NULL DEFAULT 0,
  DELHISTDAYS INT NOT NULL DEFAULT 0, DELLOGONINFO INT NOT NULL DEFAULT 0, DELSYSLOGDAYS INT NOT NULL DEFAULT 0,
  DELUptimeDays INT NOT NULL DEFAULT 0, DelAssetRadarCompUnknownOnlyDays INT NOT NULL DEFAULT 0, DelAssetRadarDays INT NOT NULL DEFAULT 0,
  DelAssetRadarLogDays INT NOT NULL DEFAULT 0, DelConfigurationLogDays INT NOT NULL DEFAULT 0, DelHyperVLogsDays INT NOT NULL DEFAULT 0,
  DelLapsDays INT NOT NULL DEFAULT 0, DelLoginLogDays INT NOT NULL DEFAULT 0, DelPerformanceCounterDays INT NOT NULL DEFAULT 0,
  DelSccmDataDays INT NOT NULL DEFAULT 0, DelWindowsClusterLogsDays INT NOT NULL DEFAULT 0, NACOMPDAYS INT NOT NULL DEFAULT 0,
  NonActiveAssetRadarCompDays INT NOT NULL DEFAULT 0, NonActiveAssetRadarCompUnknownOnlyDays INT NOT NULL DEFAULT 0,
  ScanHistoryDays INT NOT NULL DEFAULT 0, UniTableCleanupDays INT NOT NULL DEFAULT 0,
  DELCOMP BIT NOT NULL DEFAULT 0, DELHIST BIT NOT NULL DEFAULT 0, DELSCCMCOMP BIT NOT NULL DEFAULT 0, DelAssetRadarComp BIT NOT NULL DEFAULT 0,
  DelAssetRadarCompUnknownOnly BIT NOT NULL DEFAULT 0, NAADCOMP BIT NOT NULL DEFAULT 0, NACOMP BIT NOT NULL DEFAULT 0,
  NADICOMP BIT NOT NULL DEFAULT 0, NonActiveAssetRadarComp BIT NOT NULL DEFAULT 0, NonActiveAssetRadarCompUnknownOnly BIT NOT NULL DEFAULT 0,
  REFRADCOMP BIT NOT NULL DEFAULT 0, RMADCOMP BIT NOT NULL DEFAULT 0, RMDICOMP BIT NOT NULL DEFAULT 0,
  RefreshAzureAdUserDetails BIT NOT NULL DEFAULT 0, RemoveDisabledAzureAdDevices BIT NOT NULL DEFAULT 0,
  RemoveDisabledAzureAdUsers BIT NOT NULL DEFAULT 0, RemoveNotFoundAzureAdDevices BIT NOT NULL DEFAULT 0,
  RemoveNotFoundAzureAdGroups BIT NOT NULL DEFAULT 0, RemoveNotFoundAzureAdUsers BIT NOT NULL DEFAULT 0,
  SetDisabledAzureAdDevicesToNonActive BIT NOT NULL DEFAULT 0, SetNotFoundAzureAdDevicesToNonActive BIT NOT NULL DEFAULT 0,
  -- 056 GET /config: whether this server serves its LsPush scan configuration
  AllowLsPushConfigDownload BIT NOT NULL DEFAULT 0,
  -- web console ServerOptions: the one server that tracks warranty (WarrantyApiJobBase, WarrantyScanningService)
  EnableWarrantyScanning BIT NOT NULL DEFAULT 0,
  -- WR-12 web console scanning scope (Scanning/ScanningMethods/ScanningScope.aspx), read by the scanning service's directory scans
  SADDCOMP BIT NOT NULL DEFAULT 0, SADDUSER BIT NOT NULL DEFAULT 0, RMDIUSER BIT NOT NULL DEFAULT 0, ScanLastLogon BIT NOT NULL DEFAULT 0,
  REFRADUSERS BIT NOT NULL DEFAULT 0, SkipCrossDomainADRelations BIT NOT NULL DEFAULT 0, SkipUnknownDomainADRelations BIT NOT NULL DEFAULT 0,
  IgnoreNonWindowsForComputerPaths BIT NOT NULL DEFAULT 0, ScanSecurityGroups BIT NOT NULL DEFAULT 0, ScanDisabledAzureAdUsers BIT NOT NULL DEFAULT 0
);

-- WR-9 begin: the server options page (Configuration/ServerOptions) stores these settings of a server, which the scanning service
-- reads from its server row: make rescanned non-active assets active (also after an indirect scan), renamed computer detection (also
-- without a MAC address), the server that cleans IoMT data and after how many days, device recognition, AD groups and users cleanup,
-- the event types the event log scan keeps (EventLogScanning: warning, information, success and failure audit), fallback scanning
ALTER TABLE tsysASServers ADD COLUMN IF NOT EXISTS MAKEACTIVE BIT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS MAKEACTIVEINDIRECT BIT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS RMADUSER BIT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS EVwarning BIT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS EVinfo BIT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS EVsuccess BIT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS EVfailure BIT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS DoFallbackScanning BIT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS RenamedComputerDetection BIT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS RenamedComputerDetectionWithoutMac BIT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IomtCleanup BIT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS IomtCleanupDays INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS EnableAssetRecognition BIT NULL, ADD COLUMN IF NOT EXISTS RemoveNotFoundAdGroups BIT NOT NULL DEFAULT 0;
-- when a serial number was set aside (the page lists it with the asset that carries it)
ALTER TABLE tsysInvalidWarrantySerial ADD COLUMN IF NOT EXISTS Added DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP;
-- the schedule a warranty key is scanned on (tsysScanSchedule, 20-web.sql); none: every day
ALTER TABLE tsysWarrantyApiKey ADD COLUMN IF NOT EXISTS ScheduleId INT NULL;
-- WR-9 end

CREATE TABLE IF NOT EXISTS tsysWebsiteInstall (
  WebsiteInstallId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MachineName VARCHAR(60) NOT NULL,
  Version VARCHAR(50) NOT NULL,
  StartedUtc DATETIME NOT NULL,
  LastPolledUtc DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tsysAutoUpdateConfig (
  AutoUpdateId INT NOT NULL PRIMARY KEY,
  AvailableUpdateInstallationTimeFrameStart DATETIME NULL,
  AutoUpdateType INT NULL,
  LastChanged DATETIME NOT NULL,
  IsAutoUpdateTriggeredByUser BIT NOT NULL DEFAULT 0,
  IsAutoUpdateInstalling BIT NOT NULL DEFAULT 0,
  LastTimeCheckedForUpdates DATETIME NULL,
  IsFetcherCheckingForUpdates BIT NOT NULL DEFAULT 0,
  PrimaryServer VARCHAR(60) NULL,
  Days VARCHAR(7) NULL
);

CREATE TABLE IF NOT EXISTS tsysAutoUpdateVersion (
  AutoUpdateVersionId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Version VARCHAR(20) NOT NULL,
  VersionSortable VARCHAR(16) NOT NULL,
  Description VARCHAR(4000) NOT NULL,
  Severity INT NOT NULL,
  IsValid BIT NOT NULL,
  SpaceRequiredInMb INT NOT NULL,
  IsManualInstallationRequired BIT NOT NULL,
  DownloadUrl VARCHAR(1000) NULL,
  FileName VARCHAR(255) NULL,
  FileSizeInBytes INT NOT NULL,
  Hash VARCHAR(128) NULL,
  SchemaVersion VARCHAR(10) NOT NULL
);

CREATE TABLE IF NOT EXISTS tsysAutoUpdateSubcomponent (
  AutoUpdateSubcomponentId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AutoUpdateVersionId INT NOT NULL,
  Name VARCHAR(255) NOT NULL,
  Version VARCHAR(20) NOT NULL,
  Component VARCHAR(255) NOT NULL,
  Hash VARCHAR(128) NOT NULL,
  Url VARCHAR(1000) NOT NULL,
  FileName VARCHAR(255) NOT NULL,
  FileSizeInBytes INT NOT NULL,
  FOREIGN KEY (AutoUpdateVersionId) REFERENCES tsysAutoUpdateVersion (AutoUpdateVersionId) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS tsysAutoUpdateFile (
  AutoUpdateFileId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AutoUpdateVersionId INT NOT NULL,
  AutoUpdateFileType INT NOT NULL,
  File LONGBLOB NOT NULL,
  FileName VARCHAR(255) NOT NULL,
  DownloadTimestamp DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tsysAutoUpdateHistory (
  AutoUpdateHistoryId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Version VARCHAR(20) NOT NULL,
  Description VARCHAR(4000) NOT NULL,
  ScanServer VARCHAR(60) NULL,
  WebsiteInstallId INT NULL,
  InstallationDate DATETIME NOT NULL,
  Status VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS tsysAutoUpdateService (
  AutoUpdateServiceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ServerName VARCHAR(60) NOT NULL,
  Version VARCHAR(50) NULL,
  ServicestartedUtc DATETIME NULL,
  ServiceLastPolledUtc DATETIME NULL
);

-- WR-1: the host name the QR code dialogs put in the codes' links (empty: the console's own address), read from the
-- configuration row by its key ('LSW')
ALTER TABLE TsysConfig ADD COLUMN IF NOT EXISTS Qrcodehostname VARCHAR(300) NOT NULL DEFAULT '';
-- SVC-10 begin: whether a scanning server sends its devices for recognition (AsServerRepository, NegotiatedTermsManager, PrefillRecognition)
ALTER TABLE tsysASServers ADD COLUMN IF NOT EXISTS EnableAssetRecognition BIT NOT NULL DEFAULT 0;
-- SVC-10 end
-- SVC-1 begin
-- SVC-1: the Windows scan's renamed computer check (ComputerScanner.CheckRenamedComputer), with or without the MAC compared
ALTER TABLE tsysASServers ADD COLUMN IF NOT EXISTS renamedComputerDetection BIT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS RenamedComputerDetectionWithoutMac BIT NOT NULL DEFAULT 0;
-- SVC-1 end
-- SVC-10: the server options' "Clean up software unique records" (saved under the checkbox's ID); the cleanup's uni table step reads it
ALTER TABLE tsysASServers ADD COLUMN IF NOT EXISTS CleanSoftwareUnis BIT NOT NULL DEFAULT 0;
-- the console's "Clear queue" raises ClearQueue for the server (miletra_DeleteScansFromScanServer), which its service's ScanProgress reads
-- and lowers (ClearQueueForServer); the IP range master's interrupt in that clear lowers IPscannow (IpScanMaster.Interrupt)
ALTER TABLE tsysASServers ADD COLUMN IF NOT EXISTS ClearQueue BIT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS IPscannow BIT NOT NULL DEFAULT 0;
