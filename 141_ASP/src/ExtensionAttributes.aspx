<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Tabs_OnPremisesAd_ExtensionAttributes" EnableViewState="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Models.ActiveDirectory" %>

<div data-parent-id="<%: 1 %>" data-id="<%: (int)OnPremisesAdUserDataType.ExtensionAttributes %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= General.PathPrefix() %>images/<%: OnPremisesAdUserDataTypeMethods.GetIcon(OnPremisesAdUserDataType.ExtensionAttributes) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Active Directory Extension Attributes
        <span id="lastuserscan" class="lastuserscan">
            <% if (AdUser != null && AdUser.LastChanged.HasValue) { %>
                &nbsp;-&nbsp;
                Last scan attempt:&nbsp;<%: AdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat) %>
            <% } %>
        </span>
    </div>
    <% if (Attributes != null) { %>
        <div class="inline-block">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" class="tabTable">
                <% foreach (AdProperty attribute in Attributes) { %>
                    <tr>
                        <td width="95" align="right" valign="top"><strong><%: (AdPropertyType)attribute.TypeId %>:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: attribute.Value %></td>
                    </tr>
                <% } %>
            </table>
        </div>
    <% } %>
</div>
