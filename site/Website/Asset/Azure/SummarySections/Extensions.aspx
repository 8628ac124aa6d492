<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_AzureSummary_Extensions" EnableViewState="false" %>
<%@ Import Namespace="LS.Models.Azure" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the virtual machine's extensions), behind the
     licence as its neighbour Disks.aspx. --%>
<table width="100%" border="0" cellpadding="2" cellspacing="0">
    <tr class="sml">
        <td valign="middle" class="tblcell">&nbsp;</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Publisher</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Type</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Version</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap">Provisioning State</td>
        <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
    </tr>
<% if (!License.HasAccessToFeatures()) { %>
    <tr><td colspan="7"><% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.AssetPageFeatures.DIAGNOSTICS); %></td></tr>
<% } else {
       int i = 0;
       foreach (VirtualMachineExtension extension in Extensions) { %>
    <tr <% if (i++ % 2 == 0) { %>class="ne" <% } %>>
        <td class="lef"><img src="<%=LS.General.PathPrefix()%>images/azureExtension.png" alt="" width="16" height="16" /></td>
        <td class="lef" style="white-space: nowrap"><%: extension.Name %></td>
        <td class="lef" style="white-space: nowrap"><%: extension.Publisher %></td>
        <td class="lef" style="white-space: nowrap"><%: extension.Type %></td>
        <td class="lef" style="white-space: nowrap"><%: extension.Version %></td>
        <td class="lef" style="white-space: nowrap"><%: extension.ProvisioningState %></td>
        <td class="lef"></td>
    </tr>
<%     }
   } %>
</table>
