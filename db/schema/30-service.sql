-- Scanning service (128): the tables its start (ServiceStart, DatabaseInitializer, UpgradeManager) and its housekeeping
-- jobs (CleanUpJob → CleanupService, ServiceStatusJob, DuplicateCleanupJob, ProcessAgentScanningQueueJob → PushScanningService)
-- read and write that no other area creates, with the columns their SQL names. The columns the service needs on tables
-- made elsewhere are in those tables' CREATE TABLE (tblAssets, tblAssetCustom, tblADComputers, tblNtlog, tblUsers, tblState,
-- tsysAssetTypes, tsysIPLocations, tsysupdate, TsysWaittime in 20-web.sql; tsysASServers in 50-update.sql).

-- start: this server's error and status rows (DbLogging, LogStartupInformation), the scans in progress (cleared at stop)
CREATE TABLE IF NOT EXISTS tsyserrors (
  Errorid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Scanserver VARCHAR(60) NULL, Added DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ErrorType INT NULL, ErrorText VARCHAR(4000) NULL, KEY (Scanserver, Added)
);
CREATE TABLE IF NOT EXISTS tsysCurrentScans (
  ScanID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Scanserver VARCHAR(60) NOT NULL, target VARCHAR(300) NULL,
  priority BIT NOT NULL DEFAULT 0, scantype INT NOT NULL DEFAULT 0, IPAddress VARCHAR(50) NULL, KEY (Scanserver)
);
-- assets waiting for a warranty scan (WarrantyScanningService: queued at most once each, taken off before the scrape)
CREATE TABLE IF NOT EXISTS TsysWarrantyQueue (AssetId INT NOT NULL PRIMARY KEY);
-- LDAP(S) configurations per domain (web console Scanning methods: Dns max 150, Netbios max 15, Description max 4000; a null
-- port: that protocol off, else 389/636 by default); no Dns and no Netbios: the "All domains" entry a new server gets
-- (AddDefaultLdapConfiguration). The scanning servers each configuration targets, with that server's last test of it
-- (status 0: test pending, 2: error with its text)
CREATE TABLE IF NOT EXISTS tsysLdapConfigurations (
  LdapId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(4000) NULL, Dns VARCHAR(150) NULL, Netbios VARCHAR(15) NULL,
  LdapPort INT NULL, LdapsPort INT NULL
);
CREATE TABLE IF NOT EXISTS tsysLdapConfigurationServers (
  LdapId INT NOT NULL, ServerName VARCHAR(60) NOT NULL, LdapStatus INT NOT NULL DEFAULT 0, LdapsStatus INT NOT NULL DEFAULT 0,
  LdapError VARCHAR(4000) NULL, LdapsError VARCHAR(4000) NULL, LastStatusCheck DATETIME NULL, PRIMARY KEY (LdapId, ServerName)
);
-- UpgradeManager.RunGatedMigrations: the development scripts already run
CREATE TABLE IF NOT EXISTS tsysGatedMigrations (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, FeatureToggle VARCHAR(255) NOT NULL, UNIQUE KEY (FeatureToggle)
);
-- deployment packages (built-in ones have negative PackageIDs; ChangedBy "Miletra" while unedited): the start's step-condition update, PackageDeployer's shutdown options
CREATE TABLE IF NOT EXISTS tsysPackages (
  PackageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PackageName VARCHAR(300) NOT NULL, ChangedBy VARCHAR(300) NULL,
  ShutdownOption INT NOT NULL DEFAULT 0, ShutdownTime INT NOT NULL DEFAULT 0, Timeout INT NOT NULL DEFAULT 600
);

-- PushScanningService (agent XML): the computer system section, and the event log's look-up tables
CREATE TABLE IF NOT EXISTS tblComputersystem (
  AssetID INT NOT NULL PRIMARY KEY,
  Domainrole INT NULL,
  Lastchanged DATETIME NULL,
  Model VARCHAR(300) NULL,
  Partofdomain TINYINT(1) NULL,
  SystemType VARCHAR(100) NULL
);
-- the computer system product section (Win32_ComputerSystemProduct; its IdentifyingNumber is the asset's serial number, not a column), keyed as it is compared
CREATE TABLE IF NOT EXISTS tblComputerSystemProduct (
  AssetID INT NOT NULL, UUID VARCHAR(100) NOT NULL DEFAULT '', Name VARCHAR(300) NULL, Vendor VARCHAR(300) NULL, Version VARCHAR(300) NULL,
  Lastchanged DATETIME NULL, PRIMARY KEY (AssetID, UUID)
);
-- the Windows firewall's rules (FirewallManager: one per value of the registry's FirewallRules key, KeyName its value name), compared by
-- asset and key name (FirewallScanning.KeyColumns); the agent's FIREWALLRULES section carries the same columns
CREATE TABLE IF NOT EXISTS tblFirewallRule (
  FirewallRuleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, KeyName VARCHAR(255) NOT NULL, Name VARCHAR(500) NULL,
  Description VARCHAR(1000) NULL, RuleGroup VARCHAR(500) NULL, Action VARCHAR(50) NULL, Active TINYINT(1) NULL, Direction VARCHAR(10) NULL,
  Protocol INT NULL, Profiles VARCHAR(100) NULL, LocalPorts VARCHAR(1000) NULL, RemotePorts VARCHAR(1000) NULL, LocalAddresses VARCHAR(2000) NULL,
  RemoteAddresses VARCHAR(2000) NULL, Application VARCHAR(1000) NULL, Service VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID, KeyName)
);
CREATE TABLE IF NOT EXISTS tblNtlogMessage (
  MessageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Hash VARCHAR(100) NOT NULL, Message LONGTEXT NULL, KEY (Hash)
);
CREATE TABLE IF NOT EXISTS tblNtlogFile (LogfileID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Logfile VARCHAR(300) NOT NULL, KEY (Logfile));
CREATE TABLE IF NOT EXISTS tblNtlogSource (SourcenameID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Sourcename VARCHAR(300) NOT NULL, KEY (Sourcename));
CREATE TABLE IF NOT EXISTS tblNtlogUser (LoguserID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Loguser VARCHAR(300) NOT NULL, KEY (Loguser));
CREATE TABLE IF NOT EXISTS tblWindowsClusterLog (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, WindowsClusterNodeScannedId INT NULL, EventMessageId INT NULL, Logfile VARCHAR(300) NULL, Eventtype INT NULL,
  Eventcode INT NULL, Sourcename VARCHAR(300) NULL, TimeGenerated DATETIME NULL, KEY (EventMessageId), KEY (WindowsClusterNodeScannedId)
);
CREATE TABLE IF NOT EXISTS tblHyperVLog (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, HyperVHostScannedId INT NULL, EventMessageId INT NULL, Logfile VARCHAR(300) NULL, Eventtype INT NULL,
  Eventcode INT NULL, Sourcename VARCHAR(300) NULL, TimeGenerated DATETIME NULL, KEY (EventMessageId), KEY (HyperVHostScannedId)
);

