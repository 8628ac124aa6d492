<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_SCCMOverview" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%-- WR-4: the view is lost; this one lists the counts the code-behind loads --%>
<div class="dragbox-content">
<% if (AssetCounts.Count == 0) { %>No assets scanned through SCCM yet.<% } else { %>
<table class="widget2table" border="0" cellspacing="0" cellpadding="2" style="width: 100%;">
<% foreach (var count in AssetCounts) { %>  <tr><td class="stippel"><%: count.Key %></td><td class="stippel" align="right"><%: count.Value %></td></tr>
<% } %></table>
<% } %>
</div>
