<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LocalInstallationNotificationsInfo.aspx.cs" Inherits="LocalInstallationNotificationsInfo" EnableViewState="false" ValidateRequestMode="Disabled" %>
<%@ Import Namespace="LS.Models" %>
<% var notification = (LocalInstallationNotification)Session["localInstallationNotification"]; %>

<table id="localInstallationNotificationTable<%: notification.Id %>" style="width: 100%; border-spacing: 5px; border-collapse: separate">
    <tr>
        <td class="NotificationBorder<%: notification.Criticality %>">
            <table style="width: 100%">
                <tr id="notificationdetails">
                    <td style="padding-top: 10px; padding-bottom: 10px">
                        <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: notification.Icon %>" width="<%: 30 %>" height="<%: 30 %>" />
                    </td>
                    <td style="vertical-align: middle;">
                        <dl>
                            <dd class="notificationTitle">
                                <strong><%: notification.Title %></strong>
                            </dd>
                            <dd class="notificationDescription">
                                <% if (notification.EventDateToShow.HasValue) { %><%= notification.EventDateToShow.Value.ToString(LS.User.Current().DateTimeFormat) + " : " %>
                                <% } %><%= notification.Description %> 
                            </dd>
                            <% if (notification.IsDismissable) { %>
                                <td style="vertical-align: middle;" class="stoppropagation">
                                    <div class="closeLocalInstallationNotification" data-id="<%: notification.Id %>">
                                        <img alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png" width="10" height="10" align="absmiddle" title="Dismiss">
                                    </div>
                                </td>
                            <% } else { %>
                                <td></td>
                            <% } %>
                        </dl>
                    </td>
                </tr>
                <% if (!string.IsNullOrWhiteSpace(notification.MenuUrl) || !string.IsNullOrWhiteSpace(notification.KbUrl)) { %>
                <tr id="notificationlinks">
                    <td colspan="3">
                        <table>
                            <tr>
                                <td>
                                    <table>
                                        <tr>
                                            <% if (!string.IsNullOrWhiteSpace(notification.MenuUrl))
                                               {
                                                   string[] menuUrls = notification.MenuUrl.Split(new[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
                                                   string[] menuUrlTitles = string.IsNullOrEmpty(notification.CustomMenuUrlTitle) ? new string[0] : notification.CustomMenuUrlTitle.Split(new[] { "|||" }, StringSplitOptions.RemoveEmptyEntries); %>
                                                <td <% if (menuUrls.Length > 1) { %>style="border-bottom: none;"<% } %>>
                                                <% for (int i = 0; i < menuUrls.Length; i++) { %>
                                                    <a href="<%= LS.General.PathPrefix() %><%: menuUrls[i] %>" target="_blank" class="btn">
                                                        <b>
                                                            <% if (menuUrlTitles.Length > i && !string.IsNullOrEmpty(menuUrlTitles[i])) { %><%: menuUrlTitles[i] %>
                                                            <% } else { %><%: notification.Title == LS.LocalInstallationNotifications.AssetLimitAlmostReached.Title ? "View license" : "View config" %>
                                                            <% } %>
                                                        </b>
                                                    </a>
                                                <% } %>
                                                </td>
                                                <% if (menuUrls.Length > 1) { %>
                                                    </tr><tr>
                                                <% } %>
                                            <% } %>
                                            <% if (!string.IsNullOrWhiteSpace(notification.KbUrl)) { %>
                                                <td><a href="<%: notification.KbUrl %>" target="_blank" class="btn" style="float: left;"><b><%= notification.Title == LS.LocalInstallationNotifications.AssetLimitAlmostReached.Title ? "Upgrade" : "More info" %></b></a></td>
                                            <% } %>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                        </table>
                    </td>
                </tr><% } %>
            </table>
        </td>
    </tr>
</table>
