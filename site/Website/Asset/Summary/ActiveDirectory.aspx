<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_ActiveDirectory" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the asset's computer account). --%>
<% if (DsActiveDirectory.Rows.Count > 0) { %>
<table class="assetsummary">
<%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Active Directory") %>
<% foreach (System.Data.DataColumn column in DsActiveDirectory.Columns) { %>
<%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = column.Caption, Data = DsActiveDirectory.Rows[0][column] is DateTime changed ? changed.ToString(LS.User.Current().DateTimeFormat) : DsActiveDirectory.Rows[0][column].ToString() }) %>
<% } %>
</table>
<% } %>
