<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_ScanningMethods_LdapConfigurations" EnableViewState="false" %>

<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Models" %>
<%@ Import Namespace="LS.Enums" %>

<script type="text/javascript">
    $(document).ready(function () {
        let selectedFilter = '<%: ViewModel.Selected %>';
        if (selectedFilter !== '') {
            let selectedLdapConfigurationsFilter = $('#<%: ViewModel.Selected %>');
            selectedLdapConfigurationsFilter.focus();
            let selectedLdapConfigurationsFilterObject = selectedLdapConfigurationsFilter.get(0);
            if (selectedLdapConfigurationsFilterObject != undefined) {
                if (selectedLdapConfigurationsFilterObject.setSelectionRange) {
                    let len = selectedLdapConfigurationsFilter.val().length * 2;
                    selectedLdapConfigurationsFilterObject.setSelectionRange(len, len);
                } else {
                    selectedLdapConfigurationsFilter.val(selectedLdapConfigurationsFilter.val());
                }
            }
        }
    });
    
</script>

<table id="ldapConfigurationsTable" cellspacing="0" cellpadding="0" class="configtable">
    <thead>
        <tr id="ldapConfigurationsSortrow">
            <th width="16">&nbsp;</th>
            <th width="150" style="cursor: pointer;" rel="1">Description</th>
            <th width="150" style="cursor: pointer;" rel="2">Domain DNS</th>
            <th width="150" style="cursor: pointer;" rel="3">Domain NetBIOS</th>
            <th width="90" style="cursor: pointer;" rel="4">LDAP</th>
            <th width="150" style="cursor: pointer;" rel="5">LDAP status</th>
            <th width="90" style="cursor: pointer;" rel="6">LDAPS</th>
            <th width="150" style="cursor: pointer;" rel="7">LDAPS status</th>
            <th width="120" style="cursor: pointer;" rel="8">Last status check</th>
            <% if (ViewModel.ServerNames.Count() > 1)
               { %>
                <th width="150">Targeted Scanserver(s)</th>
            <% } %>
            <th width="50">Test<%: ViewModel.ServerNames.Count() > 1 ? " on " + Request["Server"] : string.Empty%></th>
            <th width="16">&nbsp;</th>
            <th width="16">&nbsp;</th>
        </tr>
        <tr id="ldapConfigurationsFilterrow">
            <th>&nbsp;</th>
            <th><input type="text" id="ldapConfigurationsDescriptionFilter" class="filtercol" value="<%: ViewModel.Description%>"/></th>
            <th><input type="text" id="ldapConfigurationsDnsFilter" class="filtercol" value="<%: ViewModel.Dns %>"/></th>
            <th><input type="text" id="ldapConfigurationsNetbiosFilter" class="filtercol" value="<%: ViewModel.Netbios %>"/></th>
            <th><input type="text" id="ldapConfigurationsLdapFilter" class="filtercol" value="<%: ViewModel.Ldap %>"/></th>
            <th>&nbsp;</th>
            <th><input type="text" id="ldapConfigurationsLdapsFilter" class="filtercol" value="<%: ViewModel.Ldaps %>"/></th>
            <th>&nbsp;</th>
            <th>&nbsp;</th>
            <% if (ViewModel.ServerNames.Count() > 1)
               { %>
                <th>&nbsp;</th>
            <% } %>
            <th>&nbsp;</th>
            <th>&nbsp;</th>
            <th>&nbsp;</th>
        </tr>
    </thead>
    <tbody>
        <% foreach (LdapConfiguration configuration in ViewModel.Configurations)
           {
               var builtin = string.IsNullOrEmpty(configuration.Dns) && string.IsNullOrEmpty(configuration.Netbios); %>
            <tr <% if (builtin) { %>style="background-color: var(--surface-info-alt);"<% } %> data-ldapid="<%: configuration.LdapId %>">
                <td><img src="<%= General.PathPrefix() %>images/domain.gif" width="16" height="16" alt=""/></td>
                <td>
                    <div class="ldapConfigurationOverflow" title="<%: configuration.Description %>">
                        <%: configuration.Description %>
                    </div>
                </td>
                <td>
                    <div class="ldapConfigurationOverflow" title="<%: configuration.GetDns() %>">
                        <%: configuration.GetDns() %>
                    </div>
                </td>
                <td>
                    <div class="ldapConfigurationOverflow" title="<%: configuration.GetNetbios() %>">
                        <%: configuration.GetNetbios() %>
                    </div>
                </td>
                <td>
                    <div class="ldapConfigurationOverflow" title="<%: configuration.GetLdap() %>" style="width: 90px;">
                        <%: configuration.GetLdap() %>
                    </div>
                </td>
                <td class="ldapstatus">
                    <% if (!builtin) { %>
                        <div <% if (!string.IsNullOrEmpty(configuration.LdapError)) { %>title="<%: configuration.LdapError %>"<% } %>>
                            <% if (!configuration.LdapPort.HasValue) { %>
                                <span style="margin-left: 30px;">LDAP disabled</span>
                            <% } else { %>
                                <img src="<%= General.PathPrefix()%><%= LdapConfigurationStatusMethods.GetIcon((LdapConfigurationStatus)configuration.LdapStatus)%>" alt="" width="16" height="16" 
                                    style="<% if (configuration.LdapStatus != 2) { %>margin: 0 auto;<% } else { %>float: left;<% } %>"/>
                                <% if (configuration.LdapStatus == 2 && !string.IsNullOrEmpty(configuration.LdapError)) { %>
                                    <div class="ldapConfigurationOverflow ldaperror" style="width: 130px;">&nbsp;<%: configuration.LdapError %></div>
                                <% } %>
                            <% } %>
                        </div>
                    <% } %>
                </td>
                <td>
                    <div class="ldapConfigurationOverflow" title="<%: configuration.GetLdaps() %>" style="width: 90px;">
                        <%: configuration.GetLdaps() %>
                    </div>
                </td>
                <td class="ldapsstatus">
                    <% if (!builtin) { %>
                        <div <% if (!string.IsNullOrEmpty(configuration.LdapsError)) { %>title="<%: configuration.LdapsError %>"<% } %>>
                            <% if (!configuration.LdapsPort.HasValue) { %>
                                <span style="margin-left: 30px;">LDAPS disabled</span>
                            <% } else { %>
                                <img src="<%= General.PathPrefix()%><%= LdapConfigurationStatusMethods.GetIcon((LdapConfigurationStatus)configuration.LdapsStatus)%>" alt="" width="16" height="16" 
                                    style="<% if (configuration.LdapsStatus != 2) { %>margin: 0 auto;<% } else { %>float: left;<% } %>"/>
                                <% if (configuration.LdapsStatus == 2 && !string.IsNullOrEmpty(configuration.LdapsError)) { %>
                                    <div class="ldapConfigurationOverflow ldaperror" style="width: 130px;">&nbsp;<%: configuration.LdapsError %></div>
                                <% } %>
                            <% } %>
                        </div>
                    <% } %>
                </td>
                <td class="ldaplaststatuscheck lastScan">
                    <% if (!builtin) {
                           if (configuration.LdapStatus == 0 || configuration.LdapsStatus == 0) { %>
                            <img src="<%= General.PathPrefix()%>img/spinner.gif" width="16" height="16" alt="" style="margin: 0 auto;"/>
                        <% } else if (configuration.LastStatusCheck.HasValue) { %><%: configuration.LastStatusCheck.Value.ToString(User.Current().DateTimeFormat) %>
                        <% }
                       } %>
                </td>
                <% if (ViewModel.ServerNames.Count() > 1)
                   { %>
                    <td>
                        <div class="ldapConfigurationOverflow" title="<%: configuration.Servers %>">
                            <%: configuration.Servers %>
                        </div>
                    </td>
                <% } %>
                <td width="16">
                    <% if (!builtin) { %>
                        <a href="#" class="btn testLdapConfig scanbtn" <% if (configuration.LdapStatus == 0 || configuration.LdapsStatus == 0) { %>disabled="disabled"<% } %>>
                            <img src="<%= General.PathPrefix() %>images/scannow.png" width="10" height="10" alt="" align="absbottom"/>&nbsp;Test<%: ViewModel.ServerNames.Count() > 1 ? " on " + Request["Server"] : string.Empty%>&nbsp;&nbsp;
                        </a>
                    <% } %>
                </td>
                <td width="16"><a href="#" class="editLdapConfig"><img src="<%= General.PathPrefix() %>images/edit.png" width="16" height="16" alt=""/></a></td>
                <td width="16">
                    <% if (!builtin) { %>
                        <a href="#" class="deleteLdapConfig"><img src="<%= General.PathPrefix() %>images/delete16.png" width="16" height="16" alt=""/></a>
                    <% } %>
                </td>
            </tr>
        <% } %>
    </tbody>
</table>
