<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Ot_BusConfigs" EnableViewState="false" %>
<%@ Import Namespace="LS.Models.Ot" %>
<%-- No view of this page survives: the plainest markup showing what its code loads (the main module's bus configurations, their
     modules slot by slot with the configurations nested under them; the requested module and its parent marked). --%>
<script runat="server">
    void WriteBusConfigs(System.Collections.Generic.List<OtBusConfig> busConfigs)
    {
        foreach (var busConfig in busConfigs)
        {
            Response.Write("<table class=\"otBusConfig\" width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\"><tr><td colspan=\"6\" class=\"compmenu\"><strong>"
                + HttpUtility.HtmlEncode(busConfig.Name) + "</strong> " + HttpUtility.HtmlEncode(busConfig.Type) + "</td></tr>"
                + "<tr class=\"sml\"><td class=\"tblcell\">Slot</td><td class=\"tblcell\">Name</td><td class=\"tblcell\">Type</td><td class=\"tblcell\">Model</td><td class=\"tblcell\">Part number</td><td class=\"tblcell\">Firmware</td></tr>");
            foreach (var module in busConfig.OtModules)
            {
                var id = module.Id.ToString();
                var css = id == SelectedModuleId ? "otSelectedModule" : id == SelectedModuleParentId ? "otSelectedModuleParent" : "";
                Response.Write("<tr class=\"" + css + "\"><td class=\"lef\">" + HttpUtility.HtmlEncode(module.PositionInBusConfig) + "</td><td class=\"lef\">"
                    + (module.AssetId.HasValue ? "<a href=\"" + LS.General.PathPrefix() + "asset.aspx?AssetID=" + module.AssetId + "\">" + HttpUtility.HtmlEncode(module.Name) + "</a>" : HttpUtility.HtmlEncode(module.Name))
                    + "</td><td class=\"lef\">" + HttpUtility.HtmlEncode(module.ComponentType) + "</td><td class=\"lef\">" + HttpUtility.HtmlEncode(module.Model)
                    + "</td><td class=\"lef\">" + HttpUtility.HtmlEncode(module.PartNumber) + "</td><td class=\"lef\">" + HttpUtility.HtmlEncode(module.Firmware) + "</td></tr>");
                foreach (var info in module.ExtendedInfo)
                    Response.Write("<tr><td></td><td class=\"lef\" colspan=\"5\">" + HttpUtility.HtmlEncode(info.Key) + ": " + HttpUtility.HtmlEncode(info.Value) + "</td></tr>");
                if (module.BusConfigs.Count > 0)
                {
                    Response.Write("<tr><td></td><td colspan=\"5\">");
                    WriteBusConfigs(module.BusConfigs);
                    Response.Write("</td></tr>");
                }
            }
            Response.Write("</table>");
        }
    }
</script>
<% if (BusConfigs.Count > 0) { WriteBusConfigs(BusConfigs); } %>
