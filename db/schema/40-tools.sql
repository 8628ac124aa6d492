-- GatherLogs (022): the tables and routines its queries read that no other area creates. Each table holds the
-- columns GatherLogs names. Tables it reads whose columns the code never names (actionengine, websiteconfiguration,
-- serviceconfiguration, autoupdatelog_view, AutoUpdateSettings, AutoUpdateServers) are not made: GatherLogs checks
-- for them and skips a missing one with a warning.

CREATE TABLE IF NOT EXISTS siteconfiguration (
  licensekey VARCHAR(4000) NULL,
  licenseavailable INT NULL,
  smtppassword VARCHAR(255) NULL,
  defaultscheduler VARCHAR(255) NULL,
  timeout INT NULL,
  executeontimeout TINYINT NULL,
  cleanuptimeout INT NULL,
  smtpreplyadress VARCHAR(255) NULL,
  smartresolve TINYINT NULL,
  nmapbindip VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS tsysassetforest (
  AssetID INT NOT NULL PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS autoupdateinfo (
  clientconfiguration VARCHAR(4000) NULL,
  operationclient VARCHAR(255) NULL,
  centerclient VARCHAR(255) NULL,
  scannerclient VARCHAR(255) NULL,
  currentbehavior VARCHAR(255) NULL,
  lastupdate DATETIME NULL
);

-- SQL Server's OBJECT_ID(name), as GatherLogs calls it: non-NULL when a table or view of that name exists here.
CREATE FUNCTION IF NOT EXISTS OBJECT_ID(name VARCHAR(776)) RETURNS INT READS SQL DATA
  RETURN (SELECT 1 FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = name LIMIT 1);

-- The database's tables by size, largest first ("EXEC dbo.ProcedureUsageInformation").
CREATE PROCEDURE IF NOT EXISTS ProcedureUsageInformation()
  SELECT TABLE_NAME AS TableName, TABLE_ROWS AS RowCounts, (DATA_LENGTH + INDEX_LENGTH) DIV 1024 AS TotalSpaceKB,
         DATA_LENGTH DIV 1024 AS DataSpaceKB, INDEX_LENGTH DIV 1024 AS IndexSpaceKB
  FROM information_schema.TABLES
  WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE'
  ORDER BY DATA_LENGTH + INDEX_LENGTH DESC, TABLE_NAME;
