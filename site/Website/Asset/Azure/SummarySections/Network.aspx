<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_AzureSummary_Network" EnableViewState="false" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS.Models.Azure" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the virtual machine's network interfaces with their
     IP configurations), behind the licence as its neighbour Disks.aspx. --%>
<table width="100%" border="0" cellpadding="2" cellspacing="0">
    <tr class="sml">
        <td valign="middle" class="tblcell">&nbsp;</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">MAC Address</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Primary</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Private IP</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Public IP</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">DNS Servers</td>
        <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
    </tr>
<% if (!License.HasAccessToFeatures()) { %>
    <tr><td colspan="8"><% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.AssetPageFeatures.DIAGNOSTICS); %></td></tr>
<% } else {
       int i = 0;
       foreach (NetworkInterface nic in NetworkInterfaces.OrderByDescending(x => x.IsPrimaryNetworkInterface)) { %>
    <tr <% if (i++ % 2 == 0) { %>class="ne" <% } %>>
        <td class="lef"><img src="<%=LS.General.PathPrefix()%>images/azureNetworkInterface.png" alt="" width="16" height="16" /></td>
        <td class="lef" style="white-space: nowrap"><%: nic.Name %></td>
        <td class="lef" style="white-space: nowrap"><%: nic.MacAddress %></td>
        <td class="lef" style="white-space: nowrap"><%: nic.IsPrimaryNetworkInterface ? "yes" : "no" %></td>
        <td class="lef" style="white-space: nowrap"><%: string.Join(", ", nic.IpConfigurations.Select(x => x.PrivateIpAddress).Where(x => !string.IsNullOrEmpty(x))) %></td>
        <td class="lef" style="white-space: nowrap"><%: string.Join(", ", nic.IpConfigurations.Select(x => x.PublicIpAddress).Where(x => !string.IsNullOrEmpty(x))) %></td>
        <td class="lef" style="white-space: nowrap"><%: nic.AppliedDnsServers %></td>
        <td class="lef"></td>
    </tr>
<%     }
   } %>
</table>
