// The vCenter overview widget (Widgets/vCenterOverview.aspx): each scanned vCenter as a tree of its datacenters, their host
// clusters, hosts (with guests, network devices and datastores), datastore clusters and datastores. Its settings (the widget's
// state) choose which branches show, whether the tree starts expanded and the box's height ("auto" or pixels).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using LS.Controllers.vCenter;
using LS.DAL;
using LS.Models.vCenter;

namespace LS.Widgets
{
    public static class VCenterOverview
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref List<VCenter> centers, ref bool showHosts, ref bool showGuests,
            ref bool showNetworks, ref bool showStorages, ref bool defaultExpanded, ref string height)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            var form = HttpContext.Current.Request.Form;
            widgetForm.Action = widget.FormAction;
            if (widget.IsSaveState())
            {
                var h = (form["vcenterheight"] ?? "").Trim();
                widget.State = new XElement("state", new XElement("showhosts", form["showhosts"] != null), new XElement("showguests", form["showguests"] != null),
                    new XElement("shownetworks", form["shownetworks"] != null), new XElement("showstorages", form["showstorages"] != null),
                    new XElement("defaultexpanded", form["defaultexpanded"] != null), new XElement("height", int.TryParse(h, out var px) && px > 0 ? px.ToString() : "auto"));
                widget.SaveState();
            }
            else
                widget.LoadState();

            var s = widget.State;
            showHosts = (bool?)s?.Element("showhosts") ?? true;
            showGuests = showHosts && ((bool?)s?.Element("showguests") ?? true);
            showNetworks = showHosts && ((bool?)s?.Element("shownetworks") ?? true);
            showStorages = (bool?)s?.Element("showstorages") ?? true;
            defaultExpanded = (bool?)s?.Element("defaultexpanded") ?? true;
            height = (string)s?.Element("height") ?? "auto";
            centers = Centers(showHosts, showGuests, showNetworks, showStorages);
        }

        private static List<VCenter> Centers(bool showHosts, bool showGuests, bool showNetworks, bool showStorages)
        {
            var repository = new VmwareRepository();
            var controller = new VCenterController(repository);
            var centers = new List<VCenter>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT v.VcenterID, v.AssetID, a.AssetName FROM tblVmwareVcenters v JOIN tblAssets a ON a.AssetID = v.AssetID ORDER BY a.AssetName").Rows)
            {
                int id = Convert.ToInt32(row["VcenterID"]), assetId = Convert.ToInt32(row["AssetID"]);
                var info = controller.GetCenterProductInfoByAssetId(assetId) ?? new VmwareProductInfo();
                if (string.IsNullOrEmpty(info.Name)) info.Name = Convert.ToString(row["AssetName"]);
                var center = new VCenter { VcenterId = id, AssetId = assetId, ProductInfo = info, Datacenters = controller.GetDataCentersByVCenterId(id, true) };

                var hosts = showHosts ? controller.GetHostsByVCenterId(id) : new List<Esxi>();
                foreach (var host in hosts)
                {
                    if (showGuests) host.VirtualMachines = Utils.DataTableToList<VirtualMachine>(repository.GetGuestsByHostId(host.VmwareId, true));
                    if (showNetworks)
                        host.Networks = repository.GetNetworksByHostId(host.VmwareId).Rows.Cast<DataRow>()
                            .Select(n => new HostNetwork { NetworkType = (Enums.VCenterNetworkType)Convert.ToInt32(n["NetworkType"]), Name = Convert.ToString(n["name"]) }).ToList();
                    if (showStorages) host.Datastores = Utils.DataTableToList<Datastore>(repository.GetDatastoresByHostId(host.VmwareId, true));
                }
                var clusters = controller.GetHostClustersByVCenterId(id);
                var storageClusters = showStorages ? controller.GetDatastoreClustersByVCenterId(id) : new List<DatastoreCluster>();
                var datastores = showStorages ? controller.GetDatastoresByVCenterId(id) : new List<Datastore>();
                foreach (var cluster in clusters) cluster.Hosts = hosts.Where(h => h.EsxiClusterId == cluster.EsxiClusterID).ToList();
                foreach (var storageCluster in storageClusters) storageCluster.Datastores = datastores.Where(d => d.DatastoreClusterId == storageCluster.DatastoreClusterID).ToList();
                foreach (var datacenter in center.Datacenters)
                {
                    datacenter.Hosts = hosts.Where(h => h.DatacenterId == datacenter.DatacenterID && h.EsxiClusterId == null).ToList();
                    datacenter.HostClusters = clusters.Where(c => c.DatacenterID == datacenter.DatacenterID).ToList();
                    datacenter.DatastoreClusters = storageClusters.Where(c => c.DatacenterID == datacenter.DatacenterID).ToList();
                    datacenter.Datastores = datastores.Where(d => d.DatacenterId == datacenter.DatacenterID && d.DatastoreClusterId == null).ToList();
                }
                centers.Add(center);
            }
            return centers;
        }
    }
}
