-- Web console (src/WebConsole, src/LS): the tables its pages and LS read and write, with the columns they name,
-- and the rows a fresh install holds: the default login layout, the built-in admin user, helpdesk settings, one global dashboard tab.
-- A scanning server registers itself in tsysASServers; until one has, the console shows UpgradeInProgress.aspx.
-- TsysConfig and tsysASServers are made in 50-update.sql (the console's columns and config row are there too).

CREATE TABLE IF NOT EXISTS TsysCustomLayout (
  showloginheader TINYINT(1) NOT NULL DEFAULT 0,
  loginheaderheight INT NOT NULL DEFAULT 50,
  loginheadercolor VARCHAR(50) NOT NULL DEFAULT '#ffffff',
  loginheaderimg VARCHAR(255) NOT NULL DEFAULT '',
  loginlogo VARCHAR(255) NOT NULL DEFAULT '',
  showloginmessage TINYINT(1) NOT NULL DEFAULT 0,
  loginmessage VARCHAR(4000) NOT NULL DEFAULT '',
  loginmessagecolor VARCHAR(50) NOT NULL DEFAULT '#000000',
  loginmessageposition INT NOT NULL DEFAULT 0,
  showloginfooter TINYINT(1) NOT NULL DEFAULT 0,
  loginfooterheight INT NOT NULL DEFAULT 30,
  loginfootercolor VARCHAR(50) NOT NULL DEFAULT '#ffffff',
  loginfooterimg VARCHAR(255) NOT NULL DEFAULT '',
  loginfootertext VARCHAR(4000) NOT NULL DEFAULT '',
  loginfootertextcolor VARCHAR(50) NOT NULL DEFAULT '#000000'
);
INSERT INTO TsysCustomLayout (showloginheader) SELECT 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM TsysCustomLayout);

CREATE TABLE IF NOT EXISTS htblusers (
  userid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  username VARCHAR(255) NOT NULL,
  userdomain VARCHAR(255) NOT NULL,
  roleid INT NULL,
  darkmode TINYINT(1) NOT NULL DEFAULT 0,
  language INT NOT NULL DEFAULT 0,
  dateformat VARCHAR(50) NULL,
  picturechanged DATETIME NULL,
  firstdayofweek INT NULL, sortascending TINYINT(1) NOT NULL DEFAULT 0, ticketssort VARCHAR(10) NULL, nomailasuser TINYINT(1) NOT NULL DEFAULT 0,
  name VARCHAR(300) NULL, email VARCHAR(300) NULL, telephone VARCHAR(100) NULL, mobile VARCHAR(100) NULL, fax VARCHAR(100) NULL, department VARCHAR(300) NULL,
  company VARCHAR(300) NULL, address VARCHAR(1000) NULL, info VARCHAR(4000) NULL, description VARCHAR(4000) NULL, picture VARCHAR(300) NULL,
  UNIQUE KEY (userdomain, username)
);
INSERT IGNORE INTO htblusers (userdomain, username) VALUES ('..', 'Unauthenticated');

