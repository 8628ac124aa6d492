/*
 * Collects the network interface data for one asset into public tables. These are its SNMP
 * interfaces with the switch ports their MACs were seen on, the devices seen on its own ports, an
 * OS-specific network list for Linux or Apple Mac assets, and a limited IP and MAC list. The type
 * query value picks which OS-specific query runs, if any. Every query takes the parsed AssetID as
 * a parameter. The other static controllers are built only to be passed into the AssetController,
 * which is the one Page_Load calls.
 */
using System;
using System.Data;
using System.Web.Profile;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.ChromeOs;
using LS.Controllers.HyperV;
using LS.Controllers.Intune;
using LS.Controllers.Sccm;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.Aws;
using LS.DAL.HyperV;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.DAL.Windows;
using LS.Enums;

/// <summary>
/// Summary description for Asset_Summary_Interfaces.
/// </summary>
public class Asset_Summary_Interfaces : LS.NoViewStatePage
{

    protected void Page_Load(object sender, EventArgs e)
    {

        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);
        int assetId = int.Parse(Request["AssetID"]);
        // Type must also be a valid integer; a missing or non-numeric value throws before any
        // query runs.
        Type = int.Parse(Request["type"]);

        // Each row is one interface of this asset (tblSNMPInfo_1), kept by the outer RIGHT JOIN
        // even with no match. tblSNMPAssetMac_1 finds other devices' ports where this interface's
        // MAC was seen, tblSNMPInfo gives that port's details and tblAssets_2 the device's name.
        // The last LEFT JOIN adds MACs seen on this asset's own port, so an interface repeats once
        // per match of either join. ifName and ifAlias prefer the local value and fall back to the
        // remote port's.
        DsSNMPInterfaces = LS.DB.ExecuteDataset(@"SELECT tblSNMPIfTypes.IfTypename, tblSNMPAssetMac.AssetMacAddress, tblSNMPAssetMac_1.IfIndex AS SwitchIfIndex, tblAssets_2.AssetName AS SwitchAssetname,
                                               tblAssets_2.AssetID AS Switchassetid, tblSNMPInfo_1.IfIndex, tblSNMPInfo_1.Portname, tblSNMPInfo_1.IfDescription, tblSNMPInfo_1.IfType, tblSNMPInfo_1.Uplink,
                                               tblSNMPInfo_1.IfMTU, tblSNMPInfo_1.IfSpeed, tblSNMPInfo_1.IfIPAddress, tblSNMPInfo_1.IfMask, tblSNMPInfo_1.IfMacaddress, tblSNMPInfo_1.IfAdminstatus,
                                               tblSNMPInfo_1.IfOperstatus, tblSNMPAssetMac.LastSeen, tblSNMPInfo_1.Vlan, tblSNMPInfo.IfDescription AS descriptionpn,
                                               coalesce(tblSNMPInfo_1.ifName, tblSNMPInfo.ifName) as ifName, coalesce(tblSNMPInfo_1.ifAlias, tblSNMPInfo.ifAlias) as ifAlias
                                               FROM tblSNMPIfTypes
                                               RIGHT JOIN tblSNMPAssetMac AS tblSNMPAssetMac_1
                                               JOIN tblSNMPInfo ON tblSNMPAssetMac_1.IfIndex = tblSNMPInfo.IfIndex AND tblSNMPAssetMac_1.AssetID = tblSNMPInfo.AssetID
                                               LEFT JOIN tblAssets AS tblAssets_2 ON tblSNMPAssetMac_1.AssetID = tblAssets_2.AssetID
                                               RIGHT JOIN tblSNMPInfo AS tblSNMPInfo_1 ON tblSNMPAssetMac_1.AssetMacAddress = tblSNMPInfo_1.IfMacaddress ON tblSNMPIfTypes.IfType = tblSNMPInfo_1.IfType
                                               LEFT JOIN tblSNMPAssetMac ON tblSNMPInfo_1.IfIndex = tblSNMPAssetMac.IfIndex AND tblSNMPInfo_1.AssetID = tblSNMPAssetMac.AssetID
                                               WHERE (tblSNMPInfo_1.AssetID = @assetid)
                                               ORDER BY tblSNMPInfo_1.IfIndex", true, LS.DB.NewDBParameter("@assetid", assetId));
        // Lists the MACs recorded on this asset's ports and resolves each to its owning asset via
        // tblAssetMacAddress. Because tsysAssetTypes is an INNER JOIN after the outer joins, a MAC
        // with no owning asset has a null type and drops out, so only resolved devices are
        // returned, ordered by port index.
        DsSNMPInterfaces2 = LS.DB.ExecuteDataset(@"SELECT tblAssets.AssetID AS deviceassetid, tblAssets.AssetName AS deviceassetname, tblAssets.Assettype AS deviceassettype,
                                                tsysAssetTypes.AssetTypeIcon16 AS deviceAssetTypeIcon16, tsysAssetTypes.AssetTypeIcon10 AS deviceAssetTypeIcon10, tblSNMPAssetMac.AssetMacAddress,
                                                tblSNMPAssetMac.AssetID, tblSNMPAssetMac.IfIndex
                                                FROM tblSNMPAssetMac LEFT OUTER JOIN
                                                tblAssetMacAddress ON tblAssetMacAddress.Mac = tblSNMPAssetMac.AssetMacAddress LEFT OUTER JOIN
                                                tblAssets ON tblAssetMacAddress.AssetID = tblAssets.AssetID INNER JOIN
                                                tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                                                WHERE (tblSNMPAssetMac.AssetID = @assetid) ORDER BY tblSNMPAssetMac.IfIndex ASC", true, LS.DB.NewDBParameter("@assetid", assetId));

        // Linux and desktop Linux types, and any type numerically above Nmap_nmap, take the Linux
        // query; AppleMac takes the Mac query; every other type leaves both tables empty.
        if (Type == ((int) AssetType.Linux)
            || Type == ((int) AssetType.DesktopLinux)
            || Type > ((int) AssetType.Nmap_nmap))
        {
            DsLinuxNetwork = LS.DB.ExecuteDataset(@"SELECT tblLinuxNetworkDetection.Name, tblLinuxNetworkDetection.Ipv4, tblLinuxNetworkDetection.Ipv6,
                                                 tblLinuxNetworkDetection.Subnetmask, tblLinuxNetworkDetection.Mac,
                                                 tblAssets.AssetID AS SwitchAssetID, tblAssets.AssetName AS switchassetname, tblSNMPAssetMac.IfIndex, tblSNMPInfo.Portname,
                                                 tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                                 FROM tblLinuxNetworkDetection LEFT OUTER JOIN
                                                 tblSNMPAssetMac ON tblLinuxNetworkDetection.Mac = tblSNMPAssetMac.AssetMacAddress LEFT OUTER JOIN
                                                 tblSNMPInfo ON tblSNMPAssetMac.AssetID = tblSNMPInfo.AssetID AND
                                                 tblSNMPAssetMac.IfIndex = tblSNMPInfo.IfIndex LEFT OUTER JOIN
                                                 tblAssets ON tblSNMPAssetMac.AssetID = tblAssets.AssetID
                                                 WHERE (tblLinuxNetworkDetection.AssetID = @assetid) AND
                                                 (NOT (tblLinuxNetworkDetection.Ipv4 + CASE WHEN tblLinuxNetworkDetection.Ipv6 IS NULL OR tblLinuxNetworkDetection.Ipv6 = ''
                                                 THEN '' ELSE ' - ' + tblLinuxNetworkDetection.Ipv6 END IS NULL)) AND (COALESCE (tblLinuxNetworkDetection.Mac, N'') <> '')
                                                ORDER BY tblSNMPAssetMac.LastSeen DESC", true, LS.DB.NewDBParameter("@assetid", assetId));
        }
        else if (Type == ((int) AssetType.AppleMac))
        {
            // Same shape as the Linux query: COALESCE maps a NULL Ipv4 or Mac to '', which is then
            // rejected, so only rows with both an IPv4 address and a MAC remain and ipaddress is
            // never NULL.
            DsMacintoshNetwork = LS.DB.ExecuteDataset(@"SELECT tblMacNetwork.Name, COALESCE (tblMacNetwork.Ipv4, N'') AS ipaddress, tblMacNetwork.Ipv4Mask AS Subnetmask,
                                                     tblMacNetwork.Mac, tblMacNetwork.Gateway, tblAssets.AssetID AS SwitchAssetID, tblAssets.AssetName AS switchassetname,
                                                     tblSNMPAssetMac.IfIndex, tblSNMPInfo.Portname, tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                                     FROM tblMacNetwork LEFT OUTER JOIN
                                                     tblSNMPAssetMac ON tblMacNetwork.Mac = tblSNMPAssetMac.AssetMacAddress LEFT OUTER JOIN
                                                     tblSNMPInfo ON tblSNMPAssetMac.AssetID = tblSNMPInfo.AssetID AND
                                                     tblSNMPAssetMac.IfIndex = tblSNMPInfo.IfIndex LEFT OUTER JOIN
                                                     tblAssets ON tblSNMPAssetMac.AssetID = tblAssets.AssetID
                                                     WHERE (COALESCE (tblMacNetwork.Ipv4, N'') <> '') AND (tblMacNetwork.AssetID = @assetid) AND (COALESCE (tblMacNetwork.Mac, N'') <> '')
                                                     ORDER BY tblSNMPAssetMac.LastSeen DESC", true, LS.DB.NewDBParameter("@assetid", assetId));
        }

        // Runs for every asset type, whichever branch above was taken.
        DsOnlyIpAndMac = assetController.LoadLimitedNetworkInfo(assetId);
    }

    /// <summary>
    /// Each table starts empty, so a branch that is skipped leaves an empty table rather than null.
    /// </summary>
    public DataTable DsSNMPInterfaces = new DataTable();
    public DataTable DsSNMPInterfaces2 = new DataTable();
    public DataTable DsLinuxNetwork = new DataTable();
    public DataTable DsMacintoshNetwork = new DataTable();
    public DataTable DsOnlyIpAndMac = new DataTable();

    public int Type;

    /// <summary>
    /// Static field initialisers run once per application domain in textual order, so these four
    /// must stay above assetController; moved below it, they would still be null when passed to its
    /// constructor.
    /// </summary>
    private static readonly HyperVGuestController HyperVGuestController = new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository());
    private static readonly AzureController azureController = new AzureController(new AzureRepository());
    private static readonly AwsController awsController = new AwsController(new AwsRepository());
    private static readonly AssetRelationController assetRelationController = new AssetRelationController(new AssetRelationRepository());

    /// <summary>
    /// Shared by every request. The Hyper-V guest, Azure, AWS and asset relation controllers are
    /// the same instances held in the fields above; the other dependencies are created here and
    /// reached only through it.
    /// </summary>
    private static readonly AssetController assetController = new AssetController(
            new AssetRepository(),
            new VmwareRepository(), 
            new LsAgentRepository(),
            new AssetMacAddressRepository(),
            new OidRepository(),
            azureController, 
            new IntuneController(new IntuneRepository()),
            awsController, 
            assetRelationController, 
            new ChromeOsController(new ChromeOsRepository()),
            new WindowsClusterNodeController(new WindowsClusterNodeRepository()),
            new WindowsClusterLogController(new WindowsClusterLogRepository()),
            new WindowsClusterController(new WindowsClusterRepository()),
            HyperVGuestController,
            new HyperVLogController(new HyperVLogRepository()),
            new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository()),
            new SccmController(new SccmRepository()),
            new AzureAdController(new AzureAdRepository()),
            new CertificateController(new CertificateRepository()),
            new OtController(new OtRepository()),
            new MacOsRepository(),
            new LinuxSystemRepository()
        );

    /// <summary>
    /// Hides the base Profile with a typed view; the cast throws if the context profile is of
    /// another type.
    /// </summary>
    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
