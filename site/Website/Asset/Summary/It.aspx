<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_It" EnableViewState="false" %>
<% if (ScannedBy != null) { %>
    <table id="itScanInfoTemp">
        <tbody>
            <% string sensorName = ScannedBy.SensorName;
               string sensorId = ScannedBy.SensorId.ToString();
               string sensorUrl = ScannedBy.SensorId != Guid.Empty
                   ? LS.General.PathPrefix() + "Report/report.aspx?det=Web50GetSensorAssets&@sensorid=" + HttpUtility.UrlEncode(sensorId) + "&title=Assets%20from%20sensor%20" + HttpUtility.UrlEncode(sensorName)
                   : null; %><%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Sensor", Data = sensorName, Url = sensorUrl }) %>
        </tbody>
    </table>
<% } %>
