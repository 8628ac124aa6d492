/*
 * Gathers network interface data for one asset's summary. Two SNMP queries load the asset's own
 * interfaces with the switch ports that saw their MACs, and the devices seen on the asset's own
 * ports. Both tables then go together to SwitchPortConnectedDevices. The type query value picks
 * Linux or Mac network details, and limited IP and MAC data is loaded for every type. The
 * controllers are static and shared across requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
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
using LS.Utility;

public partial class Asset_Summary_Interfaces : NoViewStatePage
{
    /// <summary>
    /// Static field initialisers run in textual order, so these controllers must stay above
    /// assetController. If they moved below it, assetController would receive null for them.
    /// </summary>
    private static readonly HyperVGuestController HyperVGuestController = new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository());
    private static readonly AzureController azureController = new AzureController(new AzureRepository());
    private static readonly AwsController awsController = new AwsController(new AwsRepository());
    private static readonly AssetRelationController assetRelationController = new AssetRelationController(new AssetRelationRepository());
    /// <summary>
    /// Built once with every dependency it needs. Only its three network-loading methods are used
    /// on this page.
    /// </summary>
    private static readonly AssetController assetController = new AssetController(new AssetRepository(), new VmwareRepository(), new LsAgentRepository(), new AssetMacAddressRepository(), new OidRepository(), azureController, new IntuneController(new IntuneRepository()), awsController, assetRelationController, new ChromeOsController(new ChromeOsRepository()), new WindowsClusterNodeController(new WindowsClusterNodeRepository()), new WindowsClusterLogController(new WindowsClusterLogRepository()), new WindowsClusterController(new WindowsClusterRepository()), HyperVGuestController, new HyperVLogController(new HyperVLogRepository()), new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository()), new SccmController(new SccmRepository()), new AzureAdController(new AzureAdRepository()), new CertificateController(new CertificateRepository()), new OtController(new OtRepository()), new MacOsRepository(), new LinuxSystemRepository());

    public DataTable DsSNMPInterfaces = new DataTable();
    public DataTable DsSNMPInterfaces2 = new DataTable();
    public DataTable DsLinuxNetwork = new DataTable();
    public DataTable DsMacintoshNetwork = new DataTable();
    public DataTable DsOnlyIpAndMac = new DataTable();
    public int Type;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Read);

        var assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);

        // tblSNMPInfo_1 holds the asset's own interfaces, and the RIGHT JOINs keep each of them
        // even without matches. tblSNMPAssetMac_1, tblSNMPInfo and tblAssets_2 describe the switch
        // port that saw the interface's MAC directly, giving SwitchAssetname, SwitchIfIndex and
        // descriptionpn. The last LEFT JOIN adds the MACs seen on the interface itself, so an
        // interface with three MACs appears three times. ifName and ifAlias prefer the interface's
        // own value and fall back to the switch port's.
        DsSNMPInterfaces = DB.ExecuteDataset(@"SELECT tblSNMPIfTypes.IfTypename, tblSNMPAssetMac.AssetMacAddress, tblSNMPAssetMac_1.IfIndex AS SwitchIfIndex, tblAssets_2.AssetName AS SwitchAssetname,
                                               tblAssets_2.AssetID AS Switchassetid, tblSNMPInfo_1.IfIndex, tblSNMPInfo_1.Portname, tblSNMPInfo_1.IfDescription, tblSNMPInfo_1.IfType, tblSNMPInfo_1.Uplink,
                                               tblSNMPInfo_1.IfMTU, tblSNMPInfo_1.IfSpeed, tblSNMPInfo_1.IfIPAddress, tblSNMPInfo_1.IfMask, tblSNMPInfo_1.IfMacaddress, tblSNMPInfo_1.IfAdminstatus,
                                               tblSNMPInfo_1.IfOperstatus, tblSNMPAssetMac.LastSeen, tblSNMPInfo_1.Vlan, tblSNMPInfo.IfDescription AS descriptionpn,
                                               coalesce(tblSNMPInfo_1.ifName, tblSNMPInfo.ifName) as ifName, coalesce(tblSNMPInfo_1.ifAlias, tblSNMPInfo.ifAlias) as ifAlias
                                               FROM tblSNMPIfTypes
                                               RIGHT JOIN tblSNMPAssetMac AS tblSNMPAssetMac_1
                                               JOIN tblSNMPInfo ON tblSNMPAssetMac_1.IfIndex = tblSNMPInfo.IfIndex AND tblSNMPAssetMac_1.AssetID = tblSNMPInfo.AssetID
                                               LEFT JOIN tblAssets AS tblAssets_2 ON tblSNMPAssetMac_1.AssetID = tblAssets_2.AssetID
                                               RIGHT JOIN tblSNMPInfo AS tblSNMPInfo_1 ON tblSNMPAssetMac_1.AssetMacAddress = tblSNMPInfo_1.IfMacaddress AND tblSNMPAssetMac_1.IndirectlyConnected = 0 ON tblSNMPIfTypes.IfType = tblSNMPInfo_1.IfType
                                               LEFT JOIN tblSNMPAssetMac ON tblSNMPInfo_1.IfIndex = tblSNMPAssetMac.IfIndex AND tblSNMPInfo_1.AssetID = tblSNMPAssetMac.AssetID AND tblSNMPAssetMac.IndirectlyConnected = 0
                                               WHERE (tblSNMPInfo_1.AssetID = @assetid)
                                               ORDER BY tblSNMPInfo_1.IfIndex", true, DB.NewDBParameter("@assetid", assetId));

        // Lists each MAC seen directly on this asset's ports, with the asset owning that MAC.
        // Because the final INNER JOIN needs an asset type, a MAC that maps to no asset drops out.
        // A MAC held by two assets gives two rows.
        DsSNMPInterfaces2 = DB.ExecuteDataset(@"SELECT tblAssets.AssetID AS deviceassetid, tblAssets.AssetName AS deviceassetname, tblAssets.Assettype AS deviceassettype,
                                                tsysAssetTypes.AssetTypeIcon16 AS deviceAssetTypeIcon16, tsysAssetTypes.AssetTypeIcon10 AS deviceAssetTypeIcon10, tblSNMPAssetMac.AssetMacAddress,
                                                tblSNMPAssetMac.AssetID, tblSNMPAssetMac.IfIndex
                                                FROM tblSNMPAssetMac LEFT OUTER JOIN
                                                tblAssetMacAddress ON tblAssetMacAddress.Mac = tblSNMPAssetMac.AssetMacAddress LEFT OUTER JOIN
                                                tblAssets ON tblAssetMacAddress.AssetID = tblAssets.AssetID INNER JOIN
                                                tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                                                WHERE (tblSNMPAssetMac.AssetID = @assetid) AND tblSNMPAssetMac.IndirectlyConnected = 0 ORDER BY tblSNMPAssetMac.IfIndex ASC", true, DB.NewDBParameter("@assetid", assetId));

        // Runs only after both queries, so it receives the complete port table and
        // connected-device table together.
        SwitchPortConnectedDevices.CollapseDuplicateConnectedAssets(DsSNMPInterfaces, DsSNMPInterfaces2);

        // Any type above 899 also takes the Linux path; for example, type 900 loads Linux network
        // info. Because of the else-if, at most one of the two OS tables is filled, and other
        // types leave both empty.
        if (Type == (int)AssetType.Linux || Type == (int)AssetType.UnknownLinux || Type > 899) {
            DsLinuxNetwork = assetController.LoadLinuxNetworkInfo(assetId);
        }

        else if (Type == (int)AssetType.Mac) {
            DsMacintoshNetwork = assetController.LoadMacNetworkInfo(assetId);
        }

        // Runs for every asset type, whatever the branch above chose.
        DsOnlyIpAndMac = assetController.LoadLimitedNetworkInfo(assetId);
    }
}
