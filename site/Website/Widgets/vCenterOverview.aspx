<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_vCenterOverview" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><% Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1; %>

<script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
    $(document).off('click', '#vcenters<%= TabControlID %> .collapsevcenter');
    $(document).on('click', '#vcenters<%= TabControlID %> .collapsevcenter', function (e) {
        var collapsed = $(this).attr('data-collapsed') === '1';
        if(collapsed) {
            $(this).parent().find('> div').show();
            $(this).attr('data-collapsed', '0');
            $(this).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
        } else {
            $(this).parent().find('> div').hide();
            $(this).attr('data-collapsed', '1');
            $(this).attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
        }
    });

    $(document).off('dblclick', '#vcenters<%= TabControlID %> .collapsevcenter');
    $(document).on('dblclick', '#vcenters<%= TabControlID %> .collapsevcenter', function (e) {
        var collapsed = $(this).attr('data-collapsed') === '1';
        $(this).parent().find('.collapsevcenter').each(function () {
            if (collapsed) {
                $(this).parent().find('> div').show();
                $(this).attr('data-collapsed', '0');
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
            } else {
                $(this).parent().find('> div').hide();
                $(this).attr('data-collapsed', '1');
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
            }
        });
    });

    $(document).off('click', '#vcenters<%= TabControlID %> .showallcitrixdata');
    $(document).on('click', '#vcenters<%= TabControlID %> .showallcitrixdata', function (e) {
        e.preventDefault();
        var parent = $(this).parent();
        parent.find('.vcenter').find('> div').show();
        parent.find('.datacenter').find('> div').show();
        parent.find('.hostcluster').find('> div').show();
        parent.find('.hostclusterhost').find('> div').show();
        parent.find('.datacenterhost').find('> div').show();
        parent.find('.datastorecluster').find('> div').show();
        parent.find('.hostguests').find('> div').show();
        parent.find('.hostnetworks').find('> div').show();
        parent.find('.hostdatastores').find('> div').show();
        parent.find('.collapsevcenter').attr('data-collapsed', '0').attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
        $(this).attr('class', 'hideallcitrixdata');
        $(this).html('Hide all');
    });

    $(document).off('click', '#vcenters<%= TabControlID %> .hideallcitrixdata');
    $(document).on('click', '#vcenters<%= TabControlID %> .hideallcitrixdata', function (e) {
        e.preventDefault();
        var parent = $(this).parent();
        parent.find('.vcenter').find('> div').hide();
        parent.find('.datacenter').find('> div').hide();
        parent.find('.hostcluster').find('> div').hide();
        parent.find('.hostclusterhost').find('> div').hide();
        parent.find('.datacenterhost').find('> div').hide();
        parent.find('.datastorecluster').find('> div').hide();
        parent.find('.hostguests').find('> div').hide();
        parent.find('.hostnetworks').find('> div').hide();
        parent.find('.hostdatastores').find('> div').hide();
        parent.find('.collapsevcenter').attr('data-collapsed', '1').attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
        $(this).attr('class', 'showallcitrixdata');
        $(this).html('Show all');
    });

    $(document).off('change', '#showhosts<%= TabControlID %>');
    $(document).on('change', '#showhosts<%= TabControlID %>', function () {
        if($(this).prop('checked')) {
            $('#showguests<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#shownetworks<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
        } else {
            $('#showguests<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#shownetworks<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
        }
    });
</script>

<div class="dragbox-content">
    <form>
    </form>
    <form id="WidgetForm" runat="server" target="frmwidget">
    <div class="editpanel" style="display: none;padding:4px;" id="citrixEditPanel<%= TabControlID %>">
            <table width="100%" style="margin-left: -3px;">
                <tr>
                    <td width="30"><input type="checkbox" name="showhosts" <% if (Showhosts) { %>checked="checked"<% } %> id="showhosts<%= TabControlID %>"/></td>
                    <td><label for="showhosts<%= TabControlID %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/vmware16.png" align="absbottom" width="16" height="16"/>&nbsp;Show hosts</label></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="showguests" <% if (Showhosts && Showguests) { %>checked="checked"<% } %> id="showguests<%= TabControlID %>" <% if (!Showhosts) { %>disabled="disabled"<% } %>/></td>
                    <td><label for="showguests<%= TabControlID %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/vmware.gif" align="absbottom" width="16" height="16"/>&nbsp;Show guests</label></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="shownetworks" <% if (Showhosts && Shownetworks) { %>checked="checked"<% } %> id="shownetworks<%= TabControlID %>" <% if (!Showhosts) { %>disabled="disabled"<% } %>/></td>
                    <td><label for="shownetworks<%= TabControlID %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/CitrixNetwork16.png" align="absbottom" width="16" height="16"/>&nbsp;Show networks</label></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="showstorages" <% if (Showstorages) { %>checked="checked"<% } %> id="showstorages<%= TabControlID %>"/></td>
                    <td><label for="showstorages<%= TabControlID %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/diskpartition.png" align="absbottom" width="16" height="16"/>&nbsp;Show datastores</label></td>
                </tr>
                <tr><td></td><td></td></tr>
                <tr><td></td><td></td></tr>
                <tr>
                    <td width="30"><input type="checkbox" name="defaultexpanded" <% if (DefaultExpanded) { %>checked="checked"<% } %> id="defaultexpanded<%= TabControlID %>"/></td>
                    <td><label for="defaultexpanded<%= TabControlID %>">Expanded by default</label></td>
                </tr>
            </table>
            <table>
                <tr>
                    <td><label for="vcenterheight<%= TabControlID %>">Height:</label></td>
                    <td><input id="vcenterheight<%= TabControlID %>" name="vcenterheight" value="<%: string.IsNullOrEmpty(Height) ? "auto" : Height %>" style="width: 40px;"/>&nbsp;(auto/px)</td>
                </tr>
            </table>
            <br/>
            <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" Text="Save Settings" />
        </div>
        <div style="margin-left: 5px; overflow: auto; height: <%: Height == "auto" ? Height : Height + "px" %>;" id="vcenters<%= TabControlID %>">
            <% if (!((LS.License)(object)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures()) {
                   Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 2);
               } else if (Centers.Count == 0) { %>
                No vCenters scanned yet.  
            <% } else { %>
                <% if (DefaultExpanded) { %>
                <a href="#" class="hideallcitrixdata" style="float: right; margin-right: 10px;">Hide all</a>
                <% } else { %>
                <a href="#" class="showallcitrixdata" style="float: right; margin-right: 10px;">Show all</a>
                <% } %>
                <br class="clear"/>
                <% foreach (LS.Models.vCenter.VCenter x in Centers) { %>
                    <div class="vcenter">
                        <% if (DefaultExpanded) { %>
                            <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapsevcenter" data-collapsed="0">
                        <% } else { %>
                            <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapsevcenter" data-collapsed="1">
                        <% } %>
                        <img src="<%= LS.General.PathPrefix() %>images/vcenter16.png" width="16" height="16" align="absbottom">
                        <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: x.AssetId %>" class="popup" rel="<%: x.AssetId %>"><b><%: x.ProductInfo.Name %></b>&nbsp;<span class="lg">(<%: x.Datacenters.Count %>)</span></a>
                        <div style="margin-left: 2px; <% if (!DefaultExpanded) { %>display: none;<% } %>">
                            <% for (int i = 0; i < x.Datacenters.Count; i++) {
                                   var datacenter = x.Datacenters[i];
                                   bool lastDatacenter = i + 1 == x.Datacenters.Count;
                                   bool datacenterHasChildren = datacenter.DatastoreClusters.Count > 0 || datacenter.HostClusters.Count > 0 || datacenter.Datastores.Count > 0 || datacenter.Hosts.Count > 0; %>
                                <div class="datacenter">
                                    <img src="images/ar<%= lastDatacenter ? "3" : "1" %>.png" class="treeviewPart" width="16" height="16" align="absbottom"/>
                                    <% if (DefaultExpanded) { %>
                                        <img src="<%= LS.General.PathPrefix() %>images/<%= datacenterHasChildren ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (datacenterHasChildren) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                    <% } else { %>
                                        <img src="<%= LS.General.PathPrefix() %>images/<%= datacenterHasChildren ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (datacenterHasChildren) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                    <% } %>
                                    <img src="<%= LS.General.PathPrefix() %>images/XenServer_Host16.png" width="16" height="16" align="absbottom"/>
                                    <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50datacenteresxis&amp;@datacenterid=<%: datacenter.DatacenterID %>&amp;title=ESXi%20hosts%20in%20datacenter:%20<%= HttpUtility.UrlEncode(datacenter.Name) %>" <% if (datacenterHasChildren) { %>style="font-weight: bold;"<% } %>><%: datacenter.Name %></a>
                                    <% if (datacenter.HostClusters.Count > 0) { %>
                                        <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                            <% for (int c = 0; c < datacenter.HostClusters.Count; c++) {
                                                   var cluster = datacenter.HostClusters[c]; %>
                                                <div class="hostcluster">
                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                    <img src="<%= LS.General.PathPrefix() %>images/ar<%= c + 1 == datacenter.HostClusters.Count && datacenter.DatastoreClusters.Count == 0 && datacenter.Hosts.Count == 0 ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                    <% if (DefaultExpanded) { %>
                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= cluster.Hosts.Count > 0 ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (cluster.Hosts.Count > 0) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                                    <% } else { %>
                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= cluster.Hosts.Count > 0 ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (cluster.Hosts.Count > 0) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                                    <% } %>
                                                    <img src="<%= LS.General.PathPrefix() %>images/cluster_red16.png" align="absbottom" width="16" height="16"/>
                                                    <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50clusteresxis&amp;@clusterid=<%: cluster.EsxiClusterID %>&amp;title=ESXi%20hosts%20in%20cluster:%20<%= HttpUtility.UrlEncode(cluster.Name) %>" <% if (cluster.Hosts.Count > 0) { %>style="font-weight: bold;"<% } %>><%: cluster.Name %>&nbsp;<span class="lg">(<%: cluster.Hosts.Count %>)</span></a>

                                                    <% if (cluster.Hosts.Count > 0) { %>
                                                        <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                                            <% for (int h = 0; h < cluster.Hosts.Count; h++) {
                                                                   var host = cluster.Hosts[h];
                                                                   bool hostHasChildren = host.VirtualMachines.Count > 0 || host.Networks.Count > 0 || host.Datastores.Count > 0; %>
                                                                <div class="hostclusterhost">
                                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= c + 1 == datacenter.HostClusters.Count && datacenter.Hosts.Count == 0 ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count ? "ar3.png" : "ar1.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                    <% if (DefaultExpanded) { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= hostHasChildren ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (hostHasChildren) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                                                    <% } else { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= hostHasChildren ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (hostHasChildren) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                                                    <% } %>
                                                                    <img src="<%= LS.General.PathPrefix() %>images/vmware16.png" align="absbottom" width="16" height="16"/>
                                                                    <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: host.AssetId %>" class="popup" rel="<%: host.AssetId %>" <% if (host.VirtualMachines.Count > 0 || host.Networks.Count > 0) { %>style="font-weight: bold;"<% } %>>
                                                                        <%: string.IsNullOrEmpty(host.Hostname) ? host.Uuid : host.Hostname %>
                                                                    </a>
                                                                
                                                                   <% if (host.VirtualMachines.Count > 0) { %>
                                                                        <div class="hostguests" style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= c + 1 == datacenter.HostClusters.Count && datacenter.Hosts.Count == 0 ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count && host.Networks.Count == 0 ? "ar3.png" : "ar1.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                            <% if (DefaultExpanded) { %>
                                                                                <img src="<%= LS.General.PathPrefix() %>images/<%= host.VirtualMachines.Count > 0 ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.VirtualMachines.Count > 0) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                                                            <% } else { %>
                                                                                <img src="<%= LS.General.PathPrefix() %>images/<%= host.VirtualMachines.Count > 0 ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.VirtualMachines.Count > 0) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                                                            <% } %>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/vmware.gif" align="absbottom" width="16" height="16"/>
                                                                            <span><b>Guests</b>&nbsp;<span class="lg">(<%: host.VirtualMachines.Count %>)</span></span>

                                                                            <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                                                                <% for (int g = 0; g < host.VirtualMachines.Count; g++) { %>
                                                                                    <div class="hostguest">
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/ar<%= c + 1 == datacenter.Hosts.Count && datacenter.Datastores.Count == 0 ? "3" : "4" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= host.Networks.Count == 0 && host.Datastores.Count == 0 ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/ar<%= g + 1 == host.VirtualMachines.Count ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%: host.VirtualMachines[g].Icon %>" align="absbottom" width="16" height="16"/>
                                                                                        <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: host.VirtualMachines[g].AssetId %>" class="popup" rel="<%: host.VirtualMachines[g].AssetId %>"><%: host.VirtualMachines[g].Name %></a>
                                                                                    </div>
                                                                                <% } %>
                                                                            </div>
                                                                        </div>
                                                                    <% }
                                                                      if (host.Networks.Count > 0) { %>
                                                                        <div class="hostnetworks">
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= c + 1 == datacenter.HostClusters.Count && datacenter.Hosts.Count == 0 ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count ? "ar3.png" : "ar1.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                            <% if (DefaultExpanded) { %>
                                                                                <img src="<%= LS.General.PathPrefix() %>images/<%= host.Networks.Count > 0 ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.Networks.Count > 0) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                                                            <% } else { %>
                                                                                <img src="<%= LS.General.PathPrefix() %>images/<%= host.Networks.Count > 0 ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.Networks.Count > 0) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                                                            <% } %>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/CitrixNetwork_2_16.png" align="absbottom" width="16" height="16"/>
                                                                            <span><b>Networks</b>&nbsp;<span class="lg">(<%: host.Networks.Count %>)</span></span>

                                                                            <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                                                                <% for (int n = 0; n < host.Networks.Count; n++) { %>
                                                                                    <div class="hostnetwork">
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/ar<%= c + 1 == datacenter.Hosts.Count && datacenter.Datastores.Count == 0 ? "3" : "4" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= host.Datastores.Count == 0 ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/ar<%= n + 1 == host.Networks.Count ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%: LS.Enums.vCenterNetworkTypeMethods.GetIcon(host.Networks[n].NetworkType) %>" align="absbottom" width="16" height="16"/>
                                                                                        <span><%: host.Networks[n].Name %></span>
                                                                                    </div>
                                                                                <% } %>
                                                                            </div>
                                                                        </div>
                                                                    <% }
                                                                      if (host.Datastores.Count > 0) { %>
                                                                        <div class="hostdatastores">
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= c + 1 == datacenter.HostClusters.Count && datacenter.Hosts.Count == 0 ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/ar3.png" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                            <% if (DefaultExpanded) { %>
                                                                                <img src="<%= LS.General.PathPrefix() %>images/<%= host.Datastores.Count > 0 ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.Datastores.Count > 0) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                                                            <% } else { %>
                                                                                <img src="<%= LS.General.PathPrefix() %>images/<%= host.Datastores.Count > 0 ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.Datastores.Count > 0) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                                                            <% } %>
                                                                            <img src="<%= LS.General.PathPrefix() %>images/diskpartition.png" align="absbottom" width="16" height="16"/>
                                                                            <span><b>Datastores</b>&nbsp;<span class="lg">(<%: host.Datastores.Count %>)</span></span>

                                                                            <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                                                                <% for (int s = 0; s < host.Datastores.Count; s++) { %>
                                                                                    <div class="hostdatastore">
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>"  class="treeviewPart"align="absbottom" width="16" height="16"/> 
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/ar<%= c + 1 == datacenter.Hosts.Count ? "3" : "4" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= h + 1 == cluster.Hosts.Count ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/blank.png" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/ar<%= s + 1 == host.Datastores.Count ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                                                        <img src="<%= LS.General.PathPrefix() %>images/CitrixStorage16.png" align="absbottom" width="16" height="16"/>
                                                                                        <span><%: host.Datastores[s].Name %></span>
                                                                                    </div>
                                                                                <% } %>
                                                                            </div>
                                                                        </div>
                                                                    <% } %>
                                                                </div>
                                                            <% } %>
                                                        </div>
                                                    <% } %>
                                                </div>
                                            <% } %>
                                        </div>
                                    <% }
                                      if (datacenter.Hosts.Count > 0) { %>
                                        <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                            <% for (int h = 0; h < datacenter.Hosts.Count; h++) {
                                                   var host = datacenter.Hosts[h];
                                                   bool hostHasChildren = host.VirtualMachines.Count > 0 || host.Networks.Count > 0 || host.Datastores.Count > 0;
                                                   bool lastHostBranch = h + 1 == datacenter.Hosts.Count && datacenter.Datastores.Count == 0 && datacenter.DatastoreClusters.Count == 0; %>
                                                <div class="datacenterhost">
                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                    <img src="<%= LS.General.PathPrefix() %>images/ar<%= h + 1 == datacenter.Hosts.Count && datacenter.Datastores.Count == 0 ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                    <% if (DefaultExpanded) { %>
                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= hostHasChildren ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (hostHasChildren) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                                    <% } else { %>
                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= hostHasChildren ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (hostHasChildren) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                                    <% } %>
                                                    <img src="<%= LS.General.PathPrefix() %>images/vmware16.png" align="absbottom" width="16" height="16"/>
                                                    <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: host.AssetId %>" class="popup" rel="<%: host.AssetId %>" <% if (hostHasChildren) { %>style="font-weight: bold;"<% } %>>
                                                        <%: string.IsNullOrEmpty(host.Hostname) ? host.Uuid : host.Hostname %>
                                                    </a>
                                                
                                                    <% if (host.VirtualMachines.Count > 0) { %>
                                                        <div class="hostguests" style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
		                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= lastHostBranch ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= host.Networks.Count == 0 && host.Datastores.Count == 0 ? "ar3.png" : "ar1.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
		                                                    <% if (DefaultExpanded) { %>
			                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= host.VirtualMachines.Count > 0 ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.VirtualMachines.Count > 0) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
		                                                    <% } else { %>
			                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= host.VirtualMachines.Count > 0 ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.VirtualMachines.Count > 0) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
		                                                    <% } %>
		                                                    <img src="<%= LS.General.PathPrefix() %>images/vmware.gif" align="absbottom" width="16" height="16"/>
		                                                    <span><b>Guests</b>&nbsp;<span class="lg">(<%: host.VirtualMachines.Count %>)</span></span>

		                                                    <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
			                                                    <% for (int g = 0; g < host.VirtualMachines.Count; g++) { %>
				                                                    <div class="hostguest">
				                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
				                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastHostBranch ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
				                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= host.Networks.Count == 0 && host.Datastores.Count == 0 ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
					                                                    <img src="<%= LS.General.PathPrefix() %>images/ar<%= g + 1 == host.VirtualMachines.Count ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
					                                                    <img src="<%= LS.General.PathPrefix() %>images/<%: host.VirtualMachines[g].Icon %>" align="absbottom" width="16" height="16"/>
					                                                    <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: host.VirtualMachines[g].AssetId %>" class="popup" rel="<%: host.VirtualMachines[g].AssetId %>"><%: host.VirtualMachines[g].Name %></a>
				                                                    </div>
			                                                    <% } %>
		                                                    </div>
	                                                    </div>
                                                    <% }
                                                      if (host.Networks.Count > 0) { %>                                           
                                                        <div class="hostnetworks">
                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= lastHostBranch ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= host.Datastores.Count == 0 ? "ar3.png" : "ar1.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                            <% if (DefaultExpanded) { %>
                                                                <img src="<%= LS.General.PathPrefix() %>images/<%= host.Networks.Count > 0 ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.Networks.Count > 0) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                                            <% } else { %>
                                                                <img src="<%= LS.General.PathPrefix() %>images/<%= host.Networks.Count > 0 ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.Networks.Count > 0) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                                            <% } %>
		                                                    <img src="<%= LS.General.PathPrefix() %>images/CitrixNetwork_2_16.png" align="absbottom" width="16" height="16"/>
		                                                    <span><b>Networks</b>&nbsp;<span class="lg">(<%: host.Networks.Count %>)</span></span>

		                                                    <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
			                                                    <% for (int n = 0; n < host.Networks.Count; n++) { %>
				                                                    <div class="hostnetwork">
				                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
				                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastHostBranch ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
				                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= host.Datastores.Count == 0 ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
				                                                        <img src="<%= LS.General.PathPrefix() %>images/ar<%= n + 1 == host.Networks.Count ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
					                                                    <img src="<%= LS.General.PathPrefix() %>images/<%: LS.Enums.vCenterNetworkTypeMethods.GetIcon(host.Networks[n].NetworkType) %>" align="absbottom" width="16" height="16"/>
					                                                    <span><%: host.Networks[n].Name %></span>
				                                                    </div>
			                                                    <% } %>
		                                                    </div>
	                                                    </div>
                                                    <% }
                                                      if (host.Datastores.Count > 0) { %>
	                                                    <div class="hostdatastores">
	                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
	                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastHostBranch ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
	                                                        <img src="<%= LS.General.PathPrefix() %>images/ar3.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
	                                                        <% if (DefaultExpanded) { %>
	                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= host.Datastores.Count > 0 ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.Datastores.Count > 0) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
	                                                        <% } else { %>
	                                                            <img src="<%= LS.General.PathPrefix() %>images/<%= host.Datastores.Count > 0 ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (host.Datastores.Count > 0) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
	                                                        <% } %>
		                                                    <img src="<%= LS.General.PathPrefix() %>images/diskpartition.png" align="absbottom" width="16" height="16"/>
		                                                    <span><b>Datastores</b>&nbsp;<span class="lg">(<%: host.Datastores.Count %>)</span></span>

		                                                    <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
			                                                    <% for (int s = 0; s < host.Datastores.Count; s++) { %>
				                                                    <div class="hostdatastore">
				                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
				                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= lastHostBranch ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
				                                                        <img src="<%= LS.General.PathPrefix() %>images/blank.png" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
					                                                    <img src="<%= LS.General.PathPrefix() %>images/ar<%= s + 1 == host.Datastores.Count ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
					                                                    <img src="<%= LS.General.PathPrefix() %>images/CitrixStorage16.png" align="absbottom" width="16" height="16"/>
					                                                    <span><%: host.Datastores[s].Name %></span>
				                                                    </div>
			                                                    <% } %>
		                                                    </div>
	                                                    </div>
                                                    <% } %>
                                                </div>
                                            <% } %>
                                        </div>
                                    <% }
                                      if (datacenter.DatastoreClusters.Count > 0) { %>
                                        <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                            <% for (int c = 0; c < datacenter.DatastoreClusters.Count; c++) {
                                                   var storageCluster = datacenter.DatastoreClusters[c]; %>
                                                <div class="datastorecluster">
                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                    <img src="<%= LS.General.PathPrefix() %>images/ar<%= c + 1 == datacenter.DatastoreClusters.Count && datacenter.Datastores.Count == 0 ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                    <% if (DefaultExpanded) { %>
                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= storageCluster.Datastores.Count > 0 ? "collapse.gif" : "ar2_small.png" %>" width="9" height="9" <% if (storageCluster.Datastores.Count > 0) { %>class="collapsevcenter" data-collapsed="0"<% } else { %>class="treeviewPart"<% } %>>
                                                    <% } else { %>
                                                        <img src="<%= LS.General.PathPrefix() %>images/<%= storageCluster.Datastores.Count > 0 ? "expand.gif" : "ar2_small.png" %>" width="9" height="9" <% if (storageCluster.Datastores.Count > 0) { %>class="collapsevcenter" data-collapsed="1"<% } else { %>class="treeviewPart"<% } %>>
                                                    <% } %>
                                                    <img src="<%= LS.General.PathPrefix() %>images/cluster16.png" align="absbottom" width="16" height="16"/>
                                                    <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50datastoreclusterdatastores&amp;@datastoreclusterid=<%: storageCluster.DatastoreClusterID %>&amp;title=Datastores%20in%20datastore%20cluster:%20<%= HttpUtility.UrlEncode(storageCluster.Name) %>" <% if (storageCluster.Datastores.Count > 0) { %>style="font-weight: bold;"<% } %>><%: storageCluster.Name %>&nbsp;<span class="lg">(<%: storageCluster.Datastores.Count %>)</span></a>
                                                
                                                    <% if (datacenter.DatastoreClusters.Count > 0) { %>
                                                        <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                                            <% for (int s = 0; s < storageCluster.Datastores.Count; s++) { %>
                                                                <div class="datastoreclusterdatastore">
                                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/> 
                                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= c + 1 == datacenter.DatastoreClusters.Count ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= s + 1 == storageCluster.Datastores.Count ? "ar3.png" : "ar1.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/>
                                                                    <img src="<%= LS.General.PathPrefix() %>images/CitrixStorage16.png" align="absbottom" width="16" height="16"/>
                                                                    <span><%: storageCluster.Datastores[s].Name %></span>
                                                                </div>
                                                            <% } %>
                                                        </div>
                                                    <% } %>
                                                </div>
                                            <% } %>
                                        </div>
                                    <% }
                                      if (datacenter.Datastores.Count > 0) { %>
                                        <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                            <% for (int s = 0; s < datacenter.Datastores.Count; s++) { %>
                                                <div class="datacenterdatastore">
                                                    <img src="<%= LS.General.PathPrefix() %>images/<%= lastDatacenter ? "blank.png" : "ar4.png" %>" class="treeviewPart" align="absbottom" width="16" height="16"/> 
                                                    <img src="<%= LS.General.PathPrefix() %>images/ar<%= s + 1 == datacenter.Datastores.Count ? "3" : "1" %>.png" class="treeviewPart" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                    <img src="<%= LS.General.PathPrefix() %>images/CitrixStorage16.png" align="absbottom" width="16" height="16"/>
                                                    <span><%: datacenter.Datastores[s].Name %></span>
                                                </div>
                                            <% } %>
                                        </div>
                                    <% } %>
                                </div>
                            <% } %>
                        </div>
                    </div>
                <% } %>
            <% } %>
            <div style="margin-bottom: 15px;"></div>
        </div>
    </form>
</div>
