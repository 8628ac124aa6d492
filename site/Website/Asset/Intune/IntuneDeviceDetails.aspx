<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Intune_Device" EnableViewState="false" MasterPageFile="~/asset.master" EnableSessionState="ReadOnly" %>
<%@ Import Namespace="LS.Models.Intune" %>
<asp:Content ID="Content1" ContentPlaceHolderID="assethead" runat="Server">
    <style type="text/css">
        #intuneDeviceTabs .tab {
            padding: 5px 7px;
            border: 1px solid #cccccc;
            border-bottom-color: #cccccc;
            border-bottom-style: solid;
            border-bottom-width: 1px;
            background: #fdfdfc;
            text-decoration: none;
            border-top: none;
        }

        #intuneDeviceTabs .activeTab {
            border-bottom: none;
        }

        #intuneDeviceTabs .activeTab a {
            color: orangered;
        }

        #intuneDeviceTabs .tab:hover {
            text-decoration: none;
        }

        #intuneDeviceTabs .tab:last-child {
            border-left: none;
        }

        #intuneDeviceTabs .tabWrapper {
            display: flex;
        }
    </style>
    <script type="text/javascript">
        $(document).on('click', '#intuneDeviceTabs a', function (e) {
            e.preventDefault();
            if (!$(this).hasClass('activeTab')) {
                $('#intuneDeviceTabs .tab').removeClass('activeTab');
                $(this).parent().addClass('activeTab');
                $('.intuneDeviceDataRow').hide();
                $('.intuneDeviceDataRow[data-tabid=' + $(this).attr('data-tabid') + ']').show();
            }
        });
        </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="assetdetail" runat="Server">
    <%LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Read);%>

    <% if (License.HasAccessToFeatures() && Devices.Count > 1)
       { %>
        <div id="intuneDeviceTabs">
            <div class="tabWrapper">
                <% for (int i = 0; i < Devices.Count; i++)
               { %>
                    <div class="tab<% if (i == 0){ %> activeTab<% } %>">
                        <a data-toggle="tab" href="#" data-tabid="<%:i %>"><%:Devices[i].DeviceName%></a>
                    </div>
                <% } %>
                <div class="tab" style="width: 100%;">
                    &nbsp;
                </div>
            </div>
        </div>
    <% } %>

    <table width="100%" border="0" cellspacing="0" cellpadding="0">
        <% if (!License.HasAccessToFeatures())
           { %>
            <tr>
                <td>
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.FeatureAccess.Intune); %>
                </td>
            </tr>
        <%}
           else if (Devices.Count > 0)
           {
               var count = 0; %>
                    <% foreach (var device in Devices)
                       {
            %>
                        <tr class="intuneDeviceDataRow" <% if (count > 0){ %>style="display: none;"<%} %> data-tabid="<%:count++%>">
                            <td>
                                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                    <% var props = typeof(IntuneDevice).GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).ToList(); %>
                                    <% var blackList = new List<string>() { "id", "intunecontainerid", "assetid", "intuneid", "devicename", "wifimacaddress", "totalstoragespaceinbytes", "freestoragespaceinbytes" };
                                        int c = 1; %>
                                    <% foreach (var prop in props.OrderBy(x => x.Name))
                                        {
                                            if (prop.GetValue(device, null) == null) continue;
                                            if (string.IsNullOrEmpty(prop.GetValue(device, null).ToString())) continue; 
                                            if (blackList.Contains(prop.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture))) continue; %>
                                                <tr <% if (c % 2 == 0) { %> class="ne" <% } %>>
                                                    <td align="right" valign="top" class="stippel" width="24" style="white-space: nowrap">&nbsp;&nbsp;&nbsp;</td>
                                                    <% if (string.Equals(prop.Name, "Imei", StringComparison.InvariantCultureIgnoreCase) || string.Equals(prop.Name, "Meid", StringComparison.InvariantCultureIgnoreCase)) { %>
                                                           <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%: prop.Name.ToUpperInvariant() + " (Raw data)" %>:&nbsp;</b></td>
                                                    <% } else if (string.Equals(prop.Name, "azureaddeviceid", StringComparison.InvariantCultureIgnoreCase)) { %>
                                                           <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%: "Microsoft Entra ID (Azure Active Directory)" %> Device Id:&nbsp;</b></td>
                                                       <% } else if (string.Equals(prop.Name, "isazureadregistered", StringComparison.InvariantCultureIgnoreCase))  { %>
                                                           <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b>Is <%: "Microsoft Entra ID (Azure Active Directory)" %> Registered:&nbsp;</b></td>
                                                       <% } else if (string.Equals(prop.Name, "PhoneNumber", StringComparison.InvariantCultureIgnoreCase)) { %>
                                                           <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%: LS.Strings.CamelCaseSplit(prop.Name) + " (Raw data)"%>:&nbsp;</b></td>
                                                       <% } else { %>
                                                           <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%: LS.Strings.CamelCaseSplit(prop.Name) %>:&nbsp;</b></td>
                                                       <% } %>
                                                    <td valign="top" class="stippel" style="white-space: nowrap">

                                                        <% if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?)) { %>
                                                            <%: ((DateTime)prop.GetValue(device, null)).ToString(LS.User.Current().DateTimeFormat) %>
                                                        <% } else { %>
                                                            <%: prop.GetValue(device, null).ToString() %>
                                                        <% } %>
                                                    </td>

                                                    <td valign="top" class="stippel" width="100%">&nbsp;</td>
                                                </tr>
                                            <% if (string.Equals(prop.Name, "Imei", StringComparison.InvariantCultureIgnoreCase) || string.Equals(prop.Name, "Meid", StringComparison.InvariantCultureIgnoreCase) || string.Equals(prop.Name, "PhoneNumber", StringComparison.InvariantCultureIgnoreCase)) {
                                                    if (!prop.GetValue(device, null).ToString().Contains("*"))
                                                    {
                                                        foreach (var subImei in prop.GetValue(device, null).ToString().Split(new char[] {','})) { %>
                                                   <tr>
                                                        <td align="right" valign="top" class="stippel" width="24" style="white-space: nowrap">&nbsp;&nbsp;&nbsp;</td>
                                                        <% if (string.Equals(prop.Name, "PhoneNumber", StringComparison.InvariantCultureIgnoreCase)) { %>
                                                           <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%: subImei.Split(new char[] {':'})[0].Trim() + " " + LS.Strings.CamelCaseSplit(prop.Name) %>:&nbsp;</b></td>
                                                        <% } else { %>
                                                           <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%: subImei.Split(new char[] {':'})[0].Trim() + " " + prop.Name.ToUpperInvariant() %>:&nbsp;</b></td>
                                                        <% } %>
                                                        <td valign="top" class="stippel" style="white-space: nowrap"><%:subImei.Substring(subImei.IndexOf(':') + 1).Trim()%></td>
                                                        <td valign="top" class="stippel" width="100%">&nbsp;</td>
                                                    </tr>
                                                <%}
                                                    }
                                                } %>
                                            <% c++;
                                        }
                                    %>
                                </table>
                            </td>
                        </tr>
                <% } %>
        <% } %>
    </table>

    <% if (Devices.Count == 0 && License.HasAccessToFeatures()) { %>
        <div style="padding: 10px;">No information found.</div>
    <% } %>


</asp:Content>
