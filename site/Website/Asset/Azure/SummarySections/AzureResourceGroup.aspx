<%@ Page language="c#" AutoEventWireup="true" EnableViewState="false" Inherits="AssetSections.Assets_AssetSections_AzureResourceGroup" %>

<style>
    .titleIcon {
        margin-right: 5px;
    }
</style>

<% if (AzureVMs.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%= LS.General.PathPrefix() %>images/azureVm.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                <strong>Azure Virtual Machines</strong>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">OS</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Memory</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Processor Cores</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures()) { %>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int) LS.Admin.RoleUtil.AssetFeatures.ASSET_AZURE_RESOURCEGROUP).ToString()); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <% } else {
                        int i = 0;
                        foreach (var azureVM in AzureVMs)
                        {%>
                                <tr <% if (i%2 == 0) { %>class="ne" <% } %>>
                                    <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureVm.png" alt="" width="16" height="16" /></td>
                                    <td class="lef" style="white-space: nowrap"><a class="popup" rel="<%= HttpUtility.HtmlEncode(azureVM.AssetId) %>" href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.HtmlEncode(azureVM.AssetId) %>"><%= HttpUtility.HtmlEncode(azureVM.Name) %></a></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureVM.OsName) %></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureVM.MemoryInMb > 0 ? azureVM.MemoryInMb / 1024 : 0) %> GB</td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureVM.NumberOfCores) %></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureVM.Region) %></td>
                                    <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, azureVM.TagsCollection.Select(tagPair => tagPair.Key + ": " + tagPair.Value.ToString())))); %></td>
                                </tr>
                     
                                <% i++;} %>
                    <%} %>
                </table>
            </td>
        </tr>
      </table>
    <br/>
<%}%>

<% if (NetworkInterfaces.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%= LS.General.PathPrefix() %>images/azureNetworkInterface.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                <strong>Azure Network Interfaces</strong>
                <% if (License.HasAccessToFeatures()) { %>
                    <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9"/>&nbsp;
                        <span>Show all</span>
                    </a>
                <% } %>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">MAC Address</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Primary</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Accelerated Networking Enabled</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">IP Forwarding Enabled</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Internal DNS Name Label</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Internal Domain Name Suffix</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Internal FQDN</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">DNS Servers</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Applied DNS Servers</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures()) { %>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int) LS.Admin.RoleUtil.AssetFeatures.ASSET_AZURE_RESOURCEGROUP).ToString()); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <% } else {
                        int i = 0;
                        foreach (var azureNIC in NetworkInterfaces.OrderBy(x => x.IsPrimaryNetworkInterface))
                        {%>
                            <tr class="collapsableRow <% if (i % 2 == 0) { %>ne<% } %>">
                                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0"/></td>
                                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureNetworkInterface.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.Name) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.MacAddress) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.IsPrimaryNetworkInterface) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.IsAcceleratedNetworkingEnabled) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.IsIpForwardingEnabled) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.InternalDnsNameLabel) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.InternalDomainNameSuffix) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.InternalFqdn) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.DnsServers) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.AppliedDnsServers) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureNIC.Region) %></td>
                                <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, azureNIC.TagsCollection.Select(tagPair => tagPair.Key + ": " + tagPair.Value.ToString())))); %></td>
                            </tr>
                    
                            <tr style="display: none;">
                                <td></td>
                                <td colspan="100" style="padding: 0">
                                    <table width="100%" style="border-spacing: 0">
                                        <tr>
                                            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap" colspan="100">
                                                <img src="<%= LS.General.PathPrefix() %>images/azureIpConfiguration.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                                                <strong>IP Configurations</strong>
                                            </td>
                                        </tr>
                                        <tr class="sml">
                                            <td valign="middle" class="tblcell">&nbsp;</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Primary</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Private Ip Address</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Private Ip Address Version</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Private Ip Allocation Method</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Public Ip Address</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Public Ip Address Version</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Public Ip Allocation Method</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">FQDN</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Reverse FQDN</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Leaf Domain Label</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Idle Timeout In Minutes</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Has Assigned Load Balancer</td>
                                        </tr>
                                        <% int configIndex = 0;
                                           foreach (var ipConfiguration in azureNIC.IpConfigurations.OrderByDescending(x => x.IsPrimary))
                                            {%>
                                                <tr class="<% if (configIndex%2 == 0) { %>ne<% } %>">
                                                    <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureIpConfiguration.png" alt="" width="16" height="16" /></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.Name) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.IsPrimary) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.PrivateIpAddress) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.PrivateIpAddressVersion) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.PrivateIpAllocationMethod) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.PublicIpAddress) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.PublicIpAddressVersion) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.PublicIpAllocationMethod) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.Fqdn) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.ReverseFqdn) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.LeafDomainLabel) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.IdleTimeoutInMinutes) %></td>
                                                    <td class="lef" style="white-space: nowrap" width="100%"><%= HttpUtility.HtmlEncode(ipConfiguration.HasAssignedLoadBalancer) %></td>
                                                </tr>
                                                <% configIndex++; %>
                                            <% } %> 
                                    </table>
                                </td>
                            </tr>
                            <% i++;} %>
                    <%} %>
                </table>
            </td>
        </tr>
    </table>
    <br/>
