<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_IndirectScans" EnableViewState="false" %>
<%@ Import Namespace="LS.Extensions" %>
<% foreach (var scan in IndirectScans)
{ %><%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow
    {
        Title = "Last " + scan.ScannedById.GetDescription() + " scan",
        Data = scan.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss"),
        Info = "This value represents the last time an indirect " + scan.ScannedById.GetDescription() + " scan was performed. More specific asset data might be missing if no full scan has been done."
    }) %>
<% } %>
