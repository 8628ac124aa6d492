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
  requestedemail VARCHAR(300) NULL,
  UNIQUE KEY (userdomain, username)
);
INSERT IGNORE INTO htblusers (userdomain, username) VALUES ('..', 'Unauthenticated');

CREATE TABLE IF NOT EXISTS htblagents (
  userid INT NOT NULL PRIMARY KEY,
  active TINYINT(1) NOT NULL DEFAULT 0,
  emailoncreation TINYINT(1) NOT NULL DEFAULT 0, emailonassigned TINYINT(1) NOT NULL DEFAULT 0, emailonstatechange TINYINT(1) NOT NULL DEFAULT 0,
  emailonteamchange TINYINT(1) NOT NULL DEFAULT 0, emailonmyupdate TINYINT(1) NOT NULL DEFAULT 0, emailonagentupdate TINYINT(1) NOT NULL DEFAULT 0,
  emailonclientupdate TINYINT(1) NOT NULL DEFAULT 0, shortcuts TINYINT(1) NOT NULL DEFAULT 1,
  agentid INT AS (userid) STORED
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
  Version VARCHAR(100) NULL, BuildNumber VARCHAR(100) NULL, FQDN VARCHAR(300) NULL, Scanserver VARCHAR(300) NULL, ScannedBy VARCHAR(100) NULL,
  LastLsAgent DATETIME NULL, LastLsAgentDirect DATETIME NULL, LastLsAgentThroughRelay DATETIME NULL, LsAgentVersion VARCHAR(50) NULL,
  LsAgentVersionDirect VARCHAR(50) NULL, LsAgentVersionThroughRelay VARCHAR(50) NULL, LastAssetRadarScan DATETIME NULL, ITLastScan DATETIME NULL, OTLastScan DATETIME NULL, IOMTLastScan DATETIME NULL,
  HostTypeId INT NULL, ChromeOsId VARCHAR(100) NULL, IntuneDeviceId VARCHAR(100) NULL, AzureVmId VARCHAR(100) NULL,
  AirwatchDeviceId VARCHAR(100) NULL, AirwatchUsername VARCHAR(150) NULL, AirwatchUserdomain VARCHAR(150) NULL, AirwatchUserDisplayName VARCHAR(300) NULL,
  AirwatchUserLastChanged DATETIME NULL, AirwatchDeviceLastChanged DATETIME NULL,
  XenPoolAssetId INT NULL, EsxiHostAssetId INT NULL, OtModuleId INT NULL, LocationAssetId INT NULL, Build VARCHAR(100) NULL,
  VCenterAssetId INT NULL, ManagementServerIp VARCHAR(50) NULL,
  LocationID INT NULL, -- IP location the scanning service found the asset in (tsysIPLocations; dashboard widgets, W6)
  LastActiveScan DATETIME NULL, LastIPScan DATETIME NULL, LastScheduled DATETIME NULL, Lasttriggered DATETIME NULL, -- scanning service (30-service.sql)
  CreatedBy INT NOT NULL DEFAULT 0, IPnumeric BIGINT NULL, -- scanning service: how the asset was made (AssetCreatedBy), its IPv4 as a number (IpScanner.ProcessAsset)
  Assetnamelock TINYINT(1) NULL DEFAULT 0, AssetTypeLock TINYINT(1) NULL DEFAULT 0, Descriptionlock TINYINT(1) NULL DEFAULT 0, -- scanning service (IpScanner.UpdateAssetRow)
  siteID VARCHAR(50) NULL, ServiceVersion VARCHAR(50) NULL, CloudStatusId INT NULL, -- scanning service (IpScanner.UpdateAssetRow, InitNewAssetRow)
  NrProcessors INT NULL -- scanning service: processor count a Linux scan reports (LinuxScanningRepository.SaveLinuxInfo)
);
-- users of the Active Directory domains (last logged-on user of an asset, user pages)
CREATE TABLE IF NOT EXISTS tblADusers (
  Username VARCHAR(150) NOT NULL, Userdomain VARCHAR(150) NOT NULL, Displayname VARCHAR(300) NULL, Email VARCHAR(300) NULL,
  -- user page and its Active Directory tabs (W18)
  ADObjectId INT NULL, UPN VARCHAR(300) NULL, OU VARCHAR(1000) NULL, Enabled TINYINT(1) NOT NULL DEFAULT 1, Firstname VARCHAR(300) NULL, Lastname VARCHAR(300) NULL,
  Initials VARCHAR(50) NULL, Name VARCHAR(300) NULL, Description VARCHAR(1000) NULL, Homedirectory VARCHAR(500) NULL, Logonscript VARCHAR(500) NULL,
  Profilepath VARCHAR(500) NULL, ObjectSid VARCHAR(200) NULL, WhenCreated DATETIME NULL, WhenChanged DATETIME NULL, LastChanged DATETIME NULL,
  Street VARCHAR(500) NULL, PostOfficeBox VARCHAR(100) NULL, City VARCHAR(300) NULL, Zip VARCHAR(50) NULL, State VARCHAR(300) NULL, Country VARCHAR(300) NULL,
  CountryCode VARCHAR(10) NULL, PostalAddress VARCHAR(1000) NULL, Telephone VARCHAR(100) NULL, Homephone VARCHAR(100) NULL, Mobile VARCHAR(100) NULL,
  IpPhone VARCHAR(100) NULL, Fax VARCHAR(100) NULL, Pager VARCHAR(100) NULL, Info VARCHAR(1000) NULL, Company VARCHAR(300) NULL, Department VARCHAR(300) NULL,
  Division VARCHAR(300) NULL, Title VARCHAR(300) NULL, Office VARCHAR(300) NULL, EmployeeId VARCHAR(100) NULL, EmployeeNumber VARCHAR(100) NULL,
  EmployeeType VARCHAR(100) NULL, ManagerADObjectId INT NULL,
  AccountExpires DATETIME NULL, LockoutTime DATETIME NULL, LastLogon DATETIME NULL, PwdLastSet DATETIME NULL, PwdExpires DATETIME NULL, PwdChangeable DATETIME NULL,
  PwdNeverExpires TINYINT(1) NOT NULL DEFAULT 0, PwdRequired TINYINT(1) NOT NULL DEFAULT 1, CannotChangePwd TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (Userdomain, Username)
);
CREATE TABLE IF NOT EXISTS tblAssetCustom (
  -- the flags may be NULL: the scanning service inserts the whole row with only what it scanned (DataTableUpdater, IpScanner.SaveAssetCustomFields)
  -- CustID: the row's key the scanning service writes a computer's maker, model and serial number by (WmiScanningManager
  -- UpdateAssetCustomFromCS/CSP: "select custid, ... from tblAssetCustom", updated by that key); one row per asset
  CustID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL UNIQUE,
  Manufacturer VARCHAR(300) NULL, Model VARCHAR(300) NULL, Serialnumber VARCHAR(300) NULL, SystemSKU VARCHAR(300) NULL, SystemType VARCHAR(300) NULL,
  Location VARCHAR(300) NULL, Building VARCHAR(300) NULL, Department VARCHAR(300) NULL, Branchoffice VARCHAR(300) NULL, BarCode VARCHAR(300) NULL,
  Contact VARCHAR(300) NULL, OrderNumber VARCHAR(300) NULL, Comments VARCHAR(4000) NULL, State INT NOT NULL DEFAULT 1,
  PurchaseDate DATETIME NULL, Warrantydate DATETIME NULL, WarrantyCountryCode VARCHAR(10) NULL,
  LastPatched DATETIME NULL, LastFullbackup DATETIME NULL, LastFullimage DATETIME NULL, PreventCleanup TINYINT(1) NULL DEFAULT 0,
  Printedpages DECIMAL(18,0) NULL, PrintedColorPages INT NULL, PrintedMonoPages INT NULL, Printerstatus VARCHAR(300) NULL, -- printer page counts and state (W3)
  DeviceVersion VARCHAR(100) NULL, FirmwareVersion VARCHAR(100) NULL, HardwareVersion VARCHAR(100) NULL, SoftwareVersion VARCHAR(100) NULL, SystemVersion VARCHAR(100) NULL,
  AssetNameLock TINYINT(1) NULL DEFAULT 0, AssetTypeLock TINYINT(1) NULL DEFAULT 0, ManufacturerLock TINYINT(1) NULL DEFAULT 0,
  ModelLock TINYINT(1) NULL DEFAULT 0, SerialnumberLock TINYINT(1) NULL DEFAULT 0, LockSystemSku TINYINT(1) NULL DEFAULT 0,
  ContactLock TINYINT(1) NULL DEFAULT 0, DescriptionLock TINYINT(1) NULL DEFAULT 0, LocationLock TINYINT(1) NULL DEFAULT 0,
  PurchaseDateLock TINYINT(1) NULL DEFAULT 0, WarrantyDateLock TINYINT(1) NULL DEFAULT 0,
  Custom1 VARCHAR(300) NULL, Custom2 VARCHAR(300) NULL, Custom3 VARCHAR(300) NULL, Custom4 VARCHAR(300) NULL, Custom5 VARCHAR(300) NULL,
  Custom6 VARCHAR(300) NULL, Custom7 VARCHAR(300) NULL, Custom8 VARCHAR(300) NULL, Custom9 VARCHAR(300) NULL, Custom10 VARCHAR(300) NULL,
  Custom11 VARCHAR(300) NULL, Custom12 VARCHAR(300) NULL, Custom13 VARCHAR(300) NULL, Custom14 VARCHAR(300) NULL, Custom15 VARCHAR(300) NULL,
  Custom16 VARCHAR(300) NULL, Custom17 VARCHAR(300) NULL, Custom18 VARCHAR(300) NULL, Custom19 VARCHAR(300) NULL, Custom20 VARCHAR(300) NULL,
  Lastchanged DATETIME NULL, -- scanning service (30-service.sql)
  -- scanning service: what a scan found, kept beside the asset's custom fields (IpScanner.SaveAssetCustomFields)
  HTTPTitle TEXT NULL, HttpServer TEXT NULL, HttpsServer TEXT NULL, FTPheader TEXT NULL, SMTPheader TEXT NULL,
  SSHServer TEXT NULL, SnmpOID TEXT NULL, DNSName TEXT NULL, DmidecodeError TINYINT(1) NULL, VesaManufacturerCode VARCHAR(10) NULL,
  SerialNumberScanned VARCHAR(100) NULL
);
CREATE TABLE IF NOT EXISTS tsysAssetTypes (
  AssetType INT NOT NULL PRIMARY KEY, AssetTypename VARCHAR(100) NOT NULL, AssetTypeIcon10 VARCHAR(100) NOT NULL DEFAULT '', AssetTypeIcon16 VARCHAR(100) NOT NULL DEFAULT '',
  AssetTypeIcon48 VARCHAR(100) NOT NULL DEFAULT '', SortOrder INT NOT NULL DEFAULT 0,
  CloudId VARCHAR(100) NULL -- scanning service cleanup (30-service.sql)
);
INSERT IGNORE INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48, SortOrder) VALUES
  (-1, 'Windows', 'windows10.png', 'windows16.png', 'windows48.png', 1), (0, 'Unknown', 'unknown10.png', 'unknown16.png', 'unknown48.png', 99),
  (16, 'Printer', 'printer10.png', 'printer16.png', 'printer48.png', 5), (2, 'Switch', 'switch10.png', 'switch16.png', 'switch48.png', 6),
  (66, 'Location', 'location10.png', 'location16.png', 'location48.png', 50), (11, 'Linux', 'linux10.png', 'linux16.png', 'linux48.png', 2),
  (13, 'Apple Mac', 'mac10.png', 'mac16.png', 'mac48.png', 3);
-- the XenServer types as the scanning service writes them: a host 52 (the IP scan hands an asset of this type to the Xen Management
-- API scan), a pool 71 ("Citrix Pool", the type whose exclusion stops that scan), a virtual machine 72 (the pool's save)
INSERT IGNORE INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48, SortOrder) VALUES
  (52, 'XenServer', 'XenServer_Host16.png', 'XenServer_Host16.png', 'XenServer_Host16.png', 40),
  (71, 'Citrix Pool', 'XenServer_Pool16.png', 'XenServer_Pool16.png', 'XenServer_Pool16.png', 41),
  (72, 'XenServer Guest', 'XENServer_Guest16.png', 'XENServer_Guest16.png', 'XENServer_Guest16.png', 42);
-- the other types the scanning service gives what it finds (its AssetTypes): a router 3 and a server 4 (the SNMP and IP scans),
-- a Unix computer 112 (its SSH scan), a monitor 208 (the computer scan's monitors; the asset page's display summary is for 208)
INSERT IGNORE INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48, SortOrder) VALUES
  (3, 'Router', 'router16.png', 'router16.png', 'router16.png', 7), (4, 'Server', 'server10.png', 'server.png', 'server32.png', 8),
  (112, 'Unix', 'linux10.png', 'linux16.png', 'linux48.png', 4), (208, 'Monitor', 'monitor16.png', 'monitor16.png', 'monitor16.png', 9);
