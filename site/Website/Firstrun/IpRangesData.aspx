<%@ Page Language="C#" AutoEventWireup="true" Inherits="Firstrun_IpRangesData" EnableViewState="false" %>
<%@ Assembly Name="netstandard, Version=2.0.0.0, Culture=neutral, PublicKeyToken=cc7b13ffcd2ddd51" %>

<table style="margin-left: 30px;">
    <tr>
        <td>
            <input type="checkbox" id="cbAssetRadarEnabled" data-testid="checkbox-cbAssetRadarEnabled" name="cbAssetRadarEnabled" class="cbAssetRadarEnabled" checked="checked"/> 
        </td>
        <td>
            <label for="cbAssetRadarEnabled" style="cursor: pointer;">Enable Asset Radar (recommended)</label>
            <img class="infoType popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" align="absmiddle" title src="/images/unknown16.png" rel="i||The Asset Radar captures network traffic on all of your scanning server's network interfaces. Assets found within this traffic are added to Miletra." />
        </td>
    </tr>
    <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsProductivityDisplaysEnabled) { %>
        <tr>
            <td>
                <input type="checkbox" id="cbIsExtendedDisplayScanningEnabled" data-testid="checkbox-cbIsExtendedDisplayScanningEnabled" name="cbIsExtendedDisplayScanningEnabled" class="cbIsExtendedDisplayScanningEnabled" checked="checked"/> 
            </td>
            <td>
                <label for="cbIsExtendedDisplayScanningEnabled" style="cursor: pointer;">Enable Extended Display Scanning (recommended)</label>
                <img class="infoType popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" align="absmiddle" title src="/images/unknown16.png" rel="i||Standard Display/Monitor data is unlicensed, by extending data your licensable asset count will be impacted." />
            </td>
        </tr>
        <% } %>
    <tr>
        <td>
            <input type="checkbox" id="cbScanIP" data-testid="checkbox-cbScanIP" name="cbScanIP" class="cbScanIP" <%= NetworkInterfaces.Count > 0 ? "checked=\"checked\"" : "" %>/> 
        </td>
        <td>
            <label for="cbScanIP" style="cursor: pointer;">Enable IP range scanning (recommended)</label>
            <img class="infoType popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" align="absmiddle" title src="/images/unknown16.png" rel="i||IP range scanning scans the IP ranges you've selected below. Assets found within these ranges are added to Miletra." />
        </td>
    </tr>
</table>

<ul id="interfacesTiles" class="firstrunTiles">
    <% foreach (var networkInterface in NetworkInterfaces) { %>
        <li class="selected">
            <div class="interfaceImage">
                <img alt="" src="<%= LS.General.PathPrefix() %>images/server32.png" width="32" height="32"/>
            </div>
            <div title="<%: networkInterface.Name %>" class="interfaceName">
                <center><%: networkInterface.Name %></center>
            </div>
            <table>
                    <tr>
                        <td colspan="2">
                            <table>
                                <tr>
                                    <td><label>Start:</label></td>
                                    <td>
                                        <input type="text" id="txtIPStart<%: networkInterface.InterfaceId %>" name="txtIPStart<%: networkInterface.InterfaceId %>" value="<%: networkInterface.IpStart %>" class="stylish startipwizard"/>
                                    </td>
                                </tr>
                                <tr>
                                    <td><label>End:</label></td>
                                    <td>
                                        <input type="text" id="txtIPEnd<%: networkInterface.InterfaceId %>" name="txtIPEnd<%: networkInterface.InterfaceId %>" value="<%: networkInterface.IpEnd %>" class="stylish endipwizard"/>
                                    </td>
                                </tr>
                            </table>
                        </td> 
                    </tr>
            </table>
            <input type="checkbox" id="firstrunInterface<%: networkInterface.InterfaceId %>" name="firstrunInterface<%: networkInterface.InterfaceId %>" class="firstrunInterfaceBox check-box-input" checked="checked"/>
            <label for="firstrunInterface<%: networkInterface.InterfaceId %>" class="check-box"></label> 
        </li>
    <% } %>
</ul>
