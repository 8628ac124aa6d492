<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Intune_SummarySections_IntuneDeviceActionResults" %>

<!DOCTYPE html>
<% if (ActionResults != null && ActionResults.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%= LS.General.PathPrefix() %>images/intuneActionResultMain.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                <strong>Device Action Results</strong>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Action Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Action State</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Start Action</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Last Updated</td>
                        <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures()) { %>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Enums.Feature.IntuneManagement).ToString()); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <% } else { %>
                        <% int alt = 0; %>
                        <% foreach (LS.Models.Intune.IntuneDeviceActionResult actionResult in ActionResults) { %>
                 
                            <tr <% if (alt % 2 == 0) { %>class="ne" <% } %>>
                                <% var startDateTime = actionResult.StartDateTime.HasValue ? actionResult.StartDateTime.Value.ToString(LS.User.Current().DateFormat + " HH:mm:ss") : ""; %>
                                <% var lastUpdatedDateTime = actionResult.LastUpdatedDateTime.HasValue ? actionResult.LastUpdatedDateTime.Value.ToString(LS.User.Current().DateFormat + " HH:mm:ss") : ""; %>
                                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/intuneActionResultItem.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(LS.Strings.UCaseFirst(LS.Strings.CamelCaseSplit(actionResult.ActionName))) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(actionResult.ActionState) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(startDateTime) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(lastUpdatedDateTime) %></td>
                                <td class="lef" style="white-space: nowrap"></td>
                            </tr>
                 
                            <% alt++; %>
                        <% } %>
                    <% } %>
                </table>
            </td>
        </tr>
    </table>
<% } %>
