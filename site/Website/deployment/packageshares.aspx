<%@ Page Title="" Language="C#" MasterPageFile="~/deployment/Deployment.master" AutoEventWireup="true" Inherits="deployment_PackageShares" %>
<%@ Import Namespace="System.Data" %>
<%-- WR-15: the view is lost; this one shows what the code-behind loads: the package share with its account, the share of each
     IP range location, the run mode new deployments start with; the edit links open PackageShareActions.aspx's forms --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Security options | Deployment</title>
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a#sharesLink").addClass("active");
            $(".editShare").on("click", function (event) {
                event.preventDefault();
                StandardDialog($(this).attr("href"), $(this).attr("title"), function (data) {
                    var r = JSON.parse(data);
                    if (r.Error) { CustomAlert(r.Emsg, "Error", "error"); return false; }
                    location.reload();
                });
            });
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <div class="configbar top"><span class="configbartitle">Security options</span></div>
    <% if (hasherror) { %><div class="warning" id="shareHashError">A stored share password was not encrypted with the key of a scanning server: enter it again.</div><% } %>
    <table id="packageShareTbl" class="configtable">
        <tr><th>Default package share</th><th>Share username</th><th>Share password</th><th></th></tr>
        <tr>
            <td axis="DefaultPackageShare"><%: PackageShare["DefaultPackageShare"] %></td>
            <td axis="DefaultShareUsername"><%: PackageShare["DefaultShareUsername"] %></td>
            <td><%= ((string)PackageShare["SharePassword"]).Length == 0 ? "" : "*****" %></td>
            <td><% if (!MigrateToNetworkDiscovery) { %><a class="editShare" title="Default package share" href="<%= LS.General.PathPrefix() %>deployment/PackageShareActions.aspx?action=editshare">Edit</a><% } %></td>
        </tr>
    </table>
    <p>Run mode of new deployments: <span id="deploymentRunMode"><%= new[] { "", "System account", "Scanning credentials", "Currently logged on" }[Math.Max(1, Math.Min(3, Convert.ToInt32(Settings["DeploymentRunMode"])))] %></span></p>
    <table id="ipLocationSharesTbl" class="configtable">
        <tr><th>IP range location</th><th>Start</th><th>End</th><th>Package share</th><th>Share username</th><th></th></tr>
        <% foreach (DataRow location in IprangeLocations.Rows) { %>
        <tr data-locationid="<%= location["LocationID"] %>">
            <td><%: location["IPLocation"] %></td><td><%: location["Realstart"] %></td><td><%: location["Realend"] %></td>
            <td axis="PackageShare"><%: location["PackageShare"] %></td><td axis="ShareUsername"><%: location["ShareUsername"] %></td>
            <td><% if (!MigrateToNetworkDiscovery) { %><a class="editShare" title="Package share of <%: location["IPLocation"] %>" href="<%= LS.General.PathPrefix() %>deployment/PackageShareActions.aspx?action=editsharelocation&amp;id=<%= location["LocationID"] %>">Edit</a><% } %></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
