// The Citrix overview widget (Widgets/CitrixOverview.aspx): each scanned XenServer pool as a tree of its hosts (with their guests
// and local storage), networks, shared storage, virtual disk images and templates, and the hosts of no pool. Its settings (the
// widget's state) choose which branches show, whether the tree starts expanded and the box's height ("auto" or pixels).
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using LS.Controllers.Citrix;
using LS.Models.Citrix;

namespace LS.Widgets
{
    public static class CitrixOverview
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref List<CitrixPool> pools, ref List<CitrixHost> hostsWithNoPool, ref bool showHosts,
            ref bool showGuests, ref bool showStorages, ref bool showNetworks, ref bool showVdi, ref bool showTemplates, ref bool defaultExpanded, ref string height)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            var form = HttpContext.Current.Request.Form;
            widgetForm.Action = widget.FormAction;
            if (widget.IsSaveState())
            {
                var h = (form["citrixheight"] ?? "").Trim();
                widget.State = new XElement("state", new XElement("showhosts", form["showhosts"] != null), new XElement("showguests", form["showguests"] != null),
                    new XElement("showstorages", form["showstorages"] != null), new XElement("shownetworks", form["shownetworks"] != null),
                    new XElement("showvdi", form["showvdi"] != null), new XElement("showtemplates", form["showtemplates"] != null),
                    new XElement("defaultexpanded", form["defaultexpanded"] != null), new XElement("height", int.TryParse(h, out var px) && px > 0 ? px.ToString() : "auto"));
                widget.SaveState();
            }
            else
                widget.LoadState();

            var s = widget.State;
            showHosts = (bool?)s?.Element("showhosts") ?? true;
            // the view ticks guests only while hosts are shown
            showGuests = showHosts && ((bool?)s?.Element("showguests") ?? true);
            showStorages = (bool?)s?.Element("showstorages") ?? true;
            showNetworks = (bool?)s?.Element("shownetworks") ?? true;
            showVdi = (bool?)s?.Element("showvdi") ?? true;
            showTemplates = (bool?)s?.Element("showtemplates") ?? true;
            defaultExpanded = (bool?)s?.Element("defaultexpanded") ?? true;
            height = (string)s?.Element("height") ?? "auto";

            pools = CitrixPoolController.GetPools();
            foreach (var pool in pools)
            {
                if (showHosts) pool.Hosts = CitrixPoolController.GetHostsByPoolId(pool.PoolId, showGuests);
                if (showStorages) pool.Storages = CitrixPoolController.GetStoragesByPoolId(pool.PoolId);
                if (showNetworks) pool.Networks = CitrixPoolController.GetNetworksByPoolId(pool.PoolId, true);
                if (showVdi) pool.VirtualDiskImages = CitrixPoolController.GetVirtualDiskImagesByPoolId(pool.PoolId);
                if (showTemplates) pool.Templates = CitrixPoolController.GetTemplatesByPoolId(pool.PoolId);
            }
            hostsWithNoPool = showHosts ? CitrixPoolController.GetHostsWithNoPool() : new List<CitrixHost>();
        }
    }
}
