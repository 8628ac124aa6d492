<%@ Page Title="" Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" Inherits="Asset_Performance_Network" %>

<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Models.Assets" %>



<asp:content id="Content3" contentplaceholderid="assethead" runat="Server">
    <script type="text/javascript" src="<%= General.PathPrefix() %>js/performanceChart.js?<%: General.GetWebversion(false) %>"></script>
    <link rel="stylesheet" href="<%= General.PathPrefix() %>css/performanceChart.css?<%: General.GetWebversion(false) %>"/>
    <script nonce="<%= System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()) %>" type="text/javascript">
        window.assetId = <%: AssetId %>;
        window.chartTextColor = '<%: LS.User.Current().DarkMode ? "white" : "black" %>';
        window.chartGridColor = '<%: LS.User.Current().DarkMode ? "#4e4d4c" : "#C1C1C1" %>';
    </script>
</asp:content>

<asp:content id="Content2" contentplaceholderid="assetdetail" runat="Server">

    <table width="100%" border="0" cellpadding="1" cellspacing="0">
      <tr>
       <h2><img src="<%= General.PathPrefix()%>images/networkclient.png" /> Network performance </h2>
      </tr>
    </table>
    
<table width="100%" class="lijntje">
    <tr><td>
    <table width="100%" border="0" cellpadding="0" cellspacing="0" >
  <tr>
    <td><table border="0" cellpadding="1" cellspacing="0">
      <tr>
          <% foreach (AssetMenuItem i in MenuItems) { %>     
                <td class="left" valign="middle">
					<img src="<%= General.PathPrefix() %>images/<%= i.Image %>" width="16" height="16" hspace="2" align="absbottom"/> 
					<a href="<%= i.Link %>" class="<%= i.Classname %>"><%= HttpUtility.HtmlEncode(i.Title) %></a>&nbsp;
                </td>
            <%} %>
      </tr>
    </table></td>
  </tr>
</table>
</td></tr>
</table>
    
    <% Server.Execute(General.PathPrefix() + "Asset/Performance/LastScan.aspx?assetId=" + Request["AssetID"] + "&metric=" + (int) PerformanceMetricType.NetworkInBytes); %>
    
<table width="100%" border="0" cellpadding="1" cellspacing="0" id="softtbl">
    <tr>
    <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;"><strong><span class="stippel"><img src="<%= General.PathPrefix() %>images/networkclient.png" hspace="1" align="absbottom" /></span>Network </strong></td>
  </tr>
</table>

    <%if (!License.HasAccessToFeatures())
    { %>
        <table width="100%" border="0" cellpadding="0" cellspacing="0">
            <tr>
                <td>
                    <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((AssetType == -1) ? (int) Features.AssetPerformance : (int) Features.WindowsAssetPerformance)); %>
                </td>
            </tr>
        </table>
    <%
        return;
    }
    if (MetricData.Values.SelectMany(x => x.Scans).SelectMany(x => x.Scans).ToList().Any())
    { %>
        
       
        <% foreach (var i in MetricsToRender) {%>            
        <% Server.Execute("PerformanceChart.aspx?assetId=" + HttpUtility.UrlEncode(Request["assetId"]) + "&performanceMetricType=" + ((int) i)); %>
        <%} 
    }
    else
    { %>
            <div class="infoBlock" style="margin-left: 5px">
                <table><tr><td><img src="<%= General.PathPrefix() %>images/lightbulb_new.png" alt="info"/></td><td>There is currently no performance data available. To scan this asset's performance you can add it to a performance target <a href="<%= General.PathPrefix() %>Scanning/PerformanceScanning">here</a>.</td></tr></table>
            </div>
        <%}%>
        </asp:content>
