<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_ScanningMethods_ScanningScope" EnableViewState="false" %>
<% if (!string.Equals(Request["action"], "saveoptions", StringComparison.InvariantCultureIgnoreCase)) { %>
    <div id="scanningScopeConfigBlock" class="configblock" style="margin-top: 15px;">
        <strong>Scanning Scope</strong>
        &nbsp;
        <img align="absmiddle" class="popup" style="cursor: help;" src="<%: LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="hpt||<%: 1 %>"/>
        <div class="settingsseparator"></div>
        <table>
            <tr>
                <td>
                    <input type="checkbox" id="ScanDisabledComputers" name="ScanDisabledComputers" data-cy="server-options-saddcomp" <% if (ScanningOptions.ScanDisabledComputers && !ScanningOptions.RemoveDisabledComputers) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery || ScanningOptions.RemoveDisabledComputers) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="ScanDisabledComputers">Scan computers that are disabled in on-premises Active Directory.</label>&nbsp;
                    <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||<%: 2 %>||<%: Request["Server"] %>" />
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="ScanDisabledUsers" name="ScanDisabledUsers" <% if (ScanningOptions.ScanDisabledUsers && !ScanningOptions.RemoveDisabledUsers) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery || ScanningOptions.RemoveDisabledUsers) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="ScanDisabledUsers">Scan users that are disabled in on-premises Active Directory.</label>&nbsp;
                    <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||<%: 3 %>||<%: Request["Server"] %>" />
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="ScanLastLogon" name="ScanLastLogon" <% if (ScanningOptions.ScanLastLogon) { %>checked="checked"<% } %><% if (ScanningOptions.ScanDisabledUsers && !ScanningOptions.RemoveDisabledUsers) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="ScanLastLogon">Scan LastLogon attribute of users in on-premises Active Directory.</label>
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="RefreshComputerDetails" name="RefreshComputerDetails" <% if (ScanningOptions.RefreshComputerDetails) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="RefreshComputerDetails">Refresh on-premises Active Directory computer details (OU,description,... ).</label>
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="RefreshUserDetails" name="RefreshUserDetails" <% if (ScanningOptions.RefreshUserDetails) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="RefreshUserDetails">Refresh on-premises Active Directory user details (Department, telephone,... ) in the Miletra database.</label>
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="SkipCrossDomainADRelations" name="SkipCrossDomainADRelations" <% if (ScanningOptions.SkipCrossDomainADRelations) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="SkipCrossDomainADRelations">Skip cross-domain AD relations.</label>&nbsp;
                    <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||<%: 14 %>" />
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="SkipUnknownDomainADRelations" name="SkipUnknownDomainADRelations" <% if (ScanningOptions.SkipUnknownDomainADRelations) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="SkipUnknownDomainADRelations">Skip unknown domain AD relations.</label>&nbsp;
                    <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||<%: 15 %>" />
                </td>
            </tr>
            <tr>
                <td>&nbsp;</td>
                <td>&nbsp;</td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="IgnoreNonWindowsForComputerPaths" name="IgnoreNonWindowsForComputerPaths" <% if (ScanningOptions.IgnoreNonWindowsForComputerPaths) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="IgnoreNonWindowsForComputerPaths">Ignore non-Windows assets during computer path scans.</label>
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="ScanSecurityGroups" name="ScanSecurityGroups" <% if (ScanningOptions.ScanSecurityGroups) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="ScanSecurityGroups">Scan full list of user security groups.</label>
                </td>
            </tr>
        </table>
        <br class="clear"/>

        <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
            <div class="configblock">
                <%= new LS.CustomControls.LsConfigBarControl { Title = "Microsoft Entra ID (Azure Active Directory) Scanning Options" } %>
            </div>
            <strong>Scanning Scope</strong>
            &nbsp;
            <img align="absmiddle" class="popup" style="cursor: help;" src="<%: LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="hpt||<%: 4 %>"/>
            <div class="settingsseparator"></div>
            <table>
                <tr>
                    <td>
                        <input type="checkbox" id="ScanDisabledAzureAdUsers" name="ScanDisabledAzureAdUsers" <% if (ScanningOptions.ScanDisabledAzureAdUsers && !ScanningOptions.RemoveDisabledAzureAdUsers) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery || ScanningOptions.RemoveDisabledAzureAdUsers) { %>disabled="disabled"<% } %>/>
                    </td>
                    <td>
                        <label for="ScanDisabledAzureAdUsers">Scan users that are disabled in Microsoft Entra ID (Azure Active Directory).</label>&nbsp;
                        <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||<%: 6 %>||<%: Request["Server"] %>" />
                    </td>
                </tr>
                <tr>
                    <td>
                        <input type="checkbox" id="RefreshAzureAdUserDetails" name="RefreshAzureAdUserDetails" <% if (ScanningOptions.RefreshAzureAdUserDetails) { %>checked="checked"<% } %><% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>/>
                    </td>
                    <td>
                        <label for="RefreshAzureAdUserDetails">Refresh Microsoft Entra ID (Azure Active Directory) user details (Department, telephone,... ).</label>
                    </td>
                </tr>
            </table>
            <br class="clear"/>
        <% } %>
    </div>
<% } %>
