<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_Itemwaittime_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%-- WR-13: the view is lost; this one lists the scan items the code-behind loads in a config table whose posts go to ItemwaitTimeActions.aspx --%>
<%@ Import Namespace="System.Data" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Scanned item interval | Scanning</title>
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a#waittime").addClass("active");
            window.tables = MakeConfigtablesArray(".configtable", "ItemwaitTimeActions.aspx");
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <%= new LS.CustomControls.LsConfigBarControl { Title = "Scanned item interval", Top = true } %>
    <p><%: Tooltip %></p>
    <table id="actWaittime" cellspacing="0" cellpadding="0" class="configtable">
        <thead><tr><th class="dummy"></th><th>Scan item</th><th>Days between scans</th><th>Mode</th><th>Track changes</th></tr></thead>
        <tbody>
        <% foreach (DataRow item in Waittime.Rows) { var name = item["CFGname"].ToString(); var mode = Convert.ToInt32(item["Mode"]); %>
            <tr>
                <td class="dummy" axis="CFGCode"><%: item["CFGCode"] %></td>
                <td class="lock"><%: name %></td>
                <td id="Waitdays"><%: item["Waitdays"] %></td>
                <td><select title="Mode"><option value="0"<%= mode == 0 ? " selected=\"selected\"" : "" %>>Scan</option><option value="1"<%= mode == 1 ? " selected=\"selected\"" : "" %>>Don't scan</option></select></td>
                <td><input type="checkbox" title="Trackchanges"<%= IsHistoryEnabled(name) ? " checked=\"checked\"" : "" %><%= Enum.IsDefined(typeof(LS.Enums.WaitTimeType), name.ToUpperInvariant()) ? " disabled=\"disabled\"" : "" %> /></td>
            </tr>
        <% } %>
        </tbody>
    </table>
</asp:Content>
