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
  UNIQUE KEY (userdomain, username)
);
INSERT IGNORE INTO htblusers (userdomain, username) VALUES ('..', 'Unauthenticated');

CREATE TABLE IF NOT EXISTS htblagents (
  userid INT NOT NULL PRIMARY KEY,
  active TINYINT(1) NOT NULL DEFAULT 1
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
  IPAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS htblsettings (
  shortcuts TINYINT(1) NOT NULL DEFAULT 0,
  kbenabled TINYINT(1) NOT NULL DEFAULT 0,
  kbagentonly TINYINT(1) NOT NULL DEFAULT 0,
  disablehelpdesk TINYINT(1) NOT NULL DEFAULT 0
);
INSERT INTO htblsettings (shortcuts) SELECT 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblsettings);

CREATE TABLE IF NOT EXISTS htblshortcuts (
  ShortcutID INT NOT NULL PRIMARY KEY,
  Code VARCHAR(50) NOT NULL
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
