<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_VMwareWorkspaceOneUEM_VMwareWorkspaceOneUEMDeviceDetails" MasterPageFile="~/asset.master" EnableViewState="false" %>
<%@ Import Namespace="System.Reflection" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Models.VMwareWorkspaceOneUem" %>

<asp:Content ID="Content1" ContentPlaceHolderID="assethead" runat="server"></asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="assetdetail" runat="server">
    <% LS.User.Current().CheckRoleRedirect(Permission.AssetsReadOnly); %>

    <table width="100%" border="0" cellspacing="0" cellpadding="0">
        <% if (!License.HasAccessToFeatures())
           { %>
        <tr>
            <td>
                <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)Features.VMwareWorkspaceOneUem).ToString()); %>
            </td>
        </tr>
        <% }
           else if (VMwareWorkspaceOneUEMDevice != null)
           { %>
        <tr>
            <td>
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <% var props = typeof(VMwareWorkspaceOneUemDevice).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                        var fieldsToSkip = new List<string>
                        {
                            "airwatchdeviceid",
                            "airwatchorganizationgroupid",
                            "airwatchuserid",
                            "assetid"
                        };
                        int rowIndex = 1;
                        foreach (var prop in props.OrderBy(x => x.Name))
                        {
                            if (prop.GetValue(VMwareWorkspaceOneUEMDevice, null) == null || string.IsNullOrEmpty(prop.GetValue(VMwareWorkspaceOneUEMDevice, null).ToString()))
                                continue;
                            if (fieldsToSkip.Contains(prop.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                                continue;
                            if (prop.PropertyType == typeof(DateTime) && (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?)) && (DateTime)prop.GetValue(VMwareWorkspaceOneUEMDevice, null) == DateTime.MinValue)
                                continue;
                            if (prop.PropertyType == typeof(int) && (int)prop.GetValue(VMwareWorkspaceOneUEMDevice, null) <= 0)
                            { continue; }
                    %>
                    <tr <% if (rowIndex % 2 == 0){ %>
                        class="ne" <% } %>>
                        <td align="right" valign="top" class="stippel" width="24" style="white-space: nowrap">&nbsp;&nbsp;&nbsp;</td>
                        <% if (string.Equals(prop.Name, "Imei", StringComparison.InvariantCultureIgnoreCase))
                            { %>
                            <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%: prop.Name.ToUpperInvariant() %>:&nbsp;</b></td>
                        <%}
                        else if (string.Equals(prop.Name, "isDeviceDNDEnabled", StringComparison.InvariantCultureIgnoreCase))
                        { %>
                            <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b>Is Device DND Enabled:&nbsp;</b></td>
                        <%}
                        else
                        { %>
                            <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%: LS.Strings.CamelCaseSplit(prop.Name) %>:&nbsp;</b></td>
                        <% } %>
                        <td valign="top" class="stippel" style="white-space: nowrap">
                            <% if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?)){%><%: ((DateTime)prop.GetValue(VMwareWorkspaceOneUEMDevice, null)).ToString(LS.User.Current().DateTimeFormat) %>
                            <% }
                            else if (prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(bool?))
                            {
                                if (prop.GetValue(VMwareWorkspaceOneUEMDevice, null).ToString().Equals("True"))
                                { %>Yes<%}
                                else
                                { %>No<%}
                            }
                            else if (prop.Name.ToLowerInvariant() == "organizationgroup")
                            { %>
                                <a href=" <%=LS.General.PathPrefix()%>Report/report.aspx?det=Web50VMwareWorkspaceOneUEMDevicesInOrganizationGroup&title=VMwareWorkspaceOneUEM%20assets%20in%20organization%20group:%20<%=HttpUtility.UrlEncode(prop.GetValue(VMwareWorkspaceOneUEMDevice, null).ToString())%>&@groupid=<%: HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.AirWatchOrganizationGroupId.ToString())%>"><%: prop.GetValue(VMwareWorkspaceOneUEMDevice, null).ToString()%></a>
                            <% }
                            else
                            { %><%:prop.GetValue(VMwareWorkspaceOneUEMDevice, null).ToString()%>
                            <% } %>
                        </td>
                        <td valign="top" class="stippel" width="100%">&nbsp;</td>
                    </tr>
                    <% rowIndex++;
                    }%>
                </table>
            </td>
        </tr>
        <%} %>
    </table>

    <% if (VMwareWorkspaceOneUEMDevice == null && License.HasAccessToFeatures()){ %>
    <div style="padding: 10px;">No information found.</div>
    <% } %>
</asp:Content>