CREATE TABLE IF NOT EXISTS tsysHostTypes (
  HostTypeId INT NOT NULL PRIMARY KEY, HostTypeName VARCHAR(100) NOT NULL, HostTypeIcon VARCHAR(100) NOT NULL DEFAULT ''
);
INSERT IGNORE INTO tsysHostTypes (HostTypeId, HostTypeName, HostTypeIcon) VALUES (1, 'VMware', 'vmware16.png'), (2, 'Intune', 'intune16.png');
CREATE TABLE IF NOT EXISTS tsysIPLocations (
  LocationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, IPLocation VARCHAR(300) NOT NULL,
  StartIP VARCHAR(50) NULL, EndIP VARCHAR(50) NULL, -- range of the location (navigation bar counts its assets)
  Realstart VARCHAR(50) NULL, Realend VARCHAR(50) NULL, SharePassword VARCHAR(1000) NULL, ShareKeyHash INT NULL -- scanning service (30-service.sql)
);
CREATE TABLE IF NOT EXISTS tblAssetGroups (
  AssetGroupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetGroup VARCHAR(300) NOT NULL,
  Dynamic TINYINT(1) NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS tblAssetGroupLink (
  AssetID INT NOT NULL, AssetGroupID INT NOT NULL DEFAULT 0, PRIMARY KEY (AssetID, AssetGroupID)
);
-- deployment package share; the asset page offers deploying only once it is filled in
CREATE TABLE IF NOT EXISTS tsysPackageShare (
  SharePath VARCHAR(500) NULL, ShareUsername VARCHAR(300) NULL
);
CREATE TABLE IF NOT EXISTS tblState (
  State INT NOT NULL PRIMARY KEY, Statename VARCHAR(100) NOT NULL,
  CloudId VARCHAR(100) NULL, -- scanning service cleanup (30-service.sql)
  PreserveOnRescan BIT NOT NULL DEFAULT 0 -- the state page's Preserve box: a rescan keeps an asset in this state (scanning service)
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
  disablehelpdesk TINYINT(1) NOT NULL DEFAULT 0,
  showpriority TINYINT(1) NOT NULL DEFAULT 1, clientclose TINYINT(1) NOT NULL DEFAULT 0, allowmerging TINYINT(1) NOT NULL DEFAULT 0, defaulttickettype INT NOT NULL DEFAULT 1,
  allowattachments TINYINT(1) NOT NULL DEFAULT 1, allowselectotheruser TINYINT(1) NOT NULL DEFAULT 0, defaultpriority INT NOT NULL DEFAULT 0, defaultsourceid INT NOT NULL DEFAULT 0,
  showagentnotes TINYINT(1) NOT NULL DEFAULT 1,
  kbsort INT NOT NULL DEFAULT 1, kbattachmentstop TINYINT(1) NOT NULL DEFAULT 0, maxkbarticles INT NOT NULL DEFAULT 5, showkbembeddedimages TINYINT(1) NOT NULL DEFAULT 1,
  personalfooter TINYINT(1) NOT NULL DEFAULT 1, -- agents may set their own mail signature (usersettings.aspx "Change signature")
  selectunrelated TINYINT(1) NOT NULL DEFAULT 1, -- the new-ticket asset picker lists assets of every relation type (0: only htblshownclientrelations')
  -- the auto-assign settings an agent's user configuration dialog shows (assigntype 1 manual, 2 default agent, 3 round robin)
  autoassign TINYINT(1) NOT NULL DEFAULT 0, assigntocreator TINYINT(1) NOT NULL DEFAULT 0, assigntoeditor TINYINT(1) NOT NULL DEFAULT 0,
  assigntype INT NOT NULL DEFAULT 1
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
  Url VARCHAR(255) NOT NULL,
  -- widget configuration (W6): "can edit" flag, who may place it (1 asset management, 2 helpdesk agents), custom (WidgetsCustom/) or standard
  CanEdit TINYINT(1) NOT NULL DEFAULT 0, Category INT NOT NULL DEFAULT 3, Custom TINYINT(1) NOT NULL DEFAULT 0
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
-- dashboard widgets (W6): the state a placed widget saves (widgetid = tsysTabControls.ID, statedata = its XML)
CREATE TABLE IF NOT EXISTS widgetstate (
  widgetid INT NOT NULL PRIMARY KEY,
  statedata TEXT NULL
);
INSERT IGNORE INTO tsysWidgets (ControlID, Controlname, Icon, Url) VALUES
  (1, 'Web note', 'images/note.png', 'Widgets/note.aspx'), (2, 'Last seen assets', 'images/computer.png', 'Widgets/LastAssets.aspx'),
  (3, 'Asset overview', 'images/assets.png', 'Widgets/AssetOverview.aspx'), (4, 'Active assets per IP location', 'images/iplocation.png', 'Widgets/IPLocations.aspx'),
  (5, 'Computer models', 'images/model.png', 'Widgets/CompModel.aspx'), (6, 'Web site', 'images/iframe.png', 'Widgets/Iframe.aspx'),
  (7, 'Report dashboard', 'images/dashboardsm.gif', 'Widgets/DashBoard.aspx'), (8, 'Manufacturers', 'images/manufacturer.png', 'Widgets/ManufacturerOverview.aspx'),
  (9, 'Assets per scanning server', 'images/server.png', 'Widgets/ScanserverAssetsOverview.aspx'), (10, 'User departments', 'images/company.png', 'Widgets/UserDepartments.aspx'),
  (11, 'User OU overview', 'images/ou.png', 'Widgets/UserOUOverview.aspx'), (12, 'Computer OU overview', 'images/ou.png', 'Widgets/CompOUOverview.aspx'),
  (13, 'Software publishers', 'images/publisher.png', 'Widgets/PublisherOverview.aspx'), (14, 'Chassis overview', 'images/chassis.png', 'Widgets/ChassisOverview.aspx'),
  (15, 'Number of OT assets', 'images/ot.png', 'Widgets/NumberOfOtAssets.aspx');
-- report pages (report dashboard widget, W6) and the reports on each, by priority (1 high, 2 important, 3 informational)
CREATE TABLE IF NOT EXISTS tsysPages (
  PageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Pagename VARCHAR(255) NOT NULL, image VARCHAR(255) NOT NULL DEFAULT 'dashboardsm.gif'
);
CREATE TABLE IF NOT EXISTS tsysHomepage (
  HomepageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PageID INT NOT NULL, HomepageQuery VARCHAR(255) NOT NULL,
  Priority INT NOT NULL DEFAULT 1, Sortorder INT NOT NULL DEFAULT 0, Showcolor TINYINT(1) NOT NULL DEFAULT 1
);
-- the last seen assets widget (Widgets/LastAssets.aspx): the 20 assets seen last, with the icon of their type or, for
-- Windows, of their operating system
CREATE PROCEDURE IF NOT EXISTS Web50LastSeenAssets()
  SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Assettype, tblAssets.Lastseen AS lasttime,
         IFNULL(tsysOS.Image, tsysAssetTypes.AssetTypeIcon10) AS compimage, tsysAssetTypes.AssetTypeIcon10
  FROM tblAssets JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype LEFT JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
  WHERE tblAssets.Lastseen IS NOT NULL ORDER BY tblAssets.Lastseen DESC LIMIT 20;
-- the asset overview widget (Widgets/AssetOverview.aspx): the number of assets of each type
CREATE PROCEDURE IF NOT EXISTS web50assetoverview()
  SELECT tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon10 AS Assettypeicon10, COUNT(*) AS Total
  FROM tblAssets JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
  GROUP BY tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon10 ORDER BY tsysAssetTypes.AssetTypename;
-- the computer models widget (Widgets/CompModel.aspx): assets per manufacturer, and per model of one manufacturer
CREATE PROCEDURE IF NOT EXISTS web50computervendortotal()
  SELECT Manufacturer AS Vendor, COUNT(*) AS Total FROM tblAssetCustom WHERE IFNULL(Manufacturer, '') <> '' GROUP BY Manufacturer ORDER BY COUNT(*) DESC, Manufacturer;
-- the user departments widget (Widgets/UserDepartments.aspx): Active Directory users per company, and per department of one
-- company, with the number of enabled ones
CREATE PROCEDURE IF NOT EXISTS web50companytotal()
  SELECT IFNULL(Company, '') AS company, SUM(Enabled) AS Enabled, COUNT(*) AS Total FROM tblADusers GROUP BY IFNULL(Company, '') ORDER BY company;
CREATE PROCEDURE IF NOT EXISTS web50getdepartments(IN p_company VARCHAR(300))
  SELECT IFNULL(Department, '') AS department, SUM(Enabled) AS Enabled, COUNT(*) AS Total FROM tblADusers WHERE IFNULL(Company, '') = p_company
  GROUP BY IFNULL(Department, '') ORDER BY department;
-- the user OU overview widget (Widgets/UserOUOverview.aspx): Active Directory users per domain, and per OU of one domain
CREATE PROCEDURE IF NOT EXISTS web50getuserdomains()
  SELECT Userdomain AS domain, SUM(Enabled) AS Enabled, COUNT(*) AS Total FROM tblADusers GROUP BY Userdomain ORDER BY Userdomain;
CREATE PROCEDURE IF NOT EXISTS web50GetuserOUsbydomain(IN p_domain VARCHAR(150))
  SELECT Userdomain AS domain, IFNULL(OU, '') AS myOU, SUM(Enabled) AS enabled, COUNT(*) AS total FROM tblADusers WHERE Userdomain = p_domain
  GROUP BY Userdomain, IFNULL(OU, '') ORDER BY myOU;
-- the computer OU overview widget (Widgets/CompOUOverview.aspx): computers in Active Directory per domain, and per OU of one domain
CREATE PROCEDURE IF NOT EXISTS web50getdomains()
  SELECT tblAssets.Domain AS domain, SUM(tblADComputers.Enabled) AS Enabled, COUNT(*) AS Total
  FROM tblADComputers JOIN tblAssets ON tblAssets.AssetID = tblADComputers.AssetID GROUP BY tblAssets.Domain ORDER BY tblAssets.Domain;
CREATE PROCEDURE IF NOT EXISTS web50GetOUsbydomain(IN p_domain VARCHAR(150))
  SELECT tblAssets.Domain AS domain, IFNULL(tblADComputers.OU, '') AS ou, SUM(tblADComputers.Enabled) AS enabled, COUNT(*) AS total
  FROM tblADComputers JOIN tblAssets ON tblAssets.AssetID = tblADComputers.AssetID WHERE tblAssets.Domain = p_domain
  GROUP BY tblAssets.Domain, IFNULL(tblADComputers.OU, '') ORDER BY ou;
-- the publisher overview widget (Widgets/PublisherOverview.aspx): software installations per publisher
CREATE PROCEDURE IF NOT EXISTS web50publisheroverview()
  SELECT tblSoftwareUni.SoftwarePublisher AS Softwarepublisher, COUNT(*) AS Total FROM tblSoftware JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID
  WHERE IFNULL(tblSoftwareUni.SoftwarePublisher, '') <> '' GROUP BY tblSoftwareUni.SoftwarePublisher ORDER BY COUNT(*) DESC, Softwarepublisher;
-- the chassis overview widget (Widgets/ChassisOverview.aspx): Windows computers per chassis type the scanning service found
-- (tblSystemEnclosure.ChassisTypes, SMBIOS chassis type), "Not scanned" for those without one
CREATE TABLE IF NOT EXISTS tblSystemEnclosure (AssetID INT NOT NULL PRIMARY KEY, ChassisTypes INT NULL);
CREATE TABLE IF NOT EXISTS tsysChassisTypes (Chassistype INT NOT NULL PRIMARY KEY, ChassisName VARCHAR(100) NOT NULL, image VARCHAR(100) NOT NULL DEFAULT 'unknown10.png');
INSERT IGNORE INTO tsysChassisTypes (Chassistype, ChassisName, image) VALUES (3, 'Desktop', 'desktop10.png'), (4, 'Low Profile Desktop', 'desktop10.png'),
  (6, 'Mini Tower', 'tower10.png'), (7, 'Tower', 'tower10.png'), (9, 'Laptop', 'laptop10.png'), (10, 'Notebook', 'laptop10.png'),
  (17, 'Main Server Chassis', 'server10.png'), (23, 'Rack Mount Chassis', 'server10.png'), (35, 'Mini PC', 'desktop10.png');
CREATE PROCEDURE IF NOT EXISTS web50chassis()
  SELECT IFNULL(tsysChassisTypes.Chassistype, 0) AS chassistype, IFNULL(tsysChassisTypes.ChassisName, 'Not scanned') AS chassis,
         IFNULL(tsysChassisTypes.image, 'unknown10.png') AS image, COUNT(*) AS Total
  FROM tblAssets LEFT JOIN tblSystemEnclosure ON tblSystemEnclosure.AssetID = tblAssets.AssetID
  LEFT JOIN tsysChassisTypes ON tsysChassisTypes.Chassistype = tblSystemEnclosure.ChassisTypes
  WHERE tblAssets.Assettype = -1 GROUP BY IFNULL(tsysChassisTypes.Chassistype, 0), IFNULL(tsysChassisTypes.ChassisName, 'Not scanned'), IFNULL(tsysChassisTypes.image, 'unknown10.png')
  ORDER BY COUNT(*) DESC, chassis;
-- the manufacturer overview widget (Widgets/ManufacturerOverview.aspx): active assets per manufacturer
CREATE PROCEDURE IF NOT EXISTS web50manufactureroverview()
  SELECT Manufacturer AS Vendor, COUNT(*) AS Total FROM tblAssetCustom WHERE IFNULL(Manufacturer, '') <> '' AND State = 1 GROUP BY Manufacturer ORDER BY COUNT(*) DESC, Manufacturer;
CREATE PROCEDURE IF NOT EXISTS web50Getmodels(IN vendor VARCHAR(300))
  SELECT IFNULL(Model, '') AS themodel, COUNT(*) AS total FROM tblAssetCustom WHERE tblAssetCustom.Manufacturer = vendor GROUP BY IFNULL(Model, '') ORDER BY COUNT(*) DESC, themodel;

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
  Status INT NOT NULL DEFAULT 0, FeedbackMessage VARCHAR(4000) NULL,
  -- WR-14 cloud link pages: this installation as the cloud site lists it, the scanning server that syncs it
  InstallationName VARCHAR(255) NULL, InstallationDescription VARCHAR(4000) NULL, ScanningServerName VARCHAR(60) NULL,
  IsInitialPush BIT NOT NULL DEFAULT 0, IsDeleting BIT NOT NULL DEFAULT 0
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
  kbcatid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL, color VARCHAR(20) NOT NULL DEFAULT '', useraccess TINYINT(1) NOT NULL DEFAULT 0,
  sortorder INT NOT NULL DEFAULT 0 -- WR-6: the options page's order (catsort)
);
CREATE TABLE IF NOT EXISTS htblknowledgebase (
  kbid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, kbcatid INT NOT NULL, title VARCHAR(500) NOT NULL, message MEDIUMTEXT NULL,
  added DATETIME NOT NULL, altered DATETIME NULL, createdby INT NOT NULL, alteredby INT NULL,
  sortorder INT NOT NULL DEFAULT 0 -- WR-6: the order in its category (artsort), which kbsort 0 shows
);
-- WR-6: the teams a category is opened to (the options page's team permissions); editaccess: its agents may add and edit articles there
CREATE TABLE IF NOT EXISTS htblknowledgebaseteams (kbcatid INT NOT NULL, teamid INT NOT NULL, editaccess TINYINT(1) NOT NULL DEFAULT 0, PRIMARY KEY (kbcatid, teamid));
-- knowledge base attachments (files in htblfiles; contentid set for the ones shown inline in the text)
CREATE TABLE IF NOT EXISTS htblfiles (fileid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, uid VARCHAR(64) NOT NULL,
  bithash VARCHAR(64) NULL, data LONGBLOB NULL); -- WR-6: an uploaded file's SHA-256 and content (no copy of the first commit says where files are kept)
CREATE TABLE IF NOT EXISTS htblknowledgebaseattachments (
  attachmentid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, kbid INT NOT NULL, fileid INT NOT NULL, filename VARCHAR(300) NOT NULL, contentid VARCHAR(300) NULL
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
  Sourcename VARCHAR(300) NULL, Message VARCHAR(4000) NULL, User VARCHAR(300) NULL, TimeGenerated DATETIME NOT NULL,
  MessageID INT NULL, -- scanning service: the event's text in tblNtlogMessage (30-service.sql)
  SourcenameID INT NULL, -- WR-12: the source in tblNtlogSource (30-service.sql), as the exclusion dialog lists events by source
  LogfileID INT NULL, LoguserID INT NULL -- a pushed scan's event log section: the log and user in tblNtlogFile/tblNtlogUser (30-service.sql)
);
-- event log of an asset, newest first, of the sources matching @source (LIKE); its sources
CREATE PROCEDURE IF NOT EXISTS web50getEvents(IN comp INT, IN source VARCHAR(300))
  SELECT Logfile, Eventtype, Eventcode, Sourcename, Message, User, TimeGenerated FROM tblNtlog
  WHERE AssetID = comp AND Sourcename LIKE source ORDER BY TimeGenerated DESC, EventlogID DESC;
CREATE PROCEDURE IF NOT EXISTS web50getsources(IN comp INT)
  SELECT DISTINCT Sourcename FROM tblNtlog WHERE AssetID = comp ORDER BY Sourcename;
-- history of an asset, by hour, newest first: when it was first seen, and the rows a rescan added or removed (the scanning service's
-- tbl*Hist, 30-service.sql), by the item names the history page shows (hist.aspx reads each row's details by its trackercode)
CREATE PROCEDURE IF NOT EXISTS web50comphistory(IN comp INT)
  SELECT CAST(DATE_FORMAT(lastchanged, '%Y-%m-%d %H:00:00') AS DATETIME) AS byhour, item, trackercode, action, lastchanged FROM (
    SELECT 'firstseen' AS item, NULL AS trackercode, 1 AS action, Firstseen AS lastchanged FROM tblAssets WHERE AssetID = comp AND Firstseen IS NOT NULL
    UNION ALL SELECT 'software', Trackercode, Action, lastchanged FROM tblSoftwareHist WHERE AssetID = comp
    UNION ALL SELECT 'usersingroup', Trackercode, Action, Lastchanged FROM tblUsersInGrouphist WHERE AssetID = comp
    UNION ALL SELECT 'quickfixengineering', Trackercode, Action, Lastchanged FROM tblQuickFixEngineeringhist WHERE AssetID = comp
    UNION ALL SELECT 'autorun', Trackercode, Action, Lastchanged FROM tblAutorunhist WHERE AssetID = comp
    UNION ALL SELECT 'groups', Trackercode, Action, Lastchanged FROM tblGroupsHist WHERE AssetID = comp
    UNION ALL SELECT 'idecontroller', Trackercode, Action, Lastchanged FROM tblIDEControllerhist WHERE AssetID = comp
    UNION ALL SELECT 'physicalmemory', Trackercode, Action, Lastchanged FROM tblPhysicalMemoryhist WHERE AssetID = comp
    UNION ALL SELECT 'physicalmemoryarray', Trackercode, Action, Lastchanged FROM tblPhysicalMemoryArrayhist WHERE AssetID = comp
    UNION ALL SELECT 'processor', Trackercode, Action, Lastchanged FROM tblPROCESSORhist WHERE AssetID = comp
    UNION ALL SELECT 'ieactivex', Trackercode, Action, Lastchanged FROM tblIEActiveXhist WHERE AssetID = comp
    UNION ALL SELECT 'ieextensions', Trackercode, Action, Lastchanged FROM tblIEExtensionshist WHERE AssetID = comp
    UNION ALL SELECT 'iebars', Trackercode, Action, Lastchanged FROM tblIEBarshist WHERE AssetID = comp
    UNION ALL SELECT 'iebho', Trackercode, Action, Lastchanged FROM tblIEBHOhist WHERE AssetID = comp
    UNION ALL SELECT 'shares', Trackercode, Action, Lastchanged FROM tblSharesHist WHERE AssetID = comp
    UNION ALL SELECT 'monitor', Trackercode, Action, Lastchanged FROM tblmonitorhist WHERE AssetID = comp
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
-- (its export links, export.aspx?det=web50softwaremac&@assetid=, run it as a report)
INSERT IGNORE INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50softwaremac', 'Mac software');

-- W1: when each kind of configuration last changed; the web console stamps a column (LS UpdateController.Update), the
-- scanning service (128) reads the row and reloads what changed
CREATE TABLE IF NOT EXISTS tsysupdate (
  -- the service stamps a schedule table under one name after it scanned (e.g. AssetGroupScan) and reloads its cache under another
  -- (the ConfigUpdateItem, e.g. TsysAssetGroupScan): the second is the first
  AdSchedule DATETIME AS (ScheduledComputerScanning) VIRTUAL,
  AssetGroupScan DATETIME NULL, AsServers DATETIME NULL, AsWorkgroups DATETIME NULL, DomainUserScanning DATETIME NULL, LogSchedule DATETIME NULL, ScheduledComputerScanning DATETIME NULL,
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
  TsysAsWorkgroups DATETIME AS (AsWorkgroups) VIRTUAL,
  TsysAssetGroupScan DATETIME AS (AssetGroupScan) VIRTUAL,
  TsysAssetTypeExclude DATETIME NULL,
  TsysFiles DATETIME NULL,
  TsysIPLocations DATETIME NULL,
  TsysLogSchedule DATETIME AS (LogSchedule) VIRTUAL,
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
  AirWatchScanningTargets DATETIME NULL, -- scanning service (30-service.sql)
  Waittime DATETIME NULL, -- scanning service (30-service.sql)
  proxy DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, -- scanning service: the warranty scan re-applies the proxy settings of tsysASServers when it moves
  UserSchedule DATETIME AS (DomainUserScanning) VIRTUAL,
  WarrantyApiKeyLastModificationDate DATETIME NULL
);
INSERT INTO tsysupdate (License) SELECT NULL FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysupdate);

-- helpdesk tickets as the helpdesk user page (hduser.aspx) and the asset's tickets tab (AssetTickets.aspx) list them: their type and state, assets,
-- and the teams, agents and subscribers that limit which tickets an agent sees
CREATE TABLE IF NOT EXISTS htbltickettypes (
  tickettypeid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, typename VARCHAR(300) NOT NULL, icon VARCHAR(300) NOT NULL DEFAULT ''
);
-- the ticket type htblsettings.defaulttickettype names on a fresh install (the new-ticket page looks it up)
INSERT IGNORE INTO htbltickettypes (tickettypeid, typename) VALUES (1, 'Incident');
CREATE TABLE IF NOT EXISTS htblticketstates (
  ticketstateid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, statename VARCHAR(300) NOT NULL, color VARCHAR(50) NOT NULL DEFAULT '', isdefault TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS htblticket (
  ticketid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, subject VARCHAR(1000) NOT NULL DEFAULT '', date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  fromuserid INT NULL, agentid INT NULL, tickettypeid INT NULL, ticketstateid INT NULL, spam TINYINT(1) NOT NULL DEFAULT 0,
  priorityid INT NULL, sourceid INT NULL
);
CREATE TABLE IF NOT EXISTS htblticketasset (ticketid INT NOT NULL, assetid INT NOT NULL, PRIMARY KEY (ticketid, assetid));
CREATE TABLE IF NOT EXISTS htblticketuserrelation (ticketid INT NOT NULL, userid INT NOT NULL, PRIMARY KEY (ticketid, userid));
CREATE TABLE IF NOT EXISTS htblticketteam (ticketid INT NOT NULL, teamid INT NOT NULL, PRIMARY KEY (ticketid, teamid));
CREATE TABLE IF NOT EXISTS htblagentteam (agentid INT NOT NULL, teamid INT NOT NULL, PRIMARY KEY (agentid, teamid));
CREATE TABLE IF NOT EXISTS htblticketsubscribers (ticketid INT NOT NULL, agentid INT NOT NULL, PRIMARY KEY (ticketid, agentid));

-- the helpdesk master and ticket list (batch W8): the look of the helpdesk tabs, teams, priorities, sources, event types,
-- custom ticket fields and news; the filter tabs each user keeps open
CREATE TABLE IF NOT EXISTS htbllook (
  customheader TINYINT(1) NOT NULL DEFAULT 0, colorbg VARCHAR(50) NOT NULL DEFAULT '#ffffff', singlebg TINYINT(1) NOT NULL DEFAULT 1,
  colorgradient1 VARCHAR(50) NOT NULL DEFAULT '#ffffff', colorgradient2 VARCHAR(50) NOT NULL DEFAULT '#e0e0e0', colortext VARCHAR(50) NOT NULL DEFAULT '#000000', nameshadow TINYINT(1) NOT NULL DEFAULT 0,
  selectedtabcolor VARCHAR(50) NOT NULL DEFAULT '#ffffff', selectedtabtext VARCHAR(50) NOT NULL DEFAULT '#000000',
  tabcolor VARCHAR(50) NOT NULL DEFAULT '#e0e0e0', tabtext VARCHAR(50) NOT NULL DEFAULT '#000000',
  font VARCHAR(100) NOT NULL DEFAULT 'Arial', name VARCHAR(300) NOT NULL DEFAULT 'Helpdesk', showname TINYINT(1) NOT NULL DEFAULT 1, logo VARCHAR(300) NOT NULL DEFAULT ''
);
INSERT INTO htbllook (customheader) SELECT 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htbllook);
CREATE TABLE IF NOT EXISTS htblteams (teamid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, teamname VARCHAR(300) NOT NULL, color VARCHAR(50) NOT NULL DEFAULT '#000000', leaderid INT NULL);
CREATE TABLE IF NOT EXISTS htblpriorities (priorityid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, priorityname VARCHAR(300) NOT NULL, color VARCHAR(50) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS htblsource (sourceid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL, icon VARCHAR(300) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS htbleventtypes (eventtypeid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL, color VARCHAR(50) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS htblcustomfields (fieldid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL, type INT NOT NULL DEFAULT 1, data VARCHAR(4000) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS htblnews (newsid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, title VARCHAR(300) NOT NULL DEFAULT '', enabled TINYINT(1) NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS htblfiltertabs (userid INT NOT NULL, tabid INT NOT NULL, filterid INT NOT NULL, PRIMARY KEY (userid, tabid));
CREATE TABLE IF NOT EXISTS htblnotes (
  noteid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ticketid INT NOT NULL, userid INT NULL, date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  note TEXT NOT NULL, notetype INT NOT NULL DEFAULT 1, KEY (ticketid)
);
-- W3: hardware the scanning service stores per asset, as the asset page's summary shows it: UPS state, sound devices,
-- motherboard, graphics cards, optical drives, logical disks (Asset/Summary/Diskspace.aspx), keyboards and the names of
-- their layouts (Asset/Summary/KeyboardLayouts.aspx), the Active Directory groups of the asset's computer account (AdGroups.aspx)
CREATE TABLE IF NOT EXISTS tblUps (
  AssetID INT NOT NULL PRIMARY KEY, BatteryStatus INT NULL, EstimatedChargeRemaining INT NULL, EstimatedMinutesRemaining INT NULL,
  BatteryVoltage DECIMAL(10,2) NULL, BatteryTemperature DECIMAL(10,2) NULL, SecondsOnBattery INT NULL, BatteryCurrent DECIMAL(10,2) NULL, LastChanged DATETIME NULL
);
CREATE TABLE IF NOT EXISTS tblSoundDevice (AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, LastChanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblBaseboard (AssetID INT NOT NULL PRIMARY KEY, Manufacturer VARCHAR(300) NULL, Product VARCHAR(300) NULL, SerialNumber VARCHAR(300) NULL, Version VARCHAR(300) NULL, LastChanged DATETIME NULL);
CREATE TABLE IF NOT EXISTS tblVideoController (AssetID INT NOT NULL, Caption VARCHAR(300) NULL, AdapterRAM BIGINT NULL, DriverVersion VARCHAR(100) NULL, LastChanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblCDROMdrive (AssetID INT NOT NULL, Drive VARCHAR(10) NULL, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, LastChanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblDiskdrives (
  AssetID INT NOT NULL, Caption VARCHAR(50) NOT NULL, Volumename VARCHAR(300) NULL, Description VARCHAR(300) NULL, DriveType INT NULL, FileSystem VARCHAR(50) NULL,
  Size BIGINT NULL, Freespace BIGINT NULL, Volumeserialnumber VARCHAR(50) NULL, LastChanged DATETIME NULL, PRIMARY KEY (AssetID, Caption)
);
-- local disks (DriveType 3) of an asset: caption, label, size and free space in KB (stored in bytes), when they last changed
CREATE PROCEDURE IF NOT EXISTS web50getdiskspace(IN comp INT)
  SELECT Caption, IFNULL(Volumename, '') AS Volumename, Size DIV 1024 AS Size, Freespace DIV 1024 AS Freespace, LastChanged FROM tblDiskdrives
  WHERE AssetID = comp AND (DriveType = 3 OR DriveType IS NULL) ORDER BY Caption;
CREATE TABLE IF NOT EXISTS tblKeyboard (AssetID INT NOT NULL, Layout VARCHAR(20) NULL, Description VARCHAR(300) NULL, LastChanged DATETIME NULL, KEY (AssetID));
CREATE TABLE IF NOT EXISTS tblKeyboardLayout (Identifier VARCHAR(20) NOT NULL PRIMARY KEY, DisplayName VARCHAR(300) NULL, Variant VARCHAR(300) NULL, FileName VARCHAR(100) NULL);
CREATE TABLE IF NOT EXISTS tblADObjects (ADObjectID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(300) NOT NULL, Description VARCHAR(1000) NULL,
  sAMAccountName VARCHAR(300) NULL, Domain VARCHAR(300) NULL);
CREATE TABLE IF NOT EXISTS tblADGroups (ADObjectID INT NOT NULL PRIMARY KEY, GroupType VARCHAR(100) NULL, ManagerADObjectId INT NULL);
CREATE TABLE IF NOT EXISTS tblADMembership (ParentAdObjectID INT NOT NULL, ChildAdObjectID INT NOT NULL, PRIMARY KEY (ParentAdObjectID, ChildAdObjectID));
CREATE TABLE IF NOT EXISTS tblADComputers (AssetID INT NOT NULL PRIMARY KEY, ADObjectID INT NOT NULL,
  OU VARCHAR(1000) NULL, Enabled TINYINT(1) NOT NULL DEFAULT 1, -- OU and account state: computer OU overview widget (W6)
  LastChanged DATETIME NULL, -- when the AD scan last read the account (W3, Asset/Bitlocker.aspx)
  AdcomputerID INT NOT NULL AUTO_INCREMENT UNIQUE, -- scanning service cleanup (30-service.sql)
  -- the AD scan's computer attributes; its objectGUID keeps one row per directory object
  Comment VARCHAR(500) NULL, Company VARCHAR(500) NULL, Description VARCHAR(500) NULL, Location VARCHAR(500) NULL, ObjectGUID CHAR(36) NULL);
-- BitLocker recovery keys stored under computer accounts (W3, Asset/Bitlocker.aspx)
CREATE TABLE IF NOT EXISTS tblBitLockerRecoveryKeys (AssetID INT NOT NULL, RecoveryKey VARCHAR(100) NOT NULL, WhenCreated DATETIME NULL, PRIMARY KEY (AssetID, RecoveryKey));
-- user page tabs (W18): a directory user's extra attribute values (phones beyond the first, web pages, extension
-- attributes; TypeId as LS.Enums.AdPropertyType), the computers users logged on to (Windows, Mac), local accounts of computers
CREATE TABLE IF NOT EXISTS tblADUserProperties (
  Username VARCHAR(150) NOT NULL, Userdomain VARCHAR(150) NOT NULL, TypeId INT NOT NULL, Value VARCHAR(1000) NOT NULL
);
CREATE TABLE IF NOT EXISTS tblCPlogoninfo (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Domain VARCHAR(150) NOT NULL, Username VARCHAR(150) NOT NULL, logontime DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS tblMacUserLogon (
  MacUserLogonId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, Name VARCHAR(300) NOT NULL, LogonTime DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS tblUsers (
  AssetID INT NOT NULL, Name VARCHAR(150) NOT NULL, Fullname VARCHAR(300) NULL, SID VARCHAR(200) NULL, Status VARCHAR(50) NULL,
  BuildInAdmin TINYINT(1) NOT NULL DEFAULT 0, Disabled TINYINT(1) NULL, Lockout TINYINT(1) NULL, PasswordChangeable TINYINT(1) NULL,
  PasswordExpires TINYINT(1) NULL, PasswordRequired TINYINT(1) NULL, PRIMARY KEY (AssetID, Name),
  UserID INT NOT NULL AUTO_INCREMENT UNIQUE -- scanning service: tblConfigLog rows point at it (30-service.sql)
);
CREATE TABLE IF NOT EXISTS tblChromeOs (
  AssetID INT NOT NULL PRIMARY KEY, AnnotatedUser VARCHAR(300) NULL, OsVersion VARCHAR(100) NULL, Status VARCHAR(50) NULL,
  ChromeOsId INT NOT NULL AUTO_INCREMENT UNIQUE -- the scanning service's cleanup deletes by it (30-service.sql)
);
CREATE TABLE IF NOT EXISTS tblAzureAdUser (
  Id CHAR(36) NOT NULL PRIMARY KEY, DisplayName VARCHAR(300) NULL, UserPrincipalName VARCHAR(300) NULL, ManagerId CHAR(36) NULL
);
-- assets related to users (user page, User/Tabs/SubPages/Relations.aspx): to the user, its OU or one of its groups
CREATE TABLE IF NOT EXISTS tsysAssetRelationTypes (
  RelationTypeID INT NOT NULL PRIMARY KEY, Name VARCHAR(200) NOT NULL, IsUserRelation TINYINT(1) NOT NULL DEFAULT 0,
  Icon16 VARCHAR(100) NULL, -- asset relations list (Asset/Relations/EditRelations.aspx)
  ReverseName VARCHAR(200) NULL, Icon10 VARCHAR(100) NULL, Standard TINYINT(1) NOT NULL DEFAULT 0, CloudId VARCHAR(100) NULL -- configuration/RelationalMapping
);
CREATE TABLE IF NOT EXISTS tblAssetRelations (
  RelationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ParentAssetID INT NOT NULL, ChildAssetID INT NOT NULL, Type INT NOT NULL,
  Comments VARCHAR(1000) NULL, StartDate DATETIME NULL, EndDate DATETIME NULL
);
CREATE TABLE IF NOT EXISTS tblAssetUserRelations (
  RelationID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Type INT NOT NULL, Username VARCHAR(150) NULL, Userdomain VARCHAR(150) NULL,
  UPN VARCHAR(300) NULL, OU VARCHAR(1000) NULL, ADObjectID INT NULL, Comments VARCHAR(1000) NULL, StartDate DATETIME NULL, EndDate DATETIME NULL
);
-- reports master (Report/Reports.master): the tables whose changes can be listed
CREATE TABLE IF NOT EXISTS tsyshisttables (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Tablename VARCHAR(100) NOT NULL, Display VARCHAR(300) NOT NULL
);
-- user page navigation (User/Navigation.aspx): the basic and advanced actions that can be run on a user
CREATE TABLE IF NOT EXISTS tsysUserActions (
  ActionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(300) NOT NULL, Action VARCHAR(2000) NOT NULL DEFAULT '',
  icon VARCHAR(100) NOT NULL DEFAULT 'action.png', confirmation TINYINT(1) NOT NULL DEFAULT 0, Advanced TINYINT(1) NOT NULL DEFAULT 0, Sortorder INT NOT NULL DEFAULT 0
);
CREATE PROCEDURE IF NOT EXISTS Web50userActionsB()
  SELECT ActionID, Description, Action, icon, confirmation FROM tsysUserActions WHERE Advanced = 0 ORDER BY Sortorder, Description;
CREATE PROCEDURE IF NOT EXISTS Web50userActionsA()
  SELECT ActionID, Description, Action, icon, confirmation FROM tsysUserActions WHERE Advanced = 1 ORDER BY Sortorder, Description;
-- W3: antivirus products the scanning service found (Security Center: state known; servers: neither state), the last scan
-- of each kind per asset, the software found on each asset (tblSoftwareUni names it) and the software name patterns of antivirus products
CREATE TABLE IF NOT EXISTS tblAntivirus (
  AssetID INT NOT NULL, DisplayName VARCHAR(300) NOT NULL, onAccessScanningEnabled TINYINT(1) NULL, productUpToDate TINYINT(1) NULL, ProductState INT NULL,
  LastChanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tsysLastscan (AssetID INT NOT NULL, CFGcode INT NOT NULL DEFAULT 0, Lasttime DATETIME NULL, Scantime DECIMAL(10,2) NULL, PRIMARY KEY (AssetID, CFGcode));
CREATE TABLE IF NOT EXISTS tblSoftwareUni (SoftID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, softwareName VARCHAR(300) NOT NULL, SoftwarePublisher VARCHAR(300) NULL, Approved INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS tblSoftware (AssetID INT NOT NULL, softID INT NOT NULL, softwareVersion VARCHAR(100) NULL, Installdate DATETIME NULL, LastChanged DATETIME NULL, KEY (AssetID), KEY (softID));
CREATE TABLE IF NOT EXISTS tsysantivirus (Software VARCHAR(300) NOT NULL PRIMARY KEY);
INSERT IGNORE INTO tsysantivirus (Software) VALUES ('%antivirus%'), ('%endpoint protection%'), ('%defender%'), ('%sophos%'), ('%eset%'), ('%kaspersky%');
-- W3: toners of a printer (Asset/Summary/Printer.aspx): level and maximum (-3: level unknown but some left, other negatives unknown), colour number as the scanning service gives it
CREATE TABLE IF NOT EXISTS tblCustDevPrinter (
  AssetID INT NOT NULL, Tonernr INT NOT NULL, Tonername VARCHAR(300) NULL, TonerColorName VARCHAR(100) NULL, TonerColorNr INT NULL,
  TonerMaximum INT NULL, TonerRemaining INT NULL, Tonerslot VARCHAR(100) NULL, Tonerstatus VARCHAR(100) NULL, PRIMARY KEY (AssetID, Tonernr)
);
-- W3: network of an asset (Asset/Summary/Interfaces.aspx): SNMP interfaces of switches and other SNMP devices, the MAC
-- addresses each port saw (IndirectlyConnected 1: seen through another switch), the interface type names, the MAC addresses
-- of each asset, and the interfaces Linux and Mac scans found
CREATE TABLE IF NOT EXISTS tblSNMPInfo (
  AssetID INT NOT NULL, IfIndex INT NOT NULL, IfDescription VARCHAR(300) NULL, IfType INT NULL, IfMTU INT NULL, IfSpeed BIGINT NULL,
  IfMacaddress VARCHAR(50) NULL, IfAdminstatus INT NULL, IfOperstatus INT NULL, IfIPAddress VARCHAR(1000) NULL, IfMask VARCHAR(1000) NULL,
  Portname VARCHAR(300) NULL, Uplink VARCHAR(5) NULL, Vlan VARCHAR(100) NULL, ifName VARCHAR(300) NULL, ifAlias VARCHAR(300) NULL, PRIMARY KEY (AssetID, IfIndex)
);
CREATE TABLE IF NOT EXISTS tblSNMPAssetMac (
  AssetID INT NOT NULL, IfIndex INT NOT NULL, AssetMacAddress VARCHAR(50) NOT NULL, IndirectlyConnected TINYINT(1) NOT NULL DEFAULT 0, LastSeen DATETIME NULL,
  PRIMARY KEY (AssetID, IfIndex, AssetMacAddress), KEY (AssetMacAddress)
);
CREATE TABLE IF NOT EXISTS tblSNMPIfTypes (IfType INT NOT NULL PRIMARY KEY, IfTypename VARCHAR(100) NOT NULL);
INSERT IGNORE INTO tblSNMPIfTypes (IfType, IfTypename) VALUES (1, 'other'), (6, 'ethernetCsmacd'), (24, 'softwareLoopback'), (53, 'propVirtual'), (71, 'ieee80211'), (131, 'tunnel'), (135, 'l2vlan'), (161, 'ieee8023adLag');
CREATE TABLE IF NOT EXISTS tblAssetMacAddress (AssetID INT NOT NULL, Mac VARCHAR(50) NOT NULL, PRIMARY KEY (AssetID, Mac), KEY (Mac));
CREATE TABLE IF NOT EXISTS tblLinuxNetworkDetection (
  AssetID INT NOT NULL, Name VARCHAR(100) NULL, LinkEncap VARCHAR(100) NULL, Mac VARCHAR(50) NULL, Ipv4 VARCHAR(1000) NULL, Ipv6 VARCHAR(1000) NULL,
  Broadcast VARCHAR(100) NULL, Subnetmask VARCHAR(1000) NULL, Scope VARCHAR(100) NULL, Gateway VARCHAR(100) NULL, KEY (AssetID),
  Lastchanged DATETIME NULL -- scanning service (LinuxScanningRepository.SaveLinuxNetworkDetection)
);
CREATE TABLE IF NOT EXISTS tblMacNetwork (
  AssetID INT NOT NULL, Name VARCHAR(300) NULL, ServiceOrder INT NULL, Hardware VARCHAR(100) NULL, BSDDeviceName VARCHAR(100) NULL, Type VARCHAR(100) NULL,
  Mac VARCHAR(50) NULL, Ipv4 VARCHAR(1000) NULL, Ipv4Mask VARCHAR(1000) NULL, Ipv6 VARCHAR(1000) NULL, Ipv6Prefix VARCHAR(1000) NULL, Gateway VARCHAR(300) NULL, KEY (AssetID)
);
-- W3: the asset page's event log section (Asset/Summary/EventlogEntries.aspx): the three newest events of an asset, and
-- the three sources/kinds with the most events in the last seven days
CREATE PROCEDURE IF NOT EXISTS web50getEvent1comp(IN comp INT)
  SELECT AssetID, Eventtype, Eventcode, Sourcename, Message, TimeGenerated AS Timegenerated FROM tblNtlog
  WHERE AssetID = comp ORDER BY TimeGenerated DESC, EventlogID DESC LIMIT 3;
CREATE PROCEDURE IF NOT EXISTS web50eventsummary(IN comp INT)
  SELECT AssetID, Sourcename, Eventtype, COUNT(EventlogID) AS Total FROM tblNtlog
  WHERE AssetID = comp AND TimeGenerated > NOW() - INTERVAL 6 DAY GROUP BY AssetID, Sourcename, Eventtype ORDER BY Total DESC LIMIT 3;
-- calendar events (htblschedule) with their repeat rule and the agents and teams they are shared with
CREATE TABLE IF NOT EXISTS htblschedule (
  scheduleid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, title VARCHAR(500) NOT NULL DEFAULT '', description TEXT NULL, date DATETIME NOT NULL, enddate DATETIME NOT NULL,
  typeid INT NULL, allday TINYINT(1) NOT NULL DEFAULT 0, createdby INT NULL, alteredby INT NULL, status INT NOT NULL DEFAULT 0, ticketid INT NULL,
  reminder INT NULL, public TINYINT(1) NOT NULL DEFAULT 0, deleted TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS htblschedulerepeat (
  repeatid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, scheduleid INT NOT NULL, repeattype INT NOT NULL DEFAULT 0, amount INT NOT NULL DEFAULT 1, dayofmonth INT NULL,
  ends INT NOT NULL DEFAULT 0, occurrences INT NULL, weekdays VARCHAR(50) NULL, day INT NULL, enddate DATETIME NULL
);
CREATE TABLE IF NOT EXISTS htblscheduleagents (ScheduleID INT NOT NULL, AgentID INT NOT NULL, editAllowed TINYINT(1) NOT NULL DEFAULT 0, PRIMARY KEY (ScheduleID, AgentID));
CREATE TABLE IF NOT EXISTS htblscheduleteams (ScheduleID INT NOT NULL, TeamID INT NOT NULL, editAllowed TINYINT(1) NOT NULL DEFAULT 0, PRIMARY KEY (ScheduleID, TeamID));
-- W3: file systems of a Linux/Unix asset as df shows them (sizes in MB), for Asset/Summary/SshVolumes.aspx
CREATE TABLE IF NOT EXISTS tblLinuxHardDisks (
  AssetID INT NOT NULL, Filesystem VARCHAR(300) NULL, Size VARCHAR(50) NULL, Used VARCHAR(50) NULL, Available VARCHAR(50) NULL,
  Percentage VARCHAR(10) NULL, MountedOn VARCHAR(300) NULL, LastChanged DATETIME NULL, KEY (AssetID)
);
CREATE PROCEDURE IF NOT EXISTS web50hwlinuxDiskpartition(IN comp INT, IN hostid INT)
  SELECT Filesystem AS filesystem, Size, Available, Used AS used, Percentage AS percentage, MountedOn AS mountedon FROM tblLinuxHardDisks
  WHERE AssetID = comp ORDER BY MountedOn;
-- W3: warranty the manufacturer's warranty service returned for an asset (LastWarrantySuccess: when it last answered), and its services
CREATE TABLE IF NOT EXISTS tblWarranty (
  WarrantyId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, PurchaseCountry VARCHAR(100) NULL, ShipDate DATETIME NULL, LastWarrantySuccess DATETIME NULL,
  LastWarrantyTry DATETIME NULL, Error VARCHAR(4000) NULL, -- the last try and its error (scanning service; the asset's scan time page shows the try)
  ForceUpdate TINYINT(1) NOT NULL DEFAULT 0, -- fetch again at the asset's next scan whatever the wait days (the scan's queue check reads it)
  KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblWarrantyDetails (
  WarrantyDetailsId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, WarrantyId INT NOT NULL, WarrantyStartDate DATETIME NULL, WarrantyEndDate DATETIME NULL, ServiceType VARCHAR(300) NULL, KEY (WarrantyId)
);
-- W3: scan items (CFGname, code of tsysLastscan.CFGcode) with how often (Waitdays) and whether (Mode: LS.Enums.ScanItemMode) the
-- scanning service scans them; when SCCM last scanned an asset; the nodes of Windows clusters. Asset/Helpers/LastScanRow.aspx
CREATE TABLE IF NOT EXISTS TsysWaittime (CFGCode INT NOT NULL PRIMARY KEY, CFGname VARCHAR(100) NOT NULL, Waitdays INT NOT NULL DEFAULT 0, Mode INT NOT NULL DEFAULT 0, UNIQUE KEY (CFGname),
  Trackchanges TINYINT(1) NOT NULL DEFAULT 0); -- scanning service (30-service.sql)
CREATE TABLE IF NOT EXISTS tblSccmAsset (AssetID INT NOT NULL PRIMARY KEY, LastScanDate DATETIME NULL,
  SccmAssetId INT NOT NULL AUTO_INCREMENT UNIQUE); -- the scanning service's cleanup deletes by it (30-service.sql)
CREATE TABLE IF NOT EXISTS tblWindowsClusterNode (WindowsClusterId INT NOT NULL, AssetId INT NOT NULL, PRIMARY KEY (WindowsClusterId, AssetId),
  WindowsClusterNodeId INT NOT NULL AUTO_INCREMENT UNIQUE); -- the scanning service's cluster logs point at it (30-service.sql)
CREATE PROCEDURE IF NOT EXISTS web50getScantime(IN comp INT, IN cfgname VARCHAR(100))
  SELECT TsysWaittime.Waitdays, TsysLastscan.Lasttime, TsysLastscan.Scantime, TsysWaittime.Mode FROM TsysWaittime
  INNER JOIN TsysLastscan ON TsysWaittime.CFGCode = TsysLastscan.CFGcode WHERE TsysLastscan.AssetID = comp AND TsysWaittime.CFGname = cfgname;
-- W3: the computer account of an asset in Active Directory (Asset/Summary/ActiveDirectory.aspx)
CREATE PROCEDURE IF NOT EXISTS Web50GetAD(IN comp INT)
  SELECT tblADObjects.Name AS `Name`, tblADObjects.Description AS `Description`, tblADComputers.OU AS `OU`,
         CASE tblADComputers.Enabled WHEN 1 THEN 'Enabled' ELSE 'Disabled' END AS `Account`, tblADComputers.LastChanged AS `Last scanned`
  FROM tblADComputers INNER JOIN tblADObjects ON tblADObjects.ADObjectID = tblADComputers.ADObjectID WHERE tblADComputers.AssetID = comp;

-- Scanning targets (W14): IP ranges of a scanning server, listed by Scanning/ScanningMethods/ScanningTargets.aspx.
CREATE TABLE IF NOT EXISTS tsysIPScanRanges (
  IprangeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Servername VARCHAR(60) NOT NULL,
  Ipstart VARCHAR(50) NOT NULL,
  Ipend VARCHAR(50) NOT NULL,
  Enabled TINYINT(1) NOT NULL DEFAULT 1,
  Description VARCHAR(500) NULL,
  LastIPScan DATETIME NULL,
  ScanNow TINYINT(1) NOT NULL DEFAULT 0,
  ErrorText VARCHAR(1000) NULL,
  PingTimeout INT NOT NULL DEFAULT 1,
  DontPing TINYINT(1) NOT NULL DEFAULT 0, SavePingedIP TINYINT(1) NOT NULL DEFAULT 1, IPIgnoreWindows TINYINT(1) NOT NULL DEFAULT 0,
  IPIgnoreKnownWindows TINYINT(1) NOT NULL DEFAULT 0, NoSSH TINYINT(1) NOT NULL DEFAULT 0, SSHport INT NOT NULL DEFAULT 22, SIPport INT NOT NULL DEFAULT 5060,
  -- weekly schedule: Day1 (Monday) .. Day7 (Sunday) and the time of day of each; IP ranges don't repeat (Recurring stays 0)
  Recurring TINYINT(1) NOT NULL DEFAULT 0,
  Day1 TINYINT(1) NOT NULL DEFAULT 0, Day1Time TIME NOT NULL DEFAULT '00:00:00', Day2 TINYINT(1) NOT NULL DEFAULT 0, Day2Time TIME NOT NULL DEFAULT '00:00:00', Day3 TINYINT(1) NOT NULL DEFAULT 0, Day3Time TIME NOT NULL DEFAULT '00:00:00', Day4 TINYINT(1) NOT NULL DEFAULT 0, Day4Time TIME NOT NULL DEFAULT '00:00:00', Day5 TINYINT(1) NOT NULL DEFAULT 0, Day5Time TIME NOT NULL DEFAULT '00:00:00', Day6 TINYINT(1) NOT NULL DEFAULT 0, Day6Time TIME NOT NULL DEFAULT '00:00:00', Day7 TINYINT(1) NOT NULL DEFAULT 0, Day7Time TIME NOT NULL DEFAULT '00:00:00'
);

-- software licence tracking (Software/licenses/SoftwareLicenses.aspx): the software licences kept, by name (W17)
CREATE TABLE IF NOT EXISTS tblLicenses (LicenseidID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, softwareName VARCHAR(300) NOT NULL);
-- the registry places the scanning service reads product keys from (Software/ProductKeys): SerialID 1 Microsoft, 2 Adobe, 3 plain text (W17)
CREATE TABLE IF NOT EXISTS TsysSerials (Product VARCHAR(300) NOT NULL PRIMARY KEY, Regkey VARCHAR(500) NOT NULL, Value VARCHAR(300) NOT NULL, SerialID INT NOT NULL DEFAULT 1, Enabled BOOLEAN NOT NULL DEFAULT 1, Variations BOOLEAN NOT NULL DEFAULT 0);

-- helpdesk user configuration (W9): the Windows groups and users holding a role, the 5.x web roles, the ticket types of a team
CREATE TABLE IF NOT EXISTS tsysRoleMembers (RoleID INT NOT NULL, Member VARCHAR(300) NOT NULL, PRIMARY KEY (RoleID, Member));
CREATE TABLE IF NOT EXISTS tsysWebRoles (AuthID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AuthMembers VARCHAR(4000) NULL, AuthDescription VARCHAR(300) NULL);
CREATE TABLE IF NOT EXISTS htbltickettypeteams (tickettypeid INT NOT NULL, teamid INT NOT NULL, PRIMARY KEY (tickettypeid, teamid));
-- software authorization (Software/Authorization): tblSoftwareUni.Approved above rates the software; the Active-X controls allowed (W17)
CREATE TABLE IF NOT EXISTS tblSafeguids (guid VARCHAR(100) NOT NULL PRIMARY KEY, Remark VARCHAR(500) NULL);
-- WR-9 (configuration A): allowed administrators (configuration/UserPages; the "Unauthorized Administrators" report reads them),
-- the user actions' enabled and hyperlink flags, and the two
-- SQL Server names the database server page asks for, answered from MariaDB's own catalogue
-- (the SNMP OID lookup the asset mapping page keeps is tsysOidLookup in 30-service.sql)
CREATE TABLE IF NOT EXISTS tsysadmins (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Domain VARCHAR(150) NOT NULL, AdminName VARCHAR(150) NOT NULL);
ALTER TABLE tsysUserActions ADD COLUMN IF NOT EXISTS enabled TINYINT(1) NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS ishyperlink TINYINT(1) NOT NULL DEFAULT 0;
CREATE FUNCTION IF NOT EXISTS SERVERPROPERTY(property VARCHAR(128)) RETURNS VARCHAR(255) DETERMINISTIC
  RETURN CASE WHEN property IN ('ServerName', 'MachineName') THEN @@hostname WHEN property = 'ProductVersion' THEN VERSION() END;
CREATE PROCEDURE IF NOT EXISTS sp_spaceused()
  SELECT DATABASE() AS database_name,
         CONCAT(ROUND(SUM(data_length + index_length) / 1048576, 2), ' MB') AS database_size,
         CONCAT(ROUND(SUM(data_free) / 1048576, 2), ' MB') AS `unallocated space`
  FROM information_schema.TABLES WHERE table_schema = DATABASE();
-- WR-11: the package share of an IP range location (asset groups page, configuration/Assetgroups)
ALTER TABLE tsysIPLocations ADD COLUMN IF NOT EXISTS PackageShare VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS ShareUsername VARCHAR(300) NULL;
-- WR-11: the role of a Windows computer in its domain (Win32_ComputerSystem.DomainRole), named in dynamic group filters
CREATE TABLE IF NOT EXISTS tsysDomainRoles (Domainrole INT NOT NULL PRIMARY KEY, Domainrolename VARCHAR(100) NOT NULL);
INSERT IGNORE INTO tsysDomainRoles VALUES (0, 'Standalone Workstation'), (1, 'Member Workstation'), (2, 'Standalone Server'), (3, 'Member Server'),
  (4, 'Backup Domain Controller'), (5, 'Primary Domain Controller');
-- WR-11: the filter lines of a dynamic asset group (asset groups page, AssetgroupsActions.aspx addFilter/editFilter/delFilter), which
-- LS.DynamicGroup.Querybuilder turns into the group's assets: Compare the field (DynamicGroup.Fields; above 18 the custom field
-- Compare - 18), Operator 1-6 as the filter form's list (equal, not equal, like, not like, >=, <=), VersionCompareValue the software version (Compare 3)
CREATE TABLE IF NOT EXISTS tblAssetGroupFilter (
  FilterID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetGroupID INT NOT NULL, Compare INT NOT NULL, Operator INT NOT NULL,
  Comparevalue VARCHAR(1000) NULL, VersionCompareValue VARCHAR(300) NULL, KEY (AssetGroupID)
);
-- WR-11: discovery hubs' links to a scanning server (Configuration/HubLinkOverview, the connected hubs widget); ApprovalStatus as
-- LS.Enums.HubLinkStatus (the scanning service's LinkStatus numbers), LastSynced: the hub's last data
CREATE TABLE IF NOT EXISTS tsysHubLinks (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, HubId CHAR(36) NOT NULL UNIQUE, HubName VARCHAR(300) NOT NULL, ServerName VARCHAR(60) NOT NULL,
  ApprovalStatus INT NOT NULL DEFAULT 2, LinkRequestDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, LastSynced DATETIME NULL
);
-- WR-11: keys of the helpdesk API (configuration/Api/HelpdeskApi.aspx; api.aspx?key=)
CREATE TABLE IF NOT EXISTS tsysApiKeys (keyid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, description VARCHAR(300) NOT NULL, `key` VARCHAR(300) NOT NULL UNIQUE);
-- WR-11: the asset pages configuration (configuration/AssetPages): asset states and custom fields under their older names (views
-- of tblState and tsysAssetCustomNames), the kinds of custom field (LS.Enums.CustomColumnTypes), the asset page's actions
-- (pageindex 1) and the vendors' support links
CREATE OR REPLACE VIEW tsysassetstates AS SELECT State, Statename, PreserveOnRescan, CloudId FROM tblState;
CREATE OR REPLACE VIEW tsysCustomNames AS SELECT ID, Name AS Customname, Displayname, Info, Type, CValues AS Tvalues FROM tsysAssetCustomNames;
CREATE TABLE IF NOT EXISTS tsysCustomFieldTypes (typeid INT NOT NULL PRIMARY KEY, typename VARCHAR(50) NOT NULL);
INSERT IGNORE INTO tsysCustomFieldTypes VALUES (0, 'Text'), (1, 'Number'), (2, 'Date'), (3, 'Checkbox'), (4, 'Combobox'), (5, 'DateUs'), (6, 'Currency'),
  (7, 'Hyperlink'), (8, 'Textarea'), (9, 'DateTime'), (10, 'Email'), (11, 'Phone'), (12, 'MultiSelect');
CREATE TABLE IF NOT EXISTS tsysactions (
  ActionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(300) NOT NULL, Action VARCHAR(2000) NOT NULL, Icon VARCHAR(100) NOT NULL DEFAULT '',
  Sortorder INT NOT NULL DEFAULT 1000, enabled INT NOT NULL DEFAULT -1, confirmation INT NOT NULL DEFAULT 0, advanced INT NOT NULL DEFAULT 0,
  ishyperlink INT NOT NULL DEFAULT 0, pageindex INT NOT NULL DEFAULT 1 -- flags: -1 on, 0 off (the page's ConvertChecked)
);
CREATE TABLE IF NOT EXISTS tsysassetlinks (sysassetlinksid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Vendor VARCHAR(300) NOT NULL, Assetlink VARCHAR(1000) NULL);

-- WR-15 (W17): deployment pages (deployment/DeploymentActions.aspx): the step types of the step form (the names are the ids of
-- its sections, which the form's script shows by the chosen name), the condition types of a condition step (4: the host's
-- operating system, a pattern on tsysOS.OSname the scanning service expands) and the conditions each type offers
CREATE TABLE IF NOT EXISTS tsysPackageStepTypes (StepType INT NOT NULL PRIMARY KEY, StepTypeName VARCHAR(100) NOT NULL);
INSERT IGNORE INTO tsysPackageStepTypes (StepType, StepTypeName) VALUES (1, 'installer'), (2, 'command'), (3, 'killprocess'), (4, 'script'), (5, 'condition'), (6, 'MSIUninstaller');
CREATE TABLE IF NOT EXISTS tsysPackageConditionTypes (ConditionTypeID INT NOT NULL PRIMARY KEY, TypeName VARCHAR(100) NOT NULL);
INSERT IGNORE INTO tsysPackageConditionTypes (ConditionTypeID, TypeName) VALUES (1, 'File'), (2, 'Registry'), (3, 'Architecture'), (4, 'Operating system');
CREATE TABLE IF NOT EXISTS tsysPackageConditionNames (ConditionNameID INT NOT NULL PRIMARY KEY, ConditionTypeID INT NOT NULL, ConditionName VARCHAR(100) NOT NULL);
INSERT IGNORE INTO tsysPackageConditionNames (ConditionNameID, ConditionTypeID, ConditionName) VALUES
  (1, 1, 'Exists'), (2, 1, 'Does not exist'), (3, 1, 'Version equals'), (4, 1, 'Version is lower than'), (5, 1, 'Version is higher than'),
  (6, 2, 'Exists'), (7, 2, 'Does not exist'), (8, 2, 'Value equals'), (9, 2, 'Value differs from'),
  (10, 3, 'Is 64-bit'), (11, 3, 'Is 32-bit'), (12, 4, 'Is'), (13, 4, 'Is not');
-- WR-15: the software report of the navigation bar's Software entry (Software/report.aspx?det=web50windowssoftware): each
-- software with its publisher and the number of assets it is installed on
CREATE OR REPLACE VIEW web50windowssoftware AS
  SELECT tblSoftwareUni.SoftID, tblSoftwareUni.softwareName AS Software, tblSoftwareUni.SoftwarePublisher AS Publisher,
         COUNT(DISTINCT tblSoftware.AssetID) AS Total
  FROM tblSoftwareUni JOIN tblSoftware ON tblSoftware.softID = tblSoftwareUni.SoftID
  GROUP BY tblSoftwareUni.SoftID, tblSoftwareUni.softwareName, tblSoftwareUni.SoftwarePublisher;
INSERT IGNORE INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50windowssoftware', 'Installed software');
-- WR-15: the Microsoft 365 organization page (Software/OrganizationOffice365.aspx?tenantid=): the organization's address and
-- directory synchronisation, its domains and its users (global administrators among them)
ALTER TABLE tblO365Organization ADD COLUMN IF NOT EXISTS Street VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS City VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS PostalCode VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS State VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Country VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS CountryName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS TelephoneNumber VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS DirSyncEnabled BOOLEAN NULL, ADD COLUMN IF NOT EXISTS CompanyLastDirSyncTime DATETIME NULL, ADD COLUMN IF NOT EXISTS LastScan DATETIME NULL;
CREATE TABLE IF NOT EXISTS tblO365Domain (
  TenantId CHAR(36) NOT NULL, DomainName VARCHAR(300) NOT NULL, AuthenticationType VARCHAR(50) NULL, IsAdminManaged BOOLEAN NULL, IsDefault BOOLEAN NULL,
  IsInitial BOOLEAN NULL, IsRoot BOOLEAN NULL, IsVerified BOOLEAN NULL, SupportedServices VARCHAR(500) NULL, PRIMARY KEY (TenantId, DomainName)
);
CREATE TABLE IF NOT EXISTS tblO365User (
  TenantId CHAR(36) NOT NULL, UserPrincipalName VARCHAR(300) NOT NULL, DisplayName VARCHAR(300) NULL, Mail VARCHAR(300) NULL,
  PasswordPolicies VARCHAR(300) NULL, IsLicensed BOOLEAN NULL, IsGlobalAdmin BOOLEAN NOT NULL DEFAULT 0, Userdomain VARCHAR(150) NULL, Username VARCHAR(150) NULL,
  PRIMARY KEY (TenantId, UserPrincipalName)
);
-- WR-15: software licence tracking (Software/licenses/LicenseActions.aspx, the compliance report licensecalc.aspx): a licence's
-- details, its types, the software it covers (names and versions as LIKE patterns, an empty version any), its orders and its documents
ALTER TABLE tblLicenses ADD COLUMN IF NOT EXISTS LicenseType INT NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS LicenseTypeComments VARCHAR(4000) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS LicenseContract BOOLEAN NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS LicenseExpiration DATETIME NULL,
  ADD COLUMN IF NOT EXISTS LicenseContact VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS LicenseOwner VARCHAR(300) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS Comments VARCHAR(4000) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS Priceperlicense DECIMAL(18,2) NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS tsysLicenseTypes (LicenseType INT NOT NULL PRIMARY KEY, LicenseTypeName VARCHAR(100) NOT NULL);
INSERT IGNORE INTO tsysLicenseTypes (LicenseType, LicenseTypeName) VALUES (1, 'Per installation'), (2, 'Per user'), (3, 'Per device'), (4, 'Site license'), (5, 'Subscription');
CREATE TABLE IF NOT EXISTS tblLicensesSub (
  LicenseSubID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LicenseidID INT NOT NULL, softwareName VARCHAR(300) NOT NULL, softwareVersion VARCHAR(100) NOT NULL DEFAULT '', KEY (LicenseidID)
);
CREATE TABLE IF NOT EXISTS tblLicensesSubOrders (
  LicensesuborderID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LicenseidID INT NOT NULL, Orderdate DATETIME NOT NULL, Nrlicenses INT NOT NULL,
  Priceperlicense DECIMAL(18,2) NOT NULL DEFAULT 0, Ordernumber VARCHAR(300) NOT NULL DEFAULT '', Comments VARCHAR(4000) NOT NULL DEFAULT '',
  Licensekey VARCHAR(500) NOT NULL DEFAULT '', KEY (LicenseidID)
);
CREATE TABLE IF NOT EXISTS tblLicensesSubDocs (
  Doclink INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LicenseidID INT NOT NULL, Docname VARCHAR(300) NOT NULL, Comments VARCHAR(4000) NOT NULL DEFAULT '',
  FileName VARCHAR(300) NOT NULL DEFAULT '', Content LONGBLOB NULL, KEY (LicenseidID)
);
-- the compliance report: per licence its installed software (an empty row when none is found), the assets using it, the
-- licences ordered, how many are missing and what they would cost
CREATE PROCEDURE IF NOT EXISTS web50softwarelicenses()
  SELECT l.LicenseidID AS licenseidid, l.softwareName AS license, t.LicenseTypeName AS licensetypename, IFNULL(u.inuse, 0) AS `number in use`,
         IFNULL(o.nrlicenses, 0) AS nrlicenses, l.Priceperlicense, IFNULL(u.inuse, 0) - IFNULL(o.nrlicenses, 0) AS missing,
         CASE WHEN IFNULL(u.inuse, 0) > IFNULL(o.nrlicenses, 0) THEN (IFNULL(u.inuse, 0) - IFNULL(o.nrlicenses, 0)) * l.Priceperlicense END AS price,
         l.LicenseOwner, l.LicenseContact, IFNULL(m.softwareName, '') AS softwarename, m.softwareVersion AS softwareversion,
         m.SoftwarePublisher AS softwarepublisher, m.subtotal
  FROM tblLicenses l
  LEFT JOIN tsysLicenseTypes t ON t.LicenseType = l.LicenseType
  LEFT JOIN (SELECT LicenseidID, SUM(Nrlicenses) AS nrlicenses FROM tblLicensesSubOrders GROUP BY LicenseidID) o ON o.LicenseidID = l.LicenseidID
  LEFT JOIN (SELECT sub.LicenseidID, COUNT(DISTINCT s.AssetID) AS inuse FROM tblLicensesSub sub
             JOIN tblSoftwareUni su ON su.softwareName LIKE sub.softwareName
             JOIN tblSoftware s ON s.softID = su.SoftID AND IFNULL(s.softwareVersion, '') LIKE IF(sub.softwareVersion = '', '%', sub.softwareVersion)
             GROUP BY sub.LicenseidID) u ON u.LicenseidID = l.LicenseidID
  LEFT JOIN (SELECT sub.LicenseidID, su.softwareName, IFNULL(s.softwareVersion, '') AS softwareVersion, IFNULL(su.SoftwarePublisher, '') AS SoftwarePublisher,
                    COUNT(DISTINCT s.AssetID) AS subtotal FROM tblLicensesSub sub
             JOIN tblSoftwareUni su ON su.softwareName LIKE sub.softwareName
             JOIN tblSoftware s ON s.softID = su.SoftID AND IFNULL(s.softwareVersion, '') LIKE IF(sub.softwareVersion = '', '%', sub.softwareVersion)
             GROUP BY sub.LicenseidID, su.softwareName, s.softwareVersion, su.SoftwarePublisher) m ON m.LicenseidID = l.LicenseidID
  ORDER BY l.softwareName, l.LicenseidID, m.softwareName, m.softwareVersion;
-- WR-15: Windows (operating system) licences (Software/licenses/windowslicenses.aspx, LicenseActions.aspx ?action=getosinfo,
-- getossoftware, addos): a licence is named after the operating system it was made for (OS: Caption and OtherTypeDescription of
-- tblOperatingsystem, trimmed) and covers the operating systems of tblOssubLicenses
CREATE TABLE IF NOT EXISTS tblOsLicenses (
  OSLicenseidID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, OS VARCHAR(300) NOT NULL, Comments VARCHAR(4000) NOT NULL DEFAULT '',
  LicenseContact VARCHAR(300) NOT NULL DEFAULT '', LicenseOwner VARCHAR(300) NOT NULL DEFAULT '', Priceperlicense DECIMAL(18,2) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS tblOssubLicenses (
  OSLicensesubid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, OSLicenseidID INT NOT NULL, OS VARCHAR(300) NOT NULL, KEY (OSLicenseidID)
);
-- a Windows licence's orders (LicenseActions.aspx?action=addorder&to=os, getosorders)
CREATE TABLE IF NOT EXISTS tblOssubLicensesOrders (
  OSLicensesuborderid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, OSLicenseidID INT NOT NULL, Orderdate DATETIME NOT NULL, Nrlicenses INT NOT NULL,
  Priceperlicense DECIMAL(18,2) NOT NULL DEFAULT 0, Ordernumber VARCHAR(300) NOT NULL DEFAULT '', Comments VARCHAR(4000) NOT NULL DEFAULT '',
  Licensekey VARCHAR(500) NOT NULL DEFAULT '', KEY (OSLicenseidID)
);
-- a Windows licence's documents (LicenseActions.aspx?action=adddoc&to=os, getosdocs, getosdocfile)
CREATE TABLE IF NOT EXISTS tblOsLicensesDocs (
  Doclink INT NOT NULL AUTO_INCREMENT PRIMARY KEY, OSLicenseidID INT NOT NULL, Docname VARCHAR(300) NOT NULL, Comments VARCHAR(4000) NOT NULL DEFAULT '',
  FileName VARCHAR(300) NOT NULL DEFAULT '', Content LONGBLOB NULL, KEY (OSLicenseidID)
);
-- the Windows licence compliance report (licensecalcOS.aspx): per licence each covered operating system with the active assets
-- running it (an empty row when none), the assets in use, the licences ordered, how many are missing and what they would cost
CREATE PROCEDURE IF NOT EXISTS web50OSlicenses()
  SELECT l.OSLicenseidID AS OSlicenseidid, l.OS AS license, IFNULL(u.inuse, 0) AS `number in use`, IFNULL(o.nrlicenses, 0) AS nrlicenses,
         l.Priceperlicense, IFNULL(u.inuse, 0) - IFNULL(o.nrlicenses, 0) AS missing,
         CASE WHEN IFNULL(u.inuse, 0) > IFNULL(o.nrlicenses, 0) THEN (IFNULL(u.inuse, 0) - IFNULL(o.nrlicenses, 0)) * l.Priceperlicense END AS price,
         l.LicenseOwner, l.LicenseContact, IFNULL(m.OS, '') AS OS, m.subtotal
  FROM tblOsLicenses l
  LEFT JOIN (SELECT OSLicenseidID, SUM(Nrlicenses) AS nrlicenses FROM tblOssubLicensesOrders GROUP BY OSLicenseidID) o ON o.OSLicenseidID = l.OSLicenseidID
  LEFT JOIN (SELECT sub.OSLicenseidID, sub.OS, COUNT(DISTINCT os.AssetID) AS subtotal FROM tblOssubLicenses sub
             JOIN tblOperatingsystem os ON TRIM(CONCAT(IFNULL(os.Caption, ''), ' ', IFNULL(os.OtherTypeDescription, ''))) = sub.OS
             JOIN tblAssetCustom c ON c.AssetID = os.AssetID AND c.State = 1 GROUP BY sub.OSLicenseidID, sub.OS) m ON m.OSLicenseidID = l.OSLicenseidID
  LEFT JOIN (SELECT sub.OSLicenseidID, COUNT(DISTINCT os.AssetID) AS inuse FROM tblOssubLicenses sub
             JOIN tblOperatingsystem os ON TRIM(CONCAT(IFNULL(os.Caption, ''), ' ', IFNULL(os.OtherTypeDescription, ''))) = sub.OS
             JOIN tblAssetCustom c ON c.AssetID = os.AssetID AND c.State = 1 GROUP BY sub.OSLicenseidID) u ON u.OSLicenseidID = l.OSLicenseidID
  ORDER BY l.OS, l.OSLicenseidID, m.OS;
-- WR-15: SQL Server licences (Software/licenses/sqllicenses.aspx, LicenseActions.aspx ?action=getsqlinfo, getsqlservers,
-- getsqlorders, getsqldocs, addsqllicense, addsqlserver; the compliance report licensecalcSQL.aspx). A server group is licensed
-- by one model (tsysSqlLicenseTypes): per server, per processor or per core of each server, server + CALs (per server, or shared:
-- NrOfTerms CALs in all), or a monthly subscription up to LicenseExpiration; NrOfTerms is the processors, cores or CALs a server needs
CREATE TABLE IF NOT EXISTS tsysSqlLicenseTypes (LicenseType INT NOT NULL PRIMARY KEY, LicenseTypeName VARCHAR(100) NOT NULL);
INSERT IGNORE INTO tsysSqlLicenseTypes (LicenseType, LicenseTypeName) VALUES (1, 'Per server'), (2, 'Per processor'), (3, 'Per core'), (4, 'Server + CAL'), (5, 'Subscription');
CREATE TABLE IF NOT EXISTS tblSqlLicenses (
  LicenseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(300) NOT NULL, LicenseType INT NOT NULL DEFAULT 1, PricePerServer DECIMAL(18,2) NOT NULL DEFAULT 0,
  LicenseTypeComments VARCHAR(4000) NOT NULL DEFAULT '', SharedCAL BOOLEAN NOT NULL DEFAULT 0, NrOfTerms INT NOT NULL DEFAULT 0,
  PricePerTerm DECIMAL(18,2) NOT NULL DEFAULT 0, LicenseExpiration DATETIME NULL, LicenseContact VARCHAR(300) NOT NULL DEFAULT '',
  LicenseOwner VARCHAR(300) NOT NULL DEFAULT '', Comments VARCHAR(4000) NOT NULL DEFAULT ''
);
-- a group's servers: the SQL Server name and the asset name as LIKE patterns ('%express%' and '%' take every Express edition)
CREATE TABLE IF NOT EXISTS tblSqlLicensesServers (
  SubServerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LicenseID INT NOT NULL, Name VARCHAR(300) NOT NULL, AssetName VARCHAR(300) NOT NULL DEFAULT '%', KEY (LicenseID)
);
-- a group's orders: server licences (ServerOrder) and the units of its model (processors, cores, CALs, months)
CREATE TABLE IF NOT EXISTS tblSqlLicensesOrders (
  Licenseorderid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LicenseID INT NOT NULL, ServerOrder BOOLEAN NOT NULL DEFAULT 0, Orderdate DATETIME NOT NULL,
  Nrlicenses INT NOT NULL, Priceperlicense DECIMAL(18,2) NOT NULL DEFAULT 0, Ordernumber VARCHAR(300) NOT NULL DEFAULT '',
  Comments VARCHAR(4000) NOT NULL DEFAULT '', KEY (LicenseID)
);
CREATE TABLE IF NOT EXISTS tblSqlLicensesDocs (
  Doclink INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LicenseID INT NOT NULL, Docname VARCHAR(300) NOT NULL, Comments VARCHAR(4000) NOT NULL DEFAULT '',
  FileName VARCHAR(300) NOT NULL DEFAULT '', Content LONGBLOB NULL, KEY (LicenseID)
);
-- the SQL Server instances a scan finds on an asset (the scanning service's SQLSERVER section, tblSqlServers, with the fields of its
-- SqlServer model, saved by its SqlServerManager.SaveSqlServers; ClusterName: the failover cluster the instance runs on). The licence
-- pages name an instance by its release and edition (DisplayVersion and SkuName, trimmed)
CREATE TABLE IF NOT EXISTS tblSqlServers (
  SqlServerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, DisplayVersion VARCHAR(300) NULL, SkuName VARCHAR(300) NULL,
  ServiceName VARCHAR(300) NULL, InstanceName VARCHAR(300) NULL, InstanceId VARCHAR(300) NULL, Version VARCHAR(100) NULL, FileVersion VARCHAR(100) NULL,
  SpLevel INT NULL, IsWow64 INT NULL, LanguageName VARCHAR(100) NULL, InstallPath VARCHAR(500) NULL, DataPath VARCHAR(500) NULL,
  Authentication INT NULL, IsClustered BOOLEAN NOT NULL DEFAULT 0, ClusterName VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
-- an instance's databases (sizes in KB), Windows services (start mode and state as the service manager numbers them) and cluster nodes
CREATE TABLE IF NOT EXISTS tblSqlServerDatabases (
  SqlServerDatabaseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SqlServerID INT NOT NULL, Name VARCHAR(300) NULL, DataFilesSizeKb BIGINT NULL,
  LogFilesSizeKb BIGINT NULL, LogFilesUsedSizeKb BIGINT NULL, KEY (SqlServerID)
);
CREATE TABLE IF NOT EXISTS tblSqlServerServices (
  SqlServerServiceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SqlServerID INT NOT NULL, Name VARCHAR(300) NULL, StartupType INT NULL, State INT NULL,
  KEY (SqlServerID)
);
CREATE TABLE IF NOT EXISTS tblSqlServerClusterNodes (
  SqlServerClusterNodeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SqlServerID INT NOT NULL, Name VARCHAR(300) NULL, KEY (SqlServerID)
);
-- the instances of active assets each server row of a group takes
CREATE OR REPLACE VIEW web50sqllicensedservers AS
  SELECT sv.LicenseID, sv.SubServerID, sv.Name, s.SqlServerID, s.AssetID FROM tblSqlLicensesServers sv
  JOIN tblSqlServers s ON TRIM(CONCAT(IFNULL(s.DisplayVersion, ''), ' ', IFNULL(s.SkuName, ''))) LIKE sv.Name
  JOIN tblAssets a ON a.AssetID = s.AssetID AND a.AssetName LIKE sv.AssetName
  JOIN tblAssetCustom c ON c.AssetID = s.AssetID AND c.State = 1;
-- the compliance report (licensecalcSQL.aspx): per group, by model, the servers (assets) in use and bought, the units its model needs
-- (servers x processors/cores/CALs per server, the shared CALs, servers x months from the first order to the expiration) and bought,
-- what is missing (server licences only for the models that buy them, 1 and 4); one row per server name pattern with the servers it takes (an empty name when the group has none)
CREATE PROCEDURE IF NOT EXISTS web50SQLlicenses()
  SELECT g.TypeID, g.LicenseID, g.license, g.PricePerServer, g.ServersInUse, g.ServersPurchased, IF(g.TypeID IN (1, 4), g.ServersInUse - g.ServersPurchased, 0) AS ServersMissing,
         g.PricePerTerm, g.InUse, g.Purchased, g.InUse - g.Purchased AS Missing, g.LicenseOwner, g.LicenseContact, IFNULL(n.Name, '') AS Name,
         IFNULL(n.nrofservers, 0) AS nrofservers
  FROM (SELECT l.LicenseType AS TypeID, l.LicenseID, l.Name AS license, l.PricePerServer, l.PricePerTerm, l.LicenseOwner, l.LicenseContact,
               IFNULL(u.servers, 0) AS ServersInUse, IF(l.LicenseType IN (1, 4), IFNULL(o.servers, 0), 0) AS ServersPurchased,
               IF(l.LicenseType = 1, 0, IFNULL(o.units, 0)) AS Purchased,
               CASE l.LicenseType WHEN 1 THEN 0
                 WHEN 4 THEN IF(l.SharedCAL, l.NrOfTerms, IFNULL(u.servers, 0) * l.NrOfTerms)
                 WHEN 5 THEN IFNULL(u.servers, 0) * GREATEST(1, TIMESTAMPDIFF(MONTH, IFNULL(o.firstorder, CURDATE()), IFNULL(l.LicenseExpiration, CURDATE())))
                 ELSE IFNULL(u.servers, 0) * l.NrOfTerms END AS InUse
        FROM tblSqlLicenses l
        LEFT JOIN (SELECT LicenseID, SUM(IF(ServerOrder, Nrlicenses, 0)) AS servers, SUM(IF(ServerOrder, 0, Nrlicenses)) AS units,
                          MIN(IF(ServerOrder, NULL, Orderdate)) AS firstorder FROM tblSqlLicensesOrders GROUP BY LicenseID) o ON o.LicenseID = l.LicenseID
        LEFT JOIN (SELECT LicenseID, COUNT(DISTINCT AssetID) AS servers FROM web50sqllicensedservers GROUP BY LicenseID) u ON u.LicenseID = l.LicenseID) g
  LEFT JOIN (SELECT sv.LicenseID, sv.Name, COUNT(DISTINCT m.AssetID) AS nrofservers FROM tblSqlLicensesServers sv
             LEFT JOIN web50sqllicensedservers m ON m.SubServerID = sv.SubServerID GROUP BY sv.LicenseID, sv.Name) n ON n.LicenseID = g.LicenseID
  ORDER BY g.TypeID, g.LicenseID, n.Name;
-- the instances of active assets no group takes (the report's "Missing licenses" tab)
CREATE PROCEDURE IF NOT EXISTS web50SQLLicensesMissing()
  SELECT TRIM(CONCAT(IFNULL(s.DisplayVersion, ''), ' ', IFNULL(s.SkuName, ''))) AS Name, s.AssetID, a.AssetName FROM tblSqlServers s
  JOIN tblAssets a ON a.AssetID = s.AssetID JOIN tblAssetCustom c ON c.AssetID = s.AssetID AND c.State = 1
  WHERE s.SqlServerID NOT IN (SELECT SqlServerID FROM web50sqllicensedservers)
  ORDER BY Name, a.AssetName;
-- WR-15: the run mode a new deployment configuration starts with (1 system, 2 credentials, 3 logged-on user; the security options)
ALTER TABLE tsysPackageShare ADD COLUMN IF NOT EXISTS DeploymentRunMode INT NOT NULL DEFAULT 1;

-- WR-1: root pages and the asset actions' dialogs
-- the add-to-group dialog (AssetActions.aspx?action=addtogroup) offers the groups that are neither built in nor dynamic
ALTER TABLE tblAssetGroups ADD COLUMN IF NOT EXISTS Builtin TINYINT(1) NOT NULL DEFAULT 0;
-- label sheets the QR code dialog offers (AssetActions.aspx?action=labeldocs): labels across × down, as its script lays them out
CREATE TABLE IF NOT EXISTS tsysLabelDocs (type VARCHAR(20) NOT NULL PRIMARY KEY);
INSERT IGNORE INTO tsysLabelDocs (type) VALUES ('2x2'), ('4x3'), ('5x3'), ('5x4'), ('7x3'), ('8x2'), ('8x3');
-- (an asset's power events, AssetUptime.aspx, are tblUptime in 30-service.sql)
-- an asset's scan items with their wait time and last scan (scannedpc.aspx)
CREATE PROCEDURE IF NOT EXISTS web50lastscancomp(IN comp INT)
  SELECT TsysWaittime.CFGname, TsysWaittime.Waitdays, TsysLastscan.Lasttime, TsysLastscan.Scantime FROM TsysWaittime
  LEFT JOIN TsysLastscan ON TsysLastscan.CFGcode = TsysWaittime.CFGCode AND TsysLastscan.AssetID = comp ORDER BY TsysWaittime.CFGname;

-- WR-1b: the hardware report of one asset (reportdet.aspx, run inside the asset page's comprep.aspx tab). The Windows scan's
-- sections as the scanning service stores them (WmiScanningManager: one column per WMI property, keyed by AssetID), with the
-- columns the report reads
CREATE TABLE IF NOT EXISTS tblOperatingsystem (
  OSID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Caption VARCHAR(300) NULL, Version VARCHAR(100) NULL, KEY (AssetID)
);
ALTER TABLE tblOperatingsystem ADD COLUMN IF NOT EXISTS ServicePackMajorVersion INT NULL, ADD COLUMN IF NOT EXISTS WindowsDirectory VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS RegisteredUser VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Organization VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS SerialNumber VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS InstallDate DATETIME NULL, ADD COLUMN IF NOT EXISTS Lastchanged DATETIME NULL;
-- WR-15: the edition Windows scans report beside the caption (R2); the Windows licence pages name an operating system by both
ALTER TABLE tblOperatingsystem ADD COLUMN IF NOT EXISTS OtherTypeDescription VARCHAR(300) NULL;
CREATE TABLE IF NOT EXISTS tblProcessor (
  AssetID INT NOT NULL, DeviceID VARCHAR(50) NOT NULL DEFAULT '', Caption VARCHAR(300) NULL, Name VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL,
  DataWidth INT NULL, L2CacheSize INT NULL, MaxClockSpeed INT NULL, Lastchanged DATETIME NULL, PRIMARY KEY (AssetID, DeviceID)
);
CREATE TABLE IF NOT EXISTS tblBIOS (
  AssetID INT NOT NULL PRIMARY KEY, Caption VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, SMBIOSBIOSVersion VARCHAR(300) NULL,
  SerialNumber VARCHAR(300) NULL, Lastchanged DATETIME NULL
);
-- Capacity in bytes (Win32_PhysicalMemory), MaxCapacity in KB (Win32_PhysicalMemoryArray)
CREATE TABLE IF NOT EXISTS tblPhysicalMemory (
  AssetID INT NOT NULL, DeviceLocator VARCHAR(100) NOT NULL DEFAULT '', Capacity BIGINT NULL, TypeDetail INT NULL, Speed INT NULL,
  Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblPhysicalMemoryArray (
  AssetID INT NOT NULL, Location INT NOT NULL DEFAULT 0, MaxCapacity BIGINT NULL, MemoryDevices INT NULL, Lastchanged DATETIME NULL,
  PRIMARY KEY (AssetID, Location)
);
-- (tblNetwork is the scanning service's computer scan's table, 30-service.sql; the procedure below reads it)
-- (tblComputersystem is the scanning service's, 30-service.sql, with the columns the report reads)
ALTER TABLE tblSystemEnclosure ADD COLUMN IF NOT EXISTS Manufacturer VARCHAR(300) NULL;
ALTER TABLE tblVideoController ADD COLUMN IF NOT EXISTS AdapterCompatibility VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS VideoModeDescription VARCHAR(300) NULL;
-- the asset itself; no table of vendor logos is in the first commit, so vendorlogo (the print header's image) is empty
CREATE PROCEDURE IF NOT EXISTS web50oneasset(IN comp INT)
  SELECT tblAssets.AssetName AS Assetname, tblAssets.Description, '' AS vendorlogo, tblAssets.Domain, tblAssetCustom.Manufacturer,
         tblAssetCustom.Model, tblAssetCustom.Serialnumber, tblAssets.Memory
  FROM tblAssets LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssets.AssetID = comp;
CREATE PROCEDURE IF NOT EXISTS web50hwos(IN comp INT)
  SELECT Caption, ServicePackMajorVersion, WindowsDirectory, RegisteredUser, Organization, SerialNumber, InstallDate
  FROM tblOperatingsystem WHERE AssetID = comp;
CREATE PROCEDURE IF NOT EXISTS web50hwsystem(IN comp INT)
  SELECT Partofdomain, SystemType FROM tblComputersystem WHERE AssetID = comp;
CREATE PROCEDURE IF NOT EXISTS web50hwchassis(IN comp INT)
  SELECT IFNULL(tsysChassisTypes.ChassisName, 'Unknown') AS Chassisname, tblSystemEnclosure.Manufacturer
  FROM tblSystemEnclosure LEFT JOIN tsysChassisTypes ON tsysChassisTypes.Chassistype = tblSystemEnclosure.ChassisTypes
  WHERE tblSystemEnclosure.AssetID = comp;
CREATE PROCEDURE IF NOT EXISTS web50hwprocessor(IN comp INT)
  SELECT Caption, Name, Manufacturer, DataWidth, L2CacheSize, MaxClockSpeed FROM tblProcessor WHERE AssetID = comp ORDER BY DeviceID;
CREATE PROCEDURE IF NOT EXISTS web50hwsound(IN comp INT)
  SELECT Caption, Manufacturer FROM tblSoundDevice WHERE AssetID = comp;
CREATE PROCEDURE IF NOT EXISTS web50hwvideo(IN comp INT)
  SELECT Caption, AdapterCompatibility, AdapterRAM DIV 1048576 AS AdapterRam, DriverVersion, VideoModeDescription FROM tblVideoController WHERE AssetID = comp;
-- local disks (DriveType 3), sizes in MB
CREATE PROCEDURE IF NOT EXISTS web50hwdrives(IN comp INT)
  SELECT Caption AS name, Description AS description, FileSystem, CONCAT(Freespace DIV 1048576, ' MB') AS `free space`,
         CONCAT(Size DIV 1048576, ' MB') AS `Total size`, Volumeserialnumber AS serial
  FROM tblDiskdrives WHERE AssetID = comp AND DriveType = 3 ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS web50hwbios(IN comp INT)
  SELECT Caption, Manufacturer, SMBIOSBIOSVersion, SerialNumber AS Serialnumber FROM tblBIOS WHERE AssetID = comp;
-- one row per installed module (the report counts them as the slots used)
CREATE PROCEDURE IF NOT EXISTS web50hwmemory(IN comp INT)
  SELECT DeviceLocator, Capacity DIV 1048576 AS `Capacity (MB)`, TypeDetail, Speed FROM tblPhysicalMemory WHERE AssetID = comp ORDER BY DeviceLocator;
CREATE PROCEDURE IF NOT EXISTS web50hwmemoryarray(IN comp INT)
  SELECT SUM(MaxCapacity) DIV 1024 AS `MaxCapacity (MB)`, SUM(MemoryDevices) AS MemoryDevices FROM tblPhysicalMemoryArray
  WHERE AssetID = comp HAVING COUNT(*) > 0;
CREATE PROCEDURE IF NOT EXISTS web50hwnetworkdetail(IN comp INT)
  SELECT Description, IPAddress AS `ip address`, MACaddress AS Mac, IF(DHCPenabled = 1, 'Yes', 'No') AS DHCP, DefaultIPGateway AS Gateway,
         DNSServerSearchOrder AS DNS, IPSubnet FROM tblNetwork WHERE AssetID = comp AND IFNULL(IPAddress, '') <> '' ORDER BY `Index`;
CREATE PROCEDURE IF NOT EXISTS web50hwsoftware(IN comp INT)
  SELECT tblSoftwareUni.softwareName AS Software, tblSoftware.softwareVersion AS Version, tblSoftwareUni.SoftwarePublisher AS Publisher
  FROM tblSoftware JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID WHERE tblSoftware.AssetID = comp ORDER BY tblSoftwareUni.softwareName;

-- WR-10 configuration B1 (website cache lists): helpdesk reports, automatic closing rules with the ticket types and states they close
CREATE TABLE IF NOT EXISTS htblreports (reportid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL);
CREATE TABLE IF NOT EXISTS htblautomaticclose (autocloseid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL);
CREATE TABLE IF NOT EXISTS htblautomaticclosetickettypes (autocloseid INT NOT NULL, tickettypeid INT NOT NULL, PRIMARY KEY (autocloseid, tickettypeid));
CREATE TABLE IF NOT EXISTS htblautomaticcloseticketstates (autocloseid INT NOT NULL, ticketstateid INT NOT NULL, PRIMARY KEY (autocloseid, ticketstateid));
-- WR-10 e-mail alerts (configuration/Emailalerts): mail groups, the reports sent by mail and how, their time schedules
CREATE TABLE IF NOT EXISTS tsysmailgroups (MailgroupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Mailgroup VARCHAR(300) NOT NULL, Members VARCHAR(4000) NOT NULL DEFAULT '');
ALTER TABLE tsysreports ADD COLUMN IF NOT EXISTS Sendmail TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS AlertType TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS Mailgroup VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS ExportType INT NULL, ADD COLUMN IF NOT EXISTS Overwrite TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS DateFormat VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS LastAlert DATETIME NULL, ADD COLUMN IF NOT EXISTS ExportError VARCHAR(4000) NULL, ADD COLUMN IF NOT EXISTS ErrorDate DATETIME NULL;
CREATE TABLE IF NOT EXISTS tsysAlertTimeSchedules (AlertId VARCHAR(255) NOT NULL, ScheduleName VARCHAR(300) NOT NULL);
-- WR-3 (asset page sections): the IT sensor and the OT scan that last scanned an asset, the OT modules with their bus
-- configurations and main modules (Asset/Summary/It.aspx, Ot.aspx, Asset/Ot/BusConfigs.aspx; ids are GUIDs), and the reports
-- of the dashboard pages an asset is checked against (Asset/Summary/AssetInDashboard.aspx)
CREATE TABLE IF NOT EXISTS tblITScannedBy (AssetId INT NOT NULL, SensorId CHAR(36) NULL, SensorName VARCHAR(300) NULL, LastScan DATETIME NULL, KEY (AssetId));
CREATE TABLE IF NOT EXISTS tblOTMainModule (Id CHAR(36) NOT NULL PRIMARY KEY, Route VARCHAR(300) NULL);
CREATE TABLE IF NOT EXISTS tblOTBusConfig (Id CHAR(36) NOT NULL PRIMARY KEY, MainModuleId CHAR(36) NULL, ModuleId CHAR(36) NULL, `Index` INT NOT NULL DEFAULT 0,
  Name VARCHAR(300) NULL, MaxSize INT NULL, `Type` VARCHAR(100) NULL, ModuleStartIndex INT NULL);
CREATE TABLE IF NOT EXISTS tblOTModuleExtendedInformation (ModuleId CHAR(36) NOT NULL, `Key` VARCHAR(300) NOT NULL, `Value` VARCHAR(4000) NULL, KEY (ModuleId));
CREATE TABLE IF NOT EXISTS tblOTModule (
  Id CHAR(36) NOT NULL PRIMARY KEY, AssetId INT NULL, BusConfigId CHAR(36) NULL, ComponentType INT NULL, Route VARCHAR(300) NULL,
  PartNumber VARCHAR(300) NULL, PositionInBusConfig INT NULL, Name VARCHAR(300) NULL, Manufacturer VARCHAR(300) NULL, Model VARCHAR(300) NULL,
  SerialNumber VARCHAR(300) NULL, Firmware VARCHAR(300) NULL, Mac VARCHAR(50) NULL, Width INT NULL, KEY (AssetId), KEY (BusConfigId)
);
CREATE TABLE IF NOT EXISTS tblOTScannedBy (
  MainModuleId CHAR(36) NULL, AssetId INT NULL, Port INT NULL, LastTried DATETIME NULL, LastScan DATETIME NULL, ProtocolName VARCHAR(100) NULL,
  ScanTargetName VARCHAR(300) NULL, SensorName VARCHAR(300) NULL, SensorId CHAR(36) NULL, KEY (MainModuleId), KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblOTMainModuleExtendedInformation (MainModuleId CHAR(36) NOT NULL, `Key` VARCHAR(300) NOT NULL, `Value` VARCHAR(4000) NULL, KEY (MainModuleId));
CREATE PROCEDURE IF NOT EXISTS web50GetReportpages()
  SELECT DISTINCT tsysHomepage.HomepageQuery, tsysreports.Reporttitle AS Homepagetitle
  FROM tsysHomepage JOIN tsysreports ON tsysreports.Reportquery = tsysHomepage.HomepageQuery ORDER BY tsysreports.Reporttitle;
-- WR-3: a Hyper-V host's guests as its scan writes them (PrineMex HypervScanning: the host's AssetID, the guest's own asset) and a
-- Mac's partitions; web50HyperVguests lists the guests on the host's page (Asset/Summary/HyperVguests.aspx)
CREATE TABLE IF NOT EXISTS tblHyperVGuest (
  HyperVGuestID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, GuestAssetId INT NULL, Name VARCHAR(300) NULL, InstanceID VARCHAR(100) NULL,
  Enabledstate VARCHAR(100) NULL, Healthstate VARCHAR(100) NULL, Memory BIGINT NULL, lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblMacPartitions (
  MacPartitionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, Name VARCHAR(300) NULL, Type VARCHAR(100) NULL, Size VARCHAR(100) NULL,
  Identifier VARCHAR(100) NULL, MountPoint VARCHAR(300) NULL, Lastchanged DATETIME NULL, KEY (AssetID)
);
CREATE PROCEDURE IF NOT EXISTS web50HyperVguests(IN assetid INT)
  SELECT tblHyperVGuest.Name, tblHyperVGuest.Enabledstate, tblHyperVGuest.Healthstate, tblHyperVGuest.Memory, tblHyperVGuest.GuestAssetId,
         tblAssets.AssetName AS GuestAssetName
  FROM tblHyperVGuest LEFT JOIN tblAssets ON tblAssets.AssetID = tblHyperVGuest.GuestAssetId
  WHERE tblHyperVGuest.AssetID = assetid ORDER BY tblHyperVGuest.Name;
-- WR-3: the virtual networks and subnets of Azure virtual machines (Asset/Summary/Azure.aspx)
CREATE TABLE IF NOT EXISTS tblAzureNetwork (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(300) NULL);
CREATE TABLE IF NOT EXISTS tblAzureSubnet (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AzureNetworkId INT NULL, Name VARCHAR(300) NULL, AddressPrefix VARCHAR(100) NULL);
-- WR-3: the Chrome OS device details and its recent users (Asset/Summary/ChromeOsSummaryData.aspx)
ALTER TABLE tblChromeOs ADD COLUMN IF NOT EXISTS DeviceId VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS BootMode VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS FirmwareVersion VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Meid VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Notes VARCHAR(4000) NULL,
  ADD COLUMN IF NOT EXISTS OrderNumber VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS OrgUnitPath VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS PlatformVersion VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS WillAutoRenew TINYINT(1) NULL, ADD COLUMN IF NOT EXISTS LastEnrollmentTime DATETIME NULL, ADD COLUMN IF NOT EXISTS LastSync DATETIME NULL,
  ADD COLUMN IF NOT EXISTS SupportEndDate DATETIME NULL;
CREATE TABLE IF NOT EXISTS tblChromeOsRecentUsers (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ChromeOsId INT NOT NULL, Email VARCHAR(300) NULL, KEY (ChromeOsId));
-- WR-3: monitor specifications an asset points at (Asset/Summary/ExtendedDisplay.aspx, shown with the ProductivityDisplays feature)
CREATE TABLE IF NOT EXISTS tblExtendedDisplayUni (
  ExtendedDisplayUniId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SizeInInch DECIMAL(6,2) NULL, MaxResolution VARCHAR(50) NULL, AspectRatio VARCHAR(20) NULL,
  ResponseTimeInMs INT NULL, HDType VARCHAR(50) NULL, DisplayTech VARCHAR(100) NULL, RefreshRate INT NULL, Panel VARCHAR(100) NULL, HeightInCm DECIMAL(8,2) NULL,
  WidthInCm DECIMAL(8,2) NULL, DiagonalInCm DECIMAL(8,2) NULL, HasSpeakers TINYINT(1) NULL, HasCamera TINYINT(1) NULL, HasUsbHub TINYINT(1) NULL,
  UsbUpstream VARCHAR(100) NULL, NrOfUsbUpstream INT NULL, UsbTypeADownstream INT NULL, NrOfVga INT NULL, NrOfDvi INT NULL, NrOfHdmi INT NULL,
  HdmiVersion VARCHAR(20) NULL, NumberOfDisplayPorts INT NULL, DisplayPortVersion VARCHAR(20) NULL, SdrPer1000u INT NULL, EnergyClass VARCHAR(10) NULL,
  AverageWattUsage DECIMAL(8,2) NULL, StandByWattUsage DECIMAL(8,2) NULL, MaxWattUsage DECIMAL(8,2) NULL, WattUsageWhenOff DECIMAL(8,2) NULL,
  WattPowerSave DECIMAL(8,2) NULL, AcVoltage VARCHAR(50) NULL, AcFreqInHz VARCHAR(50) NULL, CurrentInA DECIMAL(8,2) NULL
);
ALTER TABLE tblAssetCustom ADD COLUMN IF NOT EXISTS ExtendedDisplayUniId INT NULL;
-- WR-3b (asset page sections, second part)
-- The VMware summary (Asset/Summary/VmwareSummaryData.aspx) reads what the vCenter scan keeps of hosts, guests, datacenters, clusters,
-- datastores, networks and a vCenter's product: those tables are 30-service.sql's, with the columns the page reads
-- The IoMT section (Asset/Summary/Iomt.aspx): the sensor whose passive scan found a medical device, the protocols it was heard on and what
-- the scan read from it (tblIomtDevice is 30-service.sql's)
CREATE TABLE IF NOT EXISTS tblIomtScannedBy (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, SensorId CHAR(36) NULL, SensorName VARCHAR(300) NULL,
  LastScan DATETIME NULL, KEY (AssetId));
CREATE TABLE IF NOT EXISTS tblIomtScannedByPassiveProtocol (IomtScannedById INT NOT NULL, Protocol VARCHAR(100) NOT NULL, KEY (IomtScannedById));
CREATE TABLE IF NOT EXISTS tblIomtDeviceExtendedInformation (IomtDeviceId INT NOT NULL, `Key` VARCHAR(300) NOT NULL, `Value` VARCHAR(4000) NULL, KEY (IomtDeviceId));
-- The AWS summary (Asset/Summary/Aws.aspx): VPCs and EC2 instances the cloud scan stored as assets (tblAWSContainer and tblAWSInstance
-- are 30-service.sql's), their machine images, subnets, dedicated hosts,
-- elastic GPUs and product codes
CREATE TABLE IF NOT EXISTS tblAWSAmi (AWSAmiId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ImageId VARCHAR(100) NOT NULL);
CREATE TABLE IF NOT EXISTS tblAWSSubnet (AWSSubnetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AWSContainerId INT NULL, SubnetId VARCHAR(100) NOT NULL,
  CidrBlock VARCHAR(50) NULL, AvailabilityZone VARCHAR(100) NULL, AvailableIpAddressCount INT NULL, DefaultForAz TINYINT(1) NOT NULL DEFAULT 0,
  MapPublicIpOnLaunch TINYINT(1) NOT NULL DEFAULT 0, State VARCHAR(50) NULL, LastChanged DATETIME NULL);
CREATE TABLE IF NOT EXISTS tblAWSHost (AWSHostId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, HostId VARCHAR(100) NOT NULL);
CREATE TABLE IF NOT EXISTS tblAWSElasticGpu (AWSInstanceId INT NOT NULL, ElasticGpuId VARCHAR(100) NOT NULL, Type VARCHAR(100) NULL, State VARCHAR(50) NULL, KEY (AWSInstanceId));
CREATE TABLE IF NOT EXISTS tblAWSProductCode (AWSInstanceId INT NOT NULL, ProductCodeId VARCHAR(100) NOT NULL, ProductCodeType VARCHAR(50) NULL, KEY (AWSInstanceId));
-- the AWS sections of an instance's and a VPC's asset page (Asset/Aws/SummarySections/*.aspx): tags, volumes, network interfaces,
-- security groups with their permissions, the subnets' IPv6 blocks
CREATE TABLE IF NOT EXISTS tblAWSTag (AWSInstanceId INT NOT NULL, `Key` VARCHAR(300) NOT NULL, `Value` VARCHAR(1000) NULL, KEY (AWSInstanceId));
CREATE TABLE IF NOT EXISTS tblAWSVolume (AWSInstanceId INT NOT NULL, VolumeId VARCHAR(100) NOT NULL, DeviceName VARCHAR(100) NULL, Size INT NULL,
  VolumeType VARCHAR(50) NULL, State VARCHAR(50) NULL, Encrypted TINYINT(1) NULL, AttachTime DATETIME NULL, KEY (AWSInstanceId));
CREATE TABLE IF NOT EXISTS tblAWSNetworkInterface (AWSInstanceId INT NOT NULL, NetworkInterfaceId VARCHAR(100) NOT NULL, Description VARCHAR(300) NULL,
  MacAddress VARCHAR(50) NULL, PrivateIpAddress VARCHAR(50) NULL, PrivateDns VARCHAR(300) NULL, Status VARCHAR(50) NULL, KEY (AWSInstanceId));
CREATE TABLE IF NOT EXISTS tblAWSSecurityGroup (AWSSecurityGroupId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AWSContainerId INT NULL, GroupId VARCHAR(100) NOT NULL,
  Name VARCHAR(300) NULL, Description VARCHAR(1000) NULL, LastChanged DATETIME NULL, KEY (AWSContainerId));
CREATE TABLE IF NOT EXISTS tblAWSInstanceSecurityGroup (AWSInstanceId INT NOT NULL, AWSSecurityGroupId INT NOT NULL, PRIMARY KEY (AWSInstanceId, AWSSecurityGroupId));
CREATE TABLE IF NOT EXISTS tblAWSSecurityGroupPermission (AWSSecurityGroupPermissionId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AWSSecurityGroupId INT NOT NULL,
  IpProtocol VARCHAR(20) NULL, FromPort INT NULL, ToPort INT NULL, LastChanged DATETIME NULL, KEY (AWSSecurityGroupId));
CREATE TABLE IF NOT EXISTS tblAWSSecurityGroupPermissionIpRange (AWSSecurityGroupPermissionId INT NOT NULL, CidrIp VARCHAR(50) NOT NULL, Decription VARCHAR(300) NULL,
  LastChanged DATETIME NULL, KEY (AWSSecurityGroupPermissionId));
CREATE TABLE IF NOT EXISTS tblAWSSubnetIpv6CidrBlock (AWSSubnetId INT NOT NULL, Ipv6CidrBlock VARCHAR(100) NOT NULL, State VARCHAR(50) NULL,
  LastChanged DATETIME NULL, KEY (AWSSubnetId));
-- The Intune and Workspace ONE UEM summaries (Asset/Summary/Intune.aspx, VMwareWorkspaceOneUem.aspx) and Intune's device action results
-- (Asset/Intune/SummarySections/IntuneDeviceActionResults.aspx); tblIntuneDevice and tblAirWatchDevice are 30-service.sql's
CREATE TABLE IF NOT EXISTS tblIntuneDeviceActionResult (IntuneDeviceId INT NOT NULL, ActionName VARCHAR(100) NOT NULL, ActionState VARCHAR(50) NULL,
  StartDateTime DATETIME NULL, LastUpdatedDateTime DATETIME NULL, KEY (IntuneDeviceId));
-- The asset's drivers tab (Asset/Drivers.aspx) reads the system, signed Plug and Play and printer drivers a Windows scan found (30-service.sql's tables)
-- The certificates of a Windows computer's local computer store (Asset/Config/Windows/LocalComputer.aspx reads Web50hwlocalcomputer: the key
-- icon, then one column per field, archived)
CREATE TABLE IF NOT EXISTS tblCertificate (CertificateID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, FriendlyName VARCHAR(300) NULL,
  Subject VARCHAR(1000) NULL, Issuer VARCHAR(1000) NULL, NotBefore DATETIME NOT NULL, NotAfter DATETIME NOT NULL, Thumbprint VARCHAR(100) NULL,
  HasPrivateKey TINYINT(1) NOT NULL DEFAULT 0, Archived TINYINT(1) NOT NULL DEFAULT 0, KEY (AssetID));
CREATE PROCEDURE IF NOT EXISTS Web50hwlocalcomputer(IN AssetID INT)
  SELECT c.HasPrivateKey AS icon, c.Subject, c.Issuer, c.FriendlyName AS `Friendly name`, c.NotBefore AS `Valid from`, c.NotAfter AS `Valid to`,
         c.Thumbprint, c.Archived AS archived
  FROM tblCertificate c WHERE c.AssetID = AssetID ORDER BY c.Subject;
-- The SCCM site servers known as assets (Asset/SCCM/Sccm.master offers their sites)
CREATE TABLE IF NOT EXISTS tblSccmServer (SccmServerId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, KEY (AssetId));
-- The Azure virtual machine's and resource group's sections (Asset/Azure/SummarySections/*.aspx): disks, network interfaces with their IP
-- configurations, extensions, virtual networks with their subnets, network security groups with their rules
CREATE TABLE IF NOT EXISTS tblAzureDisk (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AzureResourceGroupId INT NULL, AzureVirtualMachineId INT NULL, Lun INT NULL,
  Name VARCHAR(300) NULL, OsType VARCHAR(50) NULL, DiskSizeGb INT NULL, TimeCreated DATETIME NULL, CreationMethod VARCHAR(100) NULL,
  StorageAccountType VARCHAR(100) NULL, CreationSourceType VARCHAR(100) NULL, Region VARCHAR(100) NULL, Tags VARCHAR(4000) NULL,
  KEY (AzureResourceGroupId), KEY (AzureVirtualMachineId));
CREATE TABLE IF NOT EXISTS tblAzureNetworkInterface (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AzureResourceGroupId INT NULL, AzureVirtualMachineId INT NULL,
  Name VARCHAR(300) NULL, Region VARCHAR(100) NULL, MacAddress VARCHAR(50) NULL, IsPrimaryNetworkInterface TINYINT(1) NOT NULL DEFAULT 0,
  IsAcceleratedNetworkingEnabled TINYINT(1) NOT NULL DEFAULT 0, IsIpForwardingEnabled TINYINT(1) NOT NULL DEFAULT 0, AppliedDnsServers VARCHAR(1000) NULL,
  DnsServers VARCHAR(1000) NULL, InternalDnsNameLabel VARCHAR(300) NULL, InternalDomainNameSuffix VARCHAR(300) NULL, InternalFqdn VARCHAR(300) NULL,
  Tags VARCHAR(4000) NULL, KEY (AzureResourceGroupId), KEY (AzureVirtualMachineId));
CREATE TABLE IF NOT EXISTS tblAzureIpConfiguration (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AzureNetworkInterfaceId INT NOT NULL, Name VARCHAR(300) NULL,
  IsPrimary TINYINT(1) NOT NULL DEFAULT 0, PrivateIpAddress VARCHAR(50) NULL, PrivateIpAddressVersion VARCHAR(10) NULL, PrivateIpAllocationMethod VARCHAR(20) NULL,
  PublicIpAddress VARCHAR(50) NULL, PublicIpAddressVersion VARCHAR(10) NULL, PublicIpAllocationMethod VARCHAR(20) NULL, Fqdn VARCHAR(300) NULL,
  ReverseFqdn VARCHAR(300) NULL, LeafDomainLabel VARCHAR(300) NULL, IdleTimeoutInMinutes INT NULL, HasAssignedLoadBalancer TINYINT(1) NOT NULL DEFAULT 0,
  KEY (AzureNetworkInterfaceId));
CREATE TABLE IF NOT EXISTS tblAzureVirtualMachineExtension (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AzureVirtualMachineId INT NOT NULL, Name VARCHAR(300) NULL,
  Publisher VARCHAR(300) NULL, Type VARCHAR(300) NULL, Version VARCHAR(50) NULL, ProvisioningState VARCHAR(50) NULL, KEY (AzureVirtualMachineId));
ALTER TABLE tblAzureNetwork ADD COLUMN IF NOT EXISTS AzureResourceGroupId INT NULL, ADD COLUMN IF NOT EXISTS Region VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS IsDdosProtectionEnabled TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS IsVmProtectionEnabled TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS Tags VARCHAR(4000) NULL;
ALTER TABLE tblAzureSubnet ADD COLUMN IF NOT EXISTS Region VARCHAR(100) NULL;
CREATE TABLE IF NOT EXISTS tblAzureNetworkSecurityGroup (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AzureResourceGroupId INT NULL, Name VARCHAR(300) NULL,
  Region VARCHAR(100) NULL, Tags VARCHAR(4000) NULL, KEY (AzureResourceGroupId));
CREATE TABLE IF NOT EXISTS tblAzureSecurityRule (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AzureNetworkSecurityGroupId INT NOT NULL, Name VARCHAR(300) NULL,
  Description VARCHAR(1000) NULL, Access VARCHAR(20) NULL, Direction VARCHAR(20) NULL, Priority INT NOT NULL DEFAULT 0, Protocol VARCHAR(20) NULL,
  RuleType VARCHAR(50) NULL, SourceAddressPrefix VARCHAR(300) NULL, SourcePortRange VARCHAR(100) NULL, DestinationAddressPrefix VARCHAR(300) NULL,
  DestinationPortRange VARCHAR(100) NULL, KEY (AzureNetworkSecurityGroupId));

-- WR-12 scanning A: the reasons a scanning exclusion may give (ScanningServerActions exclusion dialog; none or "Other" with a comment)
CREATE TABLE IF NOT EXISTS tblAssetExclusionReason (AssetExclusionReasonId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetExclusionReasonText VARCHAR(300) NOT NULL);
-- WR-6: the helpdesk actions' dialogs: text templates and their categories, the custom fields of a ticket type and a ticket's
-- values, the earlier texts of an edited note and of a ticket's subject/description
CREATE TABLE IF NOT EXISTS htbltemplatecategories (categoryid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL);
CREATE TABLE IF NOT EXISTS htbltemplates (
  templateid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL, text MEDIUMTEXT NOT NULL, categoryid INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS htbltickettypecustomfield (
  tickettypecustomfieldid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, tickettypeid INT NOT NULL, fieldid INT NOT NULL
);
CREATE TABLE IF NOT EXISTS htblticketcustomfield (ticketid INT NOT NULL, fieldid INT NOT NULL, data VARCHAR(4000) NOT NULL DEFAULT '', PRIMARY KEY (ticketid, fieldid));
-- a type's field required when a ticket is made or closed (174's ticket content page; the ticket list's close asks OpenRequiredFields)
ALTER TABLE htbltickettypecustomfield ADD COLUMN IF NOT EXISTS requiredOnCreation TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS requiredOnClosing TINYINT(1) NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS htblnotehistory (noteid INT NOT NULL, userid INT NOT NULL, note MEDIUMTEXT NOT NULL, date DATETIME NOT NULL);
CREATE TABLE IF NOT EXISTS htbloldticketdata (
  ticketid INT NOT NULL, userid INT NOT NULL, subject VARCHAR(500) NOT NULL DEFAULT '', description MEDIUMTEXT NULL, changed DATETIME NOT NULL
);
-- WR-6: what the other dialogs read: an agent's role in a team (2: team lead), pictures, colours and UPN of users, an agent's
-- e-mail footer and notification settings, a note's time worked, the kind of a subscription, a type's initial description, the
-- ticket's priority under the name the edit form reads and its SLA columns, a custom field's label, note attachments,
-- auto-assign exclusions, saved ticket filters, earlier ticket subjects, the permissions' names
ALTER TABLE htblagentteam ADD COLUMN IF NOT EXISTS webroleid INT NOT NULL DEFAULT 1;
ALTER TABLE htblusers ADD COLUMN IF NOT EXISTS img VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS metrocolor VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS upn VARCHAR(300) NULL;
ALTER TABLE htblagents ADD COLUMN IF NOT EXISTS footer MEDIUMTEXT NULL;
ALTER TABLE htblnotes ADD COLUMN IF NOT EXISTS timeworked INT NOT NULL DEFAULT 0;
ALTER TABLE htblticketsubscribers ADD COLUMN IF NOT EXISTS type INT NOT NULL DEFAULT 0;
ALTER TABLE htbltickettypes ADD COLUMN IF NOT EXISTS initialdescription MEDIUMTEXT NULL;
ALTER TABLE htblticket ADD COLUMN IF NOT EXISTS priority INT AS (priorityid) VIRTUAL, ADD COLUMN IF NOT EXISTS resolvecalc TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS slainitial DATETIME NULL, ADD COLUMN IF NOT EXISTS slaresolved DATETIME NULL, ADD COLUMN IF NOT EXISTS slaname VARCHAR(300) NULL;
ALTER TABLE htblcustomfields ADD COLUMN IF NOT EXISTS labeltext VARCHAR(1000) NOT NULL DEFAULT '';
ALTER TABLE tsysAssetRelationTypes ADD COLUMN IF NOT EXISTS RelationTypeIcon10 VARCHAR(100) AS (Icon10) VIRTUAL;
CREATE TABLE IF NOT EXISTS htblagentconfig (
  agentid INT NOT NULL PRIMARY KEY, emailonassigned TINYINT(1) NOT NULL DEFAULT 0, emailonagentupdate TINYINT(1) NOT NULL DEFAULT 0,
  emailonclientupdate TINYINT(1) NOT NULL DEFAULT 0, emailonstatechange TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS htblattachements (
  attachmentid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, noteid INT NOT NULL, fileid INT NOT NULL, filename VARCHAR(500) NOT NULL, contentid VARCHAR(300) NULL
);
CREATE TABLE IF NOT EXISTS htblassignexclusions (type INT NOT NULL, typeid INT NOT NULL, PRIMARY KEY (type, typeid));
CREATE TABLE IF NOT EXISTS htblcustomticketfilters (filterid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, title VARCHAR(300) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS htbloldticketsubjects (ticketid INT NOT NULL, userid INT NOT NULL, subject VARCHAR(1000) NOT NULL, changed DATETIME NOT NULL);
CREATE TABLE IF NOT EXISTS tsyspermissions (PermissionID INT NOT NULL PRIMARY KEY, name VARCHAR(300) NOT NULL);
-- WR-13 (W15): scanning pages
-- console settings by name (the scanning queue's beta lists: BetaShowLsAgentAndLsPushInScanningQueue,
-- BetaShowAlternativeScanMethodsInScanningQueue; AuClearScanQueue)
CREATE TABLE IF NOT EXISTS tsysSettings (SettingName VARCHAR(150) NOT NULL PRIMARY KEY, SettingValue VARCHAR(4000) NULL);
-- the scanning queue of a server (tsysCurrentScans, written by the scanning service's ScanProgress): IP scans, scan type 4
-- being processed, 3 waiting
CREATE PROCEDURE IF NOT EXISTS miletra_verifyscannerspolling(IN p_server VARCHAR(60))
  SELECT ScanID, target, CAST(scantype AS CHAR) AS ScanType, IPAddress FROM tsysCurrentScans
  WHERE Scanserver = p_server AND scantype IN (3, 4) ORDER BY scantype = 4 DESC, priority DESC, ScanID;
-- Windows/workgroup scans of a server: scan type 2 being processed, 8 the alternative ones, 1 waiting
CREATE PROCEDURE IF NOT EXISTS miletra_retrieve_scanning_queue_inprogress(IN p_server VARCHAR(60))
  SELECT ScanID, target, CAST(scantype AS CHAR) AS ScanType, IPAddress FROM tsysCurrentScans
  WHERE Scanserver = p_server AND scantype IN (1, 2, 8) ORDER BY scantype = 2 DESC, scantype = 8 DESC, priority DESC, ScanID;
-- scans sent in by LsAgent and LsPush being saved (scan type 9)
CREATE PROCEDURE IF NOT EXISTS miletra_retrieve_LsAgent_and_LsPush_inprogress()
  SELECT ScanID, target, CAST(scantype AS CHAR) AS ScanType FROM tsysCurrentScans
  WHERE scantype = 9 ORDER BY ScanID;
-- the rescan queue (tsysscanqueue, taken by the scanning service's AssetRescanService)
CREATE PROCEDURE IF NOT EXISTS miletra_retrieve_alternative_scanning_queue_inprogress()
  SELECT ScanQueueID, ScanTarget AS target, CAST(Type AS CHAR) AS ScanType, ServerName FROM tsysscanqueue ORDER BY ScanQueueID;
-- a scanning server: registered (ServerState 1), the assets it scanned, when it last polled
CREATE PROCEDURE IF NOT EXISTS miletra_get_scanserver_info(IN p_server VARCHAR(60))
  SELECT 1 AS ServerState, (SELECT COUNT(*) FROM tblAssets a WHERE a.Scanserver = s.Servername) AS Computerscanned,
         CAST(NULL AS DATETIME) AS Servicestarted, s.ServiceLastPolled AS Servicelastpolled
  FROM tsysASServers s WHERE s.Servername = p_server;
-- the network interfaces of a scanning server asset radar can listen on (Scanning/AssetRadar/Interfaces.aspx)
CREATE TABLE IF NOT EXISTS tsysAssetRadarInterfaces (
  InterfaceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Servername VARCHAR(60) NOT NULL, Name VARCHAR(300) NOT NULL, Description VARCHAR(500) NULL,
  IpMachine VARCHAR(50) NULL, IpSubnet VARCHAR(50) NULL, IpStart VARCHAR(50) NULL, IpEnd VARCHAR(50) NULL, EnabledForAssetRadar TINYINT(1) NOT NULL DEFAULT 1,
  KEY (Servername)
);
-- the scanning queue's "Clear queue" (ScanningQueueActions.aspx): the server's scans go, as the service's own clear does
-- (ScanProgress puts back those still running), and the server's ClearQueue flag (50-update.sql) makes its service empty its
-- queues (ScanProgress.ClearQueue, which lowers it); and a console setting by name
DELIMITER $$
CREATE PROCEDURE IF NOT EXISTS miletra_DeleteScansFromScanServer(IN Servername VARCHAR(200), IN `TimeStamp` DATETIME, IN TargetedTypes VARCHAR(4000))
BEGIN
  DELETE FROM tsysCurrentScans WHERE tsysCurrentScans.Scanserver = Servername;
  UPDATE tsysASServers SET ClearQueue = 1 WHERE tsysASServers.ServerName = Servername;
END$$
DELIMITER ;
CREATE PROCEDURE IF NOT EXISTS miletra_WDGetSetting(IN SettingName VARCHAR(150))
  SELECT s.SettingName, s.SettingValue FROM tsysSettings s WHERE s.SettingName = SettingName;
-- the asset performance pages (Asset/Performance): each metric's chart name, unit and the hours its chart spans (MetricType:
-- LS.Enums.PerformanceMetricType)
CREATE TABLE IF NOT EXISTS tsysPerformanceMetrics (MetricType INT NOT NULL PRIMARY KEY, Name VARCHAR(100) NOT NULL, Unit VARCHAR(20) NOT NULL DEFAULT '',
  ChartInterval INT NOT NULL DEFAULT 24);
INSERT IGNORE INTO tsysPerformanceMetrics (MetricType, Name, Unit) VALUES (1, 'CPU', '%'), (2, 'Memory', '%'), (16, 'Network read', 'KB/s'),
  (32, 'Network write', 'KB/s'), (64, 'Network total', 'KB/s'), (128, 'Disk IO', 'IO/s'), (256, 'Disk queue', ''),
  (512, 'Disk read time', '%'), (1024, 'Disk write time', '%'), (4096, 'CPU total', '%'), (8192, 'Network in bytes', 'KB/s');
-- the console's configuration log (LS.Controllers.LoggingController): who changed which setting (Action: LS.Enums.LogAction)
CREATE TABLE IF NOT EXISTS tsysConfigurationLog (LogId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, UserId INT NOT NULL, Date DATETIME NOT NULL,
  Action INT NOT NULL, Description VARCHAR(4000) NULL);

-- WR-2: the user page's Entra ID tabs (User/Tabs/AzureAd: general, address, phones): the scanned user's fields and its groups
ALTER TABLE tblAzureAdUser ADD COLUMN IF NOT EXISTS GivenName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Surname VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS Mail VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS OtherMails VARCHAR(2000) NULL, ADD COLUMN IF NOT EXISTS ProxyAddresses VARCHAR(4000) NULL,
  ADD COLUMN IF NOT EXISTS ImAddresses VARCHAR(2000) NULL, ADD COLUMN IF NOT EXISTS StreetAddress VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS City VARCHAR(150) NULL,
  ADD COLUMN IF NOT EXISTS PostalCode VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS State VARCHAR(150) NULL, ADD COLUMN IF NOT EXISTS Country VARCHAR(150) NULL,
  ADD COLUMN IF NOT EXISTS OfficeLocation VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS BusinessPhones VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS MobilePhone VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS FaxNumber VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS CreatedDateTime DATETIME NULL, ADD COLUMN IF NOT EXISTS LastChanged DATETIME NULL;
CREATE TABLE IF NOT EXISTS tblAzureAdGroup (Id CHAR(36) NOT NULL PRIMARY KEY, DisplayName VARCHAR(300) NULL, Description VARCHAR(1000) NULL);
CREATE TABLE IF NOT EXISTS tblAzureAdGroupMember (GroupId CHAR(36) NOT NULL, UserId CHAR(36) NOT NULL, PRIMARY KEY (GroupId, UserId));
-- WR-2: the Mac hardware tab (hardwaremac.aspx?subdet=…) reads procedure Web50hwmac<subdet>: logons, network, partitions (the file
-- systems a Mac scan saves, MacRepository.InsertHardDisks: 30-service.sql's columns)
CREATE PROCEDURE IF NOT EXISTS Web50hwmacLogonInfo(IN assetid INT)
  SELECT Name AS User, LogonTime AS `Logon time` FROM tblMacUserLogon WHERE tblMacUserLogon.AssetId = assetid ORDER BY LogonTime DESC;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacNetwork(IN assetid INT)
  SELECT Name, Type, Hardware, BSDDeviceName AS `BSD device`, Mac AS `MAC address`, Ipv4 AS `IPv4`, Ipv4Mask AS `IPv4 mask`, Ipv6 AS `IPv6`, Gateway
  FROM tblMacNetwork WHERE tblMacNetwork.AssetID = assetid ORDER BY ServiceOrder;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacDiskpartition(IN assetid INT)
  SELECT Filesystem AS `File system`, Size, Used, Available, Percentage AS `Used %`, MountedOn AS `Mounted on`, Lastchanged
  FROM tblMacPartitions WHERE tblMacPartitions.AssetID = assetid ORDER BY MountedOn;
-- web-hw: the other sections the tab links, over the tables the scanning service fills from a Mac scan (30-service.sql's: procedures
-- are resolved when called); MacOS and macOS are one procedure, as MariaDB's routine names are
CREATE PROCEDURE IF NOT EXISTS Web50hwmacMacOS(IN assetid INT)
  SELECT SystemVersion AS `System version`, KernelVersion AS `Kernel version`, BootVolume AS `Boot volume`, BootMode AS `Boot mode`,
         ComputerName AS `Computer name`, UserName AS `User name`, SecureVirtualMemory AS `Secure virtual memory`,
         SixtyFourBitKernelAndExts AS `64-bit kernel and extensions`, lastchanged FROM tblMacOSInfo WHERE tblMacOSInfo.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacSystem(IN assetid INT)
  SELECT MachineName AS `Machine name`, MachineModel AS `Machine model`, CPUType AS `CPU type`, NrOfCPUs AS `Number of CPUs`, CPUSpeed AS `CPU speed`,
         L2CachePerCPU AS `L2 cache per CPU`, Memory, BusSpeed AS `Bus speed`, BootROMVersion AS `Boot ROM version`, SerialNumber AS `Serial number`,
         Packages, PlatformUUID AS `Platform UUID`, SMCVersionSystem AS `SMC version`, Lastchanged FROM tblMacHwOverview WHERE tblMacHwOverview.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacMemorydevices(IN assetid INT)
  SELECT Name, Size, Speed, Type, Status, Lastchanged FROM tblMacMemory WHERE tblMacMemory.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacModem(IN assetid INT)
  SELECT Model, InterfaceType AS `Interface type`, Modulation, HwVersion AS `Hardware version`, DriverInfo AS `Driver`, CountryInfo AS `Country`, Lastchanged
  FROM tblMacModems WHERE tblMacModems.AssetID = assetid ORDER BY Model;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacFirewire(IN assetid INT)
  SELECT Name, MaxSpeed AS `Maximum speed`, Lastchanged FROM tblMacFireWires WHERE tblMacFireWires.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacDisplay(IN assetid INT)
  SELECT Name, DeviceType AS `Device type`, DisplayType AS `Display type`, BuiltIn AS `Built in`, Resolution, Depth, Main, Mirror, Online,
         CoreImage AS `Core Image`, QuartzExtreme AS `Quartz Extreme`, Lastchanged FROM tblMacDisplays WHERE tblMacDisplays.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacNetworkVolumes(IN assetid INT)
  SELECT Name, MountedFrom AS `Mounted from`, MountPoint AS `Mount point`, Type, AutoMounted AS `Auto mounted`, Lastchanged
  FROM tblMacNetworkVolumes WHERE tblMacNetworkVolumes.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwmacCdrom(IN assetid INT)
  SELECT Name, Firmware, Interconnect, BurnSupport AS `Burn support`, BurnUnderrunProtection AS `Burn underrun protection`, Cache, CDWrite AS `CD write`,
         DVDWrite AS `DVD write`, Media, ReadDVD AS `Read DVD`, WriteStrategies AS `Write strategies`, Lastchanged
  FROM tblMacDiscBurning WHERE tblMacDiscBurning.AssetID = assetid ORDER BY Name;
-- the firewall's application and service rules
CREATE PROCEDURE IF NOT EXISTS Web50hwmacfirewall(IN assetid INT)
  SELECT 'Application' AS `Rule type`, r.Name, r.State, r.Lastchanged FROM tblApplicationRule r JOIN tblMacFirewall f ON f.MacFirewallId = r.MacFirewallId
  WHERE f.AssetId = assetid
  UNION ALL
  SELECT 'Service', r.Name, r.State, r.Lastchanged FROM tblServiceRule r JOIN tblMacFirewall f ON f.MacFirewallId = r.MacFirewallId WHERE f.AssetId = assetid
  ORDER BY 1, 2;
-- WR-2: an Exchange server's data (AssetExchange.aspx): its id for the server reports, what it runs and how many of each it holds
ALTER TABLE tblExchangeServer ADD COLUMN IF NOT EXISTS ServerId INT NOT NULL AUTO_INCREMENT UNIQUE, ADD COLUMN IF NOT EXISTS Edition VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS Version VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS Site VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS ServerRole VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS LastScanned DATETIME NULL, ADD COLUMN IF NOT EXISTS GroupCount INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS CalCount INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS UserCount INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS MailboxCount INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS DeviceCount INT NOT NULL DEFAULT 0;
-- WR-2b: the Windows hardware tab (hardware.aspx?subdet=…) reads procedure Web50hw<subdet>: the sections whose tables the schema has
CREATE PROCEDURE IF NOT EXISTS Web50hwusers(IN assetid INT)
  SELECT Name, Fullname, SID, Status, Disabled, Lockout, PasswordExpires AS `Password expires` FROM tblUsers WHERE tblUsers.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwKeyboard(IN assetid INT)
  SELECT Description, Layout, LastChanged FROM tblKeyboard WHERE tblKeyboard.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwBaseboard(IN assetid INT)
  SELECT Manufacturer, Product, SerialNumber, Version, LastChanged FROM tblBaseboard WHERE tblBaseboard.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwSound(IN assetid INT)
  SELECT Caption, Manufacturer, LastChanged FROM tblSoundDevice WHERE tblSoundDevice.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwVideo(IN assetid INT)
  SELECT Caption, AdapterRAM, DriverVersion, LastChanged FROM tblVideoController WHERE tblVideoController.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwCdrom(IN assetid INT)
  SELECT Drive, Caption, Manufacturer, LastChanged FROM tblCDROMdrive WHERE tblCDROMdrive.AssetID = assetid ORDER BY Drive;
CREATE PROCEDURE IF NOT EXISTS Web50hwDrives(IN assetid INT)
  SELECT Caption, Volumename, Description, FileSystem, Size, Freespace, Volumeserialnumber, LastChanged FROM tblDiskdrives WHERE tblDiskdrives.AssetID = assetid ORDER BY Caption;
-- web-hw-win: the sections whose rows a Windows scan saves that had no procedure: the system product, the last logons, the scanned
-- registry values and files (the page shows a file's Size as kilobytes). System, OS, Bios, Processor, Memory, MemoryArray, Chassis and
-- NetworkDetail read the print page's web50hw… above (MariaDB's routine names ignore case), as Sound, Video and Drives here do
CREATE PROCEDURE IF NOT EXISTS Web50hwSystemProduct(IN assetid INT)
  SELECT Name, Vendor, Version, UUID, Lastchanged FROM tblComputerSystemProduct WHERE tblComputerSystemProduct.AssetID = assetid;
-- wmi-sect: the Windows sections whose tables 30-service.sql adds for the WMI scan (GetWMI's select lists), in the page's subdet names
CREATE PROCEDURE IF NOT EXISTS Web50hwDesktopmonitor(IN assetid INT)
  SELECT Availability, Caption, DeviceID, MonitorManufacturer, PixelsPerXLogicalInch, PixelsPerYLogicalInch, ScreenHeight, ScreenWidth, PNPDeviceID, Lastchanged FROM tblDesktopMonitor WHERE tblDesktopMonitor.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwenvironment(IN assetid INT)
  SELECT Caption, Name, SystemVariable, UserName, VariableValue, Lastchanged FROM tblEnvironment WHERE tblEnvironment.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwpagefile(IN assetid INT)
  SELECT Archive, Caption, CreationDate, FileSize, Hidden, InitialSize, InstallDate, MaximumSize, Path, Readable, `System`, Writeable, Lastchanged FROM tblPageFile WHERE tblPageFile.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwPrinters(IN assetid INT)
  SELECT Capabilitydescriptions, Caption, Comment, EnableBIDI, Horizontalresolution, `Local`, Location, Network, Portname, Printjobdatatype, Printprocessor, Sharename, Status, verticalresolution, DeviceId, Lastchanged FROM tblPrinters WHERE tblPrinters.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwprocesses(IN assetid INT)
  SELECT Caption, ExecutablePath, Threadcount, Priority, Lastchanged FROM tblProcesses WHERE tblProcesses.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwPointing(IN assetid INT)
  SELECT Caption, DeviceInterface, DoubleSpeedThreshold, Handedness, Manufacturer, NumberOfButtons, PointingType, QuadSpeedThreshold, Lastchanged FROM tblPointingDevice WHERE tblPointingDevice.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwModem(IN assetid INT)
  SELECT AttachedTo, Caption, CountrySelected, DeviceType, MaxBaudRateToPhone, MaxBaudRateToSerialPort, ProviderName, Lastchanged FROM tblPOTSModem WHERE tblPOTSModem.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwTape(IN assetid INT)
  SELECT Availability, Capabilities, Caption, Compression, DefaultBlockSize, DeviceID, Manufacturer, MaxBlockSize, MaxMediaSize, MaxPartitionCount, MediaType, MinBlockSize, NeedsCleaning, NumberOfMediaSupported, Padding, Lastchanged FROM tblTapeDrive WHERE tblTapeDrive.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwIDE(IN assetid INT)
  SELECT Caption, Manufacturer, ProtocolSupported, Lastchanged FROM tblIDEController WHERE tblIDEController.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwFloppy(IN assetid INT)
  SELECT bytespersector, InterfaceType, Manufacturer, Model, Name, Partitions, Sectorspertrack, Size, Status, Totalcylinders, Totalheads, Totalsectors, Totaltracks, TracksperCylinder, FirmwareRevision, SerialNumber, `Index`, BusType, AdapterSerialNumber, Lastchanged FROM tblFloppy WHERE tblFloppy.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwSerialport(IN assetid INT)
  SELECT Availability, `Binary`, DeviceID, MaxBaudRate, MaximumInputBufferSize, MaximumOutputBufferSize, OSAutoDiscovered, ProviderType, Lastchanged FROM tblSerialPort WHERE tblSerialPort.AssetID = assetid ORDER BY DeviceID;
CREATE PROCEDURE IF NOT EXISTS Web50hwParallelport(IN assetid INT)
  SELECT Availability, ConfigManagerErrorCode, ConfigManagerUserConfig, OSAutoDiscovered, PowerManagementSupported, ProtocolSupported, Lastchanged FROM tblParallelPort WHERE tblParallelPort.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwUsb(IN assetid INT)
  SELECT Caption, Manufacturer, ProtocolSupported, Lastchanged FROM tblUSBController WHERE tblUSBController.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwScsi(IN assetid INT)
  SELECT Availability, Caption, Manufacturer, ProtocolSupported, Lastchanged FROM tblSCSIController WHERE tblSCSIController.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwBattery(IN assetid INT)
  SELECT Availability, BatteryStatus, Chemistry, DesignCapacity, DeviceID, Name, PowerManagementCapabilities, PowerManagementSupported, SmartBatteryVersion, Lastchanged FROM tblBattery WHERE tblBattery.AssetID = assetid ORDER BY DeviceID;
CREATE PROCEDURE IF NOT EXISTS Web50hwPortableBattery(IN assetid INT)
  SELECT CapacityMultiplier, Chemistry, DesignCapacity, DesignVoltage, DeviceID, Location, ManufactureDate, Manufacturer, MaxBatteryError, Name, SmartBatteryVersion, Lastchanged FROM tblPortableBattery WHERE tblPortableBattery.AssetID = assetid ORDER BY DeviceID;
CREATE PROCEDURE IF NOT EXISTS Web50hwOnboard(IN assetid INT)
  SELECT Description, DeviceType, Enabled, Tag, Lastchanged FROM tblOnBoardDevice WHERE tblOnBoardDevice.AssetID = assetid ORDER BY Description;
CREATE PROCEDURE IF NOT EXISTS Web50hwPortconnector(IN assetid INT)
  SELECT ConnectorType, ExternalReferenceDesignator, InternalReferenceDesignator, PortType, Lastchanged FROM tblPortConnector WHERE tblPortConnector.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwInfrared(IN assetid INT)
  SELECT Availability, Caption, ConfigManagerErrorCode, ConfigManagerUserConfig, DeviceID, Manufacturer, ProtocolSupported, Lastchanged FROM tblInfraredDevice WHERE tblInfraredDevice.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwPcmcia(IN assetid INT)
  SELECT Caption, ConfigManagerErrorCode, ConfigManagerUserConfig, Manufacturer, ProtocolSupported, Lastchanged FROM tblPCMCIAController WHERE tblPCMCIAController.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwBus(IN assetid INT)
  SELECT BusNum, BusType, DeviceID, Lastchanged FROM tblbus WHERE tblbus.AssetID = assetid ORDER BY DeviceID;
CREATE PROCEDURE IF NOT EXISTS Web50hwDesktop(IN assetid INT)
  SELECT BorderWidth, CoolSwitch, CursorBlinkRate, DragFullWindows, GridGranularity, IconSpacing, IconTitleFaceName, IconTitleSize, IconTitleWrap, Name, Pattern, ScreenSaverActive, ScreenSaverExecutable, ScreenSaverSecure, ScreenSaverTimeout, Wallpaper, WallpaperStretched, WallpaperTiled, Lastchanged FROM tblDesktop WHERE tblDesktop.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwRecovery(IN assetid INT)
  SELECT AutoReboot, DebugFilePath, DebugInfoType, KernelDumpOnly, MiniDumpDirectory, OverwriteExistingDebugFile, SendAdminAlert, WriteDebugInfo, WriteToSystemLog, Lastchanged FROM tblOSRecoveryConfiguration WHERE tblOSRecoveryConfiguration.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwDisplayDetail(IN assetid INT)
  SELECT BitsPerPel, Caption, DisplayFlags, DisplayFrequency, DriverVersion, LogPixels, PelsHeight, PelsWidth, SpecificationVersion, Lastchanged FROM tblDisplayConfiguration WHERE tblDisplayConfiguration.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwDisplaycontroller(IN assetid INT)
  SELECT BitsPerPixel, Caption, ColorPlanes, DeviceEntriesInAColorTable, DeviceSpecificPens, HorizontalResolution, RefreshRate, VerticalResolution, VideoMode, Lastchanged FROM tblDisplayControllerConfiguration WHERE tblDisplayControllerConfiguration.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwnetworkclient(IN assetid INT)
  SELECT Caption, Manufacturer, Name, Lastchanged FROM tblNetworkClient WHERE tblNetworkClient.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwcodecs(IN assetid INT)
  SELECT Archive, Caption, Compressed, CompressionMethod, Description, Drive, Encrypted, EncryptionMethod, Extension, FileName, FileSize, FileType, FSName, `Group`, Hidden, InstallDate, Manufacturer, Status, `System`, Version, Lastchanged FROM tblCodecFile WHERE tblCodecFile.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwCom(IN assetid INT)
  SELECT Caption, Lastchanged FROM tblCOMApplication WHERE tblCOMApplication.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwdcom(IN assetid INT)
  SELECT AppID, Caption, Lastchanged FROM tblDCOMapplication WHERE tblDCOMapplication.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwcomponentcategory(IN assetid INT)
  SELECT Caption, categoryID, Lastchanged FROM tblComponentCategory WHERE tblComponentCategory.AssetID = assetid ORDER BY Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwlogoninfo(IN assetid INT)
  SELECT Domain, Username AS User, logontime AS `Logon time` FROM tblCPlogoninfo WHERE tblCPlogoninfo.AssetID = assetid ORDER BY logontime DESC;
-- wmi-core: the Windows core sections whose tables 30-service.sql adds (services, updates, autoruns, groups, users in groups, disk
-- partitions), their text through the uni/lookup tables, start mode and state by the ids the scan gives them (the tab's Network link is
-- tblNetwork's, Web50hwNetworkDetail)
CREATE PROCEDURE IF NOT EXISTS Web50hwservices(IN assetid INT)
  SELECT u.Caption, u.Name, u.Pathname AS Path, u.Startname AS `Start name`,
         CASE s.StartID WHEN 1 THEN 'Boot' WHEN 2 THEN 'System' WHEN 3 THEN 'Auto' WHEN 4 THEN 'Manual' WHEN 5 THEN 'Disabled' ELSE 'Unknown' END AS `Start mode`,
         CASE s.StateID WHEN 1 THEN 'Stopped' WHEN 2 THEN 'Start pending' WHEN 3 THEN 'Stop pending' WHEN 4 THEN 'Running' WHEN 5 THEN 'Continue pending'
           WHEN 6 THEN 'Pause pending' WHEN 7 THEN 'Paused' ELSE 'Unknown' END AS State, s.Lastchanged
  FROM tblServices s JOIN tblservicesuni u ON u.ServiceuniqueID = s.ServiceuniqueID WHERE s.AssetID = assetid ORDER BY u.Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwquickfix(IN assetid INT)
  SELECT u.HotFixID AS `Hotfix ID`, u.Description, i.installedby AS `Installed by`, q.InstalledOn AS `Installed on`, q.Lastchanged
  FROM tblQuickFixEngineering q JOIN tblQuickFixEngineeringUni u ON u.QFEID = q.QFEID
  LEFT JOIN tblQuickFixEngineeringInstalledBy i ON i.installedbyID = q.InstalledbyID WHERE q.AssetID = assetid ORDER BY u.HotFixID;
-- the tab's Reliability records section (subdet=reliabilityrecords): the records the Windows scan saves (RELIABILITYRECORDS), newest first
CREATE PROCEDURE IF NOT EXISTS Web50hwreliabilityrecords(IN assetid INT)
  SELECT u.SourceName AS Source, u.ProductName AS Product, u.EventIdentifier AS `Event ID`, r.Message, r.`User`, r.TimeGenerated AS `Time generated`,
         r.LastChanged AS Lastchanged
  FROM tblReliabilityRecord r JOIN tblReliabilityRecordUni u ON u.ReliabilityRecordUniId = r.ReliabilityRecordUniId
  WHERE r.AssetId = assetid ORDER BY r.TimeGenerated DESC;
CREATE PROCEDURE IF NOT EXISTS Web50hwautorun(IN assetid INT)
  SELECT u.Caption, u.Command, l.Location, a.Lastchanged FROM tblAutorun a JOIN tblautorununi u ON u.AutorunUNI = a.AutorunUNI
  LEFT JOIN tblautorunloc l ON l.LocationID = a.LocationID WHERE a.AssetID = assetid ORDER BY u.Caption;
CREATE PROCEDURE IF NOT EXISTS Web50hwgroups(IN assetid INT)
  SELECT u.name AS `Group`, u.sid AS SID, g.Lastchanged FROM tblGroups g JOIN tblgroupuni u ON u.groupid = g.GroupID WHERE g.AssetID = assetid ORDER BY u.name;
CREATE PROCEDURE IF NOT EXISTS Web50hwuseringroups(IN assetid INT)
  SELECT Groupname AS `Group`, Domainname AS Domain, Username AS User, Accounttype AS `Account type`, IF(Admingroup = 1, 'Yes', 'No') AS `Admin group`, Lastchanged
  FROM tblUsersInGroup WHERE tblUsersInGroup.AssetID = assetid ORDER BY Groupname, Domainname, Username;
CREATE PROCEDURE IF NOT EXISTS Web50hwDiskpartition(IN assetid INT)
  SELECT `Index`, DiskIndex, Type, Size, BlockSize, NumberOfBlocks, StartingOffset, Bootable, BootPartition, PrimaryPartition, Lastchanged
  FROM tblDiskPartition WHERE tblDiskPartition.AssetID = assetid ORDER BY DiskIndex, `Index`;
CREATE PROCEDURE IF NOT EXISTS Web50hwRegistry(IN assetid INT)
  SELECT Regkey, Valuename, Value, Lastchanged FROM tblRegistry WHERE tblRegistry.AssetID = assetid ORDER BY Regkey, Valuename;
CREATE PROCEDURE IF NOT EXISTS Web50hwFile(IN assetid INT)
  SELECT FilePathfull AS File, Found, FileVersion, CompanyName, Filesize / 1024 AS Size, CreationDate, LastAccessed, LastModified, LastChanged
  FROM tblFileVersions WHERE tblFileVersions.AssetID = assetid ORDER BY FilePathfull;
-- web-hw: its firewall rules section shows report web50WindowsFirewallRules (ReportInsert, so a tsysreports row) over the rules a Windows
-- scan saves (30-service.sql's tblFirewallRule); its drivers (Asset/Drivers.aspx) and certificates (Web50hwlocalcomputer) are above
CREATE PROCEDURE IF NOT EXISTS web50WindowsFirewallRules(IN AssetID INT)
  SELECT r.Name, r.Direction, r.Action, r.Active AS Enabled, r.Profiles, r.Protocol, r.LocalPorts AS `Local ports`, r.RemotePorts AS `Remote ports`,
         r.LocalAddresses AS `Local addresses`, r.RemoteAddresses AS `Remote addresses`, r.Application AS Program, r.Service, r.RuleGroup AS `Group`, r.Description
  FROM tblFirewallRule r WHERE r.AssetID = AssetID ORDER BY r.Name;
INSERT IGNORE INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50WindowsFirewallRules', 'Firewall rules');
-- WR-2b: the Linux/Unix hardware tab (hardwarelinux.aspx): Citrix hosts and the kinds of extra information they report, AIX vital
-- product data, procedure Web50hwlinux<subdet> (asset, Citrix host) for the sections whose tables the schema has
-- the tab reads an asset's dmidecode flag as a bool: an asset the console itself made has it off
UPDATE tblAssetCustom SET DmidecodeError = 0 WHERE DmidecodeError IS NULL;
ALTER TABLE tblAssetCustom MODIFY COLUMN DmidecodeError TINYINT(1) NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS tblCitrixHost (HostId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, KEY (AssetId));
-- the Citrix pool page (configcitrixpool.aspx?subdet=…) reads procedure Web50configcitrixPool<subdet> of the asset's pool; the pool's own
-- properties and its templates are written (the scan saves no patches, restrictions or other configuration)
CREATE TABLE IF NOT EXISTS tblCitrixPool (PoolId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, Name VARCHAR(300) NULL,
  Description VARCHAR(1000) NULL, Lastchanged DATETIME NULL, KEY (AssetId));
CREATE PROCEDURE IF NOT EXISTS Web50configcitrixPool(IN poolid INT)
  SELECT Name, Description, Lastchanged FROM tblCitrixPool WHERE tblCitrixPool.PoolId = poolid;
-- its Templates section: the pool's guests that are templates (tblCitrixGuest.IsTemplate, below; PoolId: 30-service.sql)
CREATE PROCEDURE IF NOT EXISTS Web50configcitrixPoolTemplate(IN poolid INT)
  SELECT NameLabel AS Name, NameDescription AS Description, OsName AS `OS`, VcpusMax AS `vCPUs`, MemoryStaticMax AS Memory
  FROM tblCitrixGuest WHERE tblCitrixGuest.PoolId = poolid AND tblCitrixGuest.IsTemplate = 1 ORDER BY NameLabel;
-- the Citrix guest page (configcitrixguest.aspx): the guest, its appliance, its extra information by kind (a kind that is no dictionary
-- drops the key column)
CREATE TABLE IF NOT EXISTS tblCitrixGuest (
  GuestId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetId INT NOT NULL, HostId INT NULL, ApplianceId INT NULL, Uuid VARCHAR(100) NULL,
  NameLabel VARCHAR(300) NULL, NameDescription VARCHAR(1000) NULL, PowerState VARCHAR(50) NULL, OsName VARCHAR(300) NULL, VcpusMax INT NULL,
  MemoryStaticMax BIGINT NULL, KEY (AssetId)
);
CREATE TABLE IF NOT EXISTS tblCitrixAppliance (ApplianceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(300) NULL, Description VARCHAR(1000) NULL);
CREATE TABLE IF NOT EXISTS tsysCitrixGuestExtraInfoTypes (InfoTypeId INT NOT NULL PRIMARY KEY, Name VARCHAR(100) NOT NULL, Icon16 VARCHAR(100) NULL,
  IsDictionary TINYINT(1) NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS tblCitrixGuestExtraInfo (GuestId INT NOT NULL, InfoTypeId INT NOT NULL, `Key` VARCHAR(300) NULL, Value VARCHAR(4000) NULL,
  KEY (GuestId, InfoTypeId));
CREATE PROCEDURE IF NOT EXISTS Web50configcitrixguestExtraInfo(IN guestid INT, IN infotypeid INT)
  SELECT `Key`, Value FROM tblCitrixGuestExtraInfo WHERE tblCitrixGuestExtraInfo.GuestId = guestid AND tblCitrixGuestExtraInfo.InfoTypeId = infotypeid ORDER BY `Key`;
CREATE TABLE IF NOT EXISTS tsysCitrixHostExtraInfoTypes (InfoTypeId INT NOT NULL PRIMARY KEY, Name VARCHAR(100) NOT NULL, Icon16 VARCHAR(100) NULL);
-- WR-3: the Citrix summary of a pool's or host's asset page (Asset/Summary/CitrixSummaryData.aspx) and the Citrix overview widget read a
-- pool's networks and storage repositories, a host's physical interfaces and block devices, a guest's virtual interfaces and disk
-- drives, the storages' disk images; a guest can be a template (the widget's templates branch). The scan does not fill them yet.
ALTER TABLE tblCitrixGuest ADD COLUMN IF NOT EXISTS IsTemplate TINYINT(1) NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS tblCitrixPhysicalInterface (
  PhysicalInterfaceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, HostId INT NOT NULL, DeviceName VARCHAR(100) NULL, Mac VARCHAR(50) NULL, Mtu BIGINT NULL,
  Speed BIGINT NULL, Ip VARCHAR(50) NULL, Dns VARCHAR(300) NULL, Gateway VARCHAR(50) NULL, Netmask VARCHAR(50) NULL, Vendor VARCHAR(300) NULL,
  LastUpdated DATETIME NULL, CurrentlyAttached TINYINT(1) NOT NULL DEFAULT 0, DisallowUnplug TINYINT(1) NOT NULL DEFAULT 0, KEY (HostId)
);
CREATE TABLE IF NOT EXISTS tblCitrixNetwork (
  NetworkId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PoolId INT NOT NULL, Name VARCHAR(300) NULL, Description VARCHAR(1000) NULL, Bridge VARCHAR(100) NULL,
  Mtu BIGINT NULL, Tags VARCHAR(1000) NULL, KEY (PoolId)
);
CREATE TABLE IF NOT EXISTS tblCitrixVirtualInterface (
  VirtualInterfaceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, GuestId INT NOT NULL, NetworkId INT NULL, Device VARCHAR(100) NULL, Mac VARCHAR(50) NULL,
  MacAutoGenerated TINYINT(1) NOT NULL DEFAULT 0, Mtu BIGINT NULL, Gateway VARCHAR(50) NULL, StatusCode BIGINT NULL, StatusDetails VARCHAR(1000) NULL,
  CurrentlyAttached TINYINT(1) NOT NULL DEFAULT 0, QosAlgorithmType VARCHAR(100) NULL, QosAlgorithms VARCHAR(300) NULL, KEY (GuestId), KEY (NetworkId)
);
CREATE TABLE IF NOT EXISTS tblCitrixStorage (
  StorageId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, PoolId INT NOT NULL, HostId INT NULL, Name VARCHAR(300) NULL, Description VARCHAR(1000) NULL,
  Type VARCHAR(100) NULL, ContentType VARCHAR(100) NULL, Shared TINYINT(1) NOT NULL DEFAULT 0, Clustered TINYINT(1) NOT NULL DEFAULT 0,
  IsToolsStorage TINYINT(1) NOT NULL DEFAULT 0, LocalCache TINYINT(1) NOT NULL DEFAULT 0, PhysicalSize BIGINT NULL, PhysicalUtilization BIGINT NULL,
  VirtualAllocation BIGINT NULL, Tags VARCHAR(1000) NULL, KEY (PoolId), KEY (HostId)
);
CREATE TABLE IF NOT EXISTS tblCitrixPhysicalBlockDevice (
  PhysicalBlockDeviceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, StorageId INT NOT NULL, HostId INT NULL, CurrentlyAttached TINYINT(1) NOT NULL DEFAULT 0,
  Location VARCHAR(1000) NULL, Username VARCHAR(300) NULL, Type VARCHAR(100) NULL, Version BIGINT NULL, KEY (StorageId)
);
CREATE TABLE IF NOT EXISTS tblCitrixVirtualDiskImage (
  VirtualDiskImageId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, StorageId INT NOT NULL, Name VARCHAR(300) NULL, Description VARCHAR(1000) NULL,
  AllowCaching TINYINT(1) NOT NULL DEFAULT 0, IsASnapshot TINYINT(1) NOT NULL DEFAULT 0, Location VARCHAR(1000) NULL, Managed TINYINT(1) NOT NULL DEFAULT 0,
  MetadataLatest TINYINT(1) NOT NULL DEFAULT 0, Missing TINYINT(1) NOT NULL DEFAULT 0, OnBoot VARCHAR(50) NULL, PhysicalUtilisation BIGINT NULL,
  ReadOnly TINYINT(1) NOT NULL DEFAULT 0, Sharable TINYINT(1) NOT NULL DEFAULT 0, StorageLock TINYINT(1) NOT NULL DEFAULT 0, Tags VARCHAR(1000) NULL,
  Type VARCHAR(100) NULL, VirtualSize BIGINT NULL, KEY (StorageId)
);
CREATE TABLE IF NOT EXISTS tblCitrixVirtualBlockDevice (
  VirtualBlockDeviceId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, GuestId INT NOT NULL, VirtualDiskImageId INT NULL, Bootable TINYINT(1) NOT NULL DEFAULT 0,
  CurrentlyAttached TINYINT(1) NOT NULL DEFAULT 0, Device VARCHAR(100) NULL, Empty TINYINT(1) NOT NULL DEFAULT 0, Mode VARCHAR(50) NULL,
  QosAlgorithmParameters VARCHAR(1000) NULL, QosAlgorithmType VARCHAR(100) NULL, QosSupportedAlgorithms VARCHAR(300) NULL, RuntimeProperties VARCHAR(1000) NULL,
  StatusCode BIGINT NULL, StatusDetails VARCHAR(1000) NULL, StorageLock TINYINT(1) NOT NULL DEFAULT 0, Type VARCHAR(50) NULL,
  Unpluggable TINYINT(1) NOT NULL DEFAULT 0, UserDevice VARCHAR(50) NULL, KEY (GuestId)
);
CREATE TABLE IF NOT EXISTS tblAixVitalProductData (
  AssetId INT NOT NULL, Name VARCHAR(300) NULL, RecordName VARCHAR(300) NULL, FlagField VARCHAR(100) NULL, LocationCode VARCHAR(300) NULL,
  SerialNumber VARCHAR(300) NULL, FruNumber VARCHAR(300) NULL, PartNumber VARCHAR(300) NULL, CustomerCardIdNumber VARCHAR(300) NULL,
  Version VARCHAR(300) NULL, SizeInMb INT NULL, KEY (AssetId)
);
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxVideo(IN assetid INT, IN hostid INT)
  SELECT Name, Manufacturer, SubsystemName, SubsystemManufacturer, Type, Lastchanged FROM tblLinuxGraphicsCards WHERE tblLinuxGraphicsCards.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxpcicards(IN assetid INT, IN hostid INT)
  SELECT Name, Manufacturer, SubsystemName, SubsystemManufacturer, Type, Lastchanged FROM tblLinuxPciCards WHERE tblLinuxPciCards.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxSound(IN assetid INT, IN hostid INT)
  SELECT Card, Vendor, Parent, Lastchanged FROM tblLinuxSoundCards WHERE tblLinuxSoundCards.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxCdrom(IN assetid INT, IN hostid INT)
  SELECT Vendor, Product, Path, Bus, BusType, Mount, Lastchanged FROM tblLinuxOpticalDrives WHERE tblLinuxOpticalDrives.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxVolumes(IN assetid INT, IN hostid INT)
  SELECT Label, Type, Size, Mounted, Path, MountPoint, Lastchanged FROM tblLinuxVolumes WHERE tblLinuxVolumes.AssetID = assetid ORDER BY MountPoint;
-- the tab's System section: the system row the Linux scan saves (LinuxScanningRepository.SaveLinuxSystem)
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxSystem(IN assetid INT, IN hostid INT)
  SELECT NetworkNodeHostname, KernelName, KernelRelease, KernelVersion, MachineHardwareName, ProcessorType, HardwarePlatform, OperatingSystem,
         OSRelease, Serial, Manufacturer, Lastchanged FROM tblLinuxSystem WHERE tblLinuxSystem.AssetID = assetid;
-- WR-2c: the Linux/Unix hardware tab's SMBIOS sections (tables in 30-service.sql) and its network section
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxBios(IN assetid INT, IN hostid INT)
  SELECT Vendor, Version, ReleaseDate, Address, RuntimeSize, RomSize, Lastchanged FROM tblLinuxBios WHERE tblLinuxBios.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxBaseboard(IN assetid INT, IN hostid INT)
  SELECT Manufacturer, ProductName, Version, SerialNumber, LocationInChassis, Type, Lastchanged FROM tblLinuxBaseBoard WHERE tblLinuxBaseBoard.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxMemorycontroller(IN assetid INT, IN hostid INT)
  SELECT SupportedInterleave, CurrentInterleave, MaxMemoryModuleSize, MaxTotalMemorySize, MemoryModuleVoltage, NumberOfSlots, SupportedSpeeds,
         SupportedMemTypes, Lastchanged FROM tblLinuxMemoryController WHERE tblLinuxMemoryController.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxEnclosure(IN assetid INT, IN hostid INT)
  SELECT Manufacturer, Type, Version, SerialNumber, AssetTag, `Lock`, SecurityStatus, Lastchanged FROM tblLinuxEnclosure WHERE tblLinuxEnclosure.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxMemorymodules(IN assetid INT, IN hostid INT)
  SELECT Socket, BankConnections, CurrentSpeed, Type, InstalledSize, EnabledSize, ErrorStatus, Lastchanged FROM tblLinuxMemoryModules
  WHERE tblLinuxMemoryModules.AssetID = assetid ORDER BY Socket;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxMemorydevices(IN assetid INT, IN hostid INT)
  SELECT Locator, BankLocator, Size, Type, TypeDetail, Speed, FormFactor, TotalWidth, DataWidth, Manufacturer, SerialNumber, Lastchanged FROM tblLinuxMemoryDevices
  WHERE tblLinuxMemoryDevices.AssetID = assetid ORDER BY Locator;
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxProcessor(IN assetid INT, IN hostid INT)
  SELECT Socket, Type, Family, Manufacturer, Version, Voltage, ExternalClock, MaxSpeed, CurrentSpeed, Status, Lastchanged FROM tblLinuxProcessors
  WHERE tblLinuxProcessors.AssetID = assetid ORDER BY Socket;
-- WR-2d: the physical processors, as the Linux save keeps them on the asset (model name, count)
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxPhysicalProcessor(IN assetid INT, IN hostid INT)
  SELECT Processor, NrProcessors FROM tblAssets WHERE tblAssets.AssetID = assetid AND (Processor IS NOT NULL OR NrProcessors IS NOT NULL);
CREATE PROCEDURE IF NOT EXISTS Web50hwlinuxNetwork(IN assetid INT, IN hostid INT)
  SELECT Name, LinkEncap, Mac, Ipv4, Ipv6, Broadcast, Subnetmask, Scope, Gateway, Lastchanged FROM tblLinuxNetworkDetection
  WHERE tblLinuxNetworkDetection.AssetID = assetid ORDER BY Name;
-- WR-2b: the user page's Exchange tab (User/Tabs/Exchange/General.aspx?userId=…): an Exchange server's users, their licences,
-- mailboxes (addresses comma-separated) and groups; the server's own properties the tab shows
ALTER TABLE tblExchangeServer ADD COLUMN IF NOT EXISTS AdminDisplayVersion VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS ExchangeVersion VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS ProductId VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS DataPath VARCHAR(500) NULL, ADD COLUMN IF NOT EXISTS WhenCreatedUTC DATETIME NULL;
CREATE TABLE IF NOT EXISTS tblExchangeUser (
  UserId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerId INT NOT NULL, Domain VARCHAR(150) NULL, DisplayName VARCHAR(300) NULL,
  UserPrincipalName VARCHAR(300) NULL, WindowsEmailAddress VARCHAR(300) NULL, AccountDisabled TINYINT(1) NULL, KEY (ServerId)
);
CREATE TABLE IF NOT EXISTS tblExchangeLicense (LicenseId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LicenseName VARCHAR(300) NOT NULL);
CREATE TABLE IF NOT EXISTS tblExchangeUserLicense (UserId INT NOT NULL, LicenseId INT NOT NULL, PRIMARY KEY (UserId, LicenseId));
-- (a mailbox belongs to its user's server, AssetID; the fullest mailboxes widget (WR-5) lists them by size, in kilobytes)
CREATE TABLE IF NOT EXISTS tblExchangeMailbox (
  MailboxId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, UserId INT NULL, AssetID INT NULL, DisplayName VARCHAR(300) NULL, Alias VARCHAR(300) NULL,
  RecipientType VARCHAR(100) NULL, RecipientTypeDetails VARCHAR(100) NULL, IsMailboxEnabled TINYINT(1) NULL, ActiveSyncEnabled TINYINT(1) NULL,
  OWAEnabled TINYINT(1) NULL, UMEnabled TINYINT(1) NULL, WhenMailboxCreated DATETIME NULL, Addresses VARCHAR(4000) NULL,
  PrimarySmtpAddress VARCHAR(300) NULL, TotalItemSize BIGINT NULL, KEY (UserId), KEY (AssetID)
);
CREATE TABLE IF NOT EXISTS tblExchangeGroup (
  GroupId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ServerId INT NOT NULL, Name VARCHAR(300) NULL, DisplayName VARCHAR(300) NULL,
  DistinguishedName VARCHAR(1000) NULL, GroupType VARCHAR(100) NULL, OrganizationalUnit VARCHAR(1000) NULL, RecipientTypeDetails VARCHAR(100) NULL,
  IsDirSynced TINYINT(1) NULL, WhenCreatedUTC DATETIME NULL, WhenChangedUTC DATETIME NULL
);
CREATE TABLE IF NOT EXISTS tblExchangeGroupMember (GroupId INT NOT NULL, UserId INT NOT NULL, PRIMARY KEY (GroupId, UserId));
-- WR-2b: the user page's Microsoft 365 tab (User/Tabs/Office365/General.aspx?upn=…): a user's password profile and manager, its
-- mailboxes, groups, licences (SKUs) and assigned plans
ALTER TABLE tblO365User ADD COLUMN IF NOT EXISTS PasswordProfile VARCHAR(1000) NULL, ADD COLUMN IF NOT EXISTS ManagerUpn VARCHAR(300) NULL;
CREATE TABLE IF NOT EXISTS tblO365Mailbox (
  MailboxId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TenantId CHAR(36) NOT NULL, UserPrincipalName VARCHAR(300) NOT NULL, DisplayName VARCHAR(300) NULL,
  Alias VARCHAR(300) NULL, PrimaryEmail VARCHAR(300) NULL, EmailAddresses VARCHAR(4000) NULL, RecipientType VARCHAR(100) NULL,
  RecipientTypeDetails VARCHAR(100) NULL, KEY (TenantId, UserPrincipalName)
);
CREATE TABLE IF NOT EXISTS tblO365Group (
  GroupId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TenantId CHAR(36) NOT NULL, DisplayName VARCHAR(300) NULL, Description VARCHAR(1000) NULL,
  GroupType VARCHAR(100) NULL, Mail VARCHAR(300) NULL, MailNickname VARCHAR(300) NULL, ProxyAddresses VARCHAR(4000) NULL
);
CREATE TABLE IF NOT EXISTS tblO365GroupMember (GroupId INT NOT NULL, UserPrincipalName VARCHAR(300) NOT NULL, PRIMARY KEY (GroupId, UserPrincipalName));
CREATE TABLE IF NOT EXISTS tblO365License (
  LicenseId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TenantId CHAR(36) NOT NULL, DisplayName VARCHAR(300) NULL, SkuPartNumber VARCHAR(100) NULL,
  CapabilityStatus VARCHAR(50) NULL, ConsumedUnits INT NULL, PrepaidUnitsEnabled INT NULL, PrepaidUnitsSuspended INT NULL, PrepaidUnitsWarning INT NULL,
  AppliesTo VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS tblO365UserLicense (LicenseId INT NOT NULL, UserPrincipalName VARCHAR(300) NOT NULL, PRIMARY KEY (LicenseId, UserPrincipalName));
CREATE TABLE IF NOT EXISTS tblO365AssignedPlan (
  TenantId CHAR(36) NOT NULL, UserPrincipalName VARCHAR(300) NOT NULL, Service VARCHAR(100) NOT NULL, CapabilityStatus VARCHAR(50) NULL,
  AssignedTimeStamp DATETIME NOT NULL, KEY (TenantId, UserPrincipalName)
);
-- WR-2b: the Entra ID audit tab (User/Tabs/AzureAd/Audit.aspx): each scan of an Entra ID user, the rows it changed, how long it took
-- (ms; negative while unfinished) and the status of each source (0 not scanned, 1 scanned, other failed)
CREATE TABLE IF NOT EXISTS tblAzureAdUserScan (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AzureId CHAR(36) NOT NULL, ScanDate DATETIME NOT NULL, RowsChanged INT NOT NULL DEFAULT 0,
  ScanDuration INT NOT NULL DEFAULT 0, AdStatus INT NOT NULL DEFAULT 0, AzureAdStatus INT NOT NULL DEFAULT 0, ExchangeStatus INT NOT NULL DEFAULT 0, KEY (AzureId)
);
-- WR-2b: a Linux asset's software (softlinux.aspx): each package with its name, publisher and approval (tblSoftwareUni), all kinds or one
-- kind (the filter's value in tblLinuxSoftware.Type; 1 all); the table and its other columns are in 30-service.sql
CREATE PROCEDURE IF NOT EXISTS web50softwarelinuxfiltered(IN assetid INT, IN type INT)
  SELECT tblSoftwareUni.softwareName AS software, tblLinuxSoftware.Version AS version, tblSoftwareUni.SoftwarePublisher AS Publisher,
         CASE tblLinuxSoftware.Type WHEN 2 THEN 'Package' WHEN 3 THEN 'Flatpak' WHEN 4 THEN 'Snap' WHEN 5 THEN 'Unbundled' ELSE '' END AS Type,
         tblLinuxSoftware.Description, tblLinuxSoftware.Size, tblLinuxSoftware.Architecture, tblLinuxSoftware.ApplicationId, tblLinuxSoftware.Path, tblLinuxSoftware.InstallDate AS installdate, tblSoftwareUni.Approved AS approved
  FROM tblLinuxSoftware JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblLinuxSoftware.SoftwareUniID
  WHERE tblLinuxSoftware.AssetID = assetid AND (type = 1 OR tblLinuxSoftware.Type = type) ORDER BY tblSoftwareUni.softwareName;
CREATE PROCEDURE IF NOT EXISTS web50softwarelinux(IN assetid INT, IN type INT) CALL web50softwarelinuxfiltered(assetid, 1);
-- the software tabs' export links (export.aspx?det=…&@assetid=, softlinux.aspx with &@type=; softcomp.aspx's sections, its licence keys
-- with &@comp=) run as reports: the rows each section of the Windows tab shows (LS.WS.Softcomp.Load)
INSERT IGNORE INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50softwarelinux', 'Linux software'), ('web50softwarelinuxfiltered', 'Linux software'),
  ('web50softwarescreen', 'Installed software'), ('web50hwSerials', 'Licence keys'), ('web50hwantivirus', 'Antivirus'), ('web50hwfeatures', 'Features');
CREATE PROCEDURE IF NOT EXISTS web50softwarescreen(IN assetid INT)
  SELECT tblSoftwareUni.softwareName AS Software, tblSoftware.softwareVersion AS Version,
         CASE tblSoftware.Is32Bit WHEN 1 THEN '32-bit' WHEN 0 THEN '64-bit' ELSE '' END AS Type, tblSoftwareUni.SoftwarePublisher AS Publisher,
         tblSoftware.Installdate AS `Install date`
  FROM tblSoftware JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID WHERE tblSoftware.AssetID = assetid
  ORDER BY tblSoftwareUni.softwareName, tblSoftware.softwareVersion;
CREATE PROCEDURE IF NOT EXISTS web50hwSerials(IN comp INT)
  SELECT Product, ProductID, ProductKey, LastChanged FROM tblSerialnumber WHERE tblSerialnumber.AssetID = comp ORDER BY Product;
CREATE PROCEDURE IF NOT EXISTS web50hwantivirus(IN assetid INT)
  SELECT DisplayName AS Name, LastChanged FROM tblAntivirus WHERE tblAntivirus.AssetID = assetid
  UNION ALL
  SELECT tblSoftwareUni.softwareName, MAX(tblSoftware.LastChanged) FROM tblSoftware JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID
  WHERE tblSoftware.AssetID = assetid AND EXISTS (SELECT 1 FROM tsysantivirus WHERE tblSoftwareUni.softwareName LIKE tsysantivirus.Software)
  GROUP BY tblSoftwareUni.softwareName ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS web50hwfeatures(IN assetid INT)
  SELECT tblFeatureUni.featureName AS Name, tblFeatureUni.featureCaption AS Caption FROM tblFeature
  JOIN tblFeatureUni ON tblFeatureUni.featuniid = tblFeature.featuniid WHERE tblFeature.AssetID = assetid ORDER BY tblFeatureUni.featureCaption;

-- WR-14 first run: the built-in admin's credentials the wizard's admin-credentials step saves (one row; salted SHA-256)
CREATE TABLE IF NOT EXISTS tsysBuiltInAdmin (Username VARCHAR(50) NOT NULL PRIMARY KEY, PasswordSalt VARCHAR(50) NOT NULL,
  PasswordHash VARCHAR(100) NOT NULL, WindowsUser VARCHAR(150) NOT NULL DEFAULT '');

-- WR-7 (helpdesk configuration A): the Windows/AD groups the website knows, which of them have website access
-- (configuration/WebsiteAccessGroups.aspx; the scanning service's WebsiteAdGroup, which tsysconfig.WebsiteAccess's names move to);
-- whether an agent's teams follow AD (the helpdesk users' team form turns it off)
CREATE TABLE IF NOT EXISTS tsysWebsiteAdGroups (GroupId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, GroupName VARCHAR(300) NOT NULL UNIQUE,
  WebsiteAccess BIT NOT NULL DEFAULT 0, FoundDuringLastScan BIT NOT NULL DEFAULT 0, UacIssues BIT NOT NULL DEFAULT 0, LastChanged DATETIME NULL);
ALTER TABLE htblagents ADD COLUMN IF NOT EXISTS adsync TINYINT(1) NOT NULL DEFAULT 0;
-- the user edit dialog (editclientdata): which of a helpdesk user's fields stay as typed when AD is read again, the AD user's picture
ALTER TABLE htblusers ADD COLUMN IF NOT EXISTS nameLock TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS emailLock TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS descriptionLock TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS addressLock TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS telephoneLock TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS mobileLock TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS faxLock TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS companyLock TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS departmentLock TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE tblADusers ADD COLUMN IF NOT EXISTS picture VARCHAR(300) NULL;
-- WR-8 (W10) helpdesk configuration B
-- the notification categories users choose from (configuration/Notifications; ids as LS.Enums.Notification.Category; -1 is always
-- shown) and the ones each user turned off or on (the warnings menu leaves out the notifications of a category turned off)
CREATE TABLE IF NOT EXISTS tsysNotificationCategories (
  NotificationCategoryId INT NOT NULL PRIMARY KEY, CategoryName VARCHAR(300) NOT NULL, Description VARCHAR(1000) NOT NULL DEFAULT ''
);
INSERT IGNORE INTO tsysNotificationCategories (NotificationCategoryId, CategoryName) VALUES (-1, 'Critical'), (0, 'General'), (1, 'License'),
  (2, 'Devices'), (3, 'Users and groups'), (4, 'Roles and permissions'), (5, 'Remote agents'), (6, 'Updates'), (7, 'Data');
CREATE TABLE IF NOT EXISTS tblUserNotificationCategories (
  UserId INT NOT NULL, NotificationCategoryId INT NOT NULL, IsSelected TINYINT(1) NOT NULL DEFAULT 1, PRIMARY KEY (UserId, NotificationCategoryId)
);
-- WR-8: ticket content (configuration/TicketContent) and the helpdesk setup dialogs (HelpdeskSetupActions): a ticket type's defaults
-- (agent, team, note type, initial description and extra options modes, who sets the priority, CC users, enabled, the state it
-- ignores, time worked, the type replacing it), a state's description, client replies, time tracking, replacement and order, the
-- priorities under the names and order these pages read, a source's description, the relation types a client's page shows, the
-- targets of a service level (types, priorities, sources, users, companies, departments), a team's relation type icon
ALTER TABLE htbltickettypes ADD COLUMN IF NOT EXISTS agentid INT NULL, ADD COLUMN IF NOT EXISTS teamid INT NULL,
  ADD COLUMN IF NOT EXISTS notetype INT NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS extraticketoptions INT NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS initialpriority TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS addccusers TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS enabled TINYINT(1) NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS ignoredefaultstate TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS timeworked TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS replacementid INT NULL;
ALTER TABLE htblticketstates ADD COLUMN IF NOT EXISTS description VARCHAR(1000) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS clientreplies TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS trackaswork TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS replacementid INT NULL, ADD COLUMN IF NOT EXISTS sortorder INT NOT NULL DEFAULT 0;
ALTER TABLE htblpriorities ADD COLUMN IF NOT EXISTS priority INT AS (priorityid) VIRTUAL, ADD COLUMN IF NOT EXISTS name VARCHAR(300) AS (priorityname) VIRTUAL,
  ADD COLUMN IF NOT EXISTS sortorder INT NOT NULL DEFAULT 0;
ALTER TABLE htblsource ADD COLUMN IF NOT EXISTS description VARCHAR(1000) NOT NULL DEFAULT '';
ALTER TABLE tsysAssetRelationTypes ADD COLUMN IF NOT EXISTS RelationTypeIcon16 VARCHAR(100) AS (Icon16) VIRTUAL;
CREATE TABLE IF NOT EXISTS htblshownclientrelations (RelationTypeID INT NOT NULL PRIMARY KEY);
CREATE TABLE IF NOT EXISTS htblslatickettypes (slaid INT NOT NULL, tickettypeid INT NOT NULL, PRIMARY KEY (slaid, tickettypeid));
CREATE TABLE IF NOT EXISTS htblslapriorities (slaid INT NOT NULL, priority INT NOT NULL, PRIMARY KEY (slaid, priority));
CREATE TABLE IF NOT EXISTS htblslasource (slaid INT NOT NULL, sourceid INT NOT NULL, PRIMARY KEY (slaid, sourceid));
CREATE TABLE IF NOT EXISTS htblslausers (slaid INT NOT NULL, userid INT NOT NULL, PRIMARY KEY (slaid, userid));
CREATE TABLE IF NOT EXISTS htblslacompanies (slaid INT NOT NULL, company VARCHAR(300) NOT NULL, PRIMARY KEY (slaid, company));
CREATE TABLE IF NOT EXISTS htblsladepartments (slaid INT NOT NULL, department VARCHAR(300) NOT NULL, PRIMARY KEY (slaid, department));
-- WR-8: helpdesk e-mail (configuration/HelpdeskEmail): the accounts' aliases (their settings: 30-service.sql, htblemailaccounts), the mail settings of
-- htblsettings, templates with their reply type (LS.Enums.ReplyType) and the states, types and priorities they are sent for, the
-- dispatching rules with their conditions, actions and tasks, and the automatic closing rules' reminder times and mails
CREATE TABLE IF NOT EXISTS htblemailaccountaliases (accountid INT NOT NULL, displayname VARCHAR(300) NOT NULL DEFAULT '', email VARCHAR(300) NOT NULL,
  PRIMARY KEY (accountid, email));
ALTER TABLE htblsettings ADD COLUMN IF NOT EXISTS emailprefix VARCHAR(50) NOT NULL DEFAULT 'Ticket', ADD COLUMN IF NOT EXISTS footer MEDIUMTEXT NULL,
  ADD COLUMN IF NOT EXISTS footertype INT NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS disablenoteemails TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS rejectunknownid TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS addnewclient INT NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS cannotaddclient TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS cannotaddclienttext MEDIUMTEXT NULL,
  ADD COLUMN IF NOT EXISTS accepteddomains VARCHAR(4000) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS threshold INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS timeout INT NOT NULL DEFAULT 0;
ALTER TABLE htblemailtemplates ADD COLUMN IF NOT EXISTS name VARCHAR(300) NOT NULL DEFAULT '', ADD COLUMN IF NOT EXISTS subject VARCHAR(1000) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS text MEDIUMTEXT NULL, ADD COLUMN IF NOT EXISTS replytype INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS addnotehistory TINYINT(1) NOT NULL DEFAULT 1;
CREATE TABLE IF NOT EXISTS htblemailtemplatesticketstates (templateid INT NOT NULL, ticketstateid INT NOT NULL, PRIMARY KEY (templateid, ticketstateid));
CREATE TABLE IF NOT EXISTS htblemailtemplatestickettypes (templateid INT NOT NULL, tickettypeid INT NOT NULL, PRIMARY KEY (templateid, tickettypeid));
CREATE TABLE IF NOT EXISTS htblemailtemplatespriorities (templateid INT NOT NULL, priority INT NOT NULL, PRIMARY KEY (templateid, priority));
CREATE TABLE IF NOT EXISTS htblemailtemplatesattachements (templateid INT NOT NULL, fileid INT NOT NULL, contentid VARCHAR(300) NOT NULL, PRIMARY KEY (templateid, contentid));
CREATE TABLE IF NOT EXISTS htblspecialrules (ruleid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(300) NOT NULL, description VARCHAR(1000) NOT NULL DEFAULT '',
  enabled TINYINT(1) NOT NULL DEFAULT 1, stopdispatching TINYINT(1) NOT NULL DEFAULT 0, sortorder INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS htblspecialrulesconditions (ruleid INT NOT NULL, type INT NOT NULL, `condition` INT NOT NULL, text VARCHAR(1000) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS htblspecialrulesactions (ruleid INT NOT NULL, type INT NOT NULL, typeid INT NULL);
CREATE TABLE IF NOT EXISTS htblspecialrulestasks (taskid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ruleid INT NOT NULL, name VARCHAR(300) NOT NULL DEFAULT '',
  typeid INT NULL, minutesdelay INT NULL, minutesrequired INT NULL, title VARCHAR(300) NULL, description TEXT NULL, allday TINYINT(1) NOT NULL DEFAULT 0,
  showtoteam TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS htblspecialrulestaskagents (ruletaskid INT NOT NULL, agentid INT NOT NULL, editAllowed TINYINT(1) NOT NULL DEFAULT 0, PRIMARY KEY (ruletaskid, agentid));
CREATE TABLE IF NOT EXISTS htblspecialrulestaskteams (ruletaskid INT NOT NULL, teamid INT NOT NULL, editAllowed TINYINT(1) NOT NULL DEFAULT 0, PRIMARY KEY (ruletaskid, teamid));
ALTER TABLE htblautomaticclose ADD COLUMN IF NOT EXISTS time1 INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS day1 TINYINT(1) NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS mail1 TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS time2 INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS day2 TINYINT(1) NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS mail2 TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS time3 INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS day3 TINYINT(1) NOT NULL DEFAULT 1;
-- WR-5: dashboard widgets B (helpdesk, Exchange, Entra ID, RSS and news)
-- the Exchange widgets: when a server's Exchange organisation object was made and changed (its users per licence type and its
-- mailboxes are WR-2b's tblExchangeUser/tblExchangeUserLicense/tblExchangeMailbox), and the ActiveSync devices of its mailboxes (DeviceAssetID: the device's asset)
ALTER TABLE tblExchangeServer ADD COLUMN IF NOT EXISTS WhenCreatedUTC DATETIME NULL, ADD COLUMN IF NOT EXISTS WhenChangedUTC DATETIME NULL;
CREATE TABLE IF NOT EXISTS tblExchangeActiveSyncDevice (
  DeviceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AssetID INT NOT NULL, DeviceAssetID INT NULL, DeviceFriendlyName VARCHAR(300) NULL,
  DeviceModel VARCHAR(300) NULL, DeviceOs VARCHAR(300) NULL, ClientType VARCHAR(100) NULL, DeviceAccessState VARCHAR(100) NULL,
  FirstSyncTime DATETIME NULL, LastSuccessSync DATETIME NULL, Mailbox VARCHAR(300) NULL, KEY (AssetID)
);
-- the Entra ID widgets: a scanned user's tenant, whether its account is enabled, its company and department; users per
-- company and per department of a company (Widgets/azureaduserdepartments.aspx)
ALTER TABLE tblAzureAdUser ADD COLUMN IF NOT EXISTS TenantId CHAR(36) NULL, ADD COLUMN IF NOT EXISTS AccountEnabled TINYINT(1) NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS CompanyName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS Department VARCHAR(300) NULL;
CREATE PROCEDURE IF NOT EXISTS web50azurecompanytotal()
  SELECT IFNULL(CompanyName, '') AS company, SUM(AccountEnabled) AS Enabled, COUNT(*) AS Total FROM tblAzureAdUser GROUP BY IFNULL(CompanyName, '') ORDER BY company;
CREATE PROCEDURE IF NOT EXISTS web50azuregetdepartments(IN p_company VARCHAR(300))
  SELECT IFNULL(Department, '') AS department, SUM(AccountEnabled) AS Enabled, COUNT(*) AS Total FROM tblAzureAdUser WHERE IFNULL(CompanyName, '') = p_company
  GROUP BY IFNULL(Department, '') ORDER BY department;
-- the helpdesk widgets: whether a ticket state counts as resolved or closed, and whether its colour fills the state summary's bar
ALTER TABLE htblticketstates ADD COLUMN IF NOT EXISTS resolved TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS closed TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS fill TINYINT(1) NOT NULL DEFAULT 1;
-- follow-up flags agents set on tickets (a ticket flagged for a follow-up; no date: a dateless flag), the follow-ups widget
CREATE TABLE IF NOT EXISTS htblfollowup (ticketid INT NOT NULL, agentid INT NOT NULL, followupdate DATE NULL, PRIMARY KEY (ticketid, agentid));
-- a helpdesk news item's kind (1 error, 2 warning, 4 information, 5 no icon) and its text (the helpdesk news widget)
ALTER TABLE htblnews ADD COLUMN IF NOT EXISTS type INT NOT NULL DEFAULT 4, ADD COLUMN IF NOT EXISTS text MEDIUMTEXT NULL;
-- WR-9: the news page configuration (configuration/MainPage) orders the items (sort, new ones last) and names an item's title its description
ALTER TABLE htblnews ADD COLUMN IF NOT EXISTS sort INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS description VARCHAR(300) AS (title) VIRTUAL;
-- the widget catalogue's rows of these widgets (the start page places a widget from its row; Category 1 asset management, 2 helpdesk)
INSERT IGNORE INTO tsysWidgets (ControlID, Controlname, Icon, Url, Category) VALUES
  (60, 'New ticket', 'images/starnew.png', 'Widgets/NewTicket.aspx', 2), (61, 'My tickets', 'images/report.png', 'Widgets/Tickets.aspx', 2),
  (62, 'Follow ups', 'images/flag_red.png', 'Widgets/FollowUp.aspx', 2), (63, 'SLA', 'images/calendar24.png', 'Widgets/Unresolved.aspx', 2),
  (64, 'State summary', 'images/report.png', 'Widgets/StateSummary.aspx', 2), (65, 'Helpdesk news', 'images/info2.png', 'Widgets/HelpdeskNews.aspx', 2),
  (66, 'Active agents', 'images/agent.png', 'Widgets/ActiveAgents.aspx', 2), (67, 'Active clients', 'images/user.png', 'Widgets/ActiveClients.aspx', 2),
  (68, 'Tasks', 'images/calendar24.png', 'Widgets/Tasks.aspx', 2), (69, 'Helpdesk report', 'images/report.png', 'Widgets/HelpdeskReport.aspx', 2),
  (70, 'Exchange overview', 'images/exchange16.png', 'Widgets/ExchangeOverview.aspx', 1), (71, 'Exchange: fullest mailboxes', 'images/exchange16.png', 'Widgets/ExchangeFullestMailboxes.aspx', 1),
  (72, 'Exchange: recent ActiveSync devices', 'images/exchange16.png', 'Widgets/ExchangeRecentActiveSync.aspx', 1),
  (73, 'Entra ID users', 'images/azureAd.png', 'Widgets/AzureAdUsers.aspx', 1), (74, 'Entra ID users per company', 'images/company.png', 'Widgets/azureaduserdepartments.aspx', 1),
  (77, 'Entra ID devices', 'images/azureAd.png', 'Widgets/AzureAdDevices.aspx', 1),
  (75, 'RSS feed', 'images/globe-green.png', 'Widgets/RSS.aspx', 3), (76, 'News', 'images/lsicon10.jpg', 'Widgets/Miletranews.aspx', 3);
-- WR-4 (W6): dashboard widgets A and the dashboard configuration
-- the built-in report pages of the report dashboard (ids 1-7: the configuration locks them and offers no delete; the widget
-- shows the first one); their names are not in the first commit
INSERT IGNORE INTO tsysPages (PageID, Pagename) VALUES (1, 'Report page 1'), (2, 'Report page 2'), (3, 'Report page 3'), (4, 'Report page 4'),
  (5, 'Report page 5'), (6, 'Report page 6'), (7, 'Report page 7');
-- the widgets of this batch in the dashboard's catalogue
INSERT INTO tsysWidgets (Controlname, Icon, Url) SELECT w.Controlname, w.Icon, w.Url FROM (
  SELECT 'Domain overview' AS Controlname, 'images/domain.gif' AS Icon, 'Widgets/DomainOverview.aspx' AS Url UNION ALL
  SELECT 'Asset groups', 'images/groups.png', 'Widgets/GroupOverview.aspx' UNION ALL
  SELECT 'Operating systems', 'images/os.png', 'Widgets/OSOverview.aspx' UNION ALL
  SELECT 'Scan status', 'images/scanning-sm.png', 'Widgets/ScanStatus.aspx' UNION ALL
  SELECT 'Report', 'images/dashboardsm.gif', 'Widgets/onereport.aspx' UNION ALL
  SELECT 'Number', 'images/computer.png', 'Widgets/Number.aspx' UNION ALL
  SELECT 'Active discovery hubs', 'images/server.png', 'Widgets/NumberOfConnectedHubs.aspx') w
  WHERE NOT EXISTS (SELECT 1 FROM tsysWidgets t WHERE t.Url = w.Url);
-- (the operating system a Windows computer scan found, tblOperatingsystem, is WR-1b's table: the domain overview counts the computers that have one)
-- the asset groups widget (Widgets/GroupOverview.aspx): the static groups with their number of assets
CREATE PROCEDURE IF NOT EXISTS web50assetgroupoverview()
  SELECT g.AssetGroupID AS AssetGroupid, g.AssetGroup, COUNT(l.AssetID) AS Total FROM tblAssetGroups g LEFT JOIN tblAssetGroupLink l ON l.AssetGroupID = g.AssetGroupID
  WHERE IFNULL(g.Dynamic, 0) = 0 GROUP BY g.AssetGroupID, g.AssetGroup ORDER BY g.AssetGroup;
-- the operating systems widget (Widgets/OSOverview.aspx): the number of assets of each operating system
CREATE PROCEDURE IF NOT EXISTS web50OSOverview()
  SELECT tsysOS.OSname AS Description, tsysOS.Image, COUNT(*) AS Total FROM tblAssets JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
  GROUP BY tsysOS.OSname, tsysOS.Image ORDER BY tsysOS.OSname;
-- the last seen users widget (Widgets/LastUsers.aspx): the 30 users last logged on to an asset, most recent first, with their
-- display name from Active Directory and the asset's icon
CREATE PROCEDURE IF NOT EXISTS Web50LastSeenUsers()
  SELECT tblAssets.Username AS username, tblAssets.Userdomain AS userdomain, IFNULL(NULLIF(tblADusers.Displayname, ''), tblAssets.Username) AS Displayname,
         tblAssets.Lastseen AS lastseen, IFNULL(tsysOS.Image, tsysAssetTypes.AssetTypeIcon10) AS compimage, tblAssets.AssetID, tblAssets.AssetName
  FROM tblAssets JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype LEFT JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
  LEFT JOIN tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain
  WHERE IFNULL(tblAssets.Username, '') <> '' AND tblAssets.Lastseen IS NOT NULL ORDER BY tblAssets.Lastseen DESC LIMIT 30;
-- widget settings kept per user (the all reports widget: 'AllReportsWidget' or 'AllReportsWidget_<placed widget id>', JSON)
CREATE TABLE IF NOT EXISTS orgProfiles (Widget VARCHAR(100) NOT NULL, Userid INT NOT NULL, Data TEXT NULL, PRIMARY KEY (Widget, Userid));
-- the catalogue rows of the last seen users, bookmarks, all reports, vCenter, SCCM, event summary, event filter, Azure overview, Chrome OS OU
-- and Citrix overview widgets
INSERT INTO tsysWidgets (Controlname, Icon, Url) SELECT w.Controlname, w.Icon, w.Url FROM (
  SELECT 'Last seen users' AS Controlname, 'images/user-info24.png' AS Icon, 'Widgets/LastUsers.aspx' AS Url UNION ALL
  SELECT 'Bookmarks', 'images/bookmark.png', 'Widgets/bookmarks.aspx' UNION ALL
  SELECT 'All reports', 'images/reports-sm.png', 'Widgets/AllReports.aspx' UNION ALL
  SELECT 'vCenter overview', 'images/VMware16.png', 'Widgets/vCenterOverview.aspx' UNION ALL
  SELECT 'SCCM overview', 'images/sccm16.png', 'Widgets/SCCMOverview.aspx' UNION ALL
  SELECT 'Event summary', 'images/everror.png', 'Widgets/eventsummary.aspx' UNION ALL
  SELECT 'Event filter', 'images/everror.png', 'Widgets/eventfilter.aspx' UNION ALL
  SELECT 'Azure overview', 'images/azure16.png', 'Widgets/AzureOverview.aspx' UNION ALL
  SELECT 'Chrome OS organizational units', 'images/ChromeOs16.png', 'Widgets/ChromeOsOUOverview.aspx' UNION ALL
  SELECT 'Citrix overview', 'images/XenServer_Pool16.png', 'Widgets/CitrixOverview.aspx') w
  WHERE NOT EXISTS (SELECT 1 FROM tsysWidgets t WHERE t.Url = w.Url);
-- WR-11: the remote databases of the replication page (configuration/DatabaseReplication): address and port, the password as the
-- form posts it, a description, a schedule of tsysDeploymentSchedules (the console's time schedules), enabled, a scan asked for
-- (RunNow) and the last scan; no job in the repo reads them yet
CREATE TABLE IF NOT EXISTS tsysRemoteDatabases (
  RemoteDatabaseID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, IPDNS VARCHAR(255) NOT NULL, Port INT NOT NULL, Password VARCHAR(500) NOT NULL DEFAULT '',
  Description VARCHAR(500) NOT NULL DEFAULT '', ScheduleID INT NULL, Enabled TINYINT(1) NOT NULL DEFAULT 1, RunNow TINYINT(1) NOT NULL DEFAULT 0, LastScan DATETIME NULL
);
-- WR-9 server options actions: a warranty API key's scan schedule (tsysWarrantyApiKey.ScheduleId, added in 50-update.sql where that
-- service table exists): recurring every Waittime hours, or on the weekdays Day1 (Monday) .. Day7 at DayNtime (the time of day counts)
CREATE TABLE IF NOT EXISTS tsysScanSchedule (
  ScheduleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Recurring BIT NOT NULL DEFAULT 0, Waittime INT NOT NULL DEFAULT 24,
  Day1 BIT NOT NULL DEFAULT 0, Day2 BIT NOT NULL DEFAULT 0, Day3 BIT NOT NULL DEFAULT 0, Day4 BIT NOT NULL DEFAULT 0, Day5 BIT NOT NULL DEFAULT 0,
  Day6 BIT NOT NULL DEFAULT 0, Day7 BIT NOT NULL DEFAULT 0, Day1time DATETIME NULL, Day2time DATETIME NULL, Day3time DATETIME NULL,
  Day4time DATETIME NULL, Day5time DATETIME NULL, Day6time DATETIME NULL, Day7time DATETIME NULL
);
-- WR-13: custom OID scanning (Scanning/CustomOidScanning, 164): the targets whose assets the scanning service's SNMP scan
-- (OidManager) asks for their mapped OIDs; a target is an asset (Target = AssetID), asset type (AssetType), asset group or
-- dynamic group (AssetGroupID), IP range (IprangeID) or report (Reportquery), narrowed by Manufacturer/Model when set;
-- DeleteOnRescan: the target's values read before are removed when the asset is rescanned
CREATE TABLE IF NOT EXISTS tsysOidTargetTypes (TargetTypeID INT NOT NULL PRIMARY KEY, Name VARCHAR(100) NOT NULL, Icon VARCHAR(100) NOT NULL);
INSERT IGNORE INTO tsysOidTargetTypes VALUES (1, 'Asset', 'block.png'), (2, 'Asset type', 'assets.png'), (3, 'Asset group', 'assetgroup.png'),
  (4, 'Dynamic asset group', 'group.png'), (5, 'IP range', 'ips.png'), (6, 'Report', 'report.png');
CREATE TABLE IF NOT EXISTS tsysOidTargets (
  TargetID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TargetTypeID INT NOT NULL, Target VARCHAR(300) NOT NULL, Manufacturer VARCHAR(150) NOT NULL DEFAULT '',
  Model VARCHAR(150) NOT NULL DEFAULT '', Enabled BIT NOT NULL DEFAULT 1, DeleteOnRescan BIT NOT NULL DEFAULT 0, Description VARCHAR(500) NOT NULL DEFAULT '',
  LastChanged DATETIME NULL
);
-- a target's OID mappings: the OID asked for and the label its value is shown under
CREATE TABLE IF NOT EXISTS tsysOidKeys (OIDKeyID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TargetID INT NOT NULL, Label VARCHAR(150) NOT NULL DEFAULT '',
  OIDKey VARCHAR(300) NOT NULL, KEY (TargetID));
-- WR-13: the scanning servers an agent (LsAgent) group's agents send their scans to besides the group's own (tblEchoGroups.ServerName,
-- 30-service.sql), in SortOrder (the agent group page, Scanning/Echo)
CREATE TABLE IF NOT EXISTS tblEchoGroupUrls (LsAgentGroupID CHAR(36) NOT NULL, ServerName VARCHAR(60) NOT NULL, SortOrder INT NOT NULL DEFAULT 2,
  PRIMARY KEY (LsAgentGroupID, ServerName));
-- WR-3 (W5): what SCCM reports of an asset (Asset/SCCM/SummarySections/GeneralSccmInfo, sccmsoftware, sccmnetworkadapterinfo) and the
-- sites of a site server with their assets (SccmSites, SccmSiteDetails)
ALTER TABLE tblSccmAsset ADD COLUMN IF NOT EXISTS SccmSiteId INT NULL, ADD COLUMN IF NOT EXISTS ResourceId INT NULL, ADD COLUMN IF NOT EXISTS Name VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS BiosSerialNumber VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS CpuManufacturer VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS CsdVersion VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS FullDomainName VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS IpAddress VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS NormSpeed INT NULL,
  ADD COLUMN IF NOT EXISTS NumberOfCores INT NULL, ADD COLUMN IF NOT EXISTS NumberOfProcessors INT NULL, ADD COLUMN IF NOT EXISTS OperatingSystemNameandVersion VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS OsCaption VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS OsManufacturer VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS OsName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS OsSerialNumber VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS OsVersion VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS PcManufacturer VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS PcModel VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS ResourceDomainORWorkgroup VARCHAR(300) NULL, ADD COLUMN IF NOT EXISTS TotalPhysicalMemory BIGINT NULL;
CREATE TABLE IF NOT EXISTS tblSccmSite (SccmSiteId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SccmServerId INT NOT NULL, Name VARCHAR(300) NULL, Code VARCHAR(10) NULL,
  BuildNumber VARCHAR(50) NULL, Status VARCHAR(100) NULL, Version VARCHAR(100) NULL, KEY (SccmServerId));
CREATE TABLE IF NOT EXISTS tblSccmSoftware (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SccmAssetId INT NOT NULL, Name VARCHAR(300) NULL, Publisher VARCHAR(300) NULL,
  Version VARCHAR(100) NULL, FOREIGN KEY (SccmAssetId) REFERENCES tblSccmAsset (SccmAssetId) ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS tblSccmNetworkAdapter (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, SccmAssetId INT NOT NULL, Name VARCHAR(300) NULL, MacAddress VARCHAR(50) NULL,
  IpAddress VARCHAR(300) NULL, DefaultIpGateway VARCHAR(300) NULL, DhcpEnabled TINYINT(1) NOT NULL DEFAULT 0,
  FOREIGN KEY (SccmAssetId) REFERENCES tblSccmAsset (SccmAssetId) ON DELETE CASCADE);
-- WR-3 (W5): the Hyper-V event log read from a host (HyperVHostScannedId: the host's AssetID) and a Windows cluster's event log read
-- through one of its nodes (WindowsClusterNodeScannedId), with the event's text in tblNtlogMessage (tables in 30-service.sql, which
-- prunes them by TimeGenerated); the reports Asset/HyperVLog and Asset/WindowsCluster embed
-- a host's Hyper-V log; a guest's: the rows read from the guest's own asset (a guest can be a host itself), as the scanning service's
-- cleanup takes them (HyperVLogManager, WindowsClusterLogManager); a cluster's log, the rows read through any of its nodes
CREATE PROCEDURE IF NOT EXISTS web50GetHyperVLogByAssetId(IN AssetId INT)
  SELECT l.TimeGenerated AS `Time`, l.Eventtype AS `Type`, l.Eventcode AS `Event code`, l.Sourcename AS `Source`, l.Logfile AS `Log file`, m.Message
  FROM tblHyperVLog l LEFT JOIN tblNtlogMessage m ON m.MessageID = l.EventMessageId WHERE l.HyperVHostScannedId = AssetId ORDER BY l.TimeGenerated DESC;
CREATE PROCEDURE IF NOT EXISTS web50GetHyperVLogByHyperVGuestId(IN HyperVGuestId INT)
  SELECT l.TimeGenerated AS `Time`, l.Eventtype AS `Type`, l.Eventcode AS `Event code`, l.Sourcename AS `Source`, l.Logfile AS `Log file`, m.Message
  FROM tblHyperVLog l JOIN tblHyperVGuest g ON g.GuestAssetId = l.HyperVHostScannedId LEFT JOIN tblNtlogMessage m ON m.MessageID = l.EventMessageId
  WHERE g.HyperVGuestID = HyperVGuestId ORDER BY l.TimeGenerated DESC;
CREATE PROCEDURE IF NOT EXISTS web50HyperVGetWindowsClusterLogByHyperVGuestId(IN HyperVGuestId INT)
  SELECT l.TimeGenerated AS `Time`, l.Eventtype AS `Type`, l.Eventcode AS `Event code`, l.Sourcename AS `Source`, l.Logfile AS `Log file`, m.Message
  FROM tblWindowsClusterLog l JOIN tblWindowsClusterNode n ON n.WindowsClusterNodeId = l.WindowsClusterNodeScannedId
  JOIN tblHyperVGuest g ON g.GuestAssetId = n.AssetId LEFT JOIN tblNtlogMessage m ON m.MessageID = l.EventMessageId
  WHERE g.HyperVGuestID = HyperVGuestId ORDER BY l.TimeGenerated DESC;
CREATE PROCEDURE IF NOT EXISTS web50GetWindowsClusterLogByWindowsClusterId(IN WindowsClusterId INT)
  SELECT l.TimeGenerated AS `Time`, a.AssetName AS `Read through`, l.Eventtype AS `Type`, l.Eventcode AS `Event code`, l.Sourcename AS `Source`,
         l.Logfile AS `Log file`, m.Message
  FROM tblWindowsClusterLog l JOIN tblWindowsClusterNode n ON n.WindowsClusterNodeId = l.WindowsClusterNodeScannedId
  LEFT JOIN tblAssets a ON a.AssetID = n.AssetId LEFT JOIN tblNtlogMessage m ON m.MessageID = l.EventMessageId
  WHERE n.WindowsClusterId = WindowsClusterId ORDER BY l.TimeGenerated DESC;
INSERT IGNORE INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50GetHyperVLogByAssetId', 'Hyper-V log'), ('web50GetHyperVLogByHyperVGuestId', 'Hyper-V log'),
  ('web50HyperVGetWindowsClusterLogByHyperVGuestId', 'Windows cluster log'), ('web50GetWindowsClusterLogByWindowsClusterId', 'Windows cluster log');
-- WR-3 (W4): (the asset's Intune applications, Asset/Intune/IntuneApplications.aspx, are in 30-service.sql's tblIntuneApplication,
-- joined to the devices by tblIntuneDeviceApplication) the applications Workspace ONE UEM reports per device
-- (Asset/VMwareWorkspaceOneUEM/VMwareWorkspaceOneUEMApplications.aspx, size in KB) and a Chrome OS device's volumes, TPM and active
-- time per day (Asset/ChromeOs/ConfigDataTableView.aspx, sizes in bytes, active time in milliseconds)
CREATE TABLE IF NOT EXISTS tblAirWatchApplication (AirWatchApplicationId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, AirWatchDeviceId INT NOT NULL,
  Name VARCHAR(300) NULL, Version VARCHAR(100) NULL, BuildVersion VARCHAR(100) NULL, Status VARCHAR(100) NULL, Size BIGINT NOT NULL DEFAULT 0,
  ApplicationIdentifier VARCHAR(300) NULL, Type VARCHAR(100) NULL, IsManaged TINYINT(1) NOT NULL DEFAULT 0, KEY (AirWatchDeviceId));
CREATE TABLE IF NOT EXISTS tblChromeOsVolumes (ChromeOsId INT NOT NULL, VolumeId VARCHAR(300) NOT NULL, StorageFree BIGINT NULL, StorageTotal BIGINT NULL,
  KEY (ChromeOsId));
CREATE TABLE IF NOT EXISTS tblChromeOsTpm (ChromeOsId INT NOT NULL, Family VARCHAR(100) NULL, FirmwareVersion VARCHAR(100) NULL,
  ManufacturerCode VARCHAR(100) NULL, SpecLevel VARCHAR(100) NULL, ModelNumber VARCHAR(100) NULL, VendorSpecific VARCHAR(300) NULL, KEY (ChromeOsId));
CREATE TABLE IF NOT EXISTS tblChromeOsActiveTimeRanges (ChromeOsId INT NOT NULL, `Date` DATE NOT NULL, ActiveTime BIGINT NOT NULL DEFAULT 0,
  PRIMARY KEY (ChromeOsId, `Date`));
-- WR-6: the agents' saved ticket filters (the helpdesk master's list and the save dialog read their owner; the save keeps the tab's
-- search and whether it shows all tickets) and their items (LS.Enums.FilterType and the item, as a filter tab holds them)
ALTER TABLE htblcustomticketfilters ADD COLUMN IF NOT EXISTS userid INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS search VARCHAR(1000) NOT NULL DEFAULT '',
  ADD COLUMN IF NOT EXISTS alltickets TINYINT(1) NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS htblcustomticketfilteritems (filterid INT NOT NULL, type INT NOT NULL, itemid VARCHAR(300) NOT NULL, KEY (filterid));
-- WR-6: a knowledge base article's title and text in another language (the knowledge base page's "Alter language data" dialog; the
-- article's own where a language has none)
CREATE TABLE IF NOT EXISTS htblknowledgebasetranslations (kbid INT NOT NULL, languageid INT NOT NULL, title VARCHAR(500) NOT NULL DEFAULT '',
  message MEDIUMTEXT NULL, PRIMARY KEY (kbid, languageid));
-- WR-6: a personal ticket (the list's and ticket page's "personal" actions: users see the agents' names in its e-mails; the ticket page
-- and its notes show the mark)
ALTER TABLE htblticket ADD COLUMN IF NOT EXISTS ispersonal TINYINT(1) NOT NULL DEFAULT 0;
-- WR-6: a subscription's own id (the ticket page's subscribers table names a subscription by it when it alters or removes it)
ALTER TABLE htblticketsubscribers ADD COLUMN IF NOT EXISTS subscriberid INT NOT NULL AUTO_INCREMENT UNIQUE;
-- SVC-6: the Windows hardware tab's other sections whose tables 30-service.sql adds (shares with their permissions, boot configuration
-- joined to their uni tables; mapped drives, IE add-ons, TPM, BitLocker volumes, volumes, USB devices, WinSAT as Performanceinfo), in the
-- page's subdet names. The tab's Monitor link reads tblDesktopMonitor (Web50hwDesktopmonitor); tblMonitor shows in the history pages
CREATE PROCEDURE IF NOT EXISTS Web50hwshares(IN assetid INT)
  SELECT tblSharesUni.Caption, tblSharesUni.Name, tblSharesUni.Path, tblSharesUni.Type, tblShares.Lastchanged FROM tblShares
  JOIN tblSharesUni ON tblSharesUni.ShareUniqueID = tblShares.ShareUniqueID WHERE tblShares.AssetID = assetid ORDER BY tblSharesUni.Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwSharePermissions(IN assetid INT)
  SELECT tblSharesUni.Caption, tblSharesUni.Name, tblSharesUni.Path, tblSharePermissions.Trustee, tblSharePermissions.ReadAccess AS `Read`,
    tblSharePermissions.WriteAccess AS `Write`, tblSharePermissions.FullAccess AS `Full access`, tblSharePermissions.DenyAccess AS Deny, tblSharePermissions.Lastchanged
  FROM tblSharePermissions JOIN tblShares ON tblShares.ShareID = tblSharePermissions.ShareID JOIN tblSharesUni ON tblSharesUni.ShareUniqueID = tblShares.ShareUniqueID
  WHERE tblShares.AssetID = assetid ORDER BY tblSharesUni.Name, tblSharePermissions.Trustee;
CREATE PROCEDURE IF NOT EXISTS Web50hwBoot(IN assetid INT)
  SELECT tblBootConfigurationUni.BootDirectory, tblBootConfigurationUni.Caption, tblBootConfigurationUni.ConfigurationPath, tblBootConfigurationUni.ScratchDirectory,
    tblBootConfigurationUni.TempDirectory, tblBootConfiguration.Lastchanged FROM tblBootConfiguration
  JOIN tblBootConfigurationUni ON tblBootConfigurationUni.BootConfigurationUniID = tblBootConfiguration.BootConfigurationUniID WHERE tblBootConfiguration.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwmappeddrives(IN assetid INT)
  SELECT Driveletter, RemotePath, Username, Lastchanged FROM tblmappeddrives WHERE tblmappeddrives.AssetID = assetid ORDER BY Driveletter;
CREATE PROCEDURE IF NOT EXISTS Web50hwactivex(IN assetid INT)
  SELECT Control, Codebase, INF, OSD, Lastchanged FROM tblIEActiveX WHERE tblIEActiveX.AssetID = assetid ORDER BY Control;
CREATE PROCEDURE IF NOT EXISTS Web50hwbars(IN assetid INT)
  SELECT Control, Lastchanged FROM tblIEBars WHERE tblIEBars.AssetID = assetid ORDER BY Control;
CREATE PROCEDURE IF NOT EXISTS Web50hwbho(IN assetid INT)
  SELECT Control, Lastchanged FROM tblIEBHO WHERE tblIEBHO.AssetID = assetid ORDER BY Control;
CREATE PROCEDURE IF NOT EXISTS Web50hwieextensions(IN assetid INT)
  SELECT Control, Buttontext, CLSID, Exec, Menutext, Lastchanged FROM tblIEExtensions WHERE tblIEExtensions.AssetID = assetid ORDER BY Control;
CREATE PROCEDURE IF NOT EXISTS Web50hwtpm(IN assetid INT)
  SELECT IsActivated_InitialValue, IsEnabled_InitialValue, IsOwned_InitialValue, ManufacturerId, ManufacturerIdTxt, ManufacturerVersion, ManufacturerVersionFull20,
    ManufacturerVersionInfo, PhysicalPresenceVersionInfo, SpecVersion, Lastchanged FROM tblTpm WHERE tblTpm.AssetID = assetid;
CREATE PROCEDURE IF NOT EXISTS Web50hwencryptablevolumes(IN assetid INT)
  SELECT DriveLetter, ProtectionStatus, Lastchanged FROM tblEncryptableVolume WHERE tblEncryptableVolume.AssetID = assetid ORDER BY DriveLetter;
CREATE PROCEDURE IF NOT EXISTS Web50hwVolume(IN assetid INT)
  SELECT Name, DriveLetter, Label, FileSystem, Capacity, FreeSpace, BlockSize, DriveType, Automount, Compressed, DirtyBitSet, ErrorCleared, ErrorDescription,
    ErrorMethodology, IndexingEnabled, PageFilePresent, SupportsDiskQuotas, SupportsFileBasedCompression, DeviceID, Lastchanged FROM tblVolume WHERE tblVolume.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwUSBDevices(IN assetid INT)
  SELECT Name, Manufacturer, DeviceID, Lastchanged FROM tblUSBDevices WHERE tblUSBDevices.AssetID = assetid ORDER BY Name;
CREATE PROCEDURE IF NOT EXISTS Web50hwPerformanceinfo(IN assetid INT)
  SELECT CPUScore, D3DScore, DiskScore, GraphicsScore, MemoryScore, WinSPRLevel, WinSATAssessmentState, TimeTaken, Lastchanged FROM tblWinSAT WHERE tblWinSAT.AssetID = assetid;
-- The custom OID scanning target dialog's report list (Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getreports) joins
-- SQL Server's catalog views: the database's tables and views (type 'U', 'V'; the name is the object's id) and their columns
CREATE OR REPLACE VIEW sysobjects AS SELECT TABLE_NAME AS name, TABLE_NAME AS id, IF(TABLE_TYPE = 'VIEW', 'V', 'U') AS type
  FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE();
CREATE OR REPLACE VIEW syscolumns AS SELECT TABLE_NAME AS id, COLUMN_NAME AS name FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE();