CREATE TABLE IF NOT EXISTS htblagents (
  userid INT NOT NULL PRIMARY KEY,
  active TINYINT(1) NOT NULL DEFAULT 1,
  emailoncreation TINYINT(1) NOT NULL DEFAULT 0, emailonassigned TINYINT(1) NOT NULL DEFAULT 0, emailonstatechange TINYINT(1) NOT NULL DEFAULT 0,
  emailonteamchange TINYINT(1) NOT NULL DEFAULT 0, emailonmyupdate TINYINT(1) NOT NULL DEFAULT 0, emailonagentupdate TINYINT(1) NOT NULL DEFAULT 0,
  emailonclientupdate TINYINT(1) NOT NULL DEFAULT 0, shortcuts TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS tsysroles (
  roleid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS tsysrolepermissions (
  roleid INT NOT NULL,
  permissionid INT NOT NULL,
  PRIMARY KEY (roleid, permissionid)
);

CREATE TABLE IF NOT EXISTS tsysTranslations (
  Language INT NOT NULL,
  TextKey VARCHAR(255) NOT NULL,
  Translation VARCHAR(4000) NULL,
  PRIMARY KEY (Language, TextKey)
);

CREATE TABLE IF NOT EXISTS tblNotification (
  NotificationId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Content VARCHAR(4000) NOT NULL,
  UserId INT NULL,
  ExpirationDate DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tblAssets (
  AssetID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IPAddress VARCHAR(50) NULL,
  -- asset page, asset master, assets list, edit asset (W2)
  AssetUnique VARCHAR(300) NULL, AssetName VARCHAR(300) NOT NULL DEFAULT '', Assettype INT NOT NULL DEFAULT -1,
  Domain VARCHAR(150) NULL, Username VARCHAR(150) NULL, Userdomain VARCHAR(150) NULL, Mac VARCHAR(50) NULL, ManualMac TINYINT(1) NOT NULL DEFAULT 0,
  Description VARCHAR(1000) NULL, Firstseen DATETIME NULL, Lastseen DATETIME NULL, Lasttried DATETIME NULL,
  Processor VARCHAR(300) NULL, Processors INT NULL, Memory BIGINT NULL, Uptime BIGINT NULL, OScode VARCHAR(50) NULL, SP INT NULL,
  Version VARCHAR(100) NULL, BuildNumber VARCHAR(100) NULL, FQDN VARCHAR(300) NULL, DNSName VARCHAR(300) NULL, Scanserver VARCHAR(300) NULL, ScannedBy VARCHAR(100) NULL,
  SNMPoid VARCHAR(300) NULL, SSHServer VARCHAR(300) NULL, HttpServer VARCHAR(300) NULL, HttpsServer VARCHAR(300) NULL, HttpTitle VARCHAR(300) NULL,
  SmtpHeader VARCHAR(300) NULL, FtpHeader VARCHAR(300) NULL,
  LastLsAgent DATETIME NULL, LastAssetRadarScan DATETIME NULL, ITLastScan DATETIME NULL, OTLastScan DATETIME NULL, IOMTLastScan DATETIME NULL,
  HostTypeId INT NULL, ChromeOsId VARCHAR(100) NULL, IntuneDeviceId VARCHAR(100) NULL, AzureVmId VARCHAR(100) NULL,
  AirwatchDeviceId VARCHAR(100) NULL, AirwatchUsername VARCHAR(150) NULL, AirwatchUserdomain VARCHAR(150) NULL, AirwatchUserDisplayName VARCHAR(300) NULL,
  AirwatchUserLastChanged DATETIME NULL, AirwatchDeviceLastChanged DATETIME NULL,
  XenPoolAssetId INT NULL, EsxiHostAssetId INT NULL, OtModuleId INT NULL, LocationAssetId INT NULL, Build VARCHAR(100) NULL,
  VCenterAssetId INT NULL, ManagementServerIp VARCHAR(50) NULL
);
-- users of the Active Directory domains (last logged-on user of an asset, user pages)
CREATE TABLE IF NOT EXISTS tblADusers (
  Username VARCHAR(150) NOT NULL, Userdomain VARCHAR(150) NOT NULL, Displayname VARCHAR(300) NULL, Email VARCHAR(300) NULL, PRIMARY KEY (Userdomain, Username)
);
CREATE TABLE IF NOT EXISTS tblAssetCustom (
  AssetID INT NOT NULL PRIMARY KEY,
  Manufacturer VARCHAR(300) NULL, Model VARCHAR(300) NULL, Serialnumber VARCHAR(300) NULL, SystemSKU VARCHAR(300) NULL, SystemType VARCHAR(300) NULL,
  Location VARCHAR(300) NULL, Building VARCHAR(300) NULL, Department VARCHAR(300) NULL, Branchoffice VARCHAR(300) NULL, BarCode VARCHAR(300) NULL,
  Contact VARCHAR(300) NULL, OrderNumber VARCHAR(300) NULL, Comments VARCHAR(4000) NULL, State INT NOT NULL DEFAULT 1,
  PurchaseDate DATETIME NULL, Warrantydate DATETIME NULL, WarrantyCountryCode VARCHAR(10) NULL,
  LastPatched DATETIME NULL, LastFullbackup DATETIME NULL, LastFullimage DATETIME NULL, PreventCleanup TINYINT(1) NOT NULL DEFAULT 0,
  DeviceVersion VARCHAR(100) NULL, FirmwareVersion VARCHAR(100) NULL, HardwareVersion VARCHAR(100) NULL, SoftwareVersion VARCHAR(100) NULL, SystemVersion VARCHAR(100) NULL,
  AssetNameLock TINYINT(1) NOT NULL DEFAULT 0, AssetTypeLock TINYINT(1) NOT NULL DEFAULT 0, ManufacturerLock TINYINT(1) NOT NULL DEFAULT 0,
  ModelLock TINYINT(1) NOT NULL DEFAULT 0, SerialnumberLock TINYINT(1) NOT NULL DEFAULT 0, LockSystemSku TINYINT(1) NOT NULL DEFAULT 0,
  ContactLock TINYINT(1) NOT NULL DEFAULT 0, DescriptionLock TINYINT(1) NOT NULL DEFAULT 0, LocationLock TINYINT(1) NOT NULL DEFAULT 0,
  PurchaseDateLock TINYINT(1) NOT NULL DEFAULT 0, WarrantyDateLock TINYINT(1) NOT NULL DEFAULT 0,
  Custom1 VARCHAR(300) NULL, Custom2 VARCHAR(300) NULL, Custom3 VARCHAR(300) NULL, Custom4 VARCHAR(300) NULL, Custom5 VARCHAR(300) NULL,
  Custom6 VARCHAR(300) NULL, Custom7 VARCHAR(300) NULL, Custom8 VARCHAR(300) NULL, Custom9 VARCHAR(300) NULL, Custom10 VARCHAR(300) NULL,
  Custom11 VARCHAR(300) NULL, Custom12 VARCHAR(300) NULL, Custom13 VARCHAR(300) NULL, Custom14 VARCHAR(300) NULL, Custom15 VARCHAR(300) NULL,
  Custom16 VARCHAR(300) NULL, Custom17 VARCHAR(300) NULL, Custom18 VARCHAR(300) NULL, Custom19 VARCHAR(300) NULL, Custom20 VARCHAR(300) NULL
);
CREATE TABLE IF NOT EXISTS tsysAssetTypes (
  AssetType INT NOT NULL PRIMARY KEY, AssetTypename VARCHAR(100) NOT NULL, AssetTypeIcon10 VARCHAR(100) NOT NULL DEFAULT '', AssetTypeIcon16 VARCHAR(100) NOT NULL DEFAULT '',
  AssetTypeIcon48 VARCHAR(100) NOT NULL DEFAULT '', SortOrder INT NOT NULL DEFAULT 0
);
INSERT IGNORE INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48, SortOrder) VALUES
  (-1, 'Windows', 'windows10.png', 'windows16.png', 'windows48.png', 1), (0, 'Unknown', 'unknown10.png', 'unknown16.png', 'unknown48.png', 99),
  (1, 'Printer', 'printer10.png', 'printer16.png', 'printer48.png', 5), (2, 'Switch', 'switch10.png', 'switch16.png', 'switch48.png', 6),
  (66, 'Location', 'location10.png', 'location16.png', 'location48.png', 50), (111, 'Linux', 'linux10.png', 'linux16.png', 'linux48.png', 2),
  (116, 'Apple Mac', 'mac10.png', 'mac16.png', 'mac48.png', 3);
CREATE TABLE IF NOT EXISTS tsysHostTypes (
  HostTypeId INT NOT NULL PRIMARY KEY, HostTypeName VARCHAR(100) NOT NULL, HostTypeIcon VARCHAR(100) NOT NULL DEFAULT ''
);
INSERT IGNORE INTO tsysHostTypes (HostTypeId, HostTypeName, HostTypeIcon) VALUES (1, 'VMware', 'vmware16.png'), (2, 'Intune', 'intune16.png');
CREATE TABLE IF NOT EXISTS tsysIPLocations (
  LocationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, IPLocation VARCHAR(300) NOT NULL,
  StartIP VARCHAR(50) NULL, EndIP VARCHAR(50) NULL -- range of the location (navigation bar counts its assets)
);
CREATE TABLE IF NOT EXISTS tblAssetGroups (
  AssetGroupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetGroup VARCHAR(300) NOT NULL,
  Dynamic TINYINT(1) NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS tblAssetGroupLink (
  AssetID INT NOT NULL, AssetGroupID INT NOT NULL, PRIMARY KEY (AssetID, AssetGroupID)
);
-- deployment package share; the asset page offers deploying only once it is filled in
CREATE TABLE IF NOT EXISTS tsysPackageShare (
  SharePath VARCHAR(500) NULL, ShareUsername VARCHAR(300) NULL
);
CREATE TABLE IF NOT EXISTS tblState (
  State INT NOT NULL PRIMARY KEY, Statename VARCHAR(100) NOT NULL
);
INSERT IGNORE INTO tblState (State, Statename) VALUES (1, 'Active'), (2, 'Non-active'), (3, 'Stolen'), (4, 'Sold'), (5, 'Broken');
CREATE TABLE IF NOT EXISTS tsysOS (
  OScode VARCHAR(50) NOT NULL PRIMARY KEY, OSname VARCHAR(200) NOT NULL, OSRelease VARCHAR(100) NULL, Image VARCHAR(100) NOT NULL DEFAULT ''
);
INSERT IGNORE INTO tsysOS (OScode, OSname, OSRelease, Image) VALUES ('10.0.19045', 'Win 10', '22H2', 'win10.png'), ('10.0.22631', 'Win 11', '23H2', 'win11.png'), ('10.0.20348', 'Win 2022', '21H2', 'win2022.png');
-- the 20 custom asset fields: their names, kinds (CustomColumnTypes) and combobox values
CREATE TABLE IF NOT EXISTS tsysAssetCustomNames (
  ID INT NOT NULL PRIMARY KEY, Name VARCHAR(50) NOT NULL, Displayname VARCHAR(300) NOT NULL DEFAULT '', Type INT NOT NULL DEFAULT 0,
  CValues VARCHAR(4000) NOT NULL DEFAULT '', Info VARCHAR(1000) NOT NULL DEFAULT ''
);
INSERT IGNORE INTO tsysAssetCustomNames (ID, Name) VALUES (1, 'Custom1'), (2, 'Custom2'), (3, 'Custom3'), (4, 'Custom4'), (5, 'Custom5'), (6, 'Custom6'),
  (7, 'Custom7'), (8, 'Custom8'), (9, 'Custom9'), (10, 'Custom10'), (11, 'Custom11'), (12, 'Custom12'), (13, 'Custom13'), (14, 'Custom14'), (15, 'Custom15'),
  (16, 'Custom16'), (17, 'Custom17'), (18, 'Custom18'), (19, 'Custom19'), (20, 'Custom20');

CREATE TABLE IF NOT EXISTS htblsettings (
  shortcuts TINYINT(1) NOT NULL DEFAULT 0,
  kbenabled TINYINT(1) NOT NULL DEFAULT 0,
  kbagentonly TINYINT(1) NOT NULL DEFAULT 0,
  disablehelpdesk TINYINT(1) NOT NULL DEFAULT 0
);
INSERT INTO htblsettings (shortcuts) SELECT 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblsettings);

CREATE TABLE IF NOT EXISTS htblshortcuts (
  ShortcutID INT NOT NULL PRIMARY KEY,
  Code VARCHAR(50) NOT NULL,
  Effect VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS tsysWidgets (
  ControlID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Controlname VARCHAR(255) NOT NULL,
  Icon VARCHAR(255) NOT NULL DEFAULT '',
  Url VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS tsysTabs (
  tabid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TabName VARCHAR(255) NOT NULL,
  userid INT NULL,
  GlobalTabs TINYINT(1) NOT NULL DEFAULT 0,
  TemplateID INT NOT NULL DEFAULT 1,
  TabOrder INT NOT NULL DEFAULT 0
);
INSERT INTO tsysTabs (TabName, GlobalTabs) SELECT 'Dashboard', 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysTabs);

CREATE TABLE IF NOT EXISTS tsysTabControls (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TabID INT NOT NULL,
  ControlID INT NOT NULL,
  ColumnID INT NOT NULL DEFAULT 1,
  RowID INT NOT NULL DEFAULT 1
);

-- quick search (quicksearch.aspx, "EXEC web50fullsearch"): assets whose name, IP address or serial number start with
-- @q, or whose name holds @qf. type 1 = asset; searchfield is its AssetID.
CREATE PROCEDURE IF NOT EXISTS web50fullsearch(IN q VARCHAR(300), IN qf VARCHAR(300))
  SELECT CAST(tblAssets.AssetID AS CHAR) AS searchfield, 1 AS type, tblAssets.AssetName AS line1,
         CONCAT_WS(' - ', tblAssets.IPAddress, tblAssets.Domain, tsysAssetTypes.AssetTypename) AS line2, tsysAssetTypes.AssetTypeIcon16 AS thumbnail
  FROM tblAssets LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
  WHERE tblAssets.AssetName LIKE q OR tblAssets.IPAddress LIKE q OR tblAssetCustom.Serialnumber LIKE q OR tblAssets.AssetName LIKE qf
  ORDER BY tblAssets.AssetName;

-- navigation bar and notification menus (W7: MainMaster/NavBar.aspx, MainMaster/MenuNotifications.aspx)
CREATE TABLE IF NOT EXISTS tsysCloudConfiguration (
  CloudConfigurationId INT NOT NULL PRIMARY KEY, Region VARCHAR(255) NOT NULL DEFAULT '', SiteName VARCHAR(255) NULL,
  Status INT NOT NULL DEFAULT 0, FeedbackMessage VARCHAR(4000) NULL
);
-- installation notifications the scanning servers raise (NotificationType = LS.ScanServerNotifications, Category and
-- Criticality = LS.Enums.Notification.*)
CREATE TABLE IF NOT EXISTS tsysInstallationNotifications (
  NotificationId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, NotificationType INT NOT NULL DEFAULT 0, Category INT NOT NULL DEFAULT 0,
  Criticality INT NOT NULL DEFAULT 0, Title VARCHAR(300) NOT NULL, Description VARCHAR(4000) NULL, Icon VARCHAR(300) NULL,
  MenuUrl VARCHAR(500) NULL, KbUrl VARCHAR(500) NULL
);
-- kinds of configuration change the history report (Report/report.aspx?det=changes&page=) shows
CREATE TABLE IF NOT EXISTS tsysChangeTypes (
  display VARCHAR(100) NOT NULL PRIMARY KEY
);
-- reports: the view/query each one runs, its title, and its last row count
CREATE TABLE IF NOT EXISTS tsysreports (
  Reportquery VARCHAR(255) NOT NULL PRIMARY KEY, Reporttitle VARCHAR(300) NOT NULL, Total INT NULL
);
CREATE TABLE IF NOT EXISTS tblO365Organization (
  TenantId CHAR(36) NOT NULL PRIMARY KEY, DisplayName VARCHAR(300) NOT NULL
);
CREATE TABLE IF NOT EXISTS tblExchangeServer (
  AssetID INT NOT NULL PRIMARY KEY
);
-- knowledge base categories and articles (the navigation bar's knowledge base menu)
CREATE TABLE IF NOT EXISTS htblknowledgebasecategories (
  kbcatid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL, useraccess TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS htblknowledgebase (
  kbid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, kbcatid INT NOT NULL, title VARCHAR(500) NOT NULL, message MEDIUMTEXT NULL,
  added DATETIME NOT NULL, altered DATETIME NULL, createdby INT NOT NULL, alteredby INT NULL
);
-- features the console versions brought, shown in the warnings menu (IsGated: only for a licence with access to features)
CREATE TABLE IF NOT EXISTS tsysNewFeatures (
  FeatureId INT NOT NULL PRIMARY KEY, Version VARCHAR(20) NOT NULL, VersionSortable VARCHAR(16) NOT NULL, Name VARCHAR(300) NOT NULL,
  Description VARCHAR(4000) NULL, Icon VARCHAR(300) NULL, Link VARCHAR(500) NULL, MenuLink VARCHAR(500) NULL, IsGated TINYINT(1) NOT NULL DEFAULT 0
);

-- asset tabs: comments, documents, event log, history
CREATE TABLE IF NOT EXISTS tblAssetComments (
  CommentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Comment VARCHAR(4000) NOT NULL, AddedBy VARCHAR(300) NULL, Added DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS tblAssetDocs (
  DocID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Docname VARCHAR(300) NOT NULL, Docguid VARCHAR(100) NOT NULL, AddedBy VARCHAR(300) NULL, Added DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS tblNtlog (
  EventlogID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Logfile VARCHAR(100) NULL, Eventtype INT NOT NULL DEFAULT 1, Eventcode INT NULL,
  Sourcename VARCHAR(300) NULL, Message VARCHAR(4000) NULL, User VARCHAR(300) NULL, TimeGenerated DATETIME NOT NULL
);
-- event log of an asset, newest first, of the sources matching @source (LIKE); its sources
CREATE PROCEDURE IF NOT EXISTS web50getEvents(IN comp INT, IN source VARCHAR(300))
  SELECT Logfile, Eventtype, Eventcode, Sourcename, Message, User, TimeGenerated FROM tblNtlog
  WHERE AssetID = comp AND Sourcename LIKE source ORDER BY TimeGenerated DESC, EventlogID DESC;
CREATE PROCEDURE IF NOT EXISTS web50getsources(IN comp INT)
  SELECT DISTINCT Sourcename FROM tblNtlog WHERE AssetID = comp ORDER BY Sourcename;
-- history of an asset, by hour, newest first (the scanning service adds the tbl*Hist rows; here: when it was first seen)
CREATE PROCEDURE IF NOT EXISTS web50comphistory(IN comp INT)
  SELECT byhour, item, trackercode, action, lastchanged FROM (
    SELECT CAST(DATE_FORMAT(Firstseen, '%Y-%m-%d %H:00:00') AS DATETIME) AS byhour, 'firstseen' AS item, NULL AS trackercode, 1 AS action, Firstseen AS lastchanged
    FROM tblAssets WHERE AssetID = comp AND Firstseen IS NOT NULL
  ) history ORDER BY lastchanged DESC;

-- W1: the languages users may pick (usersettings.aspx; ids as LS.Enums.Language)
CREATE TABLE IF NOT EXISTS tsysLanguages (
  LanguageId INT NOT NULL PRIMARY KEY, Name VARCHAR(100) NULL, EnglishName VARCHAR(100) NOT NULL, Enabled TINYINT(1) NOT NULL DEFAULT 1
);
INSERT IGNORE INTO tsysLanguages (LanguageId, Name, EnglishName) VALUES (0, 'English', 'English'), (1, 'Nederlands', 'Dutch'), (2, 'Español', 'Spanish'), (3, 'English (UK)', 'English (UK)');
-- W1: help/info blocks (InfoBlock.aspx) and who closed them (UserId NULL: closed for everyone)
CREATE TABLE IF NOT EXISTS tsysInfoBlocks (
  InfoBlockId INT NOT NULL PRIMARY KEY, Title VARCHAR(300) NULL, Description VARCHAR(4000) NULL, Url VARCHAR(500) NULL, Link VARCHAR(300) NULL,
  Icon VARCHAR(300) NULL, Color VARCHAR(50) NULL, WebsiteClick TINYINT(1) NOT NULL DEFAULT 0, IsGlobal TINYINT(1) NOT NULL DEFAULT 0,
  ButtonId VARCHAR(100) NULL, ButtonText VARCHAR(300) NULL, ButtonIcon VARCHAR(300) NULL
);
CREATE TABLE IF NOT EXISTS tsysInfoBlocksClosed (
  InfoBlockId INT NOT NULL, UserId INT NULL
);
-- W1: clicks on cloud/licence messages (GlobalActions.aspx?action=addwebsiteclick)
CREATE TABLE IF NOT EXISTS tblWebsiteClicks (
  ClickId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Section VARCHAR(300) NOT NULL, ClickType INT NOT NULL, IsNotification TINYINT(1) NOT NULL DEFAULT 0,
  UserId INT NOT NULL, ClickDate DATETIME NOT NULL
);
-- W1: helpdesk mail templates, by the kind of event they are sent on (usersettings.aspx warns agents when none exists)
CREATE TABLE IF NOT EXISTS htblemailtemplates (
  templateid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, templatetype INT NOT NULL, enabled TINYINT(1) NOT NULL DEFAULT 1
);

-- software found on a Mac (softmac.aspx), with its approval (0 unrated, 1 approved, 2 not approved)
CREATE TABLE IF NOT EXISTS tblMacApplications (
  AppID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NOT NULL, Version VARCHAR(100) NULL, InstallDate DATETIME NULL, Approved INT NOT NULL DEFAULT 0
);
CREATE PROCEDURE IF NOT EXISTS web50softwaremac(IN mac_asset_id INT)
  SELECT Name AS Software, Version, InstallDate, Approved FROM tblMacApplications WHERE AssetID = mac_asset_id ORDER BY Name;

-- W1: when each kind of configuration last changed; the web console stamps a column (LS UpdateController.Update), the
-- scanning service (128) reads the row and reloads what changed
CREATE TABLE IF NOT EXISTS tsysupdate (
  AdSchedule DATETIME NULL,
  AsDomains DATETIME NULL,
  AsSites DATETIME NULL,
  AssetStates DATETIME NULL,
  CleanupConfiguration DATETIME NULL,
  CloudConfiguration DATETIME NULL,
  CloudEncryption DATETIME NULL,
  Credentials DATETIME NULL,
  DeploymentPackageSchedules DATETIME NULL,
  DeploymentWizardRunCaches DATETIME NULL,
  DoNotScans DATETIME NULL,
  DomainControllers DATETIME NULL,
  DomainExcludes DATETIME NULL,
  EventAlertsFilter DATETIME NULL,
  EventIgnore DATETIME NULL,
  HtblAgentOptions DATETIME NULL,
  HtblEmailAccounts DATETIME NULL,
  HtblEmailFilters DATETIME NULL,
  HtblEmailTemplates DATETIME NULL,
  IPExcludes DATETIME NULL,
  IPScanRanges DATETIME NULL,
  IomtDeduplicationRules DATETIME NULL,
  LdapConfigurations DATETIME NULL,
  License DATETIME NULL,
  LicenseFile DATETIME NULL,
  LicenseGroup DATETIME NULL,
  MacBlacklist DATETIME NULL,
  ManufacturerTranslation DATETIME NULL,
  MetricsCloudSettings DATETIME NULL,
  ModelTranslation DATETIME NULL,
  NewVersionCheck DATETIME NULL,
  ReportFooters DATETIME NULL,
  ScanningData DATETIME NULL,
  SerialTranslation DATETIME NULL,
  Servers DATETIME NULL,
  ServiceSettings DATETIME NULL,
  SystemSkuTranslation DATETIME NULL,
  TblAssetGroups DATETIME NULL,
  TsysAsOu DATETIME NULL,
  TsysAsWorkgroups DATETIME NULL,
  TsysAssetGroupScan DATETIME NULL,
  TsysAssetTypeExclude DATETIME NULL,
  TsysFiles DATETIME NULL,
  TsysIPLocations DATETIME NULL,
  TsysLogSchedule DATETIME NULL,
  TsysMailConfig DATETIME NULL,
  TsysOidLookup DATETIME NULL,
  TsysRegistry DATETIME NULL,
  TsysUpdateAwsTargets DATETIME NULL,
  TsysUpdateAzureAdTargets DATETIME NULL,
  TsysUpdateAzureTargets DATETIME NULL,
  TsysUpdateChromeOsTargets DATETIME NULL,
  TsysUpdateIntuneTargets DATETIME NULL,
  TsysUpdateIntuneTargetsV2 DATETIME NULL,
  TsysUpdateOffice365Targets DATETIME NULL,
  TsysUpdateOffice365TargetsV2 DATETIME NULL,
  TsysUpdatePerformanceCounterTargets DATETIME NULL,
  TsysUpdateSccmTargets DATETIME NULL,
  TsysWaitTime DATETIME NULL,
  UserSchedule DATETIME NULL,
  WarrantyApiKeyLastModificationDate DATETIME NULL
);
INSERT INTO tsysupdate (License) SELECT NULL FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysupdate);

-- helpdesk tickets as the helpdesk user page (hduser.aspx) and the asset's tickets tab (AssetTickets.aspx) list them: their type and state, assets,
-- and the teams, agents and subscribers that limit which tickets an agent sees
CREATE TABLE IF NOT EXISTS htbltickettypes (
  tickettypeid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, typename VARCHAR(300) NOT NULL, icon VARCHAR(300) NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS htblticketstates (
  ticketstateid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, statename VARCHAR(300) NOT NULL, color VARCHAR(50) NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS htblticket (
  ticketid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, subject VARCHAR(1000) NOT NULL DEFAULT '', date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  fromuserid INT NULL, agentid INT NULL, tickettypeid INT NULL, ticketstateid INT NULL, spam TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS htblticketasset (ticketid INT NOT NULL, assetid INT NOT NULL, PRIMARY KEY (ticketid, assetid));
CREATE TABLE IF NOT EXISTS htblticketuserrelation (ticketid INT NOT NULL, userid INT NOT NULL, PRIMARY KEY (ticketid, userid));
CREATE TABLE IF NOT EXISTS htblticketteam (ticketid INT NOT NULL, teamid INT NOT NULL, PRIMARY KEY (ticketid, teamid));
CREATE TABLE IF NOT EXISTS htblagentteam (agentid INT NOT NULL, teamid INT NOT NULL, PRIMARY KEY (agentid, teamid));
CREATE TABLE IF NOT EXISTS htblticketsubscribers (ticketid INT NOT NULL, agentid INT NOT NULL, PRIMARY KEY (ticketid, agentid));
