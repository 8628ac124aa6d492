/*
 * Fills the Citrix model fields that the page reads, choosing which queries to run from the
 * numeric type in the request. When the type is 71, it loads a pool by asset id and then the
 * pool's hosts, interfaces, networks, storages and appliances. When it is 52, it loads guests and
 * a host by asset id, then the host's interfaces and storages together with each storage's block
 * devices and disk images. For every type, a guest found by the asset id supplies the virtual
 * interfaces and virtual block devices. This replaces DsCitrixVirtualInterface even when the
 * type-71 branch has already set it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LS;

/// <summary>
/// Summary description for Asset_Summary_CitrixSummaryData
/// </summary>
public partial class Asset_Summary_CitrixSummaryData : LS.NoViewStatePage
{
    /// <summary>
    /// Every field starts as an empty object or list, so a branch that does not run leaves the page
    /// with empty data rather than null. The controller calls can still replace a field with
    /// whatever they return.
    /// </summary>
    public LS.Models.Citrix.CitrixPool DsPool = new LS.Models.Citrix.CitrixPool();
    public List<LS.Models.Citrix.CitrixHost> DsHost = new List<LS.Models.Citrix.CitrixHost>();
    public List<LS.Models.Citrix.CitrixGuest> DsGuest = new List<LS.Models.Citrix.CitrixGuest>();
    public List<LS.Models.Citrix.CitrixPhysicalInterface> DsCitrixPhysicalInterface = new List<LS.Models.Citrix.CitrixPhysicalInterface>();
    public List<LS.Models.Citrix.CitrixVirtualInterface> DsCitrixVirtualInterface = new List<LS.Models.Citrix.CitrixVirtualInterface>();
    public List<LS.Models.Citrix.CitrixNetwork> DsCitrixNetwork = new List<LS.Models.Citrix.CitrixNetwork>();
    public LS.Models.Citrix.CitrixStorage DsCitrixDefaultStorage = new LS.Models.Citrix.CitrixStorage();
    public LS.Models.Citrix.CitrixStorage DsCitrixCrashDumpStorage = new LS.Models.Citrix.CitrixStorage();
    public LS.Models.Citrix.CitrixStorage DsCitrixSuspendImageStorage = new LS.Models.Citrix.CitrixStorage();
    public List<LS.Models.Citrix.CitrixStorage> DsCitrixStorage = new List<LS.Models.Citrix.CitrixStorage>();
    public List<LS.Models.Citrix.CitrixVirtualBlockDevice> DsCitrixVirtualBlockDevice = new List<LS.Models.Citrix.CitrixVirtualBlockDevice>();
    public List<LS.Models.Citrix.CitrixAppliance> CitrixApplicances = new List<LS.Models.Citrix.CitrixAppliance>();
    /// <summary>
    /// Holds the parsed request type so it stays available on the page after Page_Load.
    /// </summary>
    public int Type;
    protected void Page_Load(object sender, EventArgs e)
    {
        // if the user is not allowed to see this page, redirect to homepage
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetSummary);

        int assetId = int.Parse(Request["AssetID"]);
        // int.Parse throws on a missing or non-numeric value, so both AssetID and type are
        // required.
        Type = int.Parse(Request["type"]);
        if (Type == 71)
        {
            DsPool = LS.Controllers.Citrix.CitrixPoolController.GetPoolByAssetId(assetId);
            // A null pool skips every pool-keyed query and leaves those fields at their initial
            // empty values.
            if (DsPool != null)
            {
                var poolId = DsPool.PoolId;
                DsHost = LS.Controllers.Citrix.CitrixPoolController.GetHostsByPoolId(poolId, true);
                DsCitrixPhysicalInterface = LS.Controllers.Citrix.CitrixPoolController.GetPhysicalInterfacesByPoolId(poolId);
                DsCitrixVirtualInterface = LS.Controllers.Citrix.CitrixPoolController.GetVirtualInterfacesByPoolId(poolId);
                DsCitrixNetwork = LS.Controllers.Citrix.CitrixPoolController.GetNetworksByPoolId(poolId, true);
                // Each of the three special storages is fetched only when the pool holds that id.
                // Otherwise the empty CitrixStorage from the field initialiser stays in place.
                if (DsPool.DefaultStorageId.HasValue)
                    DsCitrixDefaultStorage = LS.Controllers.Citrix.CitrixPoolController.GetStorageByStorageId(DsPool.DefaultStorageId.Value);
                if (DsPool.CrashDumpStorageId.HasValue)
                    DsCitrixCrashDumpStorage = LS.Controllers.Citrix.CitrixPoolController.GetStorageByStorageId(DsPool.CrashDumpStorageId.Value);
                if (DsPool.SuspendImageStorageId.HasValue)
                    DsCitrixSuspendImageStorage = LS.Controllers.Citrix.CitrixPoolController.GetStorageByStorageId(DsPool.SuspendImageStorageId.Value);
                DsCitrixStorage = LS.Controllers.Citrix.CitrixPoolController.GetStoragesByPoolId(poolId);
                CitrixApplicances = LS.Controllers.Citrix.CitrixPoolController.GetAppliancesByPoolId(poolId);
            }

        }
        else if (Type == 52)
        {
            DsGuest = LS.Controllers.Citrix.CitrixHostController.GetGuestsByAssetId(assetId, true);
            var host = LS.Controllers.Citrix.CitrixHostController.GetHostByAssetId(assetId);
            if (host != null)
            {
                var hostId = host.HostId;
                DsCitrixPhysicalInterface = LS.Controllers.Citrix.CitrixHostController.GetPhysicalInterfacesByHostId(hostId);
                DsCitrixStorage = LS.Controllers.Citrix.CitrixHostController.GetStoragesByHostId(hostId);
            }

            // This loop runs even when no host was found, and in that case DsCitrixStorage is
            // still the empty initial list, so it does nothing. Each storage costs two further
            // queries, so three storages mean six calls.
            foreach (var storage in DsCitrixStorage)
            {
                storage.CitrixPhysicalBlockDevices = LS.Controllers.Citrix.CitrixHostController.GetPhysicalBlockDevicesByStorageId(storage.StorageId);
                storage.CitrixVirtualDiskImages = LS.Controllers.Citrix.CitrixHostController.GetVirtualDiskImagesByStorageId(storage.StorageId);


            }
        }
        // The guest lookup runs for every type, after and outside both branches.
        var guest = LS.Controllers.Citrix.CitrixGuestController.GetGuestByAssetId(assetId);
        if (guest != null)
        {
            DsCitrixVirtualInterface = LS.Controllers.Citrix.CitrixGuestController.GetVirtualInterfaces(guest.GuestId);
            DsCitrixVirtualBlockDevice = LS.Controllers.Citrix.CitrixGuestController.GetVirtualBlockDevices(guest.GuestId);
        }
    }

}
