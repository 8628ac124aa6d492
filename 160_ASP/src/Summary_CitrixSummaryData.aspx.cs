/*
 * Gathers Citrix data for one asset, branching on the numeric type request value. For a pool it
 * loads the pool and then, through its pool ID, its hosts, interfaces, networks, storages and
 * appliances. For a host it loads the guests, and through the host ID its interfaces and storages,
 * then fills each storage with its block devices and disk images. After the switch, a guest lookup
 * by asset ID runs for every type. When a guest is found, it replaces the virtual interfaces and
 * fills the virtual block devices. Any other type skips the switch and gets only that guest step.
 */
#region

using System;
using System.Collections.Generic;
using LS;
using LS.Controllers.Citrix;
using LS.Enums;
using LS.Models.Citrix;
using Asset = LS.Enums.Asset;

#endregion

public partial class Asset_Summary_CitrixSummaryData // its other half names the base class (LS.BaseLicensedUserControl, a NoViewStatePage)
{
    /// <summary>
    /// Each field starts as an empty object or list, so data not loaded for this type is empty
    /// rather than null; DsPool alone can become null, when the pool lookup finds nothing.
    /// </summary>
    public CitrixPool DsPool = new CitrixPool();
    public List<CitrixHost> DsHost = new List<CitrixHost>();
    public List<CitrixGuest> DsGuest = new List<CitrixGuest>();
    public List<CitrixPhysicalInterface> DsCitrixPhysicalInterface = new List<CitrixPhysicalInterface>();
    public List<CitrixVirtualInterface> DsCitrixVirtualInterface = new List<CitrixVirtualInterface>();
    public List<CitrixNetwork> DsCitrixNetwork = new List<CitrixNetwork>();
    public CitrixStorage DsCitrixDefaultStorage = new CitrixStorage();
    public CitrixStorage DsCitrixCrashDumpStorage = new CitrixStorage();
    public CitrixStorage DsCitrixSuspendImageStorage = new CitrixStorage();
    public List<CitrixStorage> DsCitrixStorage = new List<CitrixStorage>();
    public List<CitrixVirtualBlockDevice> DsCitrixVirtualBlockDevice = new List<CitrixVirtualBlockDevice>();
    public List<CitrixAppliance> CitrixApplicances = new List<CitrixAppliance>();
    public int Type;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);
        var assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);

        switch (Type)
        {
            case (int) Asset.CitrixPool:

                DsPool = CitrixPoolController.GetPoolByAssetId(assetId);
                if (DsPool != null)
                {
                    var poolId = DsPool.PoolId;
                    DsHost = CitrixPoolController.GetHostsByPoolId(poolId, true);
                    DsCitrixPhysicalInterface = CitrixPoolController.GetPhysicalInterfacesByPoolId(poolId);
                    DsCitrixVirtualInterface = CitrixPoolController.GetVirtualInterfacesByPoolId(poolId);
                    DsCitrixNetwork = CitrixPoolController.GetNetworksByPoolId(poolId, true);

                    // The three storage IDs are nullable; each storage is fetched only when its ID
                    // is set, otherwise the matching field keeps its empty CitrixStorage.
                    if (DsPool.DefaultStorageId != null)
                    {
                        DsCitrixDefaultStorage = CitrixPoolController.GetStorageByStorageId((int) DsPool.DefaultStorageId);
                    }

                    if (DsPool.CrashDumpStorageId != null)
                    {
                        DsCitrixCrashDumpStorage = CitrixPoolController.GetStorageByStorageId((int) DsPool.CrashDumpStorageId);
                    }

                    if (DsPool.SuspendImageStorageId != null)
                    {
                        DsCitrixSuspendImageStorage = CitrixPoolController.GetStorageByStorageId((int) DsPool.SuspendImageStorageId);
                    }

                    DsCitrixStorage = CitrixPoolController.GetStoragesByPoolId(poolId);
                    CitrixApplicances = CitrixPoolController.GetAppliancesByPoolId(poolId);
                }

                break;
            case (int) Asset.CitrixHost:

                // Guests are fetched by asset ID before the host check, so they load even when the
                // host record itself is not found.
                DsGuest = CitrixHostController.GetGuestsByAssetId(assetId, true);
                var citrixHost = CitrixHostController.GetHostByAssetId(assetId);
                if (citrixHost != null)
                {
                    var hostId = citrixHost.HostId;
                    DsCitrixPhysicalInterface = CitrixHostController.GetPhysicalInterfacesByHostId(hostId);
                    DsCitrixStorage = CitrixHostController.GetStoragesByHostId(hostId);
                }

                // Runs over whatever DsCitrixStorage holds: the host's storages, or the initial
                // empty list when no host was found, in which case nothing is loaded.
                foreach (var citrixStorage in DsCitrixStorage)
                {
                    citrixStorage.CitrixPhysicalBlockDevices = CitrixHostController.GetPhysicalBlockDevicesByStorageId(citrixStorage.StorageId);
                    citrixStorage.CitrixVirtualDiskImages = CitrixHostController.GetVirtualDiskImagesByStorageId(citrixStorage.StorageId);
                }

                break;
        }

        //Shared Functions by PoolTemplates and HostTemplates
        var citrixGuest = CitrixGuestController.GetGuestByAssetId(assetId);
        // Because this runs after the switch, for a pool it replaces the pool-wide virtual
        // interfaces loaded above with those of this guest; a null guest leaves the earlier values
        // in place.
        if (citrixGuest != null)
        {
            DsCitrixVirtualInterface = CitrixGuestController.GetVirtualInterfaces(citrixGuest.GuestId);
            DsCitrixVirtualBlockDevice = CitrixGuestController.GetVirtualBlockDevices(citrixGuest.GuestId);
        }
    }
}
