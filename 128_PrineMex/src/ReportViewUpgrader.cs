/*
 * Rewrites SQL Server view definitions in place during a database upgrade. UpgradeReportViews
 * reads report view names from tsysreports and skips those on a fixed list. For each remaining
 * view it fetches the stored source with sp_helptext, cuts it back to its SELECT body, points
 * known table names at "upgrade_"-prefixed copies and reissues the body as ALTER VIEW.
 * RecreateViews follows the same fetch-and-trim path for every view in the database and reissues
 * each body unchanged, while DropDatabaseTriggers sends one batch that drops every database-level
 * trigger. In each public method the breakingNetwork flag picks, for every statement, between the
 * DB.Instance methods with the BreakingNetwork suffix and the plain ones, and the private Replace
 * helper does all the case-insensitive substring rewriting.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;

/// <summary>
/// Holds only static methods and keeps no state between calls; each call builds its own lookup
/// tables, query text and result tables.
/// </summary>
internal sealed class ReportViewUpgrader
{
    #region METHODS
    /// <summary>
    /// Rewrites each view named in tsysreports whose name begins with web40 or web30 and is not in
    /// reportViewNames, so that its body reads from upgrade_-prefixed tables. A view whose source
    /// cannot be fetched, or holds no "select", is skipped without notice. A failed ALTER is logged
    /// only on the non-breaking path, through exceptionText.
    /// </summary>
    public static void UpgradeReportViews(IDbConnection conn, bool breakingNetwork)
    {
        // Set of report view names to leave untouched; only the keys matter and the empty values
        // are never read. Keys are stored lowercased and looked up with the lowercased Reportquery
        // value, so the match ignores case. Hashtable.Add throws ArgumentException on a repeated
        // key, so a name added twice, even in different case, makes the method throw before any
        // view is touched.
        Hashtable reportViewNames = new Hashtable();
        // Lowercased names that rewritten definitions should reference with an upgrade_ prefix.
        // The replacement text is built from these keys, so inserted names come out lowercase,
        // e.g. tblComputers becomes upgrade_tblcomputers. A duplicate key throws on Add, as with
        // the skip list.
        Hashtable tableNames = new Hashtable();
        // Holds the source of the view currently being processed; it is reset to empty for each
        // view, and empty means "skip".
        string viewDefinition;
        // Reused for every sp_helptext result. Each fetch resets it and then replaces it with the
        // table the query returns.
        DataTable dt = new DataTable();

        // Every key in this list starts with web40rep, so every web30 view returned below, and
        // every web40 view not named here, goes on to be rewritten.
        reportViewNames.Add("web40rep32bitserver".ToLowerInvariant(), "");
        reportViewNames.Add("web40rep32bitwindowscomp".ToLowerInvariant(), "");
        reportViewNames.Add("web40rep32bitworkstation".ToLowerInvariant(), "");
        reportViewNames.Add("web40rep64bitserver".ToLowerInvariant(), "");
        reportViewNames.Add("web40rep64bitwindows".ToLowerInvariant(), "");
        reportViewNames.Add("web40rep64bitwindowsworkstation".ToLowerInvariant(), "");
        reportViewNames.Add("web40repADnocompany".ToLowerInvariant(), "");
        reportViewNames.Add("web40repADnolocation".ToLowerInvariant(), "");
        reportViewNames.Add("web40repADusernodepartment".ToLowerInvariant(), "");
        reportViewNames.Add("web40repADusernodisplayname".ToLowerInvariant(), "");
        reportViewNames.Add("web40repADusernoemail".ToLowerInvariant(), "");
        reportViewNames.Add("web40repADusernooffice".ToLowerInvariant(), "");
        reportViewNames.Add("web40repADusernotelephone".ToLowerInvariant(), "");
        reportViewNames.Add("web40repADusernotitle".ToLowerInvariant(), "");
        reportViewNames.Add("web40repAllBDCServers".ToLowerInvariant(), "");
        reportViewNames.Add("web40repAllMemberServers".ToLowerInvariant(), "");
        reportViewNames.Add("web40repAllPDCServers".ToLowerInvariant(), "");
        reportViewNames.Add("web40repallservers".ToLowerInvariant(), "");
        reportViewNames.Add("web40repAllWorkstations".ToLowerInvariant(), "");
        reportViewNames.Add("web40repApplesoftware".ToLowerInvariant(), "");
        reportViewNames.Add("web40repAutomaticupdate".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunacrobat".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunbluetooth".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunctfmon".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorungoogledesktop".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunitunes".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunjavaupdate".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunkeyboardswitcher".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunmessenger".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunmisconfigured".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunmsnmessenger".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunOSA".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunquicktime".ToLowerInvariant(), "");
        reportViewNames.Add("web40repautorunvmwaretools".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbaseboard".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbattery".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbiosinformation".ToLowerInvariant(), "");
        reportViewNames.Add("web40repBlancoDescription".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus0".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus1".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus10".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus11".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus12".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus13".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus14".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus15".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus16".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus2".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus3".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus4".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus5".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus6".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus7".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus8".ToLowerInvariant(), "");
        reportViewNames.Add("web40repbus9".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcdrominformation".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcdromwritable".ToLowerInvariant(), "");
        reportViewNames.Add("web40repchassiswarning".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcodecinformation".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcolordepth".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcolordepth32".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcompautomaticresetboot".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcompautomaticresetbootdisabled".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcompipaddresslist".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcomptapedrive".ToLowerInvariant(), "");
        reportViewNames.Add("web40repComputer6432".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcomputerinstalldate".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcomputersnew24h".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcomputersnew7days".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcomputervendors".ToLowerInvariant(), "");
        reportViewNames.Add("web40repcpuinfo".ToLowerInvariant(), "");
        reportViewNames.Add("web40repDatabasepath".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdeviceHDspace".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdevicenew24h".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdevicenew7days".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdevicenotseen30".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdevicenotseen60".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdevicenotseen90".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdeviceoid".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdeviceoow30".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdeviceoow60".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdeviceoow90".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdeviceSSH".ToLowerInvariant(), "");
        reportViewNames.Add("web40repDNSclient".ToLowerInvariant(), "");
        reportViewNames.Add("web40repdnserror".ToLowerInvariant(), "");
        reportViewNames.Add("web40repduplicateSID".ToLowerInvariant(), "");
        reportViewNames.Add("web40rephaveinfrared".ToLowerInvariant(), "");
        reportViewNames.Add("web40repHDDFreeServers".ToLowerInvariant(), "");
        reportViewNames.Add("web40repHDDFreeWorkstations".ToLowerInvariant(), "");
        reportViewNames.Add("web40repHighautorun".ToLowerInvariant(), "");
        reportViewNames.Add("web40rephighprocesses".ToLowerInvariant(), "");
        reportViewNames.Add("web40repIEActiveX".ToLowerInvariant(), "");
        reportViewNames.Add("web40repIEBar".ToLowerInvariant(), "");
        reportViewNames.Add("web40repIEBHO".ToLowerInvariant(), "");
        reportViewNames.Add("web40repIEExtensions".ToLowerInvariant(), "");
        reportViewNames.Add("web40repIPLocationlist".ToLowerInvariant(), "");
        reportViewNames.Add("web40replanguagetotal".ToLowerInvariant(), "");
        reportViewNames.Add("web40replicenseAC".ToLowerInvariant(), "");
        reportViewNames.Add("web40replicensekey".ToLowerInvariant(), "");
        reportViewNames.Add("web40replicensekeysum".ToLowerInvariant(), "");
        reportViewNames.Add("web40replocaladmin".ToLowerInvariant(), "");
        reportViewNames.Add("web40repMaclist".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmemberworkstation".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmemory".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmemorychanges".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmemoryless2GB".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmemoryno1GB".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmemoryplus2gb".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmemoryslots".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmemoryupgrade".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmicrosoftsoftware".ToLowerInvariant(), "");
        reportViewNames.Add("web40repmonitorinfo".ToLowerInvariant(), "");
        reportViewNames.Add("web40repMousebuttons".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnetlatestSP2008R2".ToLowerInvariant(), "");
        reportViewNames.Add("web40repneverscannedOS".ToLowerInvariant(), "");
        reportViewNames.Add("web40repneverscannedSW".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNoCDdrive".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnodaylightsaving".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnodnsserver".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnondotnetframework30".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnonenglish".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnonetframework11".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnonetframework20".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnonintel".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNONOEMwindows".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNoNTFSdrives".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotlatestSP2008".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotLatestSPVista".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotLatestSPwin2000".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotLatestSPwin2003".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotlatestSPwindows7".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotLatestSPwinXP".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotLatestSPwinXP64".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotseen30days".ToLowerInvariant(), "");
        reportViewNames.Add("web40repnotseen60days".ToLowerInvariant(), "");
        reportViewNames.Add("web40repNotseen90days".ToLowerInvariant(), "");
        reportViewNames.Add("web40repOEMwindows".ToLowerInvariant(), "");
        reportViewNames.Add("web40reponednsserver".ToLowerInvariant(), "");
        reportViewNames.Add("web40repPartitions".ToLowerInvariant(), "");
        reportViewNames.Add("web40reppartofdomain".ToLowerInvariant(), "");
        reportViewNames.Add("web40reppartofworkgroup".ToLowerInvariant(), "");
        reportViewNames.Add("web40reppoweruponAC".ToLowerInvariant(), "");
        reportViewNames.Add("web40reppoweruponAPM".ToLowerInvariant(), "");
        reportViewNames.Add("web40reppoweruponlanremote".ToLowerInvariant(), "");
        reportViewNames.Add("web40reppoweruponmodem".ToLowerInvariant(), "");
        reportViewNames.Add("web40reppoweruponPCI".ToLowerInvariant(), "");
        reportViewNames.Add("web40reppoweruponpowerswitch".ToLowerInvariant(), "");
        reportViewNames.Add("web40repprinteralmosttoner".ToLowerInvariant(), "");
        reportViewNames.Add("web40repprinteroutoftoner".ToLowerInvariant(), "");
        reportViewNames.Add("web40repprinterstatus".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRoleBackupBrowser".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRoleDFS".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRoleDialin".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRoleMasterBrowser".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRolePotentialBrowser".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRolePrint".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRoleSQLServer".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRoleTimesource".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRPCserverunavailable".ToLowerInvariant(), "");
        reportViewNames.Add("web40repRWdrive".ToLowerInvariant(), "");
        reportViewNames.Add("web40repScreenResolution".ToLowerInvariant(), "");
        reportViewNames.Add("web40repscreensaverpassword".ToLowerInvariant(), "");
        reportViewNames.Add("web40repScreensaversecure".ToLowerInvariant(), "");
        reportViewNames.Add("web40repSecurityCenter".ToLowerInvariant(), "");
        reportViewNames.Add("web40repsericenonstandard".ToLowerInvariant(), "");
        reportViewNames.Add("web40repserver1processor".ToLowerInvariant(), "");
        reportViewNames.Add("web40repserverbyos".ToLowerInvariant(), "");
        reportViewNames.Add("web40repserverwithantivirus".ToLowerInvariant(), "");
        reportViewNames.Add("web40repserverwithoutantivirus".ToLowerInvariant(), "");
        reportViewNames.Add("web40repservicecluster".ToLowerInvariant(), "");
        reportViewNames.Add("web40repServiceDHCP".ToLowerInvariant(), "");
        reportViewNames.Add("web40repserviceDNS".ToLowerInvariant(), "");
        reportViewNames.Add("web40repserviceExchange".ToLowerInvariant(), "");
        reportViewNames.Add("web40repserviceftp".ToLowerInvariant(), "");
        reportViewNames.Add("web40repserviceIIS".ToLowerInvariant(), "");
        reportViewNames.Add("web40repservicemsql".ToLowerInvariant(), "");
        reportViewNames.Add("web40repservicesstoppedPC".ToLowerInvariant(), "");
        reportViewNames.Add("web40repservicesstoppedServer".ToLowerInvariant(), "");
        reportViewNames.Add("web40repservicewsus".ToLowerInvariant(), "");
        reportViewNames.Add("web40repservoow30".ToLowerInvariant(), "");
        reportViewNames.Add("web40repservOOW60".ToLowerInvariant(), "");
        reportViewNames.Add("web40repservOOwarranty".ToLowerInvariant(), "");
        reportViewNames.Add("web40repServOOwarranty90".ToLowerInvariant(), "");
        reportViewNames.Add("web40repSharedFolder".ToLowerInvariant(), "");
        reportViewNames.Add("web40repSharedFolderInvisible".ToLowerInvariant(), "");
        reportViewNames.Add("web40repSharedPrinter".ToLowerInvariant(), "");
        reportViewNames.Add("web40repsoftchangeslast24h".ToLowerInvariant(), "");
        reportViewNames.Add("web40repsoftchangeslast7days".ToLowerInvariant(), "");
        reportViewNames.Add("web40repsoftwarePC".ToLowerInvariant(), "");
        reportViewNames.Add("web40repsoftwaretotal".ToLowerInvariant(), "");
        reportViewNames.Add("web40repstandaloneserver".ToLowerInvariant(), "");
        reportViewNames.Add("web40repstandaloneworkstation".ToLowerInvariant(), "");
        reportViewNames.Add("web40repStaticIP".ToLowerInvariant(), "");
        reportViewNames.Add("web40repSystemconfigs".ToLowerInvariant(), "");
        reportViewNames.Add("web40repSystemRestore".ToLowerInvariant(), "");
        reportViewNames.Add("web40repthermalstatecritical".ToLowerInvariant(), "");
        reportViewNames.Add("web40repthermalstatewarning".ToLowerInvariant(), "");
        reportViewNames.Add("web40reptonerlevel".ToLowerInvariant(), "");
        reportViewNames.Add("web40repUnauthorizedSoft".ToLowerInvariant(), "");
        reportViewNames.Add("web40repuserlocaladminname".ToLowerInvariant(), "");
        reportViewNames.Add("web40repuserpictures".ToLowerInvariant(), "");
        reportViewNames.Add("web40repvideocardmemory".ToLowerInvariant(), "");
        reportViewNames.Add("web40repwarrantyoverview".ToLowerInvariant(), "");
        reportViewNames.Add("web40repWMIAccessDenied".ToLowerInvariant(), "");
        reportViewNames.Add("web40repwokrstationOOW60days".ToLowerInvariant(), "");
        reportViewNames.Add("web40repworkstationmultcpu".ToLowerInvariant(), "");
        reportViewNames.Add("web40repworkstationoow60".ToLowerInvariant(), "");
        reportViewNames.Add("web40repworkstationvideo1024".ToLowerInvariant(), "");
        reportViewNames.Add("web40repworkstationvideobelow512".ToLowerInvariant(), "");
        reportViewNames.Add("web40repworkstationwithantivirus".ToLowerInvariant(), "");
        reportViewNames.Add("web40repworkstationwithoutantivirus".ToLowerInvariant(), "");
        reportViewNames.Add("web40repwsoowarranty".ToLowerInvariant(), "");
        reportViewNames.Add("web40repwsoowarranty90".ToLowerInvariant(), "");

        // The list mixes tbl tables, web40 names and tsys names, and the replacement loop treats
        // them all alike. Enumeration order of these keys is not defined, which matters for
        // overlapping names, as noted at the loop.
        tableNames.Add("tblapprovedsoftware".ToLowerInvariant(), "");
        tableNames.Add("tblADComputers".ToLowerInvariant(), "");
        tableNames.Add("tblAutorun".ToLowerInvariant(), "");
        tableNames.Add("tblAutorunhist".ToLowerInvariant(), "");
        tableNames.Add("tblBaseBoard".ToLowerInvariant(), "");
        tableNames.Add("tblBaseBoardhist".ToLowerInvariant(), "");
        tableNames.Add("tblBattery".ToLowerInvariant(), "");
        tableNames.Add("tblBatteryhist".ToLowerInvariant(), "");
        tableNames.Add("tblBIOS".ToLowerInvariant(), "");
        tableNames.Add("tblBIOShist".ToLowerInvariant(), "");
        tableNames.Add("tblBootConfiguration".ToLowerInvariant(), "");
        tableNames.Add("tblBootConfigurationhist".ToLowerInvariant(), "");
        tableNames.Add("tblBus".ToLowerInvariant(), "");
        tableNames.Add("tblBushist".ToLowerInvariant(), "");
        tableNames.Add("tblCDROMDrive".ToLowerInvariant(), "");
        tableNames.Add("tblCDROMDrivehist".ToLowerInvariant(), "");
        tableNames.Add("tblCodecFile".ToLowerInvariant(), "");
        tableNames.Add("tblCodecFilehist".ToLowerInvariant(), "");
        tableNames.Add("tblCOMApplication".ToLowerInvariant(), "");
        tableNames.Add("tblCOMApplicationhist".ToLowerInvariant(), "");
        tableNames.Add("tblCompCustom".ToLowerInvariant(), "");
        tableNames.Add("tblComponentCategory".ToLowerInvariant(), "");
        tableNames.Add("tblComponentCategoryhist".ToLowerInvariant(), "");
        tableNames.Add("tblComputers".ToLowerInvariant(), "");
        tableNames.Add("tblComputerSystemProduct".ToLowerInvariant(), "");
        tableNames.Add("tblComputerSystemProducthist".ToLowerInvariant(), "");
        tableNames.Add("tblComputersystem".ToLowerInvariant(), "");
        tableNames.Add("tblComputersystemhist".ToLowerInvariant(), "");
        tableNames.Add("tblCPlogoninfo".ToLowerInvariant(), "");
        tableNames.Add("tblCustDevHD".ToLowerInvariant(), "");
        tableNames.Add("tblCustDevices".ToLowerInvariant(), "");
        tableNames.Add("tblCustDevPrinter".ToLowerInvariant(), "");
        tableNames.Add("tblDCOMApplication".ToLowerInvariant(), "");
        tableNames.Add("tblDCOMApplicationhist".ToLowerInvariant(), "");
        tableNames.Add("tblDesktop".ToLowerInvariant(), "");
        tableNames.Add("tblDesktopMonitor".ToLowerInvariant(), "");
        tableNames.Add("tblDesktopMonitorhist".ToLowerInvariant(), "");
        tableNames.Add("tblDiskdrives".ToLowerInvariant(), "");
        tableNames.Add("tblDiskPartition".ToLowerInvariant(), "");
        tableNames.Add("tblDiskPartitionhist".ToLowerInvariant(), "");
        tableNames.Add("tblDisplayConfiguration".ToLowerInvariant(), "");
        tableNames.Add("tblDisplayConfigurationhist".ToLowerInvariant(), "");
        tableNames.Add("tblDisplayControllerConfiguration".ToLowerInvariant(), "");
        tableNames.Add("tblDisplayControllerConfigurationhist".ToLowerInvariant(), "");
        tableNames.Add("tblEnvironment".ToLowerInvariant(), "");
        tableNames.Add("tblerrors".ToLowerInvariant(), "");
        tableNames.Add("tblFileVersions".ToLowerInvariant(), "");
        tableNames.Add("tblFloppy".ToLowerInvariant(), "");
        tableNames.Add("tblFloppyhist".ToLowerInvariant(), "");
        tableNames.Add("tblGroups".ToLowerInvariant(), "");
        tableNames.Add("tblGroupshist".ToLowerInvariant(), "");
        tableNames.Add("tblIDEController".ToLowerInvariant(), "");
        tableNames.Add("tblIDEControllerhist".ToLowerInvariant(), "");
        tableNames.Add("tblIEActiveX".ToLowerInvariant(), "");
        tableNames.Add("tblIEActiveXhist".ToLowerInvariant(), "");
        tableNames.Add("tblIEBars".ToLowerInvariant(), "");
        tableNames.Add("tblIEBarshist".ToLowerInvariant(), "");
        tableNames.Add("tblIEBHO".ToLowerInvariant(), "");
        tableNames.Add("tblIEBHOhist".ToLowerInvariant(), "");
        tableNames.Add("tblIEExtensions".ToLowerInvariant(), "");
        tableNames.Add("tblIEExtensionshist".ToLowerInvariant(), "");
        tableNames.Add("tblInfraredDevice".ToLowerInvariant(), "");
        tableNames.Add("tblInfraredDevicehist".ToLowerInvariant(), "");
        tableNames.Add("tblKeyboard".ToLowerInvariant(), "");
        tableNames.Add("tblKeyboardhist".ToLowerInvariant(), "");
        tableNames.Add("tblmappeddrives".ToLowerInvariant(), "");
        tableNames.Add("tblMonitor".ToLowerInvariant(), "");
        tableNames.Add("tblMonitorhist".ToLowerInvariant(), "");
        tableNames.Add("tblNetwork".ToLowerInvariant(), "");
        tableNames.Add("tblNetworkClient".ToLowerInvariant(), "");
        tableNames.Add("tblNetworkClienthist".ToLowerInvariant(), "");
        tableNames.Add("tblNetworkhist".ToLowerInvariant(), "");
        tableNames.Add("tblntlogevent".ToLowerInvariant(), "");
        tableNames.Add("tblOnBoardDevice".ToLowerInvariant(), "");
        tableNames.Add("tblOnBoardDevicehist".ToLowerInvariant(), "");
        tableNames.Add("tblOperatingsystem".ToLowerInvariant(), "");
        tableNames.Add("tblOperatingsystemhist".ToLowerInvariant(), "");
        tableNames.Add("tblOSRecoveryConfiguration".ToLowerInvariant(), "");
        tableNames.Add("tblOSRecoveryConfigurationhist".ToLowerInvariant(), "");
        tableNames.Add("tblPageFile".ToLowerInvariant(), "");
        tableNames.Add("tblPageFilehist".ToLowerInvariant(), "");
        tableNames.Add("tblParallelPort".ToLowerInvariant(), "");
        tableNames.Add("tblParallelPorthist".ToLowerInvariant(), "");
        tableNames.Add("tblPCMCIAController".ToLowerInvariant(), "");
        tableNames.Add("tblPCMCIAControllerhist".ToLowerInvariant(), "");
        tableNames.Add("tblPhysicalMemory".ToLowerInvariant(), "");
        tableNames.Add("tblPhysicalMemoryArray".ToLowerInvariant(), "");
        tableNames.Add("tblPhysicalMemoryArrayHist".ToLowerInvariant(), "");
        tableNames.Add("tblPhysicalMemoryHist".ToLowerInvariant(), "");
        tableNames.Add("tblPointingDevice".ToLowerInvariant(), "");
        tableNames.Add("tblPointingDevicehist".ToLowerInvariant(), "");
        tableNames.Add("tblPortableBattery".ToLowerInvariant(), "");
        tableNames.Add("tblPortableBatteryhist".ToLowerInvariant(), "");
        tableNames.Add("tblPortConnector".ToLowerInvariant(), "");
        tableNames.Add("tblPortConnectorhist".ToLowerInvariant(), "");
        tableNames.Add("tblPOTSModem".ToLowerInvariant(), "");
        tableNames.Add("tblPOTSModemhist".ToLowerInvariant(), "");
        tableNames.Add("tblPrinters".ToLowerInvariant(), "");
        tableNames.Add("tblPrintershist".ToLowerInvariant(), "");
        tableNames.Add("tblProcesses".ToLowerInvariant(), "");
        tableNames.Add("tblPROCESSOR".ToLowerInvariant(), "");
        tableNames.Add("tblPROCESSORhist".ToLowerInvariant(), "");
        tableNames.Add("tblProxy".ToLowerInvariant(), "");
        tableNames.Add("tblQuickFixEngineering".ToLowerInvariant(), "");
        tableNames.Add("tblQuickFixEngineeringhist".ToLowerInvariant(), "");
        tableNames.Add("tblRegistry".ToLowerInvariant(), "");
        tableNames.Add("tblScsicontroller".ToLowerInvariant(), "");
        tableNames.Add("tblScsicontrollerhist".ToLowerInvariant(), "");
        tableNames.Add("tblSerialnumber".ToLowerInvariant(), "");
        tableNames.Add("tblSerialPort".ToLowerInvariant(), "");
        tableNames.Add("tblSerialPorthist".ToLowerInvariant(), "");
        tableNames.Add("tblServices".ToLowerInvariant(), "");
        tableNames.Add("tblShares".ToLowerInvariant(), "");
        tableNames.Add("tblShareshist".ToLowerInvariant(), "");
        tableNames.Add("tblSoftware".ToLowerInvariant(), "");
        tableNames.Add("tblSoftwareHist".ToLowerInvariant(), "");
        tableNames.Add("tblSoundDevice".ToLowerInvariant(), "");
        tableNames.Add("tblSoundDevicehist".ToLowerInvariant(), "");
        tableNames.Add("tblSystemEnclosure".ToLowerInvariant(), "");
        tableNames.Add("tblSystemEnclosurehist".ToLowerInvariant(), "");
        tableNames.Add("tblTapeDrive".ToLowerInvariant(), "");
        tableNames.Add("tblTapeDrivehist".ToLowerInvariant(), "");
        tableNames.Add("tblUSBController".ToLowerInvariant(), "");
        tableNames.Add("tblUSBControllerhist".ToLowerInvariant(), "");
        tableNames.Add("tblUsers".ToLowerInvariant(), "");
        tableNames.Add("tblUsershist".ToLowerInvariant(), "");
        tableNames.Add("tblUsersInGroup".ToLowerInvariant(), "");
        tableNames.Add("tblUsersInGrouphist".ToLowerInvariant(), "");
        tableNames.Add("tblVideoController".ToLowerInvariant(), "");
        tableNames.Add("tblVideoControllerhist".ToLowerInvariant(), "");
        tableNames.Add("web40ActiveComputers".ToLowerInvariant(), "");
        tableNames.Add("web40allcompstates".ToLowerInvariant(), "");
        tableNames.Add("web40AllIPLocations".ToLowerInvariant(), "");
        tableNames.Add("web40AllIPLocationsDev".ToLowerInvariant(), "");
        tableNames.Add("web40CorrectMemory".ToLowerInvariant(), "");
        tableNames.Add("web40OScode".ToLowerInvariant(), "");
        tableNames.Add("Web40OSName".ToLowerInvariant(), "");
        tableNames.Add("Web40OScount".ToLowerInvariant(), "");
        tableNames.Add("web40OStotal".ToLowerInvariant(), "");
        tableNames.Add("web40ProcessorCapacity".ToLowerInvariant(), "");
        tableNames.Add("Web40softtotal".ToLowerInvariant(), "");
        tableNames.Add("web40Publishertotal".ToLowerInvariant(), "");
        tableNames.Add("web40scannedtime".ToLowerInvariant(), "");
        tableNames.Add("web40topprocessor".ToLowerInvariant(), "");
        tableNames.Add("web40totalClients".ToLowerInvariant(), "");
        tableNames.Add("web40totalerror".ToLowerInvariant(), "");
        tableNames.Add("Web40totalnonactive".ToLowerInvariant(), "");
        tableNames.Add("web40totalServers".ToLowerInvariant(), "");
        tableNames.Add("web40totalsystems".ToLowerInvariant(), "");
        tableNames.Add("Web40UniqueOS".ToLowerInvariant(), "");
        tableNames.Add("web40usedsoftware".ToLowerInvariant(), "");
        tableNames.Add("tsyslastscan".ToLowerInvariant(), "");
        tableNames.Add("tsysdevicetypes".ToLowerInvariant(), "");

        // The query filters by name prefix only; the skip list is applied row by row afterwards.
        // The same SELECT text goes to whichever DB.Instance method the flag picks.
        DataTable reports;
        if(breakingNetwork)
            reports = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT Reportquery FROM tsysreports WHERE Reportquery LIKE 'web40%' OR Reportquery LIKE 'web30%'");
        else
            reports = DB.Instance.ExecuteDataset(conn, "SELECT Reportquery FROM tsysreports WHERE Reportquery LIKE 'web40%' OR Reportquery LIKE 'web30%'");

        // One iteration per report row: check the skip list, fetch and trim the source, rewrite
        // table names, then ALTER the view.
        foreach (DataRow dr in reports.Rows)
        {
            // Lowercasing here mirrors the lowercased keys. For example, a Reportquery of
            // Web40RepBattery matches the key web40repbattery and is skipped.
            if (!reportViewNames.ContainsKey(dr["Reportquery"].ToString().ToLowerInvariant()))
            {
                // Read the view definition
                viewDefinition = "";
                // The stored spelling, not the lowercased one, is what goes to sp_helptext and
                // ALTER VIEW.
                string viewName = dr["Reportquery"].ToString();

                // The name sits inside a T-SQL string literal, so each single quote is doubled.
                // sp_helptext returns the stored source split across rows of a column named text.
                string selectViewQuery = $"EXEC sp_helptext '{viewName.Replace("'", "''")}'";
                // Any exception while fetching or trimming leaves viewDefinition empty, and that
                // empty value is what makes the view be skipped below.
                try
                {
                    // Clears the previous view's rows before dt is pointed at the new result.
                    dt.Reset();
                    if (breakingNetwork)
                        dt = DB.Instance.ExecuteDataTableBreakingNetwork(conn, selectViewQuery);
                    else
                        dt = DB.Instance.ExecuteDataset(conn, selectViewQuery);

                    // Concatenating the rows in the order returned rebuilds the full CREATE VIEW
                    // text.
                    foreach (DataRow selectRecord in dt.Rows)
                    {
                        viewDefinition = viewDefinition ?? "";
                        viewDefinition += selectRecord["text"].ToString();
                    }
                    // Everything before the first "select", matched without regard to case, is cut
                    // off. This drops the "CREATE VIEW name AS" header so the body can follow
                    // "ALTER VIEW name AS"; e.g. "CREATE VIEW web40repbattery AS SELECT ..."
                    // becomes "SELECT ...". With no "select" at all, IndexOf gives -1 and
                    // Remove(0, -1) throws ArgumentOutOfRangeException, which the catch turns into
                    // a skip. An empty result set ends the same way.
                    int selectIndex = viewDefinition.IndexOf("select", StringComparison.InvariantCultureIgnoreCase);
                    viewDefinition = viewDefinition.Remove(0, selectIndex);
                }
                catch (Exception)
                {
                    // Marks the view as skipped; nothing is logged for a fetch or trim failure.
                    viewDefinition = "";
                }
                // Alter the view
                if (viewDefinition != "")
                {
                    // Schema prefixes are removed in both bracketed and plain forms, so the table
                    // loop sees bare names and the result references unqualified ones. For
                    // example, "FROM dbo.tblBus JOIN [dbo].tblBios" becomes "FROM tblBus JOIN
                    // tblBios".
                    viewDefinition = Replace(viewDefinition, "[dbo].", "", StringComparison.InvariantCultureIgnoreCase);
                    viewDefinition = Replace(viewDefinition, "dbo.", "",
                        StringComparison.InvariantCultureIgnoreCase);
                    // Removes this explicit collation clause wherever it appears in the body.
                    viewDefinition = Replace(viewDefinition, "COLLATE Latin1_General_CI_AS", "",
                        StringComparison.InvariantCultureIgnoreCase);

                    // Swaps the percent form for a fixed row cap, so the view returns at most
                    // 1,000,000 rows.
                    viewDefinition = Replace(viewDefinition, "TOP 100 PERCENT", "TOP 1000000",
                        StringComparison.InvariantCultureIgnoreCase);

                    // Replace the table names with the upgrade tables...
                    foreach (string tableName in tableNames.Keys)
                    {
                        // Each name is matched in five contexts: followed by a space, after a
                        // comma, followed by a dot as a column qualifier, followed by a closing
                        // parenthesis, and after a space. Worked example for tblcomputers on
                        // "SELECT tblComputers.Name FROM tblComputers WHERE". This space pattern
                        // gives "FROM upgrade_tblcomputers WHERE", the dot pattern then gives
                        // "SELECT upgrade_tblcomputers.Name", and the other patterns find nothing
                        // new.
                        viewDefinition = Replace(viewDefinition, tableName + " ", "upgrade_" + tableName + " ",
                            StringComparison.InvariantCultureIgnoreCase);
                        viewDefinition = Replace(viewDefinition, "," + tableName + " ", ",upgrade_" + tableName + " ",
                            StringComparison.InvariantCultureIgnoreCase);
                        viewDefinition = Replace(viewDefinition, tableName + ".", "upgrade_" + tableName + ".",
                            StringComparison.InvariantCultureIgnoreCase);
                        viewDefinition = Replace(viewDefinition, tableName + ")", "upgrade_" + tableName + ")",
                            StringComparison.InvariantCultureIgnoreCase);
                        // This pattern has no delimiter after the name, so it also matches a
                        // longer name that begins with this one. For tblbus it turns " tblBushist
                        // " into " upgrade_tblbushist ". If tblbushist is handled later, its space
                        // pattern matches inside that text and gives upgrade_upgrade_tblbushist.
                        // Key order is not defined, so whether such doubles appear varies from run
                        // to run.
                        viewDefinition = Replace(viewDefinition, " " + tableName, " upgrade_" + tableName,
                            StringComparison.InvariantCultureIgnoreCase);
                    }
                    // Collapses double prefixes left by overlapping names. This specific pair runs
                    // before the general one so that the name is written as
                    // upgrade_tblComputerSystemProduct in that mixed case; run afterwards, its
                    // pattern would no longer exist.
                    viewDefinition = Replace(viewDefinition, "upgrade_upgrade_tblcomputersystemproduct",
                        "upgrade_tblComputerSystemProduct", StringComparison.InvariantCultureIgnoreCase);
                    // Covers every other doubled name, e.g. upgrade_upgrade_tblbushist becomes
                    // upgrade_tblbushist.
                    viewDefinition = Replace(viewDefinition, "upgrade_upgrade_", "upgrade_",
                        StringComparison.InvariantCultureIgnoreCase);

                    // Only the non-breaking call fills this, through ref; on the breaking path it
                    // stays empty and nothing is logged.
                    var exceptionText = string.Empty;
                    // ALTER VIEW is wrapped in EXEC so it runs as its own batch, since SQL Server
                    // requires a view statement to be alone in its batch. Name and body share one
                    // string literal, so their quotes are doubled; e.g. WHERE x = 'A' is sent as
                    // WHERE x = ''A''.
                    if(breakingNetwork)
                        DB.Instance.ExecuteUpgradeQueryBreakingNetwork(conn, $"EXEC('ALTER VIEW {viewName.Replace("'", "''")} AS {viewDefinition.Replace("'", "''")}')");
                    else
                        DB.Instance.ExecuteUpgradeQuery(conn, "EXEC('ALTER VIEW " + viewName.Replace("'", "''") + " AS " + viewDefinition.Replace("'", "''") + "')",
                      ref exceptionText);
                    // An empty text means the call reported no error, and the loop simply moves on
                    // to the next report.
                    if (!string.IsNullOrEmpty(exceptionText))
                    {
                        // The log line carries the view name, the error text and the rewritten
                        // body that failed, so the failing SQL can be read back from the log.
                        Logger.Info(viewName + ":" + exceptionText + " " + viewDefinition);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends one T-SQL batch that drops every database-scoped trigger in the connected database.
    /// The batch reads the server's product version itself and does nothing when the major version
    /// is 8.
    /// </summary>
    public static void DropDatabaseTriggers(IDbConnection conn, bool breakingNetwork)
    {
        // 1245 is only the builder's starting capacity; it grows if the text runs longer.
        StringBuilder query = new StringBuilder(1245);
        query.AppendLine("DECLARE @DbName         varchar(128)");
        query.AppendLine("DECLARE @ProdVersion    varchar(20)");
        query.AppendLine("DECLARE @MajorVersion   varchar(2)");
        query.AppendLine("DECLARE @TableName      sysname");
        query.AppendLine("DECLARE @ConstraintName sysname");
        query.AppendLine("DECLARE @Schema         sysname");
        query.AppendLine("DECLARE @IndexName      sysname");
        query.AppendLine("DECLARE @StatName       sysname");
        query.AppendLine("DECLARE @Query          nvarchar(2000)");
        query.AppendLine("DECLARE @Trig           sysname");
        query.AppendLine("DECLARE @owner          sysname");
        query.AppendLine("DECLARE @uid            int");
        query.AppendLine("     ");
        query.AppendLine("SET @DbName = db_name()");
        // The version is read on the server, so this one batch decides at run time whether the
        // drop loop runs.
        query.AppendLine("SELECT @ProdVersion = CAST(SERVERPROPERTY('productversion') as varchar(20))");
        // The major version is the text before the first dot. For example, "10.50.1600.1" gives
        // "10", and it is compared as a string against '8'.
        query.AppendLine("SET @MajorVersion = SUBSTRING(@ProdVersion, 1, CHARINDEX('.', @ProdVersion)-1)");
        query.AppendLine("    ");
        query.AppendLine("IF @MajorVersion <> '8' -- No sql server 2000");
        query.AppendLine("BEGIN");
        // The cursor is declared inside the version check, so it is opened, closed and deallocated
        // only when the check passes.
        query.AppendLine("DECLARE TGCursor CURSOR FOR");
        // parent_class 0 selects triggers defined on the database itself rather than on tables or
        // views.
        query.AppendLine("SELECT name FROM sys.triggers WHERE parent_class=0");
        query.AppendLine("OPEN TGCursor");
        query.AppendLine("FETCH NEXT FROM TGCursor INTO @Trig");
        // The loop runs while the last FETCH succeeded and issues one DROP per fetched name.
        query.AppendLine("WHILE @@FETCH_STATUS = 0");
        query.AppendLine("BEGIN");
        query.AppendLine(" ");
        // The trigger name is a variable, so the DROP is built as dynamic SQL. It is bracketed and
        // dropped with ON DATABASE, the form a database-level trigger needs.
        query.AppendLine("SET @Query = N'DROP TRIGGER [' + @Trig + '] ON DATABASE'");
        query.AppendLine("EXEC sp_executesql @Query");
        query.AppendLine(" ");
        // Fetching the next name at the end of the body is what advances the loop and eventually
        // ends it.
        query.AppendLine("FETCH next FROM TGCursor INTO @Trig");
        query.AppendLine("END");
        query.AppendLine(" ");
        // Closing and deallocating releases the cursor name before the batch ends.
        query.AppendLine("CLOSE TGCursor");
        query.AppendLine("DEALLOCATE TGCursor");
        query.AppendLine("END   ");
        // Either path sends the whole batch in a single call; the flag only picks the DB.Instance
        // method.
        if(breakingNetwork)
            DB.Instance.ExecuteNonQueryBreakingNetwork(conn, query.ToString());
        else
            DB.Instance.ExecuteNonQuery(conn, query.ToString());
    }

    /// <summary>
    /// Recreates all views from their current definitions
    /// </summary>
    /// <param name="conn"></param>
    /// <param name="breakingNetwork"></param>
    public static void RecreateViews(IDbConnection conn, bool breakingNetwork)
    {
        string viewDefinition;
        // Reused for every sp_helptext result, as in UpgradeReportViews.
        DataTable dt = new DataTable();

        // Loads all views
        string selectview = "SELECT name FROM sys.objects WHERE type = 'V'";

        // Views of type 'V' in sys.objects cover every view in the current database. There is no
        // skip list and no table-name rewriting here, so each body is reissued as stored.
        DataTable dtViews = null;
        if(breakingNetwork)
            dtViews = DB.Instance.ExecuteDataTableBreakingNetwork(conn, selectview);
        else
            dtViews = DB.Instance.ExecuteDataset(conn, selectview);

        // One iteration per view: fetch the source, trim it to the first "select", then ALTER the
        // view with the same body.
        foreach (DataRow dr in dtViews.Rows)
        {
            viewDefinition = "";
            // The name is used as stored, both for sp_helptext and for ALTER VIEW.
            string viewName = dr["name"].ToString();

            // Single quotes in the name are doubled because it is embedded in a string literal.
            string selectViewQuery = $"EXEC sp_helptext '{viewName.Replace("'", "''")}'";
            // Any failure while fetching or trimming leaves the definition empty, and that skips
            // the view.
            try
            {
                // Clears the previous view's rows before dt is replaced by the new result.
                dt.Reset();
                if (breakingNetwork)
                    dt = DB.Instance.ExecuteDataTableBreakingNetwork(conn, selectViewQuery);
                else
                    dt = DB.Instance.ExecuteDataset(conn, selectViewQuery);

                // Rows are joined in the order returned to rebuild the full CREATE VIEW text.
                foreach (DataRow selectRecord in dt.Rows)
                {
                    viewDefinition = viewDefinition ?? "";
                    viewDefinition += selectRecord["text"].ToString();
                }
                // Cuts the "CREATE VIEW name AS" header. No "select" means IndexOf gives -1 and
                // Remove throws, so the catch skips the view.
                int selectIndex = viewDefinition.IndexOf("select", StringComparison.InvariantCultureIgnoreCase);
                viewDefinition = viewDefinition.Remove(0, selectIndex);
            }
            catch (Exception)
            {
                // A skipped view is left exactly as it was, with nothing logged.
                viewDefinition = "";
            }
            // Alter the view
            if (viewDefinition != "")
            {
                // No error text is collected on either path, so nothing is logged here. Quotes in
                // name and body are doubled for the EXEC string literal, as in UpgradeReportViews.
                if(breakingNetwork)
                    DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                        $"EXEC('ALTER VIEW {viewName.Replace("'", "''")} AS {viewDefinition.Replace("'", "''")}')");
                else
                DB.Instance.ExecuteNonQuery(conn, "EXEC('ALTER VIEW " + viewName.Replace("'", "''") + " AS " + viewDefinition.Replace("'", "''") + "')");
            }
        }
    }

    /// <summary>
    /// Replace a substring in the string with a define value
    /// </summary>
    /// <param name="strTarget">Original String</param>
    /// <param name="strPattern">ReplaceString</param>
    /// <param name="strNew">New Value</param>
    /// <returns>new string</returns>
    private static string Replace(string strTarget, string strPattern, string strNew, StringComparison comparsion)
    {
        // Scans left to right from intIndex using the given StringComparison and rebuilds the
        // string around each match. After a replacement the search resumes just past the inserted
        // text, so text inside strNew is never matched again. That is what stops a call such as
        // "tblbus " to "upgrade_tblbus " from looping forever, since the new text contains the
        // pattern. Every caller in this class passes a non-empty pattern.
        int intIndex = 0;
        // Example with "dbo." to "": "FROM dbo.tblBus JOIN DBO.x" matches at 5 and becomes "FROM
        // tblBus JOIN DBO.x". The index stays 5 because strNew is empty, the next match is found
        // at 17, and the result is "FROM tblBus JOIN x".
        while (true)
        {
            // Locate the position of "Pattern"
            intIndex = strTarget.IndexOf(strPattern, intIndex, comparsion);
            // Once no match is left the loop ends; a string with no match comes back unchanged.
            if (intIndex == -1) break;
            // Replace it by align strings
            strTarget = strTarget.Substring(0, intIndex) + strNew + strTarget.Substring(intIndex + strPattern.Length);

            // Move the seach start point for verify
            intIndex += strNew.Length;
        }
        // Returns the rebuilt string; strTarget was only reassigned locally, so the caller's
        // original string is untouched.
        return strTarget;
    }
    #endregion
}