<% }%>


<% if (Disks.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%= LS.General.PathPrefix() %>images/azureDisk.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                <strong>Azure Disks</strong>
            </td>
        </tr>
        <% var anyDisksWithCreationSourceType = Disks.Any(x => !string.IsNullOrEmpty(x.CreationSourceType)); %>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">OS Type</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Size</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Time Created</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Creation Method</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Storage Account Type</td>
                        <% if (anyDisksWithCreationSourceType) { %>
                            <td valign="middle" class="tblcell" style="white-space: nowrap">Creation Source Type</td>
                        <% } %>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures()) { %>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int) LS.Admin.RoleUtil.AssetFeatures.ASSET_AZURE_RESOURCEGROUP).ToString()); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <% } else {
                        int i = 0;
                        foreach (var azureDisk in Disks)
                        {%>
                                <tr class="<% if (i%2 == 0) { %>ne<%} %>">
                                    <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureDisk.png" alt="" width="16" height="16" /></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureDisk.Name) %></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureDisk.OsType) %></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureDisk.DiskSizeGb) %> GB</td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureDisk.TimeCreated) %></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureDisk.CreationMethod) %></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureDisk.StorageAccountType) %></td>
                                    <% if (anyDisksWithCreationSourceType) { %>
                                        <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureDisk.CreationSourceType) %></td>
                                    <% } %>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(azureDisk.Region) %></td>
                                    <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, azureDisk.TagsCollection.Select(tagPair => tagPair.Key + ": " + tagPair.Value.ToString())))); %></td>
                                </tr>
                                <% i++;} %>
                    <%} %>
                </table>
            </td>
        </tr>
      </table>
    <br/>
<% } %>


