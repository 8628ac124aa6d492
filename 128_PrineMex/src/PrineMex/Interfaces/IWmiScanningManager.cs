/*
 * Declares the contract for a scanning component in which nearly every member takes a
 * ScanningAsset and an IDbConnection from the caller. The interface holds no state of its own, so
 * the connection is handed in on each call rather than kept by the implementer. Most members share
 * one shape: the asset, a section string and the connection, with no return value. With no return
 * value, any outcome can only reach the caller through the passed asset, the connection, or an
 * exception. A few helpers instead map a string to a string or read from the local machine. The
 * interface itself imposes no order of calls between members.
 */
using System;
using System.Data;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.SA;

namespace PrineMex.Interfaces;

/// <summary>
/// Implementers must supply every member below, including the string helpers that need no asset or
/// connection.
/// </summary>
public interface IWmiScanningManager
{
  /// <summary>
  /// Takes no arguments, so its result can only come from the machine running the code, not from a
  /// scanned asset.
  /// </summary>
  string GetLocalOSandSPVersionAsString();
  string GetLocalOsVersion();
    
  /// <summary>
  /// The only member taking a LogSection, which the caller supplies; deployment defaults to false,
  /// so callers that omit it get the non-deployment path.
  /// </summary>
  void GetWindowsVersion(ScanningAsset myScanningAsset,
    IDbConnection sqlconLSWIndowsversion,
    LogSection logSection,
    bool deployment = false);

  /// <summary>
  /// The asset is optional and defaults to null, so callers may pass only a code and a connection,
  /// and implementers have to cope with a null asset.
  /// </summary>
  void UpdateTsysOsList(string osCode, IDbConnection sqlConnection, IScanningAsset asset = null);
        
  //WMI Classes

  void LSProcess(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  /// <summary>
  /// Like the LS members around it, this takes the asset, a section string and the connection and
  /// returns void, so nothing comes back to the caller directly.
  /// </summary>
  void LSDCOMApplication(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSMemory(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSMemoryArray(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSSystemEnclosure(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSServices(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSCodec(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSDesktopMonitor(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSDesktop(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSBaseboard(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSBattery(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSCDrom(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSCOMApplication(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSComponentcat(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSCompsysprod(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSBios(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSBootconfiguration(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSBus(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSNetwork(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSNetworkAdapter(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSCompSystem(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSGroups(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSOperatingSystem(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSUsers(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSProxy(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSFloppy(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSShares(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSAutorun(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSHarddisk(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSPrinters(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSVideoController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSUSBController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSTapeDrive(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSSoundDevice(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSSerialPort(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSSCSIController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSQuickFixEngineering(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSReliabilityRecords(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSPOTSModem(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSProcessor(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSPortConnector(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSPortableBattery(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSPointingDevice(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSPCMCIAController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSParallelPort(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSPageFile(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSOSRecoveryConfiguration(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSOnBoardDevice(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSNetworkClient(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSKeyboard(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSInfraredDevice(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSIDEController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSEnvironment(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSDisplaycontrconf(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSDisplayconf(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSDiskPartition(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSUsersInGroup(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSVolume(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  /// <summary>
  /// Breaks the usual argument order by putting the connection first, and takes a DateTime from the
  /// caller rather than producing its own timestamp.
  /// </summary>
  void UpdateAssetCustomFromCSP(IDbConnection sqlConnection, ScanningAsset myScanningAsset, DateTime dbDateTime);
  /// <summary>
  /// Works from plain strings instead of a ScanningAsset, so it can be called without a scanned
  /// asset object; the asset id is passed as a string, not a number.
  /// </summary>
  void UpdateAssetCustomFromCS(IDbConnection sqlConnection, string model, string manufacturer, string assetId);

  /// <summary>
  /// The only LS member with no section argument, so callers cannot pass one through for it.
  /// </summary>
  void LSUptime(ScanningAsset myScanningAsset, IDbConnection sqlConnection);
  /// <summary>
  /// These Get-prefixed members share the LS shape of asset, section and connection and also return
  /// void.
  /// </summary>
  void GetWmiEncryptableVolume(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void GetWmiTpm(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void GetWmiAntivirus(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void GetWmiWinSat(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  /// <summary>
  /// String in, string out, with no connection or asset, so it can be called on any text without a
  /// database.
  /// </summary>
  string GetDateFromFileTime(string date);

  /// <summary>
  /// Also a pure string mapping with no asset or connection.
  /// </summary>
  string FixHexadecimalSerial(string serial);
  /// <summary>
  /// Same shape as the section members, though its asset parameter is named scanningAsset rather
  /// than myScanningAsset.
  /// </summary>
  void GetWmiMsSystemInformation(ScanningAsset scanningAsset, string section, IDbConnection sqlConnection);
                          
  /// <summary>
  /// The last four members return to the common asset, section and connection shape.
  /// </summary>
  void LSFeature(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSUSBDevices(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSSQLServer(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
  void LSWindowsCluster(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
}
