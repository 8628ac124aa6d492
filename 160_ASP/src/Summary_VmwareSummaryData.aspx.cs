/*
 * Collects VMware data for one asset. A guest lookup by asset ID runs for every type and, when it
 * finds a guest, loads that guest's networks and snapshots. Then the type request value picks a
 * branch. For an ESXi host it loads the host, its cluster, data center, guests, datastores and
 * networks. For a vCenter it loads the product info and, through its vCenter ID, the data centers,
 * clusters, hosts, datastores and networks. Each branch that loads datastores then calls
 * FillVmwareSharedDatastoresProperty to record which other assets share each datastore.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS;
using LS.Controllers.vCenter;
using LS.DAL;
using LS.Models.vCenter;

#endregion

public partial class Asset_Summary_VmwareSummaryData : NoViewStatePage
{
    public List<VmwareGuestNetwork> DsGuestNetwork = new List<VmwareGuestNetwork>();
    public List<Snapshot> DsGuestSnapshot = new List<Snapshot>();
    public List<VirtualMachine> VmwareGuests = new List<VirtualMachine>();
    public List<Datastore> VmwareDatastores = new List<Datastore>();
    public DataTable DsVmwareNetwork = new DataTable();
    public List<DataCenter> VmwareDatacenters = new List<DataCenter>();
    public List<EsxiCluster> VmwareHostClusters = new List<EsxiCluster>();
    public List<DatastoreCluster> VmwareDatastoreClusters = new List<DatastoreCluster>();
    public List<Esxi> VmwareHosts = new List<Esxi>();
    public EsxiCluster VmwareHostCluster;
    public DataCenter VmwareDataCenter;
    public VmwareProductInfo VmwareProductInfo;
    public Esxi VmwareHost;
    public int Type;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);
        var assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);

        var vmwareGuestController = new VCenterGuestController(new VmwareRepository());
        // Runs before the type check, so any asset type that resolves to a guest also gets guest
        // networks and snapshots.
        var virtualMachine = vmwareGuestController.GetGuestByAssetId(assetId);
        if (virtualMachine != null)
        {
            DsGuestNetwork = vmwareGuestController.GetNetworksByGuestId(virtualMachine.GuestId);
            DsGuestSnapshot = vmwareGuestController.GetSnaphostsByGuestId(virtualMachine.GuestId);
        }

        if (Type == (int) LS.Enums.Asset.VmwareHost)
        {
            var vmwareHostController = new VCenterHostController(new VmwareRepository());
            var vmwareHostClusterController = new VCenterHostClusterController(new VmwareRepository());
            var vmwareDataCenterController = new VCenterDataCenterController(new VmwareRepository());
            VmwareHost = vmwareHostController.GetHostByAssetId(assetId);
            if (VmwareHost != null)
            {
                // EsxiClusterId is nullable: a null or non-positive ID makes the lifted comparison
                // false, so the cluster is set to null without a lookup; DatacenterId below
                // follows the same rule.
                VmwareHostCluster = VmwareHost.EsxiClusterId > 0
                    ? vmwareHostClusterController.GetClusterByClusterId(VmwareHost.EsxiClusterId.Value)
                    : null;

                VmwareDataCenter = VmwareHost.DatacenterId > 0
                    ? vmwareDataCenterController.GetDataCenterByDataCenterId(VmwareHost.DatacenterId.Value)
                    : null;

                VmwareGuests = vmwareHostController.GetGuestsByHostId(VmwareHost.VmwareId, true);
                VmwareDatastores = vmwareHostController.GetDatastoresByHostId(VmwareHost.VmwareId, true);
                DsVmwareNetwork = vmwareHostController.GetDbNetworksByHostId(VmwareHost.VmwareId);

                // The host's own asset ID is passed so that this host is left out of every
                // datastore's list of sharing assets.
                var allDuplicateDsInformation = vmwareHostController.GetDuplicateDataStoreIdAssetIdCombination();
                if (allDuplicateDsInformation != null && allDuplicateDsInformation.Rows.Count > 0)
                {
                    FillVmwareSharedDatastoresProperty(VmwareDatastores, allDuplicateDsInformation, assetId);
                }
            }
        }
        else if (Type == (int) LS.Enums.Asset.VmwareVCenter)
        {
            var vmwareController = new VCenterController(new VmwareRepository());
            VmwareProductInfo = vmwareController.GetCenterProductInfoByAssetId(assetId);

            if (VmwareProductInfo != null)
            {
                VmwareDatacenters = vmwareController.GetDataCentersByVCenterId(VmwareProductInfo.VCenterID, true);
                VmwareHostClusters = vmwareController.GetHostClustersByVCenterId(VmwareProductInfo.VCenterID);
                VmwareDatastoreClusters = vmwareController.GetDatastoreClustersByVCenterId(VmwareProductInfo.VCenterID);
                VmwareHosts = vmwareController.GetHostsByVCenterId(VmwareProductInfo.VCenterID);
                VmwareDatastores = vmwareController.GetDatastoresByVCenterId(VmwareProductInfo.VCenterID);
                DsVmwareNetwork = vmwareController.GetNetworksByVCentertId(VmwareProductInfo.VCenterID);

                var allDuplicateDsInformation = vmwareController.GetDuplicateDataStoreIdAssetIdCombination();
                if (allDuplicateDsInformation != null && allDuplicateDsInformation.Rows.Count > 0)
                {
                    // No asset ID is passed here, so the default of 0 applies and only rows whose
                    // AssetID is 0 are excluded.
                    FillVmwareSharedDatastoresProperty(VmwareDatastores, allDuplicateDsInformation);
                }
            }
        }
    }

    /// <summary>
    /// For each datastore, rebuilds SharedDatastoresAssetInfo as a map from asset ID to asset name.
    /// It takes the rows whose InternalKey matches the datastore's, ignoring case, and whose
    /// AssetID differs from assetId. Example: datastore key ds-1, assetId 5, rows (DS-1, 5, hostA),
    /// (ds-1, 7, hostB) and (ds-1, 7, hostB) give {7: hostB}. The table needs InternalKey, AssetID
    /// and AssetName columns, and AssetID must hold boxed Int32 values for the casts below.
    /// </summary>
    private static void FillVmwareSharedDatastoresProperty(
        List<Datastore> vmwareDatastores, DataTable allSharedDatastores, int assetId = 0)
    {
        foreach (var datastore in vmwareDatastores)
        {
            // Cleared first, so a datastore with no matching row ends up with an empty map instead
            // of entries from an earlier fill.
            datastore.SharedDatastoresAssetInfo.Clear();

            if (allSharedDatastores.AsEnumerable().Any(
                x => x["InternalKey"].ToString().Equals(datastore.InternalKey, StringComparison.InvariantCultureIgnoreCase)))
            {
                // ToList materializes the matching rows before the loop adds entries to the map.
                foreach (var dataSharedDs in allSharedDatastores.AsEnumerable().Where(
                    x => x["InternalKey"].ToString().Equals(datastore.InternalKey, StringComparison.InvariantCultureIgnoreCase)
                         && (int.Parse(x["AssetID"].ToString()) != assetId)).ToList())
                {
                    // Several rows can carry the same asset ID; only the first one is kept, so Add
                    // never meets a duplicate key.
                    if (!datastore.SharedDatastoresAssetInfo.ContainsKey((int) dataSharedDs["AssetID"]))
                    {
                        datastore.SharedDatastoresAssetInfo.Add(
                            (int) dataSharedDs["AssetID"], dataSharedDs["AssetName"].ToString());
                    }
                }
            }
        }
    }
}
