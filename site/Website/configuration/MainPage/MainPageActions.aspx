<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_MainPage_MainPageActions" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%-- WR-9: the view is lost; this one draws the news item form of action=addnews and action=editnews (the posts answer in the code-behind) --%>
<% var action = (Request["action"] ?? "").ToLowerInvariant();
   if (action == "addnews" || action == "editnews") {
       var item = data.Rows.Count > 0 ? data.Rows[0] : null;
       var type = item == null ? 4 : Convert.ToInt32(item["type"]); %>
<form id="newsfrm" method="post" action="MainPageActions.aspx?action=<%= action %><%= item == null ? "" : "&amp;id=" + item["newsid"] %>">
    <table>
        <tr><td><label>Type</label></td><td><select name="type">
            <% foreach (var option in new[] { new { Id = 1, Name = "Error" }, new { Id = 2, Name = "Warning" }, new { Id = 4, Name = "Information" }, new { Id = 5, Name = "No icon" } }) { %>
            <option value="<%= option.Id %>" <%= option.Id == type ? "selected=\"selected\"" : "" %>><%= option.Name %></option>
            <% } %></select></td></tr>
        <tr><td><label>Description</label></td><td><input type="text" name="description" class="required stylish" style="width: 300px" value="<%: item == null ? "" : item["description"] %>"/></td></tr>
        <tr><td><label>Text</label></td><td><textarea name="text" class="stylish" rows="6" style="width: 300px"><%: item == null ? "" : item["text"] %></textarea></td></tr>
        <tr><td><label>Enabled</label></td><td><input type="checkbox" name="enabled" <%= item == null || Convert.ToBoolean(item["enabled"]) ? "checked=\"checked\"" : "" %>/></td></tr>
    </table>
</form>
<% } %>
