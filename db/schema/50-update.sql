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
  AlertReportRefresh INT NOT NULL DEFAULT 5 -- minutes between reloads of the report dashboard widget, -1 never (W6)
);
-- the configuration row of a fresh install: the schema version the scanning service upgrades to (128), built-in admin allowed
INSERT IGNORE INTO TsysConfig (Config, SchemaVersion, ServerCurrentlyUpdating, AssetState) VALUES ('config', 1500, '', '1');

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
  ListenPort NUMERIC(18,0) NOT NULL DEFAULT 0,
  ServiceLastPolled DATETIME NULL
);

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
