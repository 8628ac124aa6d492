<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_Unresolved" EnableViewState="false" EnableEventValidation="false" %>
<%-- No view of this widget survives (WR-5): the plainest markup showing what its code loads: the settings form (which SLA
     deadlines to show, the list's height) and the open tickets with the time left until their SLA deadline (red: overdue). --%>
<script type="text/javascript">
    $(document).ready(function () { $('#WTitle<%= TabControlID %>', window.top.document).text('<%= HttpUtility.JavaScriptStringEncode(title + " (" + tickets.Rows.Count + ")") %>'); });
</script>
<div class="dragbox-content">
    <form id="WidgetForm" runat="server" target="frmwidget">
        <div class="editpanel" style="display: none;">
            <table border="0" cellspacing="2" cellpadding="2">
                <tr><td><input type="checkbox" id="initial" runat="server" /></td><td><label><%= LS.Tr.Do("Initial response", LS.Tr.TranslationEncoding.Html) %></label></td></tr>
                <tr><td><input type="checkbox" id="resolved" runat="server" /></td><td><label><%= LS.Tr.Do("Resolution", LS.Tr.TranslationEncoding.Html) %></label></td></tr>
                <tr><td><label><%= LS.Tr.Do("Height", LS.Tr.TranslationEncoding.Html) %>:</label></td><td><input type="text" id="slawidgetheight" runat="server" class="number" style="width: 50px;" />&nbsp;px</td></tr>
                <tr><td>&nbsp;</td><td><asp:Button ID="save" runat="server" CssClass="widgetssavebutton" /></td></tr>
            </table>
        </div>
    </form>
    <div style="overflow-y: auto; height: <%= HttpUtility.HtmlAttributeEncode(slawidgetheight.Value) %>px;">
        <table id="slatbl<%= TabControlID %>" width="100%">
<% foreach (System.Data.DataRow dr in tickets.Rows)
   {
       TimeSpan left = (DateTime)dr["slatime"] - new DateTime(1900, 1, 1);
       bool overdue = left.Ticks < 0;
       if (overdue) left = left.Negate(); %>
            <tr class="popup" rel="hdi||<%= dr["ticketid"] %>">
                <td><a href="<%= LS.General.PathPrefix() %>helpdesk/ticket.aspx?tid=<%= dr["ticketid"] %>">#<%= dr["ticketid"] %>: <%= HttpUtility.HtmlEncode(dr["subject"]) %></a>
                    <span class="sml">(<%= LS.Tr.Do((int)dr["slatype"] == 1 ? "Initial response" : "Resolution", LS.Tr.TranslationEncoding.Html) %>)</span></td>
                <td align="right"<%= overdue ? " class=\"rred\"" : "" %>><%= (overdue ? "-" : "") + left.Days + "d " + left.Hours + "h " + left.Minutes + "m" %></td>
            </tr>
<% }
   if (tickets.Rows.Count == 0) { %>
            <tr><td><%= LS.Tr.Do("No tickets", LS.Tr.TranslationEncoding.Html) %>.</td></tr>
<% } %>
        </table>
    </div>
    <%= AutoRefresh(60) %>
</div>