<% if (NetworkSecurityGroups.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%= LS.General.PathPrefix() %>images/networkSecurityGroup.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                <strong>Azure Network Security Groups</strong>
                 <% if (License.HasAccessToFeatures()) { %>
                    <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9"/>&nbsp;
                        <span>Show all</span>
                    </a>
                 <% } %>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" width="16">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures()) { %>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int) LS.Admin.RoleUtil.AssetFeatures.ASSET_AZURE_RESOURCEGROUP).ToString()); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <% } else {
                        int i = 0;
                        foreach (var networkSecurityGroup in NetworkSecurityGroups)
                        {%>
                                <tr class="collapsableRow <% if (i%2 == 0) { %>ne<% } %>">
                                    <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0"/></td>
                                    <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/networkSecurityGroup.png" alt="" width="16" height="16" /></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(networkSecurityGroup.Name) %></td>
                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(networkSecurityGroup.Region) %></td>
                                    <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, networkSecurityGroup.TagsCollection.Select(tagPair => tagPair.Key + ": " + tagPair.Value.ToString())))); %></td>
                                </tr>
                                <tr style="display: none;">
                                    <td></td>
                                    <td colspan="100" style="padding: 0">
                                        <table width="100%" style="border-spacing: 0">
                                            <tr>
                                                <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap" colspan="100">
                                                    <img src="<%= LS.General.PathPrefix() %>images/azureSecurityRule.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                                                    <strong>
                                                        Security Rules
                                                    </strong>
                                                </td>
                                            </tr>
                                            <tr class="sml">
                                                <td valign="middle" class="tblcell">&nbsp;</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Priority</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Description</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Direction</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">RuleType</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Access</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Protocol</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Destination Port Range</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Source Port Range</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Destination Address Prefix</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Source Address Prefix</td>
                                            </tr>
                                            <% int ruleIndex = 0;
                                               foreach (var rule in networkSecurityGroup.SecurityRules.OrderBy(x => x.Direction).ThenBy(x => x.Priority))
                                            {%>
                                                <tr class="<% if (ruleIndex%2 == 0) { %>ne<% } %>">
                                                    <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureSecurityRule.png" alt="" width="16" height="16" /></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.Priority) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.Name) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.Description) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.Direction) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.RuleType) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.Access) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.Protocol) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.DestinationPortRange) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.SourcePortRange) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(rule.DestinationAddressPrefix) %></td>
                                                    <td class="lef" style="white-space: nowrap" width="100%"><%= HttpUtility.HtmlEncode(rule.SourceAddressPrefix) %></td>
                                                </tr>
                                                <% ruleIndex++; %>
                                            <% } %>
                                    </table>
                                </td>
                            </tr>
                         <% i++;} %>
                    <%} %>
                </table>
            </td>
        </tr>
      </table>
    <br/>
<% } %>

<% if (Networks.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%= LS.General.PathPrefix() %>images/azureVirtualNetwork.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                <strong>Azure Virtual Networks</strong>
                <% if (License.HasAccessToFeatures()) { %>
                    <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9"/>&nbsp;
                        <span>Show all</span>
                    </a>
                <% } %>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">DDOS Protection Enabled</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">VM Protection Enabled</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures()) { %>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int) LS.Admin.RoleUtil.AssetFeatures.ASSET_AZURE_RESOURCEGROUP).ToString()); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <% } else {
                        int i = 0;
                        foreach (var virtualNetwork in Networks)
                        {%>
                            <tr class="collapsableRow <% if (i%2 == 0) { %>ne<% } %>">
                                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0"/></td>
                                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureVirtualNetwork.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(virtualNetwork.Name) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(virtualNetwork.IsDdosProtectionEnabled) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(virtualNetwork.IsVmProtectionEnabled) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(virtualNetwork.Region) %></td>
                                <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, virtualNetwork.TagsCollection.Select(tagPair => tagPair.Key + ": " + tagPair.Value.ToString())))); %></td>
                            </tr>

                            <tr style="display: none;">
                                <td></td>
                                <td colspan="100" style="padding: 0">
                                    <table width="100%" style="border-spacing: 0">
                                        <tr>
                                            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap" colspan="100">
                                                <img src="<%= LS.General.PathPrefix() %>images/azureSubnet.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                                                <strong>Subnets</strong>
                                            </td>
                                        </tr>
                                        <tr class="sml">
                                            <td valign="middle" class="tblcell">&nbsp;</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Address Prefix</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Region</td>
                                        </tr>
                                        <% int subnetIndex = 0;
                                           foreach (var subnet in virtualNetwork.Subnets)
                                            {%>
                                                <tr class="<% if (subnetIndex%2 == 0) { %>ne<% } %>">
                                                    <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureSubnet.png" alt="" width="16" height="16" /></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(subnet.Name) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(subnet.AddressPrefix) %></td>
                                                    <td class="lef" style="white-space: nowrap" width="100%"><%= HttpUtility.HtmlEncode(subnet.Region) %></td>
                                                </tr>
                                                <% subnetIndex++; %>
                                            <% } %>
                                    </table>
                                </td>
                            </tr>
                     
                            <% i++;} %>
                    <%} %>
                </table>
            </td>
        </tr>
      </table>
    <br/>
<% } %>
