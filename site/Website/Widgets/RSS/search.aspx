<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_RSS_search" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%-- WR-4: the view is lost; this one offers the feed the code-behind echoes back when the form posts --%>
<% if (!IsPostBack) { %>
<form id="frmrsssearch" runat="server">
    <label for="selectedrss">RSS feed:</label>
    <input type="text" name="selectedrss" id="selectedrss" style="width: 80%;" />
    <input type="submit" value="Select" />
</form>
<% } %>