-- CleanupService.CleanUp (daily, from the start): the rows it ages out and the tables its asset selection joins
CREATE TABLE IF NOT EXISTS tblIndirectScan (AssetId INT NOT NULL, ScannedById INT NOT NULL DEFAULT 0, LastChanged DATETIME NULL, KEY (AssetId));
CREATE TABLE IF NOT EXISTS tblAirWatchDevice (
  AirWatchDeviceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AssetId INT NULL,
  AirWatchUserId INT NULL,
  AirWatchOrganizationGroupId INT NULL, -- the device details page (WR-3) and the cleanup of unlinked organization groups
  OsName VARCHAR(100) NULL,
  OsVersion VARCHAR(100) NULL,
  CodeName VARCHAR(100) NULL,
  Imei VARCHAR(50) NULL,
  LastEnrolledOn DATETIME NULL,
  KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblAirWatchUser (
  AirWatchUserId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AirWatchOrganizationGroupId INT NULL
);
-- SVC-9: the organization groups the Workspace ONE UEM (AirWatch) scan saves (VMwareWorkspaceOneUemManager), one per group Id of the environment
CREATE TABLE IF NOT EXISTS tblAirWatchOrganizationGroup (AirWatchOrganizationGroupId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, OrganizationGroupId INT NULL,
  Name VARCHAR(300) NULL, GroupId VARCHAR(300) NULL, LocationGroupType VARCHAR(100) NULL, Uuid VARCHAR(50) NULL, LastChanged DATETIME NULL, UNIQUE KEY (OrganizationGroupId));
CREATE TABLE IF NOT EXISTS tblIntuneContainer (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS tblIntuneDevice (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AssetId INT NULL,
  IntuneContainerId INT NULL,
  DeviceName VARCHAR(300) NULL, -- the device details page (WR-3)
  OsName VARCHAR(100) NULL,
  OsVersion VARCHAR(100) NULL,
  CodeName VARCHAR(100) NULL,
  Imei VARCHAR(50) NULL,
  Meid VARCHAR(50) NULL,
  FreeStorageSpaceInBytes BIGINT NULL,
  TotalStorageSpaceInBytes BIGINT NULL,
  AndroidSecurityPatchLevel VARCHAR(50) NULL,
  SubscriberCarrier VARCHAR(100) NULL,
  EnrolledDateTime DATETIME NULL,
  LastSyncDateTime DATETIME NULL,
  KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblIntuneApplication (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, DisplayName VARCHAR(300) NULL, Version VARCHAR(100) NULL,
  SizeInByte BIGINT NULL);
CREATE TABLE IF NOT EXISTS tblIntuneDeviceApplication (IntuneDeviceId INT NOT NULL, IntuneApplicationId INT NOT NULL, PRIMARY KEY (IntuneDeviceId, IntuneApplicationId));
CREATE TABLE IF NOT EXISTS tblAzureResourceGroup (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NULL, KEY (AssetId),
  Name VARCHAR(300) NULL, SubscriptionId VARCHAR(100) NULL, Region VARCHAR(100) NULL, Tags VARCHAR(4000) NULL); -- the asset page's Azure section (WR-3): tags as a JSON object
CREATE TABLE IF NOT EXISTS tblAzureVirtualMachine (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NULL, AzureResourceGroupId INT NULL, KEY (AssetId),
  -- the asset page's Azure section (WR-3)
  VmId VARCHAR(100) NULL, Size VARCHAR(100) NULL, Region VARCHAR(100) NULL, MaxDataDiskCount INT NULL, ResourceDiskSizeInMb INT NULL, Tags VARCHAR(4000) NULL,
  AzureSubnetId INT NULL
);
CREATE TABLE IF NOT EXISTS tblAWSContainer (
  AWSContainerId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AssetId INT NULL,
  VpcId VARCHAR(100) NULL,
  State VARCHAR(50) NULL,
  IsDefault TINYINT(1) NOT NULL DEFAULT 0,
  KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblAWSInstance (
  AWSInstanceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AssetId INT NULL,
  AWSContainerId INT NOT NULL DEFAULT 0,
  InstanceId VARCHAR(100) NULL,
  State VARCHAR(50) NULL,
  InstanceType VARCHAR(100) NULL,
  AWSAmiId INT NULL,
  Platform VARCHAR(100) NULL,
  Architecture VARCHAR(50) NULL,
  Kernel VARCHAR(100) NULL,
  CoreCount INT NULL,
  ThreadsPerCore INT NULL,
  CpuCredits VARCHAR(50) NULL,
  Environment VARCHAR(100) NULL,
  Hypervisor VARCHAR(50) NULL,
  InstanceProfileArn VARCHAR(300) NULL,
  InstanceProfileId VARCHAR(100) NULL,
  KeyPairName VARCHAR(300) NULL,
  PublicDnsName VARCHAR(300) NULL,
  PublicIpAddress VARCHAR(50) NULL,
  RootDeviceName VARCHAR(100) NULL,
  RootDeviceType VARCHAR(50) NULL,
  VirtualizationType VARCHAR(50) NULL,
  GroupName VARCHAR(300) NULL,
  LifeCycle VARCHAR(50) NULL,
  Region VARCHAR(100) NULL,
  AvailabilityZone VARCHAR(100) NULL,
  AWSSubnetId INT NULL,
  AWSHostId INT NULL,
  KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblAzureAdDevice (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NULL, AccountEnabled BIT NULL, KEY (AssetId));
CREATE TABLE IF NOT EXISTS tblDeviceRecognition (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Type INT NULL);
CREATE TABLE IF NOT EXISTS tblDeviceFingerPrint (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, MacAddress VARCHAR(50) NULL, KEY (MacAddress));
CREATE TABLE IF NOT EXISTS tblAssetRadarDevice (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, MacAddress VARCHAR(50) NULL, Ipv4Address VARCHAR(50) NULL, Ipv6Address VARCHAR(50) NULL, LastSeen DATETIME NULL, KEY (MacAddress)); -- IpScanner.LoadExistingAssetRows
-- asset types not saved; per scanning server with the reason given in the web console's exclusions (WR-12)
CREATE TABLE IF NOT EXISTS tsysAssetTypeExclude (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetType INT NOT NULL, ServerName VARCHAR(60) NULL, AssetExclusionReasonId INT NULL, Comment VARCHAR(500) NULL
);
CREATE TABLE IF NOT EXISTS tblIomtDevice (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RecognitionDate DATETIME NULL,
  AssetId INT NULL
);
CREATE TABLE IF NOT EXISTS tblScanHistory (
  ScanHistoryId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, ScanTime DATETIME NOT NULL, KEY (AssetId)
);
-- CleanupService: asset change logs older than AssetChangeLogCleanupDays are removed
CREATE TABLE IF NOT EXISTS tblAssetChangeLog (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, Date DATETIME NOT NULL, KEY (AssetId), KEY (Date));
-- CleanupService: the status (CleanupStatus name) each cleanup step of a server's last run ended with
CREATE TABLE IF NOT EXISTS tsysCleanupConfiguration (
  ServerName VARCHAR(60) NOT NULL PRIMARY KEY, AdGroup VARCHAR(20) NULL, AdUser VARCHAR(20) NULL, AssetRadar VARCHAR(20) NULL,
  AzureActiveDirectory VARCHAR(20) NULL, DeleteAssetRadarLogs VARCHAR(20) NULL, DeleteExpiredLaps VARCHAR(20) NULL, DeleteOldHistory VARCHAR(20) NULL,
  DeleteSccmAssets VARCHAR(20) NULL, DuplicateAdComputers VARCHAR(20) NULL, InactivateMachinesDisabledInAd VARCHAR(20) NULL,
  InactivateMachinesNotInAd VARCHAR(20) NULL, InactivateUnusedMachines VARCHAR(20) NULL, IomtCleanup VARCHAR(20) NULL,
  RefreshMachineAdInformation VARCHAR(20) NULL, RemoveCheckedEvents VARCHAR(20) NULL, RemoveCheckedNotifications VARCHAR(20) NULL,
  RemoveConfigLogs VARCHAR(20) NULL, RemoveHyperVLogs VARCHAR(20) NULL, RemoveLoginLogs VARCHAR(20) NULL, RemoveMachinesDisabledInAd VARCHAR(20) NULL,
  RemoveMachinesNotInAd VARCHAR(20) NULL, RemoveMachinesNotSeenForLong VARCHAR(20) NULL, RemoveOldAssetChangeLogs VARCHAR(20) NULL,
  RemoveOldCloudReferenceData VARCHAR(20) NULL, RemoveOldErrors VARCHAR(20) NULL, RemoveOldEventLogs VARCHAR(20) NULL, RemoveOldEvents VARCHAR(20) NULL,
  RemoveOldLocalInstallationNotifications VARCHAR(20) NULL, RemoveOldNotifications VARCHAR(20) NULL, RemoveOldRecognitionData VARCHAR(20) NULL,
  RemoveOldScanHistory VARCHAR(20) NULL, RemovePerformanceCounters VARCHAR(20) NULL, RemoveRedundantNtLogMessages VARCHAR(20) NULL,
  RemoveUpTimeHistory VARCHAR(20) NULL, RemoveUserLogonHistory VARCHAR(20) NULL, RemoveWindowsClusterLogs VARCHAR(20) NULL, SqlServer VARCHAR(20) NULL,
  UniTableHistory VARCHAR(20) NULL
);
CREATE TABLE IF NOT EXISTS tblLoginLog (LogID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Date DATETIME NOT NULL);
CREATE TABLE IF NOT EXISTS tblConfigLog (LogID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, UserID INT NULL, Date DATETIME NOT NULL);
-- an asset's power events (also AssetUptime.aspx): EventType 1 power on, 2 power off, 3 start sleep, 4 end sleep, 5 unexpected shutdown
CREATE TABLE IF NOT EXISTS tblUptime (
  UptimeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, EventTime DATETIME NOT NULL, EventType INT NOT NULL DEFAULT 0, KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblPerformanceCountersScan (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, ScanDateTime DATETIME NOT NULL, KEY (AssetId)
);
-- WR-13: the values a performance scan got (PerformanceCountersManager.Save): per metric (LS.Enums.PerformanceMetricType) and instance
-- (a disk, an interface, "Total"); read by the web console's asset performance pages; they go with their scan (the cleanup deletes scans)
CREATE TABLE IF NOT EXISTS tblPerformanceCounters (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ScanId INT NOT NULL, MetricType INT NOT NULL, Identifier VARCHAR(300) NULL, Value DOUBLE NOT NULL, KEY (ScanId),
  FOREIGN KEY (ScanId) REFERENCES tblPerformanceCountersScan (Id) ON DELETE CASCADE
);
CREATE TABLE IF NOT EXISTS tblLinuxUser (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL);
CREATE TABLE IF NOT EXISTS tblLinuxUserLogon (Id INT NOT NULL, logontime DATETIME NOT NULL, KEY (Id));
-- Linux agent scans (older layout): the system section per asset, each text cut to 150 (LinuxScanningRepository.SaveLinuxInfo)
CREATE TABLE IF NOT EXISTS tblLinuxSystem (
  AssetID INT NOT NULL PRIMARY KEY, NetworkNodeHostname VARCHAR(150) NULL, KernelName VARCHAR(150) NULL, KernelRelease VARCHAR(150) NULL,
  KernelVersion VARCHAR(150) NULL, MachineHardwareName VARCHAR(150) NULL, ProcessorType VARCHAR(150) NULL, HardwarePlatform VARCHAR(150) NULL,
  OperatingSystem VARCHAR(150) NULL, OSRelease VARCHAR(150) NULL, Serial VARCHAR(150) NULL, Manufacturer VARCHAR(150) NULL, Lastchanged DATETIME NULL
);
-- ... and its packages, by software name id (LinuxScanningRepository.SaveLinuxSoftware)
CREATE TABLE IF NOT EXISTS tblLinuxSoftware (
  AssetID INT NOT NULL, SoftwareUniID INT NOT NULL, Version VARCHAR(300) NULL, `Release` VARCHAR(300) NULL, Architecture VARCHAR(100) NULL,
  InstallDate VARCHAR(100) NULL, InstallDateUtc DATETIME NULL, Type INT NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS htblscheduleinfo (InfoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS htbleventinfochecks (
  EventCheckID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, InfoID INT NULL, datechanged DATETIME NULL
);
CREATE TABLE IF NOT EXISTS htblhistory (histid INT NOT NULL AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS htblnotificationschecked (checkid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, histid INT NULL, date DATETIME NULL);

-- start, ScanConfig.InitCredentialEncryption: the stored secrets it re-encrypts and checks against the key's hash
CREATE TABLE IF NOT EXISTS tsysCredentials (
  CredID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Credname VARCHAR(300) NOT NULL, Credtype INT NOT NULL, Username VARCHAR(300) NULL,
  Password VARCHAR(1000) NULL, Password2 VARCHAR(1000) NULL, SSHKey LONGTEXT NULL, ApiKey LONGTEXT NULL, JsonKey LONGTEXT NULL,
  CertificateThumbprint VARCHAR(1000) NULL, KeyHash INT NULL, KeyHashValid BIT NOT NULL DEFAULT 1
);
-- config refresh (ScanConfiguration.RefreshCredentials): the credentials the web console maps to a target, in its saved priority order
CREATE TABLE IF NOT EXISTS tsysIPRangeCredentials (IprangeID INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (IprangeID, CredID));
CREATE TABLE IF NOT EXISTS tsysDomainCredentials (Domain VARCHAR(300) NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (Domain, CredID));
CREATE TABLE IF NOT EXISTS tsysUniqueWindowsCredentials (AssetUnique VARCHAR(300) NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (AssetUnique, CredID));
-- IpAddress: the asset's IP, or its MAC address when it is in the scanning server's subnet
CREATE TABLE IF NOT EXISTS tsysUniqueIpCredentials (IpAddress VARCHAR(50) NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (IpAddress, CredID));
CREATE TABLE IF NOT EXISTS tsysO365ScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysO365V2ScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysAzureScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysAzureAdScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysIntuneScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysIntuneV2ScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysChromeOsScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysSccmScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysAirWatchScanningTargetCredentials (ScanningTargetId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningTargetId, CredID));
CREATE TABLE IF NOT EXISTS tsysAwsScanningRegionCredentials (ScanningRegionId INT NOT NULL, CredID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, PRIMARY KEY (ScanningRegionId, CredID));
-- config refresh (ScanConfiguration.Refresh): the cloud scanning targets of each scanning server (Servername); the
-- Chrome OS and VMware Workspace ONE UEM (AirWatch) jobs scan those with ScanNow and save LastScanned/ErrorText
CREATE TABLE IF NOT EXISTS tsysAwsScanningRegions (ScanningRegionId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysO365ScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysO365V2ScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysAzureScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL);
-- SVC-10: the Entra ID targets, by name; the cleanup of Entra ID users waits while one is being scanned (ScanIsRunning)
CREATE TABLE IF NOT EXISTS tsysAzureAdScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL,
  Name VARCHAR(300) NULL, ScanIsRunning BIT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS tsysIntuneScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysIntuneV2ScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysSccmScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysChromeOsScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL,
  ScanNow TINYINT(1) NOT NULL DEFAULT 0, LastScanned DATETIME NULL, ErrorText VARCHAR(4000) NULL);
CREATE TABLE IF NOT EXISTS tsysAirWatchScanningTargets (ScanningTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL,
  ScanNow TINYINT(1) NOT NULL DEFAULT 0, LastScanned DATETIME NULL, ErrorText VARCHAR(4000) NULL);
-- performance counter targets (all servers; TargetGroupType: PrineMex.IDL.PerformanceCounters.TargetGroupType, Metrics: the
-- PerformanceMetrics flags) with one scan row per scanning server
CREATE TABLE IF NOT EXISTS tsysPerformanceCounterTargets (PerformanceCounterTargetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(300) NOT NULL,
  TargetGroupType INT NOT NULL DEFAULT 0, ReportQuery VARCHAR(300) NULL, AssetGroupId INT NULL, Metrics BIGINT NULL,
  Enabled TINYINT(1) NOT NULL DEFAULT 1, `Interval` INT NOT NULL DEFAULT 60); -- WR-13: switched on/off, minutes between scans (web console PerformanceScanning)
CREATE TABLE IF NOT EXISTS tsysPerformanceCounterTargetScans (PerformanceCounterTargetId INT NOT NULL, ScanServer VARCHAR(60) NOT NULL,
  Lastscanned DATETIME NULL, ErrorText VARCHAR(4000) NULL, PRIMARY KEY (PerformanceCounterTargetId, ScanServer));
CREATE TABLE IF NOT EXISTS tsysPerformanceCounterTargetAssets (PerformanceCounterTargetId INT NOT NULL, AssetID INT NOT NULL, PRIMARY KEY (PerformanceCounterTargetId, AssetID));
CREATE TABLE IF NOT EXISTS htblemailaccounts (
  accountid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, address VARCHAR(300) NULL,
  passwordincoming VARCHAR(1000) NULL, passwordoutgoing VARCHAR(1000) NULL, PasswordKeyHash INT NULL
);
-- WR-8, the web console's helpdesk e-mail page: an account's incoming and outgoing settings (protocol: LS.IncomingMailProtocol,
-- protocoloutgoing: LS.OutgoingMailProtocol; ssl 0 none, 1 explicit, 2 implicit), the default account, whether the mail server handles
-- it, and the test the page asks for (TestRequested) with its result (status 0 ok, -1 not used, 1 failed; error text; when tried)
ALTER TABLE htblemailaccounts ADD COLUMN IF NOT EXISTS displayname VARCHAR(300) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS protocol TINYINT UNSIGNED NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS protocoloutgoing TINYINT UNSIGNED NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS noincoming TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS nooutgoing TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS incomingmailserver VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS serverport INT NOT NULL DEFAULT 110,
  ADD COLUMN IF NOT EXISTS sslincoming INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS authenticationincoming TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS usernameincoming VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS graphendpointincoming INT NULL,
  ADD COLUMN IF NOT EXISTS ClientIdIncoming VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS TenantIdIncoming VARCHAR(300) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS ClientSecretIncoming TEXT NULL, ADD COLUMN IF NOT EXISTS inboxfolders TEXT NULL,
  ADD COLUMN IF NOT EXISTS archivefolder VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS trashfolder VARCHAR(300) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS SMTPserver VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS SMTPport INT NOT NULL DEFAULT 25,
  ADD COLUMN IF NOT EXISTS ssloutgoing INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS authenticationoutgoing TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS usernameoutgoing VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS graphendpointoutgoing INT NULL,
  ADD COLUMN IF NOT EXISTS ClientIdOutgoing VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS TenantIdOutgoing VARCHAR(300) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS ClientSecretOutgoing TEXT NULL, ADD COLUMN IF NOT EXISTS `default` TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS mailserver TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS aliases TEXT NULL,
  ADD COLUMN IF NOT EXISTS TestRequested TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS IncomingStatus INT NULL,
  ADD COLUMN IF NOT EXISTS OutgoingStatus INT NULL, ADD COLUMN IF NOT EXISTS IncomingError TEXT NULL,
  ADD COLUMN IF NOT EXISTS OutgoingError TEXT NULL, ADD COLUMN IF NOT EXISTS LastTried DATETIME NULL;
-- helpdesk (web console HelpdeskEmail): incoming mails matching a filter's regular expression are ignored (type 1 subject, 2 attachment, 3 content, 4 sender)
CREATE TABLE IF NOT EXISTS htblemailfilters (filterid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, type INT NOT NULL, filter VARCHAR(1000) NOT NULL DEFAULT '');
-- helpdesk: the files (htblfiles) shown inline in an agent's mail footer, by the footer's cid: content id
CREATE TABLE IF NOT EXISTS htblfooterattachements (userid INT NOT NULL, fileid INT NOT NULL, contentid VARCHAR(300) NOT NULL, PRIMARY KEY (userid, contentid));
CREATE TABLE IF NOT EXISTS tsysMailConfig (
  ConfigID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SMTPFrom VARCHAR(300) NULL, SMTPPassword VARCHAR(1000) NULL, SMTPPasswordKeyHash INT NULL,
  SendEventAlerts TINYINT(1) NULL, -- PushScanningService: event log entries are checked against the alerts only when set
  -- WR-10, the web console's e-mail alerts page: how mail is sent (AlertMailingProtocol), the last test's error (0: none), report mails on
  Protocol INT NOT NULL DEFAULT 0, Error INT NULL, ErrorText VARCHAR(4000) NULL, LastTried DATETIME NULL, SendAlertReports TINYINT(1) NULL,
  -- the server's settings as UpgradeManager copies them and the page's form saves them (savemailconfig; Error -1: not tried yet)
  ServerName VARCHAR(60) NULL, SMTPserver VARCHAR(250) NULL, SMTPport INT NULL, SMTPFromDisplay VARCHAR(250) NULL, SMTPAuthenticate TINYINT(1) NULL,
  SMTPUsername VARCHAR(255) NULL, SMTPUseSSL INT NULL, GraphEndpoint INT NULL, ClientId VARCHAR(300) NULL, TenantId VARCHAR(300) NULL, ClientSecret VARCHAR(1000) NULL
);
INSERT IGNORE INTO tsysMailConfig (ConfigID) VALUES (1);

-- CleanupService.DeleteAssetList (an asset the cleanup removes): the VMware rows hanging off it
CREATE TABLE IF NOT EXISTS tblVmwareGuest (GuestID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblVmwareGuestNetwork (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GuestId INT NOT NULL,
  Name VARCHAR(300) NULL,
  Mac VARCHAR(50) NULL,
  IpAddress VARCHAR(300) NULL,
  SubnetMask VARCHAR(300) NULL,
  Ipv6Addresses VARCHAR(1000) NULL,
  DomainName VARCHAR(300) NULL,
  DnsAddresses VARCHAR(1000) NULL,
  Ipv4DhcpEnabled TINYINT(1) NULL,
  Ipv6DhcpEnabled TINYINT(1) NULL,
  IsConnected TINYINT(1) NOT NULL DEFAULT 0,
  KEY (GuestId)
);
CREATE TABLE IF NOT EXISTS tblVmwareGuestSnapShots (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GuestId INT NOT NULL,
  Name VARCHAR(300) NULL,
  CreateTime DATETIME NOT NULL,
  KEY (GuestId)
);
CREATE TABLE IF NOT EXISTS tblVmwareInfo (
  VmwareID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AssetID INT NULL,
  Version VARCHAR(300) NULL,
  BiosVersion VARCHAR(100) NULL,
  BiosDate DATETIME NULL,
  DatacenterID INT NULL,
  EsxiClusterID INT NULL,
  MemorySize BIGINT NULL,
  DomainName VARCHAR(300) NULL,
  NumCpuCores INT NULL,
  PowerState VARCHAR(50) NULL,
  ConnectionState VARCHAR(50) NULL,
  KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblVmwareNetwork (
  NetworkId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  HostID INT NULL,
  AssetId INT NULL, -- the scanning service's Wake on LAN reads an asset's addresses by it (Wol.WakeOnLan)
  NetworkType INT NOT NULL DEFAULT 1,
  Name VARCHAR(300) NULL,
  IpAddress VARCHAR(50) NULL,
  Subnet VARCHAR(50) NULL,
  Mac VARCHAR(50) NULL,
  Ipv6Addresses VARCHAR(1000) NULL,
  Speed INT NULL,
  Mtu INT NULL,
  Lastchanged DATETIME NULL,
  KEY (HostID)
);
CREATE TABLE IF NOT EXISTS tblVmwareVcenters (
  VcenterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AssetID INT NULL,
  KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblVmwareDatacenters (
  DatacenterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VcenterID INT NULL,
  Name VARCHAR(300) NULL,
  KEY (VcenterID)
);
CREATE TABLE IF NOT EXISTS tblVmwareDatastoreClusters (
  DatastoreClusterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DatacenterID INT NULL,
  Name VARCHAR(300) NULL,
  Capacity BIGINT NOT NULL DEFAULT 0,
  FreeSpace BIGINT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS tblVmwareDatastoreClusterConfigRules (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, DatastoreClusterID INT NOT NULL);
CREATE TABLE IF NOT EXISTS tblVmwareDatastoreClusterVmOverrides (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, DatastoreClusterID INT NOT NULL);
CREATE TABLE IF NOT EXISTS tblVmwareEsxiClusters (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DatacenterID INT NULL,
  Name VARCHAR(300) NULL,
  ParentFolder VARCHAR(300) NULL,
  TotalCpu INT NULL,
  TotalMemory BIGINT NULL,
  NumCpuCores INT NULL,
  NumCpuThreads INT NULL,
  EffectiveCpu INT NULL,
  EffectiveMemory BIGINT NULL,
  NumHosts INT NULL,
  NumEffectiveHosts INT NULL,
  NumVmotions INT NULL,
  DefaultVmBehavior VARCHAR(100) NULL,
  DrsEnabled TINYINT(1) NULL,
  HaEnabled TINYINT(1) NULL,
  OverallStatus VARCHAR(20) NULL
);
CREATE TABLE IF NOT EXISTS tblVmwareDatastores (
  DatastoreID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  HostID INT NULL,
  DatacenterID INT NULL,
  DatastoreClusterID INT NULL,
  InternalKey VARCHAR(300) NULL,
  Name VARCHAR(300) NULL,
  Url VARCHAR(1000) NULL,
  Type VARCHAR(50) NULL,
  TotalSpace BIGINT NOT NULL DEFAULT 0,
  FreeSpace BIGINT NOT NULL DEFAULT 0,
  Uncommitted BIGINT NULL,
  `Accessible` TINYINT(1) NOT NULL DEFAULT 0,
  MultipleHostAccess TINYINT(1) NULL,
  MaintenanceMode VARCHAR(50) NULL,
  MaxFileSize BIGINT NULL,
  MaxMemoryFileSize BIGINT NULL,
  MaxPhysicalRdmFileSize BIGINT NULL,
  MaxVirtualDiskCapacity BIGINT NULL,
  MaxVirtualRdmFileSize BIGINT NULL,
  Timestamp DATETIME NULL,
  KEY (HostID)
);
CREATE TABLE IF NOT EXISTS tblVmwareDisk (DiskID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, DatastoreID INT NULL, KEY (DatastoreID));
CREATE TABLE IF NOT EXISTS tblVmwareProductInfo (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  HostID INT NULL,
  VcenterID INT NULL,
  Name VARCHAR(300) NULL,
  FullName VARCHAR(300) NULL,
  Vendor VARCHAR(300) NULL,
  Version VARCHAR(100) NULL,
  Build VARCHAR(100) NULL,
  ApiType VARCHAR(100) NULL,
  ApiVersion VARCHAR(100) NULL,
  LicenseProductName VARCHAR(300) NULL,
  LicenseProductVersion VARCHAR(100) NULL,
  LocaleBuild VARCHAR(100) NULL,
  LocaleVersion VARCHAR(100) NULL,
  OsType VARCHAR(100) NULL,
  ProductLineId VARCHAR(100) NULL
);

-- config refresh (ScanConfiguration.Refresh → TsysMacBlacklistCache): MAC address patterns added to the built-in blacklist
CREATE TABLE IF NOT EXISTS tsysMacBlacklist (Pattern VARCHAR(17) NOT NULL PRIMARY KEY);
-- the installation's agent relay (one row; ServerName is the scanning server acting as relay): read by the start (InitLsAgentData) and the relay jobs
CREATE TABLE IF NOT EXISTS tblEchoRelayConfig (
  ServerName VARCHAR(60) NOT NULL PRIMARY KEY, RelayKey CHAR(36) NULL, Enabled BIT NOT NULL DEFAULT 0,
  RequestValidation BIT NOT NULL DEFAULT 0, RequestOverride BIT NOT NULL DEFAULT 0, RequestDisable BIT NOT NULL DEFAULT 0,
  OverrideAvailable BIT NOT NULL DEFAULT 0, LastDataSync DATETIME NULL, AgentKey CHAR(36) NULL
);
-- config refresh (ScanConfiguration.Refresh): the tables the scan settings caches read
-- translations of scanned values (TranslateManufacturer/Model/Serial/SystemSku): a value matching Regex becomes Name, the first match by ID wins
CREATE TABLE IF NOT EXISTS tsysManufacturerTranslation (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Regex VARCHAR(500) NOT NULL, Name VARCHAR(300) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysModelTranslation (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Regex VARCHAR(500) NOT NULL, Name VARCHAR(300) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysSerialTranslation (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Regex VARCHAR(500) NOT NULL, Name VARCHAR(300) NOT NULL);
CREATE TABLE IF NOT EXISTS tsysSystemSkuTranslation (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Regex VARCHAR(500) NOT NULL, Name VARCHAR(300) NOT NULL);
-- the asset type (AssetTypes) of an SNMP device by its sysObjectID, with the model, manufacturer and overwrite switch the web
-- console's asset mapping page keeps (a scanned model takes precedence over them where AllowOverwrite is set)
CREATE TABLE IF NOT EXISTS tsysOidLookup (OID VARCHAR(300) NOT NULL PRIMARY KEY, ItemType INT NOT NULL, Model VARCHAR(300) NOT NULL DEFAULT '',
  Manufacturer VARCHAR(300) NOT NULL DEFAULT '', AllowOverwrite TINYINT(1) NOT NULL DEFAULT 0);
-- the values the SNMP scan's custom OID pass (OidManager) read for an asset, one per OID mapping of the custom OID scanning
-- targets (tsysOidKeys, 20-web.sql) that apply to it; the asset page's OID tab shows them with the mapping's label and OID
CREATE TABLE IF NOT EXISTS tblOIDData (AssetID INT NOT NULL, OIDKeyID INT NOT NULL, Data TEXT NULL, LastChanged DATETIME NULL,
  PRIMARY KEY (AssetID, OIDKeyID));
-- AD scanning per scanning server (web console scanning targets, preferred domain controllers, exclusions): the rows of ServerName
-- ActiveScanner: the domains it scans actively; the scan stamps LastScanned and ErrorText, clears ScanNow; tsysASSites: a domain's site filter
CREATE TABLE IF NOT EXISTS tsysASDomains (
  AsDomainId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerName VARCHAR(60) NOT NULL, DomainName VARCHAR(300) NOT NULL, NetbiosName VARCHAR(100) NOT NULL,
  Enabled BIT NOT NULL DEFAULT 1, IntervalInSeconds INT NOT NULL DEFAULT 0, MinRescanTimeInSeconds INT NOT NULL DEFAULT 0, MaxRescanTimeInSeconds INT NOT NULL DEFAULT 0,
  LastScanned DATETIME NULL, ScanNow BIT NOT NULL DEFAULT 0, ErrorText VARCHAR(250) NULL, KEY (ServerName)
);
CREATE TABLE IF NOT EXISTS tsysASSites (AsDomainId INT NOT NULL, Sitename VARCHAR(300) NOT NULL, PRIMARY KEY (AsDomainId, Sitename));
-- a domain's OU filters (web console: OU Filter, e.g. OU=vista,OU=windows,DC=miletra,DC=local): only these OUs and their sub-OUs are scanned
CREATE TABLE IF NOT EXISTS tsysASOU (AsDomainId INT NOT NULL, OU VARCHAR(500) NOT NULL, PRIMARY KEY (AsDomainId, OU));
-- AdsiScheduleScanner: computers (ScanType 1) and AD paths (0) scanned on weekdays Day1 (Monday) … Day7 at DayNtime
CREATE TABLE IF NOT EXISTS tsysAdsiSchedule (
  ScheduleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerName VARCHAR(60) NOT NULL, NetbiosDomain VARCHAR(100) NOT NULL, ScanTarget VARCHAR(500) NOT NULL,
  ScanType INT NOT NULL DEFAULT 0, Day1 BIT NOT NULL DEFAULT 0, Day2 BIT NOT NULL DEFAULT 0, Day3 BIT NOT NULL DEFAULT 0, Day4 BIT NOT NULL DEFAULT 0,
  Day5 BIT NOT NULL DEFAULT 0, Day6 BIT NOT NULL DEFAULT 0, Day7 BIT NOT NULL DEFAULT 0, Day1time DATETIME NULL, Day2time DATETIME NULL, Day3time DATETIME NULL,
  Day4time DATETIME NULL, Day5time DATETIME NULL, Day6time DATETIME NULL, Day7time DATETIME NULL, LastScanned DATETIME NULL, ScanNow BIT NOT NULL DEFAULT 0,
  ErrorText VARCHAR(250) NULL, KEY (ServerName)
);
-- UserScanner: the AD user/group paths scanned on weekdays Day1 (Monday) … Day7 at DayNtime
CREATE TABLE IF NOT EXISTS tsysUserSchedule (
  ScheduleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerName VARCHAR(60) NOT NULL, NetbiosDomain VARCHAR(100) NOT NULL, ScanTarget VARCHAR(500) NOT NULL,
  Enabled BIT NOT NULL DEFAULT 1, Day1 BIT NOT NULL DEFAULT 0, Day2 BIT NOT NULL DEFAULT 0, Day3 BIT NOT NULL DEFAULT 0, Day4 BIT NOT NULL DEFAULT 0,
  Day5 BIT NOT NULL DEFAULT 0, Day6 BIT NOT NULL DEFAULT 0, Day7 BIT NOT NULL DEFAULT 0, Day1time DATETIME NULL, Day2time DATETIME NULL, Day3time DATETIME NULL,
  Day4time DATETIME NULL, Day5time DATETIME NULL, Day6time DATETIME NULL, Day7time DATETIME NULL, LastScanned DATETIME NULL, ScanNow BIT NOT NULL DEFAULT 0,
  ErrorText VARCHAR(250) NULL, KEY (ServerName)
);
-- IpScanMaster: asset groups (AssetGroupID), asset types (AssetType) and reports (Report, a view with AssetID) whose assets are
-- scanned on weekdays at DayNtime or every Waittime minutes (Minutes) or hours (Recurring); DNS: resolve DNSName first
CREATE TABLE IF NOT EXISTS tsysAssetGroupScan (
  AssetGroupScanID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerName VARCHAR(60) NOT NULL, AssetGroupID INT NULL, AssetType INT NULL, Report VARCHAR(255) NULL,
  Description VARCHAR(500) NULL, Enabled BIT NOT NULL DEFAULT 1, DNS BIT NOT NULL DEFAULT 0, Recurring BIT NOT NULL DEFAULT 0, Waittime INT NOT NULL DEFAULT 0,
  Minutes BIT NOT NULL DEFAULT 0, Day1 BIT NOT NULL DEFAULT 0, Day2 BIT NOT NULL DEFAULT 0, Day3 BIT NOT NULL DEFAULT 0, Day4 BIT NOT NULL DEFAULT 0,
  Day5 BIT NOT NULL DEFAULT 0, Day6 BIT NOT NULL DEFAULT 0, Day7 BIT NOT NULL DEFAULT 0, Day1time DATETIME NULL, Day2time DATETIME NULL, Day3time DATETIME NULL,
  Day4time DATETIME NULL, Day5time DATETIME NULL, Day6time DATETIME NULL, Day7time DATETIME NULL, LastAssetTypescan DATETIME NULL, ScanNow BIT NOT NULL DEFAULT 0,
  ErrorText VARCHAR(250) NULL, KEY (ServerName)
);
-- EventLogScanning: event logs of a computer (ScanType 1) or of the computers under an AD path (2), every IntervalMinutes
CREATE TABLE IF NOT EXISTS tsysLogSchedule (
  ScheduleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerName VARCHAR(60) NOT NULL, NetbiosDomain VARCHAR(100) NOT NULL, ScanTarget VARCHAR(500) NOT NULL,
  ScanType INT NOT NULL DEFAULT 1, IntervalMinutes INT NOT NULL DEFAULT 1440, LastScanned DATETIME NULL, ScanNow BIT NOT NULL DEFAULT 0,
  ErrorText VARCHAR(250) NULL, KEY (ServerName)
);
CREATE TABLE IF NOT EXISTS tsysDomainControllers (
  DomainControllerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerName VARCHAR(60) NOT NULL, DomainNetbios VARCHAR(100) NOT NULL, DomainControllerDns VARCHAR(300) NOT NULL
);
-- exclusions: an asset name ('*' at its start and/or end is a wildcard), a domain
CREATE TABLE IF NOT EXISTS TsysDonotscan (
  ServerName VARCHAR(60) NOT NULL, AssetName VARCHAR(300) NOT NULL, AssetExclusionReasonId INT NULL, Comment VARCHAR(500) NULL, PRIMARY KEY (ServerName, AssetName)
);
CREATE TABLE IF NOT EXISTS tsysDomainExclude (
  ServerName VARCHAR(60) NOT NULL, DomainName VARCHAR(300) NOT NULL, AssetExclusionReasonId INT NULL, Comment VARCHAR(500) NULL, PRIMARY KEY (ServerName, DomainName)
);
-- an IP address or an IP range "from-until" (web console: "Ip Address / Range", e.g. 192.168.1.1-192.168.1.25)
CREATE TABLE IF NOT EXISTS tsysIPExclude (
  ServerName VARCHAR(60) NOT NULL, IPAddress VARCHAR(100) NOT NULL, AssetExclusionReasonId INT NULL, Comment VARCHAR(500) NULL, PRIMARY KEY (ServerName, IPAddress)
);
-- custom scanning (web console CustomScanning): registry values and file versions scanned on Windows assets, event log sources not scanned
CREATE TABLE IF NOT EXISTS tsysRegistry (
  RegistryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Rootkey VARCHAR(50) NOT NULL, Regpath VARCHAR(500) NOT NULL, Regvalue VARCHAR(300) NOT NULL DEFAULT '', Enabled BIT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS tsysFiles (FileID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Filename VARCHAR(500) NOT NULL, Enabled BIT NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS tsysEventIgnore (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SourceName VARCHAR(300) NOT NULL, EventCode INT NOT NULL DEFAULT 0);
-- event log alerts (web console Emailalerts) and their conditions (Compare: the event field, Operator: the comparison)
CREATE TABLE IF NOT EXISTS tsysEventAlerts (AlertID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Alertname VARCHAR(300) NOT NULL, Recipients VARCHAR(1000) NULL);
CREATE TABLE IF NOT EXISTS tsysEventfilter (
  FilterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AlertID INT NOT NULL, Compare INT NOT NULL, Operator INT NOT NULL, Comparevalue VARCHAR(1000) NULL, KEY (AlertID)
);

-- WorkgroupScanner: the workgroups a scanning server enumerates (ScanConfig.TsysAsWorkgroups); the scan stamps LastScanned, clears ScanNow
CREATE TABLE IF NOT EXISTS tsysASWorkgroups (
  ServerName VARCHAR(60) NOT NULL, Workgroup VARCHAR(100) NOT NULL, LastScanned DATETIME NULL, ScanNow TINYINT(1) NOT NULL DEFAULT 0,
  ErrorText VARCHAR(250) NULL, PRIMARY KEY (ServerName, Workgroup)
);

-- AssetRescanService: rescan requests for this server (ServerName empty: any server); Type 1/2 asset id (2 full), 3/4 IP range or name (4 no ping), 5 wake-on-lan asset id, 7 deployment schedules; rows are deleted once handled
CREATE TABLE IF NOT EXISTS tsysscanqueue (
  ScanQueueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerName VARCHAR(60) NULL, ScanTarget VARCHAR(300) NOT NULL, Type INT NOT NULL, KEY (ServerName)
);
-- warranty API per vendor (Type DELL, HP; web console ServerOptions edits Key/Secret, ScanInterval days, Triggered = "Scan now"); the warranty jobs write LastScan, Error, Status, Requests (today's count)
CREATE TABLE IF NOT EXISTS tsysWarrantyApiKey (
  WarrantyApiKeyId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Type VARCHAR(50) NOT NULL, `Key` VARCHAR(1000) NULL, KeyHash INT NULL,
  Secret VARCHAR(1000) NULL, SecretHash INT NULL, ScanInterval INT NULL, LastChanged DATETIME NULL, LastScan DATETIME NULL,
  Status VARCHAR(255) NULL, Error BIT NULL, Requests INT NULL, Triggered BIT NOT NULL DEFAULT 0, Fallback BIT NOT NULL DEFAULT 0
);
-- the rows of the two vendors the warranty jobs name (DellWarrantyJob, HpWarrantyJob): the console only edits existing rows
INSERT INTO tsysWarrantyApiKey (Type) SELECT v.Type FROM (SELECT 'DELL' AS Type UNION SELECT 'HP') v
  WHERE NOT EXISTS (SELECT 1 FROM tsysWarrantyApiKey k WHERE k.Type = v.Type);
-- serials the warranty API had no (recent) warranty for; the warranty jobs skip their assets
CREATE TABLE IF NOT EXISTS tsysInvalidWarrantySerial (
  InvalidWarrantySerialId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Serialnumber VARCHAR(300) NOT NULL, Message VARCHAR(500) NULL, KEY (Serialnumber)
);
-- deployment (DeploymentScheduler; the packages are in tsysPackages above, their steps in tsysPackageSteps): deployment configurations
-- (TsysPackageSchedule: a package and its targets, LinkType 0 a report view with AssetID, 1 an asset group, 2 its own assets in
-- tsysPackageScheduleAssets; run by a schedule or DeployAfterScan; RetryTime hours when the asset is offline; RunMode as logged;
-- Visible 0: hidden one-off rows) and the schedules (ExecutionMode Once/Interval/Daily/Weekly/Monthly, Interval in ticks,
-- WeekDays bit n-1 = day n with Sunday 1, MonthDays bit n-1 = day n of the month)
CREATE TABLE IF NOT EXISTS tsysDeploymentSchedules (
  ScheduleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ScheduleName VARCHAR(300) NOT NULL, StartTime DATETIME NOT NULL,
  ExecutionMode VARCHAR(20) NOT NULL, `Interval` BIGINT NOT NULL DEFAULT 0, WeekDays INT NOT NULL DEFAULT 0, MonthDays INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS TsysPackageSchedule (
  PackageScheduleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PackageID INT NOT NULL, ScheduleID INT NULL, DeployAfterScan BIT NOT NULL DEFAULT 0,
  Enabled BIT NOT NULL DEFAULT 1, Visible BIT NOT NULL DEFAULT 1, LinkType INT NOT NULL DEFAULT 2, ReportQuery VARCHAR(255) NULL,
  AssetGroupID INT NULL, RetryTime INT NULL, RunMode INT NOT NULL DEFAULT 1, Creator VARCHAR(300) NULL
);
CREATE TABLE IF NOT EXISTS tsysPackageScheduleAssets (PackageScheduleID INT NOT NULL, AssetID INT NOT NULL, PRIMARY KEY (PackageScheduleID, AssetID));
-- ... and its other sections (LinuxScanningRepository.SaveLinuxInfo: graphics and PCI cards keyed by device, sound cards, optical drives, volumes).
-- Each tblLinux* table has a row key: the save writes an asset's rows back through DataTableUpdater, which deletes a row that is
-- gone by its primary key (also the file systems, packages and interfaces of the web's tables)
ALTER TABLE tblLinuxHardDisks ADD COLUMN IF NOT EXISTS HardDiskID INT NOT NULL AUTO_INCREMENT PRIMARY KEY FIRST;
ALTER TABLE tblLinuxSoftware ADD COLUMN IF NOT EXISTS LinuxSoftwareID INT NOT NULL AUTO_INCREMENT PRIMARY KEY FIRST;
ALTER TABLE tblLinuxNetworkDetection ADD COLUMN IF NOT EXISTS NetworkDetectionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY FIRST;
CREATE TABLE IF NOT EXISTS tblLinuxGraphicsCards (
  CardID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, SubsystemName VARCHAR(300) NULL,
  SubsystemManufacturer VARCHAR(300) NULL, Type VARCHAR(300) NULL, DeviceID VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxPciCards LIKE tblLinuxGraphicsCards;
CREATE TABLE IF NOT EXISTS tblLinuxSoundCards (
  SoundCardID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Card VARCHAR(300) NULL, Vendor VARCHAR(300) NULL, Parent VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxOpticalDrives (
  OpticalDriveID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Vendor VARCHAR(300) NULL, Path VARCHAR(300) NULL, Product VARCHAR(300) NULL, Bus VARCHAR(300) NULL,
  BusType VARCHAR(300) NULL, Mount VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxVolumes (
  VolumeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Type VARCHAR(300) NULL, Size VARCHAR(300) NULL, Mounted VARCHAR(300) NULL, Path VARCHAR(300) NULL,
  MountPoint VARCHAR(300) NULL, Label VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
-- an asset's scan errors: per section (ScanErrorHandler, CFGname) and per type (DbLogging.LogAssetError), cleared before each scan's own
CREATE TABLE IF NOT EXISTS tblerrors (
  ErrorID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, CFGname VARCHAR(150) NULL, Errortext VARCHAR(4000) NULL,
  ErrorType INT NULL, LastChanged DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID)
);
-- an asset's MAC rows as the scan save writes them (IpScanner.SaveAssetMacAddresses): the scan types that last found the MAC, whether it is a switch's SVI
ALTER TABLE tblAssetMacAddress ADD COLUMN IF NOT EXISTS FoundByLastScanTypeBitmask INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsSvi TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS LastChanged DATETIME NULL;
-- AD objects (SqlRepository.UpdateAdObjectLastScanned): when the AD scan last wrote the object
ALTER TABLE tblADObjects ADD COLUMN IF NOT EXISTS LastScanned DATETIME NULL;
-- directory users (AdUser.WriteSubtype): a user whose e-mail address is not locked takes the directory's
ALTER TABLE htblusers ADD COLUMN IF NOT EXISTS emailLock BIT NOT NULL DEFAULT 0;
-- deployment steps (PackageDeployer writes each row under the target's registry key; StepType 5 condition steps carry their
-- tsysPackageStepConditions; the start raises the built-in conditions' Value to the service version), the package share's
-- account (SharePassword encoded under EncryptionHash) and the log row of each deployment step result (DeploymentConfig)
CREATE TABLE IF NOT EXISTS tsysPackageSteps (
  PackageStepID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PackageID INT NOT NULL, StepNr INT NOT NULL, StepType INT NOT NULL,
  OnSuccess VARCHAR(50) NULL, OnFailure VARCHAR(50) NULL, Path VARCHAR(1000) NULL, Exitcodes VARCHAR(300) NULL, Commandline VARCHAR(2000) NULL,
  Parameters VARCHAR(2000) NULL, MSIParameters VARCHAR(2000) NULL, MSIName VARCHAR(300) NULL, MSIVersion VARCHAR(100) NULL, KEY (PackageID)
);
CREATE TABLE IF NOT EXISTS tsysPackageStepConditions (
  ConditionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PackageStepID INT NOT NULL, ConditionTypeID INT NOT NULL,
  SpecificationOne VARCHAR(1000) NULL, SpecificationTwo VARCHAR(1000) NULL, Value VARCHAR(300) NULL, KEY (PackageStepID)
);
ALTER TABLE tsysPackageShare ADD COLUMN IF NOT EXISTS SharePassword VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS EncryptionHash INT NULL;
CREATE TABLE IF NOT EXISTS tsysPackageLogs (
  PackageLogID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, PackageID INT NULL, PackageScheduleID INT NULL, TypeID INT NOT NULL,
  Success BIT NOT NULL, Errorcode INT NOT NULL, Errormessage LONGTEXT NULL, LastStepID INT NULL, Servername VARCHAR(300) NULL,
  Ipaddress VARCHAR(100) NULL, Guid VARCHAR(100) NULL, Version VARCHAR(100) NULL, IsVisible BIT NULL, Executor VARCHAR(300) NULL,
  ScheduleName VARCHAR(300) NULL, Destination VARCHAR(300) NULL, RunMode INT NOT NULL DEFAULT 0, DeployerPresent BIT NOT NULL DEFAULT 0,
  Added DATETIME NOT NULL, KEY (AssetID)
);
-- IP scan of a Cisco wireless controller (IpScanner.SaveCiscoAccessPoints, FillCiscoWirelessRow): its access points and wireless clients
CREATE TABLE IF NOT EXISTS tblSNMPCiscoAP (AssetID INT NOT NULL, ApMacAddress VARCHAR(20) NOT NULL, ApName VARCHAR(300) NULL, ApLocation VARCHAR(300) NULL,
  EthernetMac VARCHAR(20) NULL, ClientCount INT NULL, LastChanged DATETIME NULL, PRIMARY KEY (AssetID, ApMacAddress));
CREATE TABLE IF NOT EXISTS tblSNMPCiscoWirelessClient (AssetID INT NOT NULL, ClientMacAddress VARCHAR(20) NOT NULL, Status VARCHAR(50) NULL, IpAddress VARCHAR(50) NULL,
  Ipv6Address VARCHAR(50) NULL, Username VARCHAR(300) NULL, Ssid VARCHAR(300) NULL, ApMacAddress VARCHAR(20) NULL, ApName VARCHAR(300) NULL, ApLocation VARCHAR(300) NULL,
  RadioType VARCHAR(50) NULL, Channel INT NULL, AuthMode VARCHAR(50) NULL, Uptime VARCHAR(100) NULL, LastChanged DATETIME NULL, PRIMARY KEY (AssetID, ClientMacAddress));
-- SVC-2: the reports the asset's interfaces page embeds (asset_summary_interfaces_aspx, "@assetid") for a controller's access points
-- and wireless clients as the scan saves them, and (after tblSNMPArp, below) a switch's ARP table
CREATE PROCEDURE IF NOT EXISTS web50CiscoApTable(IN assetid INT)
  SELECT ApName AS `Access point`, ApMacAddress AS `Radio MAC`, EthernetMac AS `Ethernet MAC`, ApLocation AS `Location`, ClientCount AS `Clients`,
         LastChanged AS `Last changed` FROM tblSNMPCiscoAP WHERE tblSNMPCiscoAP.AssetID = assetid ORDER BY ApName;
CREATE PROCEDURE IF NOT EXISTS web50CiscoWirelessClientTable(IN assetid INT)
  SELECT ClientMacAddress AS `MAC address`, IpAddress AS `IP address`, Ipv6Address AS `IPv6 address`, Username AS `User`, Ssid AS `SSID`,
         Status, ApName AS `Access point`, ApLocation AS `Location`, RadioType AS `Radio`, Channel, AuthMode AS `Authentication`, Uptime,
         LastChanged AS `Last changed` FROM tblSNMPCiscoWirelessClient WHERE tblSNMPCiscoWirelessClient.AssetID = assetid ORDER BY ClientMacAddress;
INSERT IGNORE INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50CiscoApTable', 'Cisco access points'),
  ('web50CiscoWirelessClientTable', 'Cisco wireless clients');
-- WR-15 (W17): what the deployment pages keep of a package (description, enabled, rescan after deploying, run mode -1 ask/1 system/
-- 2 credentials/3 logged-on user, who made it and when, when it changed), a step's name and the condition a condition row tests;
-- of a deployment configuration: wake-on-LAN and its boot time (minutes), who made and changed it and when
ALTER TABLE tsysPackages ADD COLUMN IF NOT EXISTS Description VARCHAR(4000) NULL, ADD COLUMN IF NOT EXISTS Enabled BOOLEAN NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS Rescan BOOLEAN NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS RunMode INT NOT NULL DEFAULT -1,
  ADD COLUMN IF NOT EXISTS Createdby VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
ALTER TABLE tsysPackageSteps ADD COLUMN IF NOT EXISTS StepName VARCHAR(300) NULL;
ALTER TABLE tsysPackageStepConditions ADD COLUMN IF NOT EXISTS ConditionNameID INT NULL;
ALTER TABLE TsysPackageSchedule ADD COLUMN IF NOT EXISTS WOL BOOLEAN NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS WOLTime INT NULL,
  ADD COLUMN IF NOT EXISTS CreationDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, ADD COLUMN IF NOT EXISTS Modifier VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS ModificationDate DATETIME NULL;
-- WR-2: the VMware guest page (configvmwareguest.aspx): what the vCenter scan keeps of a guest
ALTER TABLE tblVmwareGuest ADD COLUMN IF NOT EXISTS HostID INT NULL, ADD COLUMN IF NOT EXISTS BootTime DATETIME NULL,
  ADD COLUMN IF NOT EXISTS GuestFullName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS HostName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS DomainName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS Fqdn VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Version VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS Ipv4Address VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS ConfigName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS MemorySizeMb DECIMAL(18,0) NULL, ADD COLUMN IF NOT EXISTS NumCpu INT NULL,
  ADD COLUMN IF NOT EXISTS NumEthernetCards INT NULL, ADD COLUMN IF NOT EXISTS NumVirtualDisks INT NULL, ADD COLUMN IF NOT EXISTS Uuid VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS InstanceUuid VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS UnsharedStorage BIGINT NULL, ADD COLUMN IF NOT EXISTS IsRunning VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS ToolsVersion VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS ToolsStatus VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS ToolsVersionStatus VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS ToolsRunningStatus VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS MacAddress VARCHAR(50) NULL;

-- WR-2b (web console): what a Linux asset's software tab (softlinux.aspx) shows of a package beside its name and version
ALTER TABLE tblLinuxSoftware ADD COLUMN IF NOT EXISTS Description VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS Size VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS ApplicationId VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Path VARCHAR(1000) NULL;
-- WR-2c (web console): what the Windows software tab (softcomp.aspx) reads of the software scan: the licence keys it recovered
-- (SoftwareScanner, key AssetID+Product) and the reliability records (RELIABILITYRECORDS; a record names its event, source and product
-- through tblReliabilityRecordUni), in which Windows reports each update it installed
CREATE TABLE IF NOT EXISTS tblSerialnumber (
  AssetID INT NOT NULL, Product VARCHAR(400) NOT NULL, ProductID VARCHAR(100) NULL, ProductKey VARCHAR(100) NULL, LastChanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblReliabilityRecordUni (
  ReliabilityRecordUniId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, EventIdentifier INT NOT NULL DEFAULT 0, ProductName VARCHAR(150) NULL,
  SourceName VARCHAR(150) NULL, Hash VARCHAR(64) NOT NULL, KEY (Hash)
);
CREATE TABLE IF NOT EXISTS tblReliabilityRecord (
  AssetId INT NOT NULL, ReliabilityRecordUniId INT NOT NULL, InsertionStrings VARCHAR(4000) NULL, Logfile VARCHAR(500) NULL, Message VARCHAR(4000) NULL,
  RecordNumber INT NULL, TimeGenerated DATETIME NULL, `User` VARCHAR(150) NULL, LastChanged DATETIME NULL, KEY (AssetId)
);
-- WR-2c (web console): the Linux scan's SMBIOS sections (LinuxScanningRepository: SaveLinuxSmBiosItem/SaveLinuxEnumerableItems write a
-- row per item, its dictionary's keys naming the columns; memory modules keyed by socket, memory devices by locator). The keys the
-- agent sends are not in the first commit: the columns are the fields the Unix sensor (224) reads from dmidecode for the same sections
CREATE TABLE IF NOT EXISTS tblLinuxBios (
  BiosID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Vendor VARCHAR(150) NULL, Version VARCHAR(150) NULL, ReleaseDate VARCHAR(150) NULL, Address VARCHAR(150) NULL,
  RuntimeSize VARCHAR(150) NULL, RomSize VARCHAR(150) NULL, ReleaseDateUtc DATETIME NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxBaseBoard (
  BaseBoardID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Manufacturer VARCHAR(150) NULL, ProductName VARCHAR(150) NULL, Version VARCHAR(150) NULL, SerialNumber VARCHAR(150) NULL,
  LocationInChassis VARCHAR(150) NULL, Type VARCHAR(150) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxMemoryController (
  MemoryControllerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, SupportedInterleave VARCHAR(150) NULL, CurrentInterleave VARCHAR(150) NULL, MaxMemoryModuleSize VARCHAR(150) NULL,
  MaxTotalMemorySize VARCHAR(150) NULL, MemoryModuleVoltage VARCHAR(150) NULL, NumberOfSlots VARCHAR(150) NULL, SupportedSpeeds VARCHAR(300) NULL,
  SupportedMemTypes VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxEnclosure (
  EnclosureID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Manufacturer VARCHAR(150) NULL, Type VARCHAR(150) NULL, Version VARCHAR(150) NULL, SerialNumber VARCHAR(150) NULL,
  AssetTag VARCHAR(150) NULL, `Lock` VARCHAR(150) NULL, SecurityStatus VARCHAR(150) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxMemoryModules (
  MemoryModuleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Socket VARCHAR(150) NULL, BankConnections VARCHAR(150) NULL, CurrentSpeed VARCHAR(150) NULL, Type VARCHAR(150) NULL,
  InstalledSize VARCHAR(150) NULL, EnabledSize VARCHAR(150) NULL, ErrorStatus VARCHAR(150) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxMemoryDevices (
  MemoryDeviceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Locator VARCHAR(150) NULL, BankLocator VARCHAR(150) NULL, Size VARCHAR(150) NULL, Type VARCHAR(150) NULL,
  TypeDetail VARCHAR(150) NULL, Speed VARCHAR(150) NULL, FormFactor VARCHAR(150) NULL, TotalWidth VARCHAR(150) NULL, DataWidth VARCHAR(150) NULL,
  `Set` VARCHAR(150) NULL, Manufacturer VARCHAR(150) NULL, SerialNumber VARCHAR(150) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblLinuxProcessors (
  ProcessorID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Socket VARCHAR(150) NULL, Type VARCHAR(150) NULL, Family VARCHAR(150) NULL, Manufacturer VARCHAR(150) NULL,
  Id VARCHAR(150) NULL, Version VARCHAR(300) NULL, Voltage VARCHAR(150) NULL, ExternalClock VARCHAR(150) NULL, MaxSpeed VARCHAR(150) NULL,
  CurrentSpeed VARCHAR(150) NULL, Status VARCHAR(150) NULL, SerialNumber VARCHAR(150) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
-- SVC-1 (asset save pipeline; to the end of the file). The scan types whose last scan found each MAC of an asset (ScannedBy bits; IpScanner.SaveAssetMacAddresses,
-- AssetMacAddressManager.MarkLastSeenByScanType) and whether it is a switch's virtual interface (IsSvi)
ALTER TABLE tblAssetMacAddress ADD COLUMN IF NOT EXISTS FoundByLastScanTypeBitmask INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS IsSvi BIT NOT NULL DEFAULT 0;
-- device recognition's local side (RecognitionManager): each device's fingerprint by MAC address (one per MAC: a unique key, so
-- scans saved at once add theirs with a plain insert) with the asset it belongs to, what the scans captured of it per protocol
-- (CaptureProtocol), and the recognitions of devices by MAC address
ALTER TABLE tblDeviceFingerPrint ADD COLUMN IF NOT EXISTS AssetId INT NULL, ADD COLUMN IF NOT EXISTS AssetName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS Domain VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS FQDN VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS IPAddress VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS Lastseen DATETIME NULL, DROP INDEX IF EXISTS MacAddress, ADD UNIQUE INDEX MacAddress (MacAddress);
CREATE TABLE IF NOT EXISTS tblDeviceFingerPrintData (
  MacAddress VARCHAR(50) NOT NULL, Protocol INT NOT NULL, Data LONGTEXT NULL, Lastchanged DATETIME NULL, PRIMARY KEY (MacAddress, Protocol)
);
ALTER TABLE tblDeviceRecognition ADD COLUMN IF NOT EXISTS MacAddress VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS Brand VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS Model VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Serial VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS OsName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS OsVersion VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS OsBuild VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS OsId INT NULL,
  ADD INDEX IF NOT EXISTS MacAddress (MacAddress);
-- a Windows computer's network adapters (the computer scan's Win32_NetworkAdapterConfiguration section, keyed by AssetID and
-- Index); the save pipeline keeps the MAC of the adapter holding an asset's IP as its own (WindowsPrimaryMacAddressSelector)
CREATE TABLE IF NOT EXISTS tblNetwork (
  AssetID INT NOT NULL, `Index` INT NOT NULL, Databasepath VARCHAR(300) NULL, DefaultIPGateway VARCHAR(500) NULL, Description VARCHAR(300) NULL,
  DHCPenabled BIT NULL, DHCPserver VARCHAR(100) NULL, DNSDomain VARCHAR(300) NULL, DNSDomainSuffixSearchOrder VARCHAR(1000) NULL,
  DNSEnabledForWinsResolution BIT NULL, DNSHostname VARCHAR(300) NULL, DNSServerSearchOrder VARCHAR(500) NULL, DomainDNSRegistrationEnabled BIT NULL,
  FullDNSRegistrationEnabled BIT NULL, GatewayCostMetric VARCHAR(100) NULL, IPAddress VARCHAR(500) NULL, IPConnectionMetric INT NULL, IPEnabled BIT NULL,
  IPFiltersecurityEnabled BIT NULL, IPPortSecurityEnabled BIT NULL, IPSecPermitIPProtocols VARCHAR(300) NULL, IPSecPermitTCPPorts VARCHAR(300) NULL,
  IPSubnet VARCHAR(500) NULL, MACaddress VARCHAR(50) NULL, ServiceName VARCHAR(300) NULL, TcpipNetbiosOptions INT NULL, WINSEnableLMHostsLookup BIT NULL,
  WINSPrimaryserver VARCHAR(100) NULL, WINSScopeID VARCHAR(300) NULL, WINSSecondaryserver VARCHAR(100) NULL, Lastchanged DATETIME NULL,
  PRIMARY KEY (AssetID, `Index`)
);
-- SVC-6: the Windows scan's extra sections. The .NET Framework versions of a computer (ComputerScanner.ScanDotNet, registry NDP keys);
-- the failover clusters its nodes belong to (WindowsClusterNodeManager: by name and domain; nodes in tblWindowsClusterNode)
CREATE TABLE IF NOT EXISTS tblDotNet (AssetID INT NOT NULL, Version VARCHAR(50) NOT NULL, ServicePack INT NULL, ReleaseNumber INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblWindowsCluster (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(300) NOT NULL, Domain VARCHAR(300) NULL);
-- the Intel vPro AMT web interface found on a computer (VproAmt.GetVproAMT: port 16992/16993, its version from the Server header)
CREATE TABLE IF NOT EXISTS tblVproAMT (AssetID INT NOT NULL PRIMARY KEY, Version VARCHAR(100) NULL, Url VARCHAR(300) NULL, Lastchanged DATETIME NULL);
-- the keyboards of a computer as the WMI scan keeps them (Win32_Keyboard; Layout: the layout identifier tblKeyboardLayout names)
ALTER TABLE tblKeyboard ADD COLUMN IF NOT EXISTS ConfigManagerErrorCode INT NULL, ADD COLUMN IF NOT EXISTS ConfigManagerUserConfig TINYINT(1) NULL,
  ADD COLUMN IF NOT EXISTS NumberOfFunctionKeys INT NULL;
-- the drivers of a computer (DriverScanningManager, sections SYSTEMDRIVERS and PNPSIGNEDDRIVERS): system drivers, the PnP devices they serve, signed PnP drivers
CREATE TABLE IF NOT EXISTS tblSystemDriver (
  AssetID INT NOT NULL,
  Name VARCHAR(300) NULL,
  DisplayName VARCHAR(300) NULL,
  Description VARCHAR(500) NULL,
  PathName VARCHAR(500) NULL,
  ServiceType VARCHAR(100) NULL,
  StartMode VARCHAR(50) NULL,
  State VARCHAR(50) NULL,
  LastChanged DATETIME NULL,
  Caption VARCHAR(300) NULL,
  KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblSystemDriverPnpEntity (AssetID INT NOT NULL, Name VARCHAR(300) NULL, DeviceID VARCHAR(500) NULL, Service VARCHAR(300) NULL,
  Manufacturer VARCHAR(300) NULL, LastChanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPnpSignedDriver (
  AssetID INT NOT NULL,
  DeviceID VARCHAR(500) NULL,
  DeviceName VARCHAR(300) NULL,
  Description VARCHAR(500) NULL,
  Manufacturer VARCHAR(300) NULL,
  DriverProviderName VARCHAR(300) NULL,
  DriverVersion VARCHAR(100) NULL,
  DriverDate DATETIME NULL,
  InfName VARCHAR(100) NULL,
  LastChanged DATETIME NULL,
  DeviceClass VARCHAR(100) NULL,
  FriendlyName VARCHAR(300) NULL,
  HardwareId VARCHAR(500) NULL,
  Pdo VARCHAR(300) NULL,
  KEY (AssetID)
);
-- Windows software (SoftwareScanner → SoftwareManager/SoftwareUniManager): the names with the OS type the scan gives them (1 for Windows programs),
-- per asset where it lies, whether it is an MSI/MS Store/current-user/32-bit entry and its catalogue id; the optional features
-- (Win32_OptionalFeature) the scan looks Internet Explorer up in
ALTER TABLE tblSoftwareUni ADD COLUMN IF NOT EXISTS OSType INT NOT NULL DEFAULT 0;
ALTER TABLE tblSoftware ADD COLUMN IF NOT EXISTS InstallLocation VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS MsStore TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS MSI TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS CurrentUser TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS Is32Bit TINYINT(1) NULL,
  ADD COLUMN IF NOT EXISTS CatalogSoftwareId BIGINT NULL;
CREATE TABLE IF NOT EXISTS tblFeatureUni (featuniid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, featureName VARCHAR(300) NOT NULL, featureCaption VARCHAR(300) NULL);
CREATE TABLE IF NOT EXISTS tblFeature (AssetID INT NOT NULL, featuniid INT NOT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
-- ... its printer drivers (PRINTERDRIVERS) and the printers using each of them
CREATE TABLE IF NOT EXISTS tblPrinterDriver (
  AssetID INT NOT NULL,
  Name VARCHAR(300) NULL,
  SupportedPlatform VARCHAR(100) NULL,
  DriverPath VARCHAR(500) NULL,
  ConfigFile VARCHAR(500) NULL,
  Version VARCHAR(50) NULL,
  LastChanged DATETIME NULL,
  DriverVersion VARCHAR(100) NULL,
  HardwareId VARCHAR(500) NULL,
  PrintProcessor VARCHAR(100) NULL,
  Provider VARCHAR(300) NULL,
  KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblPrinterDriverDevice (AssetID INT NOT NULL, DriverName VARCHAR(300) NULL, PrinterName VARCHAR(300) NULL, LastChanged DATETIME NULL, KEY (AssetID));
-- the certificates of a computer's stores (CertificateScanningManager, section CERTIFICATES; tblCertificate is the web's, 20-web.sql): the store each row was found in
ALTER TABLE tblCertificate ADD COLUMN IF NOT EXISTS Folder VARCHAR(300) NULL;
-- custom scanning's results per asset: the files of tsysFiles (FileVersionScanner: found or not, version, size, dates; paths with
-- %windir% etc. expanded) and the registry values of tsysRegistry (AssetRegistryScanner.LSRegistry: Regkey is root key\path)
CREATE TABLE IF NOT EXISTS tblFileVersions (FileVersionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, FilePathfull VARCHAR(500) NULL,
  Found TINYINT(1) NOT NULL DEFAULT 0, FileVersion VARCHAR(100) NULL, CompanyName VARCHAR(300) NULL, Filesize DECIMAL(18,0) NULL, CreationDate DATETIME NULL,
  LastAccessed DATETIME NULL, LastModified DATETIME NULL, LastChanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblRegistry (AssetID INT NOT NULL, Regkey VARCHAR(800) NOT NULL, Valuename VARCHAR(300) NOT NULL, Value VARCHAR(1000) NULL,
  Lastchanged DATETIME NULL, KEY (AssetID));

-- SVC-4: the VMware scan's save (EsxiManager/VCenterManager.SaveOrUpdateData): a scanned ESXi host under its asset, a vCenter
-- under its asset with its data centers and their hosts (tblVmwareInfo by DatacenterID and InternalKey), product info of each,
-- each host's network devices and virtual machines
ALTER TABLE tblVmwareInfo ADD COLUMN IF NOT EXISTS DatacenterID INT NULL, ADD COLUMN IF NOT EXISTS InternalKey VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS Hostname VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS FullHostName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Version VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS Vendor VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Model VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Serial VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS Uuid VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS IpAddress VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS CpuModel VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS NumCpuCores INT NULL, ADD COLUMN IF NOT EXISTS MemorySize BIGINT NULL, ADD COLUMN IF NOT EXISTS BiosVersion VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS ConnectionState VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS PowerState VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS UpTime BIGINT NULL,
  ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL, ADD KEY IF NOT EXISTS (DatacenterID);
ALTER TABLE tblVmwareNetwork ADD COLUMN IF NOT EXISTS Name VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS NetworkType INT NULL, ADD COLUMN IF NOT EXISTS Mac VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS IpAddress VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Subnet VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Ipv6Addresses VARCHAR(1000) NULL,
  ADD COLUMN IF NOT EXISTS Speed INT NULL, ADD COLUMN IF NOT EXISTS Mtu INT NULL;
ALTER TABLE tblVmwareVcenters ADD COLUMN IF NOT EXISTS FullHostName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
ALTER TABLE tblVmwareDatacenters ADD COLUMN IF NOT EXISTS InternalKey VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Name VARCHAR(300) NULL;
ALTER TABLE tblVmwareProductInfo ADD COLUMN IF NOT EXISTS Name VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS FullName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS Vendor VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Version VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Build VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS ApiType VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS ApiVersion VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS OsType VARCHAR(100) NULL;
-- each host's virtual machines (tblVmwareGuest by HostID and the machine's InternalKey, with their adapters and snapshots)
ALTER TABLE tblVmwareGuest ADD COLUMN IF NOT EXISTS InternalKey VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL, ADD KEY IF NOT EXISTS (HostID);

-- AGENT (issue 33): the agents (LsAgent) linked to assets, by the agent key they send, and their groups (web console
-- Scanning/Echo pages; the start creates the default group): an exclusive group keeps IP and WMI scans off its agents'
-- assets, AllowPerformanceScanning 0 keeps performance scans off, ScanserverUpdate moves the asset to the server that
-- took the agent's scan. Status: PrineMex.BL.Echo.Enums.EchoAssetStatus / EchoAssetGroupStatus (1 disabled)
CREATE TABLE IF NOT EXISTS tblEchoGroups (
  LsAgentGroupID CHAR(36) NOT NULL PRIMARY KEY, Name VARCHAR(150) NOT NULL, IsDefault BIT NOT NULL DEFAULT 0, Status INT NOT NULL DEFAULT 0,
  AutoUpdate BIT NOT NULL DEFAULT 0, AllowPerformanceScanning BIT NOT NULL DEFAULT 1, IsExclusive BIT NOT NULL DEFAULT 0,
  ScanserverUpdate BIT NOT NULL DEFAULT 0, ScheduleID INT NULL, ServerName VARCHAR(60) NULL
);
CREATE TABLE IF NOT EXISTS tblEchoAssets (
  LsAgentAssetID CHAR(36) NOT NULL PRIMARY KEY, LsAgentGroupID CHAR(36) NOT NULL, AssetID INT NULL, ComputerUnique VARCHAR(300) NULL,
  Status INT NOT NULL DEFAULT 0, Created DATETIME NULL, LastChanged DATETIME NULL, AssetType VARCHAR(50) NULL, Version VARCHAR(50) NULL, KEY (AssetID)
);
-- SVC-10 begin: the cleanup job's retention over the Hyper-V and cluster logs (when read), the radar devices (which server's radar saw them),
-- and the macOS details of an asset (MacRepository.InsertMacOsInfo, removed with the asset)
ALTER TABLE tblWindowsClusterLog ADD COLUMN IF NOT EXISTS TimeGenerated DATETIME NULL;
ALTER TABLE tblHyperVLog ADD COLUMN IF NOT EXISTS TimeGenerated DATETIME NULL;
ALTER TABLE tblAssetRadarDevice ADD COLUMN IF NOT EXISTS Scanserver VARCHAR(300) NULL;
CREATE TABLE IF NOT EXISTS tblMacOSInfo (
  DeviceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, SystemVersion VARCHAR(300) NULL, KernelVersion VARCHAR(300) NULL,
  BootVolume VARCHAR(300) NULL, BootMode VARCHAR(100) NULL, ComputerName VARCHAR(300) NULL, UserName VARCHAR(300) NULL,
  SecureVirtualMemory VARCHAR(100) NULL, SixtyFourBitKernelAndExts VARCHAR(100) NULL, lastchanged DATETIME NULL, KEY (AssetID)
);
-- the recognition data the cleanup ages out: when a recognition changed, and the assets queued for recognition (tsysRecognitionQueue)
ALTER TABLE tblDeviceRecognition ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
CREATE TABLE IF NOT EXISTS tsysRecognitionQueue (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Priority INT NOT NULL DEFAULT 0, Queued DATETIME NULL, KEY (AssetID));
-- the change times the recognition settings stamp (SystemUpdateRepository.UpdateCacheItems: servers, negotiated terms)
ALTER TABLE tsysupdate ADD COLUMN IF NOT EXISTS LecServers DATETIME NULL, ADD COLUMN IF NOT EXISTS LecNarrow DATETIME NULL;
-- the linked installation's company as the cloud site names it (the upgrade's backfill after script 1400,
-- CloudConfigurationRepository.UpdateMultipleConfigProperties; 042's cloud overview shows it)
ALTER TABLE tsysCloudConfiguration ADD COLUMN IF NOT EXISTS CompanyName VARCHAR(255) NULL;
-- the upgrade's installation notifications (LocalInstallationNotificationManager.AddAndSave): link titles, whether a user may dismiss it, the permission to see it
ALTER TABLE tsysInstallationNotifications ADD COLUMN IF NOT EXISTS CustomKbUrlTitle VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS IsDismissable BIT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS PermissionId INT NULL;
-- SVC-10 end
-- device recognition's OS step (ScannedAssetRecognitionManager): the OS release it gives a Linux, macOS or Chrome OS asset, and the
-- OS catalog it names a Windows version from (the last word of the OS's full name)
ALTER TABLE tblChromeOs ADD COLUMN IF NOT EXISTS Model VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
CREATE TABLE IF NOT EXISTS tblCatalogOs (Id INT NOT NULL PRIMARY KEY, FullName VARCHAR(300) NULL);
-- SVC-1: the scan types that found an asset, a bit mask (ScannedBy) as the scanner and the asset page read it
ALTER TABLE tblAssets MODIFY COLUMN ScannedBy INT NULL;
-- SVC-1: a change log row per field a save changed: the field (AssetField), the source that set it (AssetChangeSource), before and after
ALTER TABLE tblAssetChangeLog ADD COLUMN IF NOT EXISTS Field VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS Source VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS OldValue VARCHAR(500) NULL, ADD COLUMN IF NOT EXISTS NewValue VARCHAR(500) NULL;
-- SVC-4: the Xen Management API scan's save (CitrixManager): a pool's uuid and last try, its hosts (pool, uuid, name, address, master),
-- the pool a guest belongs to
ALTER TABLE tblCitrixPool ADD COLUMN IF NOT EXISTS Uuid VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Lasttried DATETIME NULL;
ALTER TABLE tblCitrixHost ADD COLUMN IF NOT EXISTS PoolId INT NULL, ADD COLUMN IF NOT EXISTS Uuid VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Name VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS Hostname VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Address VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS IsMaster TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
ALTER TABLE tblCitrixGuest ADD COLUMN IF NOT EXISTS PoolId INT NULL;
-- SVC-4: a Hyper-V guest's network adapters as the host's scan keeps them (HypervScanning.UpdateAsset, by tblHyperVGuest row); they go
-- with their guest row (a rescan replaces a renamed machine's row, the cleanup deletes guests: neither deletes their adapters)
CREATE TABLE IF NOT EXISTS tblHyperVGuestNetwork (
  HyperVGuestNetworkID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, HyperVGuestID INT NOT NULL, MacAddress VARCHAR(50) NULL, lastchanged DATETIME NULL, KEY (HyperVGuestID),
  FOREIGN KEY (HyperVGuestID) REFERENCES tblHyperVGuest (HyperVGuestID) ON DELETE CASCADE
);
-- SVC-3: a Mac's applications as MacRepository saves them (MacApplicationRepository): the software each points at (tblSoftwareUni
-- of OSType 2, Mac, SoftwareUniRepository), its path, description, runtime, catalog entry and when the scan last changed it
ALTER TABLE tblMacApplications ADD COLUMN IF NOT EXISTS SoftwareUniID INT NULL, ADD COLUMN IF NOT EXISTS Description VARCHAR(1000) NULL,
  ADD COLUMN IF NOT EXISTS Path VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS RuntimeEnvironment VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS Has64BitIntelCode TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS CatalogSoftwareId BIGINT NULL,
  ADD COLUMN IF NOT EXISTS LastChanged DATETIME NULL, ADD INDEX IF NOT EXISTS IX_tblMacApplications_AssetID (AssetID);
ALTER TABLE tblSoftwareUni ADD COLUMN IF NOT EXISTS Added DATETIME NULL, ADD COLUMN IF NOT EXISTS ApplicationId VARCHAR(300) NULL;
-- SVC-3: the other sections of a Mac scan as MacRepository.SaveMacInfo writes them (each row compared without its first column;
-- lastchanged when a scan changed it); the partitions and network rows the web console reads get the columns the service writes
ALTER TABLE tblMacPartitions ADD COLUMN IF NOT EXISTS Filesystem VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Used VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS Available VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Percentage VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS MountedOn VARCHAR(300) NULL;
ALTER TABLE tblMacNetwork ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
ALTER TABLE tblMacUserLogon ADD COLUMN IF NOT EXISTS IpAddress VARCHAR(100) NULL;
-- [AGENT]: the network services' rows get the row key DataTableUpdater updates and deletes by; a Mac's firewall (MacRepository.InsertMacFirewall,
-- with the FirewallRulesMacScanning feature) and its application and service rules, by firewall and name
ALTER TABLE tblMacNetwork ADD COLUMN IF NOT EXISTS MacNetworkID INT NOT NULL AUTO_INCREMENT PRIMARY KEY FIRST;
CREATE TABLE IF NOT EXISTS tblMacFirewall (
  MacFirewallId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, GlobalState VARCHAR(100) NULL, LoggingEnabled VARCHAR(100) NULL,
  StealthEnabled VARCHAR(100) NULL, KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblApplicationRule (
  ApplicationRuleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, MacFirewallId INT NOT NULL, Name VARCHAR(500) NULL, State VARCHAR(100) NULL,
  Lastchanged DATETIME NULL, KEY (MacFirewallId)
);
CREATE TABLE IF NOT EXISTS tblServiceRule (
  ServiceRuleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, MacFirewallId INT NOT NULL, Name VARCHAR(500) NULL, State VARCHAR(100) NULL,
  Lastchanged DATETIME NULL, KEY (MacFirewallId)
);
CREATE TABLE IF NOT EXISTS tblMacHwOverview (
  MacHwOverviewID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, MachineName VARCHAR(300) NULL, MachineModel VARCHAR(300) NULL,
  CPUType VARCHAR(300) NULL, NrOfCPUs INT NULL, CPUSpeed VARCHAR(100) NULL, L2CachePerCPU VARCHAR(100) NULL, Memory VARCHAR(100) NULL,
  BusSpeed VARCHAR(100) NULL, BootROMVersion VARCHAR(300) NULL, SerialNumber VARCHAR(300) NULL, Packages INT NULL, PlatformUUID VARCHAR(100) NULL,
  SMCVersionSystem VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblMacMemory (
  MacMemoryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, Size VARCHAR(100) NULL, Speed VARCHAR(100) NULL,
  Type VARCHAR(100) NULL, Status VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblMacDisplays (
  MacDisplayID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, DeviceType VARCHAR(100) NULL,
  DisplayType VARCHAR(100) NULL, BuiltIn VARCHAR(10) NULL, Depth VARCHAR(100) NULL, Main VARCHAR(10) NULL, Mirror VARCHAR(100) NULL,
  Online VARCHAR(10) NULL, Resolution VARCHAR(100) NULL, CoreImage VARCHAR(100) NULL, QuartzExtreme VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblMacModems (
  MacModemID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Model VARCHAR(300) NULL, InterfaceType VARCHAR(100) NULL,
  Modulation VARCHAR(100) NULL, HwVersion VARCHAR(100) NULL, DriverInfo VARCHAR(300) NULL, CountryInfo VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblMacFireWires (
  MacFireWireID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, MaxSpeed VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblMacNetworkVolumes (
  MacNetworkVolumeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, AutoMounted VARCHAR(10) NULL,
  MountedFrom VARCHAR(300) NULL, MountPoint VARCHAR(300) NULL, Type VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblMacDiscBurning (
  MacDiscBurningID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, Firmware VARCHAR(100) NULL,
  Interconnect VARCHAR(100) NULL, BurnSupport VARCHAR(100) NULL, BurnUnderrunProtection VARCHAR(10) NULL, Cache VARCHAR(100) NULL,
  CDWrite VARCHAR(300) NULL, DVDWrite VARCHAR(300) NULL, Media VARCHAR(256) NULL, ReadDVD VARCHAR(10) NULL, WriteStrategies VARCHAR(300) NULL,
  Lastchanged DATETIME NULL, KEY (AssetID)
);
-- SVC-3: when the rescan queue's performance scan of an asset last got its counters (AssetRescanService.UpdateLastSeen, ComputerScanner)
ALTER TABLE tblAssets ADD COLUMN IF NOT EXISTS LastPerformanceScan DATETIME NULL;
-- SVC-9: the key a discovery hub sent with its link request; it seals the link status this server answers and the hub's state
ALTER TABLE tsysHubLinks ADD COLUMN IF NOT EXISTS LinkKey VARCHAR(200) NULL;
-- SVC-7: the AD scan keeps a directory object's extra attribute values by its tblADObjects id (AdPropertyManager); Username/Userdomain
-- are that object's sAMAccountName/Domain, which the user page joins to tblADusers
ALTER TABLE tblADUserProperties ADD COLUMN IF NOT EXISTS AdObjectId INT NULL, ADD COLUMN IF NOT EXISTS LastChanged DATETIME NULL;
-- SVC-10: the software history the scan's tracker keeps per asset (HistoryTracker.SaveSoftwareHistory: Action 1 added, 2 removed),
-- which the asset's history page reads by Trackercode, the cleanup's DELHIST removes by age and DuplicateCleanupJob rids of repeats
CREATE TABLE IF NOT EXISTS tblSoftwareHist (
  Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, softid INT NOT NULL, softwareVersion VARCHAR(100) NULL,
  Installdate DATETIME NULL, Action INT NOT NULL, CurrentUser TINYINT(1) NULL, MSI TINYINT(1) NOT NULL DEFAULT 0, MsStore TINYINT(1) NOT NULL DEFAULT 0,
  Is32Bit TINYINT(1) NULL, lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID)
);
-- SVC-7: the manager of a directory computer, as the AD object save sets and clears it in the three subtype tables (ADObject.RemoveManagedBy)
ALTER TABLE tblADComputers ADD COLUMN IF NOT EXISTS ManagerADObjectId INT NULL;
-- SVC-9: a Workspace ONE UEM (AirWatch) credential's server URL, the console's "Server URL" field (Credential.ApiURL)
ALTER TABLE tsysCredentials ADD COLUMN IF NOT EXISTS ApiURL VARCHAR(1000) NULL;
-- SVC-1: a switch's ARP table from its SNMP scan (IpScanner.SaveConnectedDeviceArpTable, FillArpRow; connected device discovery only)
CREATE TABLE IF NOT EXISTS tblSNMPArp (AssetID INT NOT NULL, IfIndex INT NOT NULL, IpAddress VARCHAR(50) NOT NULL, MacAddress VARCHAR(20) NULL,
  ArpType INT NULL, Lastchanged DATETIME NULL, PRIMARY KEY (AssetID, IfIndex, IpAddress));
CREATE PROCEDURE IF NOT EXISTS web50ArpTable(IN assetid INT)
  SELECT coalesce(i.ifName, i.IfDescription) AS `Interface`, r.IpAddress AS `IP address`, r.MacAddress AS `MAC address`,
         CASE r.ArpType WHEN 1 THEN 'other' WHEN 2 THEN 'invalid' WHEN 3 THEN 'dynamic' WHEN 4 THEN 'static' END AS `Type`, r.Lastchanged AS `Last changed`
  FROM tblSNMPArp r LEFT JOIN tblSNMPInfo i ON i.AssetID = r.AssetID AND i.IfIndex = r.IfIndex WHERE r.AssetID = assetid ORDER BY r.IfIndex, r.IpAddress;
INSERT IGNORE INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50ArpTable', 'ARP table');
-- SVC-2: a switch's ports and the devices learned on them as the IP scan saves them (IpScanner.SaveInterfaceRows): the port's default
-- gateway, its VLANs joined up to 2048 characters, whether a learned device was online in the last scan (older ones are kept offline)
ALTER TABLE tblSNMPInfo ADD COLUMN IF NOT EXISTS DefaultGateway VARCHAR(50) NULL, MODIFY Vlan VARCHAR(2048) NULL;
ALTER TABLE tblSNMPAssetMac ADD COLUMN IF NOT EXISTS Online TINYINT(1) NOT NULL DEFAULT 1;
-- AGENT: the names of the credentials of the asset's last scan attempt, last successful scan and last manual scan (ScannedCredentialsManager;
-- the asset's scan time page shows them)
ALTER TABLE tblAssets ADD COLUMN IF NOT EXISTS LasttriedCredentials VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS LastseenCredentials VARCHAR(1000) NULL,
  ADD COLUMN IF NOT EXISTS LasttriggeredCredentials VARCHAR(1000) NULL;
-- [SVC-6] Windows sections the WMI scan writes (GetWMI select lists): the selected columns, an own key first (the compare skips the first
-- column; the updater deletes and updates by the primary key), AssetID and Lastchanged (GetWMI reads it)
CREATE TABLE IF NOT EXISTS tblDesktopMonitor (DesktopMonitorID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, Caption VARCHAR(300) NULL, DeviceID VARCHAR(100) NULL, MonitorManufacturer VARCHAR(300) NULL, PixelsPerXLogicalInch INT NULL, PixelsPerYLogicalInch INT NULL, ScreenHeight INT NULL, ScreenWidth INT NULL, PNPDeviceID VARCHAR(500) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblEnvironment (EnvironmentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(500) NULL, Name VARCHAR(300) NULL, SystemVariable TINYINT(1) NULL, UserName VARCHAR(300) NULL, VariableValue VARCHAR(4000) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPageFile (PageFileID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Archive TINYINT(1) NULL, Caption VARCHAR(300) NULL, CreationDate DATETIME NULL, FileSize BIGINT NULL, Hidden TINYINT(1) NULL, InitialSize INT NULL, InstallDate DATETIME NULL, MaximumSize INT NULL, Path VARCHAR(300) NULL, Readable TINYINT(1) NULL, `System` TINYINT(1) NULL, Writeable TINYINT(1) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPrinters (PrinterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Capabilitydescriptions VARCHAR(500) NULL, Caption VARCHAR(300) NULL, Comment VARCHAR(500) NULL, EnableBIDI TINYINT(1) NULL, Horizontalresolution INT NULL, `Local` TINYINT(1) NULL, Location VARCHAR(300) NULL, Network TINYINT(1) NULL, Portname VARCHAR(300) NULL, Printjobdatatype VARCHAR(100) NULL, Printprocessor VARCHAR(100) NULL, Sharename VARCHAR(300) NULL, Status VARCHAR(50) NULL, verticalresolution INT NULL, DeviceId VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblProcesses (ProcessID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, ExecutablePath VARCHAR(500) NULL, Threadcount INT NULL, Priority INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPointingDevice (PointingDeviceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, DeviceInterface INT NULL, DoubleSpeedThreshold INT NULL, Handedness INT NULL, Manufacturer VARCHAR(300) NULL, NumberOfButtons INT NULL, PointingType INT NULL, QuadSpeedThreshold INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPOTSModem (POTSModemID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, AttachedTo VARCHAR(100) NULL, Caption VARCHAR(300) NULL, CountrySelected VARCHAR(100) NULL, DeviceType VARCHAR(100) NULL, MaxBaudRateToPhone INT NULL, MaxBaudRateToSerialPort INT NULL, ProviderName VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblTapeDrive (TapeDriveID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, Capabilities VARCHAR(300) NULL, Caption VARCHAR(300) NULL, Compression INT NULL, DefaultBlockSize BIGINT NULL, DeviceID VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, MaxBlockSize BIGINT NULL, MaxMediaSize BIGINT NULL, MaxPartitionCount INT NULL, MediaType VARCHAR(100) NULL, MinBlockSize BIGINT NULL, NeedsCleaning TINYINT(1) NULL, NumberOfMediaSupported INT NULL, Padding INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIDEController (IDEControllerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblFloppy (FloppyID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, bytespersector INT NULL, InterfaceType VARCHAR(100) NULL, Manufacturer VARCHAR(300) NULL, Model VARCHAR(300) NULL, Name VARCHAR(300) NULL, Partitions INT NULL, Sectorspertrack INT NULL, Size BIGINT NULL, Status VARCHAR(50) NULL, Totalcylinders BIGINT NULL, Totalheads INT NULL, Totalsectors BIGINT NULL, Totaltracks BIGINT NULL, TracksperCylinder INT NULL, FirmwareRevision VARCHAR(100) NULL, SerialNumber VARCHAR(300) NULL, `Index` INT NULL, BusType VARCHAR(50) NULL, AdapterSerialNumber VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblSerialPort (SerialPortID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, `Binary` TINYINT(1) NULL, DeviceID VARCHAR(100) NULL, MaxBaudRate INT NULL, MaximumInputBufferSize INT NULL, MaximumOutputBufferSize INT NULL, OSAutoDiscovered TINYINT(1) NULL, ProviderType VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblParallelPort (ParallelPortID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, ConfigManagerErrorCode INT NULL, ConfigManagerUserConfig TINYINT(1) NULL, OSAutoDiscovered TINYINT(1) NULL, PowerManagementSupported TINYINT(1) NULL, ProtocolSupported INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblUSBController (USBControllerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblSCSIController (SCSIControllerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblBattery (BatteryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, BatteryStatus INT NULL, Chemistry INT NULL, DesignCapacity INT NULL, DeviceID VARCHAR(300) NULL, Name VARCHAR(300) NULL, PowerManagementCapabilities VARCHAR(100) NULL, PowerManagementSupported TINYINT(1) NULL, SmartBatteryVersion VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPortableBattery (PortableBatteryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, CapacityMultiplier INT NULL, Chemistry INT NULL, DesignCapacity INT NULL, DesignVoltage BIGINT NULL, DeviceID VARCHAR(300) NULL, Location VARCHAR(300) NULL, ManufactureDate DATETIME NULL, Manufacturer VARCHAR(300) NULL, MaxBatteryError INT NULL, Name VARCHAR(300) NULL, SmartBatteryVersion VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblOnBoardDevice (OnBoardDeviceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Description VARCHAR(300) NULL, DeviceType INT NULL, Enabled TINYINT(1) NULL, Tag VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPortConnector (PortConnectorID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, ConnectorType VARCHAR(100) NULL, ExternalReferenceDesignator VARCHAR(300) NULL, InternalReferenceDesignator VARCHAR(300) NULL, PortType INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblInfraredDevice (InfraredDeviceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, Caption VARCHAR(300) NULL, ConfigManagerErrorCode INT NULL, ConfigManagerUserConfig TINYINT(1) NULL, DeviceID VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPCMCIAController (PCMCIAControllerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, ConfigManagerErrorCode INT NULL, ConfigManagerUserConfig TINYINT(1) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblbus (BusID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BusNum INT NULL, BusType INT NULL, DeviceID VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDesktop (DesktopID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BorderWidth INT NULL, CoolSwitch TINYINT(1) NULL, CursorBlinkRate INT NULL, DragFullWindows TINYINT(1) NULL, GridGranularity INT NULL, IconSpacing INT NULL, IconTitleFaceName VARCHAR(300) NULL, IconTitleSize INT NULL, IconTitleWrap TINYINT(1) NULL, Name VARCHAR(300) NULL, Pattern VARCHAR(300) NULL, ScreenSaverActive TINYINT(1) NULL, ScreenSaverExecutable VARCHAR(300) NULL, ScreenSaverSecure TINYINT(1) NULL, ScreenSaverTimeout INT NULL, Wallpaper VARCHAR(500) NULL, WallpaperStretched TINYINT(1) NULL, WallpaperTiled TINYINT(1) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblOSRecoveryConfiguration (OSRecoveryConfigurationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, AutoReboot TINYINT(1) NULL, DebugFilePath VARCHAR(300) NULL, DebugInfoType INT NULL, KernelDumpOnly TINYINT(1) NULL, MiniDumpDirectory VARCHAR(300) NULL, OverwriteExistingDebugFile TINYINT(1) NULL, SendAdminAlert TINYINT(1) NULL, WriteDebugInfo TINYINT(1) NULL, WriteToSystemLog TINYINT(1) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDisplayConfiguration (DisplayConfigurationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BitsPerPel INT NULL, Caption VARCHAR(300) NULL, DisplayFlags INT NULL, DisplayFrequency INT NULL, DriverVersion VARCHAR(100) NULL, LogPixels INT NULL, PelsHeight INT NULL, PelsWidth INT NULL, SpecificationVersion VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDisplayControllerConfiguration (DisplayControllerConfigurationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BitsPerPixel INT NULL, Caption VARCHAR(300) NULL, ColorPlanes INT NULL, DeviceEntriesInAColorTable INT NULL, DeviceSpecificPens INT NULL, HorizontalResolution INT NULL, RefreshRate INT NULL, VerticalResolution INT NULL, VideoMode VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblNetworkClient (NetworkClientID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, Name VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblProxy (ProxyID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Proxyportnumber INT NULL, Proxyserver VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblCodecFile (CodecFileID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Archive TINYINT(1) NULL, Caption VARCHAR(500) NULL, Compressed TINYINT(1) NULL, CompressionMethod VARCHAR(100) NULL, Description VARCHAR(300) NULL, Drive VARCHAR(10) NULL, Encrypted TINYINT(1) NULL, EncryptionMethod VARCHAR(100) NULL, Extension VARCHAR(50) NULL, FileName VARCHAR(300) NULL, FileSize BIGINT NULL, FileType VARCHAR(300) NULL, FSName VARCHAR(50) NULL, `Group` VARCHAR(100) NULL, Hidden TINYINT(1) NULL, InstallDate DATETIME NULL, Manufacturer VARCHAR(300) NULL, Status VARCHAR(50) NULL, `System` TINYINT(1) NULL, Version VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblCOMApplication (COMApplicationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDCOMapplication (DCOMApplicationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, AppID VARCHAR(100) NULL, Caption VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblComponentCategory (ComponentCategoryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, categoryID VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
-- [SVC-6] the system enclosure and local users sections' columns the WMI scan selects, and the Lastchanged GetWMI reads (without it the
-- section ended in a null reference)
ALTER TABLE tblSystemEnclosure ADD COLUMN IF NOT EXISTS LockPresent TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS SecurityStatus INT NULL,
  ADD COLUMN IF NOT EXISTS SerialNumber VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS SMBIOSAssetTag VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Version VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
ALTER TABLE tblUsers ADD COLUMN IF NOT EXISTS Accounttype INT NULL, ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
-- the memory modules' section (GetWMIMemory: the columns its query selects, SMBIOSMemoryType into MemoryType) with its own key first (it is
-- compared row by row and DataTableUpdater updates and deletes by the primary key; tblPhysicalMemory had none, 20-web.sql)
ALTER TABLE tblPhysicalMemory ADD COLUMN IF NOT EXISTS PhysicalMemoryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY FIRST, ADD COLUMN IF NOT EXISTS DataWidth INT NULL,
  ADD COLUMN IF NOT EXISTS FormFactor INT NULL, ADD COLUMN IF NOT EXISTS InterleaveDataDepth INT NULL, ADD COLUMN IF NOT EXISTS InterleavePosition INT NULL,
  ADD COLUMN IF NOT EXISTS MemoryType INT NULL, ADD COLUMN IF NOT EXISTS PositionInRow INT NULL, ADD COLUMN IF NOT EXISTS TotalWidth INT NULL,
  ADD COLUMN IF NOT EXISTS Manufacturer VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS PartNumber VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS SerialNumber VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS SKU VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS ConfiguredClockSpeed INT NULL, ADD COLUMN IF NOT EXISTS ConfiguredVoltage INT NULL;
-- the computer system section's other columns (GetWmiComputerSystem stores each property its query selects but the manufacturer; a
-- property without a column ended the section, so WMI never gave the asset its maker and model)
ALTER TABLE tblComputersystem ADD COLUMN IF NOT EXISTS AdminPasswordStatus INT NULL,
  ADD COLUMN IF NOT EXISTS AutomaticResetBootOption TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS AutomaticResetCapability TINYINT(1) NULL,
  ADD COLUMN IF NOT EXISTS BootOptionOnLimit INT NULL, ADD COLUMN IF NOT EXISTS BootoptionOnWatchDog INT NULL,
  ADD COLUMN IF NOT EXISTS BootRomSupported TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS ChassisBootupState INT NULL,
  ADD COLUMN IF NOT EXISTS CurrentTimeZone INT NULL, ADD COLUMN IF NOT EXISTS DaylightInEffect TINYINT(1) NULL,
  ADD COLUMN IF NOT EXISTS EnableDaylightSavingsTime TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS FrontPanelResetStatus INT NULL,
  ADD COLUMN IF NOT EXISTS Infraredsupported TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS KeyboardPasswordStatus INT NULL,
  ADD COLUMN IF NOT EXISTS NetworkServerModeEnabled TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS NumberOfProcessors INT NULL,
  ADD COLUMN IF NOT EXISTS NumberOfLogicalProcessors INT NULL, ADD COLUMN IF NOT EXISTS PauseAfterReset BIGINT NULL,
  ADD COLUMN IF NOT EXISTS PowerOnPasswordStatus INT NULL, ADD COLUMN IF NOT EXISTS Powerstate INT NULL,
  ADD COLUMN IF NOT EXISTS PowerSupplyState INT NULL, ADD COLUMN IF NOT EXISTS ResetCapability INT NULL, ADD COLUMN IF NOT EXISTS ResetCount INT NULL,
  ADD COLUMN IF NOT EXISTS Resetlimit INT NULL, ADD COLUMN IF NOT EXISTS Roles VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS SystemStartupDelay INT NULL, ADD COLUMN IF NOT EXISTS SystemStartupSetting INT NULL,
  ADD COLUMN IF NOT EXISTS ThermalState INT NULL, ADD COLUMN IF NOT EXISTS TotalPhysicalMemory BIGINT NULL,
  ADD COLUMN IF NOT EXISTS Wakeuptype INT NULL;
-- [SVC-6] the Windows core sections on by default (WMI scan: LSNetworkAdapter/GetWMI, SyncServices, SyncQuickFixes, GetWmiGroups,
-- SaveUsersInGroup, GetWmiAutorun, LSDiskPartition; the agent's XML the same): an own key first, AssetID, the columns the rows set, Lastchanged
-- (the database's: DataTableUpdater never inserts it);
-- the shared text of services, updates, groups and autoruns in their uni/lookup tables, by the ids the rows keep (StartID 1 boot, 2 system,
-- 3 auto, 4 manual, 5 disabled, 6 other; StateID 1 stopped, 2 start pending, 3 stop pending, 4 running, 5 continue pending, 6 pause pending,
-- 7 paused, 8 other); InstalledOn is the text GetDateFromFileTime gives (the agent's save reaches it only for a text column)
CREATE TABLE IF NOT EXISTS tblNetworkAdapter (NetworkAdapterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, MACAddress VARCHAR(50) NULL, Manufacturer VARCHAR(300) NULL, Name VARCHAR(300) NULL, NetConnectionID VARCHAR(300) NULL, NetEnabled TINYINT(1) NULL, Speed BIGINT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblservicesuni (ServiceuniqueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, hash VARCHAR(100) NOT NULL, Caption VARCHAR(300) NULL, Name VARCHAR(300) NULL, Pathname VARCHAR(1000) NULL, Startname VARCHAR(300) NULL, KEY (hash));
CREATE TABLE IF NOT EXISTS tblServices (ServiceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Acceptpause TINYINT(1) NULL, Acceptstop TINYINT(1) NULL, Desktopinteract TINYINT(1) NULL, Started TINYINT(1) NULL, StartID INT NULL, StateID INT NULL, ServiceuniqueID INT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblQuickFixEngineeringUni (QFEID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, hash VARCHAR(100) NOT NULL, Description VARCHAR(300) NULL, FixComments VARCHAR(1000) NULL, HotFixID VARCHAR(100) NULL, ServicePackInEffect VARCHAR(100) NULL, KEY (hash));
CREATE TABLE IF NOT EXISTS tblQuickFixEngineeringInstalledBy (installedbyID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, installedby VARCHAR(300) NOT NULL, KEY (installedby));
CREATE TABLE IF NOT EXISTS tblQuickFixEngineering (QuickFixEngineeringID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, QFEID INT NULL, InstalledbyID INT NULL, InstalledOn VARCHAR(50) NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblgroupuni (groupid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, sid VARCHAR(300) NOT NULL, name VARCHAR(300) NOT NULL, KEY (sid));
CREATE TABLE IF NOT EXISTS tblGroups (GroupsID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, GroupID INT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblUsersInGroup (UsersInGroupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Admingroup TINYINT(1) NULL, Groupname VARCHAR(300) NULL, Domainname VARCHAR(300) NULL, Username VARCHAR(300) NULL, Accounttype VARCHAR(50) NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblautorunloc (LocationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Location VARCHAR(1000) NOT NULL);
CREATE TABLE IF NOT EXISTS tblautorununi (AutorunUNI INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Caption VARCHAR(500) NOT NULL, Command VARCHAR(1000) NOT NULL);
CREATE TABLE IF NOT EXISTS tblAutorun (AutorunID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, AutorunUNI INT NULL, LocationID INT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDiskPartition (DiskPartitionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BlockSize BIGINT NULL, Bootable TINYINT(1) NULL, BootPartition TINYINT(1) NULL, DiskIndex INT NULL, `Index` INT NULL, NumberOfBlocks BIGINT NULL, PrimaryPartition TINYINT(1) NULL, Size BIGINT NULL, StartingOffset BIGINT NULL, Type VARCHAR(100) NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
-- [SVC-6] the other Windows sections the scan saves (WMI: GetWMI select lists, shares and boot configuration with their uni tables
-- found by hash; registry: IE ActiveX/extensions/bars/BHOs, mapped drives; MonitorScanner's monitor rows; USB devices under a
-- controller) and the agent's XML path into the same tables: an own key first, AssetID, the columns the code writes, Lastchanged.
-- tblSharePermissions has no AssetID: its rows are read joined with tblShares on ShareID, where AssetID would be ambiguous
CREATE TABLE IF NOT EXISTS tblSharesUni (ShareUniqueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Caption VARCHAR(300) NULL, Name VARCHAR(300) NULL, Path VARCHAR(500) NULL, Type BIGINT NULL, Hash VARCHAR(100) NOT NULL, KEY (Hash));
CREATE TABLE IF NOT EXISTS tblShares (ShareID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, ShareUniqueID INT NOT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblSharePermissions (SharePermissionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ShareID INT NOT NULL, Trustee VARCHAR(300) NULL, ReadAccess TINYINT(1) NULL, WriteAccess TINYINT(1) NULL, FullAccess TINYINT(1) NULL, DenyAccess TINYINT(1) NULL, Lastchanged DATETIME NULL, KEY (ShareID));
CREATE TABLE IF NOT EXISTS tblBootConfigurationUni (BootConfigurationUniID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, BootDirectory VARCHAR(300) NULL, Caption VARCHAR(300) NULL, ConfigurationPath VARCHAR(300) NULL, ScratchDirectory VARCHAR(300) NULL, TempDirectory VARCHAR(300) NULL, Hash VARCHAR(100) NOT NULL, KEY (Hash));
CREATE TABLE IF NOT EXISTS tblBootConfiguration (BootConfigurationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BootConfigurationUniID INT NOT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblmappeddrives (MappedDriveID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Driveletter VARCHAR(10) NULL, Username VARCHAR(300) NULL, RemotePath VARCHAR(500) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIEActiveX (IEActiveXID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Control VARCHAR(300) NULL, Codebase VARCHAR(1000) NULL, INF VARCHAR(500) NULL, OSD VARCHAR(500) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIEExtensions (IEExtensionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Control VARCHAR(300) NULL, Buttontext VARCHAR(300) NULL, CLSID VARCHAR(100) NULL, Exec VARCHAR(500) NULL, Menutext VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIEBars (IEBarID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Control VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIEBHO (IEBHOID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Control VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblTpm (TpmID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, IsActivated_InitialValue TINYINT(1) NULL, IsEnabled_InitialValue TINYINT(1) NULL, IsOwned_InitialValue TINYINT(1) NULL, ManufacturerId BIGINT NULL, ManufacturerIdTxt VARCHAR(100) NULL, ManufacturerVersion VARCHAR(100) NULL, ManufacturerVersionFull20 VARCHAR(100) NULL, ManufacturerVersionInfo VARCHAR(300) NULL, PhysicalPresenceVersionInfo VARCHAR(100) NULL, SpecVersion VARCHAR(100) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblEncryptableVolume (EncryptableVolumeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, DriveLetter VARCHAR(10) NULL, ProtectionStatus INT NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblVolume (VolumeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Automount TINYINT(1) NULL, BlockSize BIGINT NULL, Capacity BIGINT NULL, Compressed TINYINT(1) NULL, DeviceID VARCHAR(300) NULL, DirtyBitSet TINYINT(1) NULL, DriveLetter VARCHAR(10) NULL, DriveType INT NULL, ErrorCleared TINYINT(1) NULL, ErrorDescription VARCHAR(300) NULL, ErrorMethodology VARCHAR(300) NULL, FileSystem VARCHAR(50) NULL, FreeSpace BIGINT NULL, IndexingEnabled TINYINT(1) NULL, Label VARCHAR(300) NULL, Name VARCHAR(500) NULL, PageFilePresent TINYINT(1) NULL, SupportsDiskQuotas TINYINT(1) NULL, SupportsFileBasedCompression TINYINT(1) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblUSBDevices (USBDeviceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, DeviceID VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblMonitor (MonitorID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, MonitorModel VARCHAR(300) NULL, SerialNumber VARCHAR(300) NULL, MonitorManufacturer VARCHAR(300) NULL, PNPDeviceID VARCHAR(500) NULL, ManufacturedDate DATETIME NULL, Lastchanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblWinSAT (WinSATID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, CPUScore DECIMAL(3,1) NULL, D3DScore DECIMAL(3,1) NULL, DiskScore DECIMAL(3,1) NULL, GraphicsScore DECIMAL(3,1) NULL, MemoryScore DECIMAL(3,1) NULL, TimeTaken VARCHAR(100) NULL, WinSATAssessmentState INT NULL, WinSPRLevel DECIMAL(3,1) NULL, Lastchanged DATETIME NULL, KEY (AssetID));
-- asset history: a tracked section's rows added or removed by a rescan (tsysWaittime.Trackchanges; HistoryTracker.WriteTrackerHistory
-- copies the columns the history table shares with the section's, Action 1 added, 2 removed), for the sections the asset's history page
-- shows and those tracked from the start (MEMORY, MEMORYARRAY, QUICKFIX, USERS, USERSINGROUP); the cleanup's DELHIST deletes by Trackercode
CREATE TABLE IF NOT EXISTS tblUsersInGrouphist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Admingroup TINYINT(1) NULL, Groupname VARCHAR(300) NULL, Domainname VARCHAR(300) NULL, Username VARCHAR(300) NULL, Accounttype VARCHAR(50) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblQuickFixEngineeringhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, QFEID INT NULL, InstalledbyID INT NULL, InstalledOn VARCHAR(50) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblAutorunhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, AutorunUNI INT NULL, LocationID INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblGroupsHist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, GroupID INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIDEControllerhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPhysicalMemoryhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, DeviceLocator VARCHAR(100) NULL, Capacity BIGINT NULL, TypeDetail INT NULL, Speed INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPhysicalMemoryArrayhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Location INT NULL, MaxCapacity BIGINT NULL, MemoryDevices INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPROCESSORhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, DeviceID VARCHAR(50) NULL, Caption VARCHAR(300) NULL, Name VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, DataWidth INT NULL, L2CacheSize INT NULL, MaxClockSpeed INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIEActiveXhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Control VARCHAR(300) NULL, Codebase VARCHAR(1000) NULL, INF VARCHAR(500) NULL, OSD VARCHAR(500) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIEExtensionshist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Control VARCHAR(300) NULL, Buttontext VARCHAR(300) NULL, CLSID VARCHAR(100) NULL, Exec VARCHAR(500) NULL, Menutext VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIEBarshist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Control VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblIEBHOhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Control VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblSharesHist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, ShareUniqueID INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblmonitorhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, MonitorModel VARCHAR(300) NULL, SerialNumber VARCHAR(300) NULL, MonitorManufacturer VARCHAR(300) NULL, PNPDeviceID VARCHAR(500) NULL, ManufacturedDate DATETIME NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblUsershist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(150) NULL, Fullname VARCHAR(300) NULL, SID VARCHAR(200) NULL, Status VARCHAR(50) NULL, BuildInAdmin TINYINT(1) NULL, Disabled TINYINT(1) NULL, Lockout TINYINT(1) NULL, PasswordChangeable TINYINT(1) NULL, PasswordExpires TINYINT(1) NULL, PasswordRequired TINYINT(1) NULL, Accounttype INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
-- the other sections' history tables, written once their tracking is switched on (Scanning/Itemwaittime): each table a TsysWaittime section's
-- rows go through the compare into (WMI, registry, push/agent; LINUX, MAC, HYPERV and SHAREPERMISSIONS are never tracked), the section's columns
CREATE TABLE IF NOT EXISTS tblAntivirushist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, DisplayName VARCHAR(300) NULL, onAccessScanningEnabled TINYINT(1) NULL, productUpToDate TINYINT(1) NULL, ProductState INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblBaseBoardhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Manufacturer VARCHAR(300) NULL, Product VARCHAR(300) NULL, SerialNumber VARCHAR(300) NULL, Version VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblBatteryhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, BatteryStatus INT NULL, Chemistry INT NULL, DesignCapacity INT NULL, DeviceID VARCHAR(300) NULL, Name VARCHAR(300) NULL, PowerManagementCapabilities VARCHAR(100) NULL, PowerManagementSupported TINYINT(1) NULL, SmartBatteryVersion VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblBIOShist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, SMBIOSBIOSVersion VARCHAR(300) NULL, SerialNumber VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblBootConfigurationhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BootConfigurationUniID INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblBushist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BusNum INT NULL, BusType INT NULL, DeviceID VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblCDROMDrivehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Drive VARCHAR(10) NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblCodecFilehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Archive TINYINT(1) NULL, Caption VARCHAR(500) NULL, Compressed TINYINT(1) NULL, CompressionMethod VARCHAR(100) NULL, Description VARCHAR(300) NULL, Drive VARCHAR(10) NULL, Encrypted TINYINT(1) NULL, EncryptionMethod VARCHAR(100) NULL, Extension VARCHAR(50) NULL, FileName VARCHAR(300) NULL, FileSize BIGINT NULL, FileType VARCHAR(300) NULL, FSName VARCHAR(50) NULL, `Group` VARCHAR(100) NULL, Hidden TINYINT(1) NULL, InstallDate DATETIME NULL, Manufacturer VARCHAR(300) NULL, Status VARCHAR(50) NULL, `System` TINYINT(1) NULL, Version VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblCOMApplicationhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblComponentCategoryhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, categoryID VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblComputersystemhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Domainrole INT NULL, Model VARCHAR(300) NULL, Partofdomain TINYINT(1) NULL, SystemType VARCHAR(100) NULL, AdminPasswordStatus INT NULL, AutomaticResetBootOption TINYINT(1) NULL, AutomaticResetCapability TINYINT(1) NULL, BootOptionOnLimit INT NULL, BootoptionOnWatchDog INT NULL, BootRomSupported TINYINT(1) NULL, ChassisBootupState INT NULL, CurrentTimeZone INT NULL, DaylightInEffect TINYINT(1) NULL, EnableDaylightSavingsTime TINYINT(1) NULL, FrontPanelResetStatus INT NULL, Infraredsupported TINYINT(1) NULL, KeyboardPasswordStatus INT NULL, NetworkServerModeEnabled TINYINT(1) NULL, NumberOfProcessors INT NULL, NumberOfLogicalProcessors INT NULL, PauseAfterReset BIGINT NULL, PowerOnPasswordStatus INT NULL, Powerstate INT NULL, PowerSupplyState INT NULL, ResetCapability INT NULL, ResetCount INT NULL, Resetlimit INT NULL, Roles VARCHAR(500) NULL, SystemStartupDelay INT NULL, SystemStartupSetting INT NULL, ThermalState INT NULL, TotalPhysicalMemory BIGINT NULL, Wakeuptype INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblComputerSystemProducthist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, UUID VARCHAR(100) NULL, Name VARCHAR(300) NULL, Vendor VARCHAR(300) NULL, Version VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDCOMApplicationhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, AppID VARCHAR(100) NULL, Caption VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDesktophist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BorderWidth INT NULL, CoolSwitch TINYINT(1) NULL, CursorBlinkRate INT NULL, DragFullWindows TINYINT(1) NULL, GridGranularity INT NULL, IconSpacing INT NULL, IconTitleFaceName VARCHAR(300) NULL, IconTitleSize INT NULL, IconTitleWrap TINYINT(1) NULL, Name VARCHAR(300) NULL, Pattern VARCHAR(300) NULL, ScreenSaverActive TINYINT(1) NULL, ScreenSaverExecutable VARCHAR(300) NULL, ScreenSaverSecure TINYINT(1) NULL, ScreenSaverTimeout INT NULL, Wallpaper VARCHAR(500) NULL, WallpaperStretched TINYINT(1) NULL, WallpaperTiled TINYINT(1) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDesktopMonitorhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, Caption VARCHAR(300) NULL, DeviceID VARCHAR(100) NULL, MonitorManufacturer VARCHAR(300) NULL, PixelsPerXLogicalInch INT NULL, PixelsPerYLogicalInch INT NULL, ScreenHeight INT NULL, ScreenWidth INT NULL, PNPDeviceID VARCHAR(500) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDiskdriveshist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(50) NULL, Volumename VARCHAR(300) NULL, Description VARCHAR(300) NULL, DriveType INT NULL, FileSystem VARCHAR(50) NULL, Size BIGINT NULL, Freespace BIGINT NULL, Volumeserialnumber VARCHAR(50) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDiskPartitionhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BlockSize BIGINT NULL, Bootable TINYINT(1) NULL, BootPartition TINYINT(1) NULL, DiskIndex INT NULL, `Index` INT NULL, NumberOfBlocks BIGINT NULL, PrimaryPartition TINYINT(1) NULL, Size BIGINT NULL, StartingOffset BIGINT NULL, Type VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDisplayConfigurationhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BitsPerPel INT NULL, Caption VARCHAR(300) NULL, DisplayFlags INT NULL, DisplayFrequency INT NULL, DriverVersion VARCHAR(100) NULL, LogPixels INT NULL, PelsHeight INT NULL, PelsWidth INT NULL, SpecificationVersion VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDisplayControllerConfigurationhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, BitsPerPixel INT NULL, Caption VARCHAR(300) NULL, ColorPlanes INT NULL, DeviceEntriesInAColorTable INT NULL, DeviceSpecificPens INT NULL, HorizontalResolution INT NULL, RefreshRate INT NULL, VerticalResolution INT NULL, VideoMode VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblEncryptableVolumehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, DriveLetter VARCHAR(10) NULL, ProtectionStatus INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblEnvironmenthist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(500) NULL, Name VARCHAR(300) NULL, SystemVariable TINYINT(1) NULL, UserName VARCHAR(300) NULL, VariableValue VARCHAR(4000) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblFeaturehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, featuniid INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblFileVersionshist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, FilePathfull VARCHAR(500) NULL, Found TINYINT(1) NULL, FileVersion VARCHAR(100) NULL, CompanyName VARCHAR(300) NULL, Filesize DECIMAL(18,0) NULL, CreationDate DATETIME NULL, LastAccessed DATETIME NULL, LastModified DATETIME NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblFloppyhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, bytespersector INT NULL, InterfaceType VARCHAR(100) NULL, Manufacturer VARCHAR(300) NULL, Model VARCHAR(300) NULL, Name VARCHAR(300) NULL, Partitions INT NULL, Sectorspertrack INT NULL, Size BIGINT NULL, Status VARCHAR(50) NULL, Totalcylinders BIGINT NULL, Totalheads INT NULL, Totalsectors BIGINT NULL, Totaltracks BIGINT NULL, TracksperCylinder INT NULL, FirmwareRevision VARCHAR(100) NULL, SerialNumber VARCHAR(300) NULL, `Index` INT NULL, BusType VARCHAR(50) NULL, AdapterSerialNumber VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblInfraredDevicehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, Caption VARCHAR(300) NULL, ConfigManagerErrorCode INT NULL, ConfigManagerUserConfig TINYINT(1) NULL, DeviceID VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblKeyboardhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Layout VARCHAR(20) NULL, Description VARCHAR(300) NULL, ConfigManagerErrorCode INT NULL, ConfigManagerUserConfig TINYINT(1) NULL, NumberOfFunctionKeys INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblmappeddriveshist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Driveletter VARCHAR(10) NULL, Username VARCHAR(300) NULL, RemotePath VARCHAR(500) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblNetworkhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, `Index` INT NULL, Databasepath VARCHAR(300) NULL, DefaultIPGateway VARCHAR(500) NULL, Description VARCHAR(300) NULL, DHCPenabled BIT(1) NULL, DHCPserver VARCHAR(100) NULL, DNSDomain VARCHAR(300) NULL, DNSDomainSuffixSearchOrder VARCHAR(1000) NULL, DNSEnabledForWinsResolution BIT(1) NULL, DNSHostname VARCHAR(300) NULL, DNSServerSearchOrder VARCHAR(500) NULL, DomainDNSRegistrationEnabled BIT(1) NULL, FullDNSRegistrationEnabled BIT(1) NULL, GatewayCostMetric VARCHAR(100) NULL, IPAddress VARCHAR(500) NULL, IPConnectionMetric INT NULL, IPEnabled BIT(1) NULL, IPFiltersecurityEnabled BIT(1) NULL, IPPortSecurityEnabled BIT(1) NULL, IPSecPermitIPProtocols VARCHAR(300) NULL, IPSecPermitTCPPorts VARCHAR(300) NULL, IPSubnet VARCHAR(500) NULL, MACaddress VARCHAR(50) NULL, ServiceName VARCHAR(300) NULL, TcpipNetbiosOptions INT NULL, WINSEnableLMHostsLookup BIT(1) NULL, WINSPrimaryserver VARCHAR(100) NULL, WINSScopeID VARCHAR(300) NULL, WINSSecondaryserver VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblNetworkAdapterhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, MACAddress VARCHAR(50) NULL, Manufacturer VARCHAR(300) NULL, Name VARCHAR(300) NULL, NetConnectionID VARCHAR(300) NULL, NetEnabled TINYINT(1) NULL, Speed BIGINT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblNetworkClienthist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, Name VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblOnBoardDevicehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Description VARCHAR(300) NULL, DeviceType INT NULL, Enabled TINYINT(1) NULL, Tag VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblOperatingsystemhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Version VARCHAR(100) NULL, ServicePackMajorVersion INT NULL, WindowsDirectory VARCHAR(300) NULL, RegisteredUser VARCHAR(300) NULL, Organization VARCHAR(300) NULL, SerialNumber VARCHAR(100) NULL, InstallDate DATETIME NULL, OtherTypeDescription VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblOSRecoveryConfigurationhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, AutoReboot TINYINT(1) NULL, DebugFilePath VARCHAR(300) NULL, DebugInfoType INT NULL, KernelDumpOnly TINYINT(1) NULL, MiniDumpDirectory VARCHAR(300) NULL, OverwriteExistingDebugFile TINYINT(1) NULL, SendAdminAlert TINYINT(1) NULL, WriteDebugInfo TINYINT(1) NULL, WriteToSystemLog TINYINT(1) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPageFilehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Archive TINYINT(1) NULL, Caption VARCHAR(300) NULL, CreationDate DATETIME NULL, FileSize BIGINT NULL, Hidden TINYINT(1) NULL, InitialSize INT NULL, InstallDate DATETIME NULL, MaximumSize INT NULL, Path VARCHAR(300) NULL, Readable TINYINT(1) NULL, `System` TINYINT(1) NULL, Writeable TINYINT(1) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblParallelPorthist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, ConfigManagerErrorCode INT NULL, ConfigManagerUserConfig TINYINT(1) NULL, OSAutoDiscovered TINYINT(1) NULL, PowerManagementSupported TINYINT(1) NULL, ProtocolSupported INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPCMCIAControllerhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, ConfigManagerErrorCode INT NULL, ConfigManagerUserConfig TINYINT(1) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPointingDevicehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, DeviceInterface INT NULL, DoubleSpeedThreshold INT NULL, Handedness INT NULL, Manufacturer VARCHAR(300) NULL, NumberOfButtons INT NULL, PointingType INT NULL, QuadSpeedThreshold INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPortableBatteryhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, CapacityMultiplier INT NULL, Chemistry INT NULL, DesignCapacity INT NULL, DesignVoltage BIGINT NULL, DeviceID VARCHAR(300) NULL, Location VARCHAR(300) NULL, ManufactureDate DATETIME NULL, Manufacturer VARCHAR(300) NULL, MaxBatteryError INT NULL, Name VARCHAR(300) NULL, SmartBatteryVersion VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPortConnectorhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, ConnectorType VARCHAR(100) NULL, ExternalReferenceDesignator VARCHAR(300) NULL, InternalReferenceDesignator VARCHAR(300) NULL, PortType INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPOTSModemhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, AttachedTo VARCHAR(100) NULL, Caption VARCHAR(300) NULL, CountrySelected VARCHAR(100) NULL, DeviceType VARCHAR(100) NULL, MaxBaudRateToPhone INT NULL, MaxBaudRateToSerialPort INT NULL, ProviderName VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblPrintershist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Capabilitydescriptions VARCHAR(500) NULL, Caption VARCHAR(300) NULL, Comment VARCHAR(500) NULL, EnableBIDI TINYINT(1) NULL, Horizontalresolution INT NULL, `Local` TINYINT(1) NULL, Location VARCHAR(300) NULL, Network TINYINT(1) NULL, Portname VARCHAR(300) NULL, Printjobdatatype VARCHAR(100) NULL, Printprocessor VARCHAR(100) NULL, Sharename VARCHAR(300) NULL, Status VARCHAR(50) NULL, verticalresolution INT NULL, DeviceId VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblProcesseshist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, ExecutablePath VARCHAR(500) NULL, Threadcount INT NULL, Priority INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblProxyhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Proxyportnumber INT NULL, Proxyserver VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblRegistryhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Regkey VARCHAR(800) NULL, Valuename VARCHAR(300) NULL, Value VARCHAR(1000) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblScsicontrollerhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblSerialnumberhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Product VARCHAR(400) NULL, ProductID VARCHAR(100) NULL, ProductKey VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblSerialPorthist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, `Binary` TINYINT(1) NULL, DeviceID VARCHAR(100) NULL, MaxBaudRate INT NULL, MaximumInputBufferSize INT NULL, MaximumOutputBufferSize INT NULL, OSAutoDiscovered TINYINT(1) NULL, ProviderType VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblServiceshist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Acceptpause TINYINT(1) NULL, Acceptstop TINYINT(1) NULL, Desktopinteract TINYINT(1) NULL, Started TINYINT(1) NULL, StartID INT NULL, StateID INT NULL, ServiceuniqueID INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblSoundDevicehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblSystemEnclosurehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, ChassisTypes INT NULL, Manufacturer VARCHAR(300) NULL, LockPresent TINYINT(1) NULL, SecurityStatus INT NULL, SerialNumber VARCHAR(300) NULL, SMBIOSAssetTag VARCHAR(300) NULL, Version VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblTapeDrivehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Availability INT NULL, Capabilities VARCHAR(300) NULL, Caption VARCHAR(300) NULL, Compression INT NULL, DefaultBlockSize BIGINT NULL, DeviceID VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, MaxBlockSize BIGINT NULL, MaxMediaSize BIGINT NULL, MaxPartitionCount INT NULL, MediaType VARCHAR(100) NULL, MinBlockSize BIGINT NULL, NeedsCleaning TINYINT(1) NULL, NumberOfMediaSupported INT NULL, Padding INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblTpmhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, IsActivated_InitialValue TINYINT(1) NULL, IsEnabled_InitialValue TINYINT(1) NULL, IsOwned_InitialValue TINYINT(1) NULL, ManufacturerId BIGINT NULL, ManufacturerIdTxt VARCHAR(100) NULL, ManufacturerVersion VARCHAR(100) NULL, ManufacturerVersionFull20 VARCHAR(100) NULL, ManufacturerVersionInfo VARCHAR(300) NULL, PhysicalPresenceVersionInfo VARCHAR(100) NULL, SpecVersion VARCHAR(100) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblUptimehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, EventTime DATETIME NULL, EventType INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblUSBControllerhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, ProtocolSupported INT NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblUSBDeviceshist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, DeviceID VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblVideoControllerhist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, AdapterRAM BIGINT NULL, DriverVersion VARCHAR(100) NULL, AdapterCompatibility VARCHAR(300) NULL, VideoModeDescription VARCHAR(300) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblVolumehist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Automount TINYINT(1) NULL, BlockSize BIGINT NULL, Capacity BIGINT NULL, Compressed TINYINT(1) NULL, DeviceID VARCHAR(300) NULL, DirtyBitSet TINYINT(1) NULL, DriveLetter VARCHAR(10) NULL, DriveType INT NULL, ErrorCleared TINYINT(1) NULL, ErrorDescription VARCHAR(300) NULL, ErrorMethodology VARCHAR(300) NULL, FileSystem VARCHAR(50) NULL, FreeSpace BIGINT NULL, IndexingEnabled TINYINT(1) NULL, Label VARCHAR(300) NULL, Name VARCHAR(500) NULL, PageFilePresent TINYINT(1) NULL, SupportsDiskQuotas TINYINT(1) NULL, SupportsFileBasedCompression TINYINT(1) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblWinSAThist (Trackercode INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, CPUScore DECIMAL(3,1) NULL, D3DScore DECIMAL(3,1) NULL, DiskScore DECIMAL(3,1) NULL, GraphicsScore DECIMAL(3,1) NULL, MemoryScore DECIMAL(3,1) NULL, TimeTaken VARCHAR(100) NULL, WinSATAssessmentState INT NULL, WinSPRLevel DECIMAL(3,1) NULL, Action INT NOT NULL, Lastchanged DATETIME NULL DEFAULT CURRENT_TIMESTAMP, KEY (AssetID));

-- the database's cascades from tblAssets (the product's SQL Server deletes an asset's child rows with it; the deletes of the
-- asset, CleanupService.DeleteAssetList and the scan's merges, name only the rows they treat first): every table whose rows
-- are one asset's by its AssetID (relations by either end). Left out, as the code keeps them past the asset: the agents
-- (tblEchoAssets, listed without their asset), SCCM rows (the cleanup's retain pass takes those without an asset), Entra ID
-- devices and Azure resource groups a VM still names (the cleanup removes them itself or leaves them), the recognition data
-- (tblDeviceFingerPrint, tblIomtDevice: aged out by their own dates), tsysassetforest (the licence count), the vCenters and
-- ESXi hosts (tblVmwareVcenters, tblVmwareInfo: the cleanup deletes each with the data centers, datastores … under it, which
-- carry no AssetID; their row alone gone, a rescan of the server adds its data center again); and the references to other
-- assets (tblAssets' host/pool/location ids, tblHyperVGuest.GuestAssetId, tblExchangeActiveSyncDevice.DeviceAssetID)
DELIMITER $$
CREATE TRIGGER IF NOT EXISTS tblAssets_delete AFTER DELETE ON tblAssets FOR EACH ROW
BEGIN
  DELETE FROM htblticketasset WHERE assetid = OLD.AssetID; DELETE FROM tblADComputers WHERE AssetID = OLD.AssetID;
  DELETE FROM tblAirWatchDevice WHERE AssetId = OLD.AssetID; DELETE FROM tblAixVitalProductData WHERE AssetId = OLD.AssetID;
  DELETE FROM tblAntivirus WHERE AssetID = OLD.AssetID; DELETE FROM tblAntivirushist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblAssetChangeLog WHERE AssetId = OLD.AssetID; DELETE FROM tblAssetComments WHERE AssetID = OLD.AssetID;
  DELETE FROM tblAssetCustom WHERE AssetID = OLD.AssetID; DELETE FROM tblAssetDocs WHERE AssetID = OLD.AssetID;
  DELETE FROM tblAssetGroupLink WHERE AssetID = OLD.AssetID; DELETE FROM tblAssetMacAddress WHERE AssetID = OLD.AssetID;
  DELETE FROM tblAssetRelations WHERE ChildAssetID = OLD.AssetID OR ParentAssetID = OLD.AssetID;
  DELETE FROM tblAssetUserRelations WHERE AssetID = OLD.AssetID; DELETE FROM tblAutorun WHERE AssetID = OLD.AssetID;
  DELETE FROM tblAutorunhist WHERE AssetID = OLD.AssetID; DELETE FROM tblAWSContainer WHERE AssetId = OLD.AssetID;
  DELETE FROM tblAWSInstance WHERE AssetId = OLD.AssetID; DELETE FROM tblAzureVirtualMachine WHERE AssetId = OLD.AssetID;
  DELETE FROM tblBaseboard WHERE AssetID = OLD.AssetID; DELETE FROM tblBaseBoardhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblBattery WHERE AssetID = OLD.AssetID; DELETE FROM tblBatteryhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblBIOS WHERE AssetID = OLD.AssetID; DELETE FROM tblBIOShist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblBitLockerRecoveryKeys WHERE AssetID = OLD.AssetID; DELETE FROM tblBootConfiguration WHERE AssetID = OLD.AssetID;
  DELETE FROM tblBootConfigurationhist WHERE AssetID = OLD.AssetID; DELETE FROM tblbus WHERE AssetID = OLD.AssetID;
  DELETE FROM tblBushist WHERE AssetID = OLD.AssetID; DELETE FROM tblCDROMdrive WHERE AssetID = OLD.AssetID;
  DELETE FROM tblCDROMDrivehist WHERE AssetID = OLD.AssetID; DELETE FROM tblCertificate WHERE AssetID = OLD.AssetID;
  DELETE FROM tblChromeOs WHERE AssetID = OLD.AssetID; DELETE FROM tblCitrixGuest WHERE AssetId = OLD.AssetID;
  DELETE FROM tblCitrixHost WHERE AssetId = OLD.AssetID; DELETE FROM tblCitrixPool WHERE AssetId = OLD.AssetID;
  DELETE FROM tblCodecFile WHERE AssetID = OLD.AssetID; DELETE FROM tblCodecFilehist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblCOMApplication WHERE AssetID = OLD.AssetID; DELETE FROM tblCOMApplicationhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblComponentCategory WHERE AssetID = OLD.AssetID; DELETE FROM tblComponentCategoryhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblComputersystem WHERE AssetID = OLD.AssetID; DELETE FROM tblComputersystemhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblComputerSystemProduct WHERE AssetID = OLD.AssetID; DELETE FROM tblComputerSystemProducthist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblCPlogoninfo WHERE AssetID = OLD.AssetID; DELETE FROM tblCustDevPrinter WHERE AssetID = OLD.AssetID;
  DELETE FROM tblDCOMapplication WHERE AssetID = OLD.AssetID; DELETE FROM tblDCOMApplicationhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblDesktop WHERE AssetID = OLD.AssetID; DELETE FROM tblDesktophist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblDesktopMonitor WHERE AssetID = OLD.AssetID; DELETE FROM tblDesktopMonitorhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblDiskdrives WHERE AssetID = OLD.AssetID; DELETE FROM tblDiskdriveshist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblDiskPartition WHERE AssetID = OLD.AssetID; DELETE FROM tblDiskPartitionhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblDisplayConfiguration WHERE AssetID = OLD.AssetID; DELETE FROM tblDisplayConfigurationhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblDisplayControllerConfiguration WHERE AssetID = OLD.AssetID;
  DELETE FROM tblDisplayControllerConfigurationhist WHERE AssetID = OLD.AssetID; DELETE FROM tblDotNet WHERE AssetID = OLD.AssetID;
  DELETE FROM tblEncryptableVolume WHERE AssetID = OLD.AssetID; DELETE FROM tblEncryptableVolumehist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblEnvironment WHERE AssetID = OLD.AssetID; DELETE FROM tblEnvironmenthist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblerrors WHERE AssetID = OLD.AssetID; DELETE FROM tblExchangeActiveSyncDevice WHERE AssetID = OLD.AssetID;
  DELETE FROM tblExchangeMailbox WHERE AssetID = OLD.AssetID; DELETE FROM tblExchangeServer WHERE AssetID = OLD.AssetID;
  DELETE FROM tblFeature WHERE AssetID = OLD.AssetID; DELETE FROM tblFeaturehist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblFileVersions WHERE AssetID = OLD.AssetID; DELETE FROM tblFileVersionshist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblFirewallRule WHERE AssetID = OLD.AssetID; DELETE FROM tblFloppy WHERE AssetID = OLD.AssetID;
  DELETE FROM tblFloppyhist WHERE AssetID = OLD.AssetID; DELETE FROM tblGroups WHERE AssetID = OLD.AssetID;
  DELETE FROM tblGroupsHist WHERE AssetID = OLD.AssetID; DELETE FROM tblHyperVGuest WHERE AssetID = OLD.AssetID;
  DELETE FROM tblIDEController WHERE AssetID = OLD.AssetID; DELETE FROM tblIDEControllerhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblIEActiveX WHERE AssetID = OLD.AssetID; DELETE FROM tblIEActiveXhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblIEBars WHERE AssetID = OLD.AssetID; DELETE FROM tblIEBarshist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblIEBHO WHERE AssetID = OLD.AssetID; DELETE FROM tblIEBHOhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblIEExtensions WHERE AssetID = OLD.AssetID; DELETE FROM tblIEExtensionshist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblIndirectScan WHERE AssetId = OLD.AssetID; DELETE FROM tblInfraredDevice WHERE AssetID = OLD.AssetID;
  DELETE FROM tblInfraredDevicehist WHERE AssetID = OLD.AssetID; DELETE FROM tblIntuneDevice WHERE AssetId = OLD.AssetID;
  DELETE FROM tblIomtScannedBy WHERE AssetId = OLD.AssetID; DELETE FROM tblITScannedBy WHERE AssetId = OLD.AssetID;
  DELETE FROM tblKeyboard WHERE AssetID = OLD.AssetID; DELETE FROM tblKeyboardhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblLinuxBaseBoard WHERE AssetID = OLD.AssetID; DELETE FROM tblLinuxBios WHERE AssetID = OLD.AssetID;
  DELETE FROM tblLinuxEnclosure WHERE AssetID = OLD.AssetID; DELETE FROM tblLinuxGraphicsCards WHERE AssetID = OLD.AssetID;
  DELETE FROM tblLinuxHardDisks WHERE AssetID = OLD.AssetID; DELETE FROM tblLinuxMemoryController WHERE AssetID = OLD.AssetID;
  DELETE FROM tblLinuxMemoryDevices WHERE AssetID = OLD.AssetID; DELETE FROM tblLinuxMemoryModules WHERE AssetID = OLD.AssetID;
  DELETE FROM tblLinuxNetworkDetection WHERE AssetID = OLD.AssetID; DELETE FROM tblLinuxOpticalDrives WHERE AssetID = OLD.AssetID;
  DELETE FROM tblLinuxPciCards WHERE AssetID = OLD.AssetID; DELETE FROM tblLinuxProcessors WHERE AssetID = OLD.AssetID;
  DELETE FROM tblLinuxSoftware WHERE AssetID = OLD.AssetID; DELETE FROM tblLinuxSoundCards WHERE AssetID = OLD.AssetID;
  DELETE FROM tblLinuxSystem WHERE AssetID = OLD.AssetID; DELETE FROM tblLinuxUser WHERE AssetId = OLD.AssetID;
  DELETE FROM tblLinuxVolumes WHERE AssetID = OLD.AssetID; DELETE FROM tblMacApplications WHERE AssetID = OLD.AssetID;
  DELETE FROM tblMacDiscBurning WHERE AssetID = OLD.AssetID; DELETE FROM tblMacDisplays WHERE AssetID = OLD.AssetID;
  DELETE FROM tblMacFirewall WHERE AssetId = OLD.AssetID; DELETE FROM tblMacFireWires WHERE AssetID = OLD.AssetID;
  DELETE FROM tblMacHwOverview WHERE AssetID = OLD.AssetID; DELETE FROM tblMacMemory WHERE AssetID = OLD.AssetID;
  DELETE FROM tblMacModems WHERE AssetID = OLD.AssetID; DELETE FROM tblMacNetwork WHERE AssetID = OLD.AssetID;
  DELETE FROM tblMacNetworkVolumes WHERE AssetID = OLD.AssetID; DELETE FROM tblMacOSInfo WHERE AssetID = OLD.AssetID;
  DELETE FROM tblMacPartitions WHERE AssetID = OLD.AssetID; DELETE FROM tblMacUserLogon WHERE AssetId = OLD.AssetID;
  DELETE FROM tblmappeddrives WHERE AssetID = OLD.AssetID; DELETE FROM tblmappeddriveshist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblMonitor WHERE AssetID = OLD.AssetID; DELETE FROM tblmonitorhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblNetwork WHERE AssetID = OLD.AssetID; DELETE FROM tblNetworkAdapter WHERE AssetID = OLD.AssetID;
  DELETE FROM tblNetworkAdapterhist WHERE AssetID = OLD.AssetID; DELETE FROM tblNetworkClient WHERE AssetID = OLD.AssetID;
  DELETE FROM tblNetworkClienthist WHERE AssetID = OLD.AssetID; DELETE FROM tblNetworkhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblNtlog WHERE AssetID = OLD.AssetID; DELETE FROM tblOIDData WHERE AssetID = OLD.AssetID;
  DELETE FROM tblOnBoardDevice WHERE AssetID = OLD.AssetID; DELETE FROM tblOnBoardDevicehist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblOperatingsystem WHERE AssetID = OLD.AssetID; DELETE FROM tblOperatingsystemhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblOSRecoveryConfiguration WHERE AssetID = OLD.AssetID; DELETE FROM tblOSRecoveryConfigurationhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblOTModule WHERE AssetId = OLD.AssetID; DELETE FROM tblOTScannedBy WHERE AssetId = OLD.AssetID;
  DELETE FROM tblPageFile WHERE AssetID = OLD.AssetID; DELETE FROM tblPageFilehist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblParallelPort WHERE AssetID = OLD.AssetID; DELETE FROM tblParallelPorthist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPCMCIAController WHERE AssetID = OLD.AssetID; DELETE FROM tblPCMCIAControllerhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPerformanceCountersScan WHERE AssetId = OLD.AssetID; DELETE FROM tblPhysicalMemory WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPhysicalMemoryArray WHERE AssetID = OLD.AssetID; DELETE FROM tblPhysicalMemoryArrayhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPhysicalMemoryhist WHERE AssetID = OLD.AssetID; DELETE FROM tblPnpSignedDriver WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPointingDevice WHERE AssetID = OLD.AssetID; DELETE FROM tblPointingDevicehist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPortableBattery WHERE AssetID = OLD.AssetID; DELETE FROM tblPortableBatteryhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPortConnector WHERE AssetID = OLD.AssetID; DELETE FROM tblPortConnectorhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPOTSModem WHERE AssetID = OLD.AssetID; DELETE FROM tblPOTSModemhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPrinterDriver WHERE AssetID = OLD.AssetID; DELETE FROM tblPrinterDriverDevice WHERE AssetID = OLD.AssetID;
  DELETE FROM tblPrinters WHERE AssetID = OLD.AssetID; DELETE FROM tblPrintershist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblProcesses WHERE AssetID = OLD.AssetID; DELETE FROM tblProcesseshist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblProcessor WHERE AssetID = OLD.AssetID; DELETE FROM tblPROCESSORhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblProxy WHERE AssetID = OLD.AssetID; DELETE FROM tblProxyhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblQuickFixEngineering WHERE AssetID = OLD.AssetID; DELETE FROM tblQuickFixEngineeringhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblRegistry WHERE AssetID = OLD.AssetID; DELETE FROM tblRegistryhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblReliabilityRecord WHERE AssetId = OLD.AssetID; DELETE FROM tblScanHistory WHERE AssetId = OLD.AssetID;
  DELETE FROM tblSccmServer WHERE AssetId = OLD.AssetID; DELETE FROM tblSCSIController WHERE AssetID = OLD.AssetID;
  DELETE FROM tblScsicontrollerhist WHERE AssetID = OLD.AssetID; DELETE FROM tblSerialnumber WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSerialnumberhist WHERE AssetID = OLD.AssetID; DELETE FROM tblSerialPort WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSerialPorthist WHERE AssetID = OLD.AssetID; DELETE FROM tblServices WHERE AssetID = OLD.AssetID;
  DELETE FROM tblServiceshist WHERE AssetID = OLD.AssetID; DELETE FROM tblShares WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSharesHist WHERE AssetID = OLD.AssetID; DELETE FROM tblSNMPArp WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSNMPAssetMac WHERE AssetID = OLD.AssetID; DELETE FROM tblSNMPCiscoAP WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSNMPCiscoWirelessClient WHERE AssetID = OLD.AssetID; DELETE FROM tblSNMPInfo WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSoftware WHERE AssetID = OLD.AssetID; DELETE FROM tblSoftwareHist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSoundDevice WHERE AssetID = OLD.AssetID; DELETE FROM tblSoundDevicehist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSqlServers WHERE AssetID = OLD.AssetID; DELETE FROM tblSystemDriver WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSystemDriverPnpEntity WHERE AssetID = OLD.AssetID; DELETE FROM tblSystemEnclosure WHERE AssetID = OLD.AssetID;
  DELETE FROM tblSystemEnclosurehist WHERE AssetID = OLD.AssetID; DELETE FROM tblTapeDrive WHERE AssetID = OLD.AssetID;
  DELETE FROM tblTapeDrivehist WHERE AssetID = OLD.AssetID; DELETE FROM tblTpm WHERE AssetID = OLD.AssetID;
  DELETE FROM tblTpmhist WHERE AssetID = OLD.AssetID; DELETE FROM tblUps WHERE AssetID = OLD.AssetID;
  DELETE FROM tblUptime WHERE AssetId = OLD.AssetID; DELETE FROM tblUptimehist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblUSBController WHERE AssetID = OLD.AssetID; DELETE FROM tblUSBControllerhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblUSBDevices WHERE AssetID = OLD.AssetID; DELETE FROM tblUSBDeviceshist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblUsers WHERE AssetID = OLD.AssetID; DELETE FROM tblUsershist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblUsersInGroup WHERE AssetID = OLD.AssetID; DELETE FROM tblUsersInGrouphist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblVideoController WHERE AssetID = OLD.AssetID; DELETE FROM tblVideoControllerhist WHERE AssetID = OLD.AssetID;
  DELETE FROM tblVmwareGuest WHERE AssetID = OLD.AssetID; DELETE FROM tblVolume WHERE AssetID = OLD.AssetID;
  DELETE FROM tblVolumehist WHERE AssetID = OLD.AssetID; DELETE FROM tblVproAMT WHERE AssetID = OLD.AssetID;
  DELETE FROM tblWarranty WHERE AssetId = OLD.AssetID; DELETE FROM tblWindowsClusterNode WHERE AssetId = OLD.AssetID;
  DELETE FROM tblWinSAT WHERE AssetID = OLD.AssetID; DELETE FROM tblWinSAThist WHERE AssetID = OLD.AssetID;
  DELETE FROM tsysLastscan WHERE AssetID = OLD.AssetID; DELETE FROM tsysPackageLogs WHERE AssetID = OLD.AssetID;
  DELETE FROM tsysPackageScheduleAssets WHERE AssetID = OLD.AssetID; DELETE FROM tsysPerformanceCounterTargetAssets WHERE AssetID = OLD.AssetID;
  DELETE FROM tsysRecognitionQueue WHERE AssetID = OLD.AssetID; DELETE FROM TsysWarrantyQueue WHERE AssetId = OLD.AssetID;
END$$
DELIMITER ;
