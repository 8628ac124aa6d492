<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_MainPage_Default" %>
<%@ Import Namespace="System.Data" %>
<%-- WR-9: the view is lost; this one lists the helpdesk news items the code-behind loads, in their order, with the
     forms and actions of MainPageActions.aspx --%>
<asp:Content ID="content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>News page | Configuration</title>
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a#hdmainpage").addClass("active");
            function done(data) {
                var r = JSON.parse(data);
                if (r.Error) { CustomAlert(r.Emsg, "Error", "error"); return false; }
                location.reload();
            }
            $(".newsForm").on("click", function (event) {
                event.preventDefault();
                StandardDialog($(this).attr("href"), $(this).attr("title"), done);
            });
            $(".newsAction").on("click", function (event) {
                event.preventDefault();
                $.post($(this).attr("href"), done);
            });
        });
    </script>
</asp:Content>
<asp:Content ID="content2" ContentPlaceHolderID="MainContent" runat="Server">
    <div class="configbar top"><span class="configbartitle">News page</span></div>
    <a class="btn newsForm" title="Add news item" href="MainPageActions.aspx?action=addnews"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" alt=""/>&nbsp;Add news item</a>
    <table id="newstbl" class="configtable" cellpadding="0" cellspacing="0">
        <tr><th>Type</th><th>Description</th><th>Enabled</th><th></th></tr>
        <% foreach (DataRow news in dtNews.Rows) { %>
        <tr data-newsid="<%= news["newsid"] %>">
            <td><%= new System.Collections.Generic.Dictionary<int, string> { { 1, "Error" }, { 2, "Warning" }, { 4, "Information" }, { 5, "No icon" } }.TryGetValue(Convert.ToInt32(news["type"]), out var type) ? type : "" %></td>
            <td axis="description"><%: news["description"] %></td>
            <td><%= Convert.ToBoolean(news["enabled"]) ? "Yes" : "No" %></td>
            <td>
                <a class="newsAction" title="Up" href="MainPageActions.aspx?action=sortnews&amp;direction=up&amp;id=<%= news["newsid"] %>">Up</a>
                <a class="newsAction" title="Down" href="MainPageActions.aspx?action=sortnews&amp;direction=down&amp;id=<%= news["newsid"] %>">Down</a>
                <a class="newsForm" title="Edit news item" href="MainPageActions.aspx?action=editnews&amp;id=<%= news["newsid"] %>">Edit</a>
                <a class="newsAction" title="Delete" href="MainPageActions.aspx?action=deletenews&amp;id=<%= news["newsid"] %>">Delete</a>
            </td>
        </tr>
        <% } %>
    </table>
</asp:Content>
